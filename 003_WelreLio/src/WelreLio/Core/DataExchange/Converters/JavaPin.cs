/*
 * Data holder pairing a pin id with the id of the thought it refers to.
 */
namespace WelreLio.Core.DataExchange.Converters {
  public class JavaPin {
    public int Id { get; set; }

    public int ThoughtId { get; set; }
  }
}
