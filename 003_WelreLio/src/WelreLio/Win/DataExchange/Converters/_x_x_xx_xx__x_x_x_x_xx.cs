/*
 * Attribute records that share an owner index and a type index, with subclasses holding a double,
 * a nullable date or a string value.
 */
namespace WelreLio.Win.DataExchange.Converters
{
    public class JavaAttribute
    {
        public int OwnerIndex { get; set; }
        public int TypeIndex { get; set; }
    }

    public class JavaNumberAttribute : JavaAttribute
    {
        public double     Value { get; set; }
    }

    public class JavaDateAttribute : JavaAttribute
    {
        public System.DateTime?  Value { get; set; }
    }

    public class JavaStringAttribute : JavaAttribute
    {
        public string Value { get; set; }
    }
}
