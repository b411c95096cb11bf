/*
 * Plain data holder pairing an attachment model object with its integer id, Guid, optional
 * modification date and location string.
 */
namespace WelreLio.Core.DataExchange.Converters {
  public class JavaAttachment {
    public int Id { get; set; }

    public System.Guid UniqueId { get; set; }

    public WelreLio.Core.Model.Attachment Attachment { get; set; }

    public System.Nullable<System.DateTime> ModificationDate { get; set; }

    public string Location { get; set; }
  }
}
