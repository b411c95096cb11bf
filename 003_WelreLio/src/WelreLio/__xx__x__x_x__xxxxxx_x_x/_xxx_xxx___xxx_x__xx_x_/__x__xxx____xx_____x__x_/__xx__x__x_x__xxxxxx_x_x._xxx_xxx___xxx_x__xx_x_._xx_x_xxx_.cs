/*
 * Maps raw integer codes onto typed enumeration values and reads string constants through a small
 * XOR-based decoder. Each Convert method is an independent switch with its own fallback for
 * unknown codes, so callers can pass unvalidated input without exceptions. StripPrefix trims a
 * leading marker and a root directory from a path-like string and logs when the marker was
 * present. The logger and the Prefix field are both built from decoded strings at initialization,
 * so Decode has to work before any instance member runs.
 */
using System;
namespace WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.__x__xxx____xx_____x__x_;
#nullable disable
public class ConverterBase
{
  public WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_ ConvertDirection(
    int value)
  {
    // Only 0 and 1 are recognised (to 2 and 3). Any other code yields -1, a value outside the
    // mapped ones, which callers can test for.
    switch (value)
    {
      case 0:
        return (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_) 2;
      case 1:
        return (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_) 3;
      default:
        // unchecked lets the constant -1 be cast even if the enum's underlying type cannot hold
        // it, which would otherwise fail at compile time.
        return unchecked((WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_) (-1));
    }
  }

  public WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x ConvertThickness(
    int value)
  {
    // Codes 0 to 4 shift up by one (for example 3 becomes 4). The fallback is 1, the same as code
    // 0, so unknown input reads as the lowest value.
    switch (value)
    {
      case 0:
        return (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x) 1;
      case 1:
        return (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x) 2;
      case 2:
        return (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x) 3;
      case 3:
        return (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x) 4;
      case 4:
        return (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x) 5;
      default:
        return (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_xx_x__xx_x__xx_xx__x) 1;
    }
  }

  public WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.
    ___xxx_xxx_xxxx_______x_ ConvertLineStyle(
    int value)
  {
    // The fallback equals the result for code 0, so only code 1 gives a different style.
    switch (value)
    {
      case 0:
        return (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.___xxx_xxx_xxxx_______x_) 1;
      case 1:
        return (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.___xxx_xxx_xxxx_______x_) 2;
      default:
        return (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.___xxx_xxx_xxxx_______x_) 1;
    }
  }

  public WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_xx_x__x_x__x_xxx__x__ ConvertKind(
    int value)
  {
    // Codes 1 to 3 pass through unchanged. Everything else, including 0, becomes 0.
    switch (value)
    {
      case 1:
        return (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_xx_x__x_x__x_xxx__x__) 1;
      case 2:
        return (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_xx_x__x_x__x_xxx__x__) 2;
      case 3:
        return (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_xx_x__x_x__x_xxx__x__) 3;
      default:
        return (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_xx_x__x_x__x_xxx__x__) 0;
    }
  }

  public WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.
    _x____x__xxxxxxx__xxxxxx ConvertShape(
    int value)
  {
    // Codes 0 to 5 map to 1 to 6. Unknown codes share the result of code 0.
    switch (value)
    {
      case 0:
        return (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.
          _x____x__xxxxxxx__xxxxxx) 1;
      case 1:
        return (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.
          _x____x__xxxxxxx__xxxxxx) 2;
      case 2:
        return (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.
          _x____x__xxxxxxx__xxxxxx) 3;
      case 3:
        return (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.
          _x____x__xxxxxxx__xxxxxx) 4;
      case 4:
        return (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.
          _x____x__xxxxxxx__xxxxxx) 5;
      case 5:
        return (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.
          _x____x__xxxxxxx__xxxxxx) 6;
      default:
        return (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.
          _x____x__xxxxxxx__xxxxxx) 1;
    }
  }

  private static string Decode(
    string text,
    string key)
  {
    // The key must have at least four characters or indexing throws. Their sum, cut to 16 bits by
    // the char cast, seeds the mask.
    char chsum = (char) ((int) key[0] + (int) key[1] + (int) key[2] + (int) key[3]);
    char[] chars = text.ToCharArray();
    for (int index = 0; index < chars.Length; ++index)
      chars[index] = (char) ((uint) chars[index] ^ ((uint) chsum + (uint) index * 7U) % (uint) byte.MaxValue);
    return new string(chars);
  }

  public WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.
    _xx_x___x_xx_x_x__xx_x ConvertMeaning(
    int value)
  {
    // Codes 1 to 3 pass through. Any other value, 0 included, falls back to 1.
    switch (value)
    {
      case 1:
        return (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.
          _xx_x___x_xx_x_x__xx_x) 1;
      case 2:
        return (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.
          _xx_x___x_xx_x_x__xx_x) 2;
      case 3:
        return (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.
          _xx_x___x_xx_x_x__xx_x) 3;
      default:
        return (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.
          _xx_x___x_xx_x_x__xx_x) 1;
    }
  }

  public string StripPrefix(
    string value,
    string root = null)
  {
    // value must not be null, or StartsWith throws.
    if (value.StartsWith(ConverterBase.
      Prefix))
    {
      value = value.Substring(
        ConverterBase.Prefix.Length);
      // Only when the prefix was found is one trailing character removed, if it matches the
      // decoded one-character marker.
      if (value.EndsWith(
        ConverterBase.Decode(
          "\0",
          "¡¢£¤¥¦§¨©ªÔÄ¶\x0001xv\x0003Ø\x0005\x0006"))) 
        value = value.Substring(0, 
          value.Length - 1);
      // The decoded format string is filled with the already stripped value and passed to the
      // logger together with 98.
      this.logger.
        _x__xxx_xx_______x_xxxx_(WelreLio.__xxx_xxxxx_xxxx__xxx_.
          ____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.
          ___xxx__xxx_xx__xxxx__x(
            ConverterBase.Decode(
              "î¦¹¾´©\u0083\u0089Ô¬jduwhU\u0002yZ!i 6*\rL\u0003\u0008îêãóð\u008A\u008BüÜ·ç¢º¿\u0082\u009E\u0098\u0097n=.n,^",
              "·ZÅä5\u0089×+4P"), new object[] { value }), 98);
    }
    // The root is removed only when a separator directly follows it. With root "C:\data",
    // "C:\data\a.txt" becomes "a.txt", while "C:\database" and "C:\data" stay as they are.
    if (root != null && root.Length > 0 && 
      value.IndexOf(root) == 0 && value.Length > root.Length &&
      (value[root.Length] == '/' || value[root.Length] == '\\'))
      value = value.Substring(
        root.Length + 1);
    return value;
  }

  public System.Nullable<
    WelreLio._xx_xx_xx_x_x_xx_x___xxx.__xxxx_xxxxxx_x__xxxxx>
    ConvertColor(
    int color)
  {
    // A code of 0 means no colour and returns null, so 0 can never produce a real colour.
    if (color == 0)
      return new System.Nullable<WelreLio._xx_xx_xx_x_x_xx_x___xxx.__xxxx_xxxxxx_x__xxxxx>();
    // The code is passed through the static factory once, then again together with 255.
    return new System.Nullable<WelreLio._xx_xx_xx_x_x_xx_x___xxx.__xxxx_xxxxxx_x__xxxxx>(WelreLio.
        _xx_xx_xx_x_x_xx_x___xxx.__xxxx_xxxxxx_x__xxxxx._______x_xx____x______(
      byte.MaxValue,
      WelreLio._xx_xx_xx_x_x_xx_x___xxx.__xxxx_xxxxxx_x__xxxxx._______x_xx____x______(
        color)));
  }

  /// <summary>
  /// The logger is created in a field initializer, before any constructor body, using the static
  /// Decode.
  /// </summary>
  protected readonly WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx.
    ILogger
    logger = WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx.
      _xx_x_xxxxxxxx__x__x.__x__xxxxx_xxx____x__x__(
    Decode(
      "ÆñÅåÜÔÕ\u00ADä\u0092·\u00AD\u0083Ã°\u009AwkT`|NLZ\\'g\u001380\u0013\t\u0001\u000Eäúü¸ßÖÊÛ×ø\u0083¯¡½\u00A0\u0085\u009F\u0096edzznaKB]",
      "åÁB¨l\\XÁ½WtN¡\u008Cþ"));
  protected static readonly System.DateTime UnixEpoch = 
    new System.DateTime(1970, 01, 01, 0, 0, 0, System.DateTimeKind.Utc);

  /// <summary>
  /// StripPrefix compares against this field. Decode uses no static fields, so it can run here
  /// regardless of initialization order.
  /// </summary>
  protected static readonly string Prefix = 
    ConverterBase.Decode("", "\u0018÷¦,¤\n/");
}
