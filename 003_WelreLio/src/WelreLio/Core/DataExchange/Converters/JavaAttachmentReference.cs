/*
 * Plain data holder tying an attachment Guid to its owner, by both integer id and Guid, along with
 * the attachment's kind.
 */
namespace WelreLio.Core.DataExchange.Converters {
  public class JavaAttachmentReference {
    public int Id { get; set; }

    public int OwnerId { get; set; }

    public WelreLio.Core.Model.Attachment.AttachmentKind Kind { get; set; }

    public System.Guid AttachmentId { get; set; }

    public System.Guid OwnerGuid { get; set; }
  }
}
