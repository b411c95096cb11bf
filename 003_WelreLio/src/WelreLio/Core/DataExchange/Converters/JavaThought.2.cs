/*
 * Data holder pairing a thought model object with its integer id, Guid, optional modification date
 * and forgotten flag.
 */
namespace WelreLio.Core.DataExchange.Converters {
  public class JavaThought {
    public System.Guid UniqueId;

    public int Id { get; set; }

    public WelreLio.Core.Model.Thought Thought { get; set; }

    public System.Nullable<System.DateTime> ModificationDate { get; set; }

    public bool IsForgotten { get; set; }
  }
}
