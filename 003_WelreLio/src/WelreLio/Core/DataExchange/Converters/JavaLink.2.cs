/*
 * Data holder for a link between two thoughts given by integer ids, carrying its model link, Guid,
 * optional modification date and integer codes.
 */
namespace WelreLio.Core.DataExchange.Converters {
  public class JavaLink {
    public System.Guid UniqueId;

    public int Id { get; set; }

    public int ThoughtAId { get; set; }

    public int ThoughtBId { get; set; }

    public WelreLio.Core.Model.Link Link { get; set; }

    public System.Nullable<System.DateTime> ModificationDate { get; set; }

    public int Relation { get; set; }

    public int Kind { get; set; }

    public int TypeId { get; set; }
  }
}
