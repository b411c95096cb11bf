/*
 * Attribute variant whose value is an optional date and time.
 */
namespace WelreLio.Core.DataExchange.Converters {
  public class JavaDateAttribute : JavaAttribute {
    public System.Nullable<System.DateTime> Value { get; set; }
  }
}
