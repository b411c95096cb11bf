/*
 * Base record tying an attribute id to a thought id; subclasses add a typed Value.
 */
namespace WelreLio.Core.DataExchange.Converters {
  public class JavaAttribute {
    public int AttributeId { get; set; }

    public int ThoughtId { get; set; }
  }
}
