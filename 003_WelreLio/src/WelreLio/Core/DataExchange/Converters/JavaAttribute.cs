/*
 * Base data holder for a typed value that is tied to a thought through its integer id.
 */
namespace WelreLio.Core.DataExchange.Converters
{
    public class JavaAttribute
    {
        public int Id { get; set; }

        public int ThoughtId { get; set; }
    }
}
