/*
 * Holds two integer ids as one pair; nothing in the class relates the two values.
 */
namespace WelreLio.Core.DataExchange.Converters
{
    public class JavaIdPair
    {
        public int FirstId { get; set; }

        public int SecondId { get; set; }
    }
}
