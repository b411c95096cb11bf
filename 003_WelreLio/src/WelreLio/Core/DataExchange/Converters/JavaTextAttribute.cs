/*
 * Attribute subtype carrying a string value, which is null until set.
 */
namespace WelreLio.Core.DataExchange.Converters
{
    public class JavaTextAttribute : JavaAttribute
    {
        public string Value { get; set; }
    }
}
