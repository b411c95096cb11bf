/*
 * Attribute subtype whose value is an optional date and time, null when absent.
 */
namespace WelreLio.Core.DataExchange.Converters
{
    using System;

    public class JavaDateAttribute : JavaAttribute
    {
        public System.Nullable<System.DateTime> Value { get; set; }
    }
}
