/*
 * Three note link kinds, numbered 0 to 2: none, children and jumps.
 */
namespace WelreLio.Core.DataExchange.Converters;

public enum NoteLinkType
{
    None = 0,
    Children = 1,
    Jumps = 2
}
