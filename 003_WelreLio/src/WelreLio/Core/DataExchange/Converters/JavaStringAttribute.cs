/*
 * Attribute variant whose value is a string, which may be null.
 */
namespace WelreLio.Core.DataExchange.Converters {
  public class JavaStringAttribute : JavaAttribute {
    public string Value { get; set; }
  }
}
