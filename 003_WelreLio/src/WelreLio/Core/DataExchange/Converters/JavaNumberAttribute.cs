/*
 * Attribute subtype carrying a double value, which is zero until set.
 */
namespace WelreLio.Core.DataExchange.Converters
{
    public class JavaNumberAttribute : JavaAttribute
    {
        public double Value { get; set; }
    }
}
