/*
 * Maps integer codes onto several enum types through fixed switch tables, strips a prefix and an
 * optional root folder from paths, and turns a nonzero integer into a nullable value. Each Convert
 * method is stateless and independent, and any unmatched code falls back to a fixed default.
 * String constants are stored encoded and restored by DecodeString. The static LinkPrefix and the
 * per-instance logger are decoded when they are initialized, so StripPrefix always sees the
 * decoded prefix.
 */
namespace WelreLio.Core.DataExchange.Converters
{
    using WelreLio._xxx__xxx__xx__x__x_xxxx;
    using WelreLio.__xxxxxx_x_xxxxx_x_xxx_x;

    public class ValueConverter
    {
        /// <summary>
        /// Code 0 yields 2, code 1 yields 3, and every other code yields -1, so callers can tell an
        /// unknown direction apart from a valid one.
        /// </summary>
        public WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_ ConvertDirection(int value)
        {
            switch (value)
            {
                case 0:
                    return (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_)2;
                case 1:
                    return (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_)3;
                default:
                    // The unchecked context lets the constant -1 convert to the enum even if its
                    // underlying type cannot hold a negative value.
                    return unchecked((WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_)(-1));
            }
        }

        /// <summary>
        /// Shifts codes 0 to 4 up by one, to 1 to 5. Any other code maps to 1, the same result as
        /// code 0, so an unknown code cannot be told apart from 0.
        /// </summary>
        public WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_xxx_x_x__x_xx_x_x_xx ConvertKind(int value)
        {
            switch (value)
            {
                case 0:
                    return (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_xxx_x_x__x_xx_x_x_xx)1;
                case 1:
                    return (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_xxx_x_x__x_xx_x_x_xx)2;
                case 2:
                    return (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_xxx_x_x__x_xx_x_x_xx)3;
                case 3:
                    return (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_xxx_x_x__x_xx_x_x_xx)4;
                case 4:
                    return (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_xxx_x_x__x_xx_x_x_xx)5;
                default:
                    return (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_xxx_x_x__x_xx_x_x_xx)1;
            }
        }

        /// <summary>
        /// Code 1 yields 2; code 0 and every other code yield 1.
        /// </summary>
        public WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxxxx____xx_xx__xxxx__x ConvertType(int value)
        {
            switch (value)
            {
                case 0:
                    return (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxxxx____xx_xx__xxxx__x)1;
                case 1:
                    return (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxxxx____xx_xx__xxxx__x)2;
                default:
                    return (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxxxx____xx_xx__xxxx__x)1;
            }
        }

        /// <summary>
        /// XORing is its own inverse, so running the output through this method again with the same
        /// key gives back the input. The output always has the same length as data. The key must
        /// have at least four characters.
        /// </summary>
        private static string DecodeString(string data, string key)
        {
            // The sum of the first four key characters is cast to char, so a sum above 65535 wraps
            // around.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                // The % operator binds tighter than ^, so each character is XORed with (seed + i *
                // 7) % 255. For example, with a seed of 300 the mask is 45 at index 0, 52 at index
                // 1 and 59 at index 2.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Codes 1 to 3 map to themselves; 0, negative codes and any code above 3 yield 0.
        /// </summary>
        public WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_xxx__xxxx__xx__x_x__x ConvertStyle(int value)
        {
            switch (value)
            {
                case 1:
                    return (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_xxx__xxxx__xx__x_x__x)1;
                case 2:
                    return (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_xxx__xxxx__xx__x_x__x)2;
                case 3:
                    return (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_xxx__xxxx__xx__x_x__x)3;
                default:
                    return (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_xxx__xxxx__xx__x_x__x)0;
            }
        }

        /// <summary>
        /// Shifts codes 0 to 5 up by one, to 1 to 6; any other code yields 1, the same result as
        /// code 0.
        /// </summary>
        public WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.____x________xx____xx ConvertShape(int value)
        {
            switch (value)
            {
                case 0:
                    return (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.____x________xx____xx)1;
                case 1:
                    return (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.____x________xx____xx)2;
                case 2:
                    return (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.____x________xx____xx)3;
                case 3:
                    return (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.____x________xx____xx)4;
                case 4:
                    return (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.____x________xx____xx)5;
                case 5:
                    return (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.____x________xx____xx)6;
                default:
                    return (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.____x________xx____xx)1;
            }
        }

        /// <summary>
        /// Codes 1 to 3 map to themselves; 0 and every other code yield 1, the same result as code
        /// 1.
        /// </summary>
        public WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx ConvertMode(int value)
        {
            switch (value)
            {
                case 1:
                    return (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx)1;
                case 2:
                    return (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx)2;
                case 3:
                    return (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx)3;
                default:
                    return (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx)1;
            }
        }

        /// <summary>
        /// path must not be null. The prefix is removed before the root check, so root is matched
        /// against what remains after the prefix.
        /// </summary>
        public string StripPrefix(string path, string root = null)
        {
            if (path.StartsWith(LinkPrefix))
            {
                path = path.Substring(LinkPrefix.Length);
                // The decoded suffix is a single character, because DecodeString keeps the length
                // of its input, so exactly one trailing character is dropped.
                if (path.EndsWith(DecodeString("w", "Ó®aq%qó\u0019¤ñ\u009Do")))
                {
                    path = path.Substring(0, path.Length - 1);
                }

                // This log call happens only when the prefix was present, and the message is
                // formatted with the path after trimming.
                _logger._x_x__xxx_xx_xx_xx__x_x(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(DecodeString("C}lIAB^&i\u0007>0\u0001\u0003\u0004\t®Åîõ½ÔÊÆÑà·¼º¾\u008F\u008F\u009CÖ Ikb<OERYK/\":aB\u0012@\n", "ã\u0082cG\\RôÌ"), new object[] { path }), 98);
            }

            // The root is removed only when a separator follows it. For example, root "data" turns
            // "data/a.txt" into "a.txt", but leaves "database/x" unchanged, because the character
            // at index 4 is 'b'. A path equal to root is also left as it is.
            if (root != null && root.Length > 0 && path.IndexOf(root) == 0 && path.Length > root.Length && (path[root.Length] == '/' || path[root.Length] == '\\'))
            {
                path = path.Substring(root.Length + 1);
            }

            return path;
        }

        /// <summary>
        /// A nonzero value is first passed to the static method, and that result is passed to the
        /// same method's overload together with 255.
        /// </summary>
        public System.Nullable<WelreLio.__xxxxxx_x_xxxxx_x_xxx_x._xx_x_xx_x_x___xx_xxxx_> ToColor(int value)
        {
            if (value != 0)
            {
                return new System.Nullable<WelreLio.__xxxxxx_x_xxxxx_x_xxx_x._xx_x_xx_x_x___xx_xxxx_>(WelreLio.__xxxxxx_x_xxxxx_x_xxx_x._xx_x_xx_x_x___xx_xxxx_._x______xxxxx__xxx_x_xx_(255, WelreLio.__xxxxxx_x_xxxxx_x_xxx_x._xx_x_xx_x_x___xx_xxxx_._x______xxxxx__xxx_x_xx_(value)));
            }

            // Zero yields null, so no value can ever be built from the code 0.
            return default(System.Nullable<WelreLio.__xxxxxx_x_xxxxx_x_xxx_x._xx_x_xx_x_x___xx_xxxx_>);
        }

        /// <summary>
        /// Each instance creates its own logger through a static factory, with a name produced by
        /// DecodeString.
        /// </summary>
        protected readonly WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_.ILogger _logger = WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._x____xxxx_xxxx__x___.___x_x___x__x____x_xxxx(DecodeString("", "®l£\u0090H\u00A0tÞQF"));
        /// <summary>
        /// Kind is set to Utc, so subtracting this value from other UTC times gives an offset with
        /// no local-time shift.
        /// </summary>
        protected static readonly System.DateTime UnixEpoch = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        /// <summary>
        /// This prefix is decoded once, when the type is initialized, and StripPrefix compares
        /// every incoming path against it.
        /// </summary>
        protected static readonly string LinkPrefix = DecodeString(";ZRY\\^]$8:5\u000F\u001B@\"\u0015áÉàøÉÉ\u0080ÔÌ³å\u0092·±\u0092\u0088\u009A\u008Fp%C}lIXFX':\u007F6.\u0015C", "");
    }
}
