/*
 * Maps integer codes onto enum values for verbs, thought kinds, link directions, link relations,
 * line styles and priorities, and turns a nonzero ARGB integer into a color. Every mapper returns
 * a fixed default for codes it does not list instead of throwing. CleanValue strips a prefix and
 * possibly one trailing character, passes the rest to the logger, and then removes a leading base
 * path along with the separator after it. The constant strings are rebuilt at type initialization
 * by a character-wise XOR routine.
 */
using System;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;
using WelreLio.__xxxxx___xx____x__xx__;
using WelreLio.valleren.__xx_xxxxx___xxxx_x__x_;
using WelreLio.valleren.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______;

namespace WelreLio.valleren._xxx_x_x_xxx_x__x___x.___xxx_x_x___x_xx__
{
	public class ConverterBase
	{
		protected static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		protected static readonly string ErrorPrefix = DecryptString("C2\nñäæõüÐÂÝ×³è\u009A½¹¡\u0098\u0090\u0091n)oel\u000Ci^VK## (M;\u0015\u0004\u0011ðþðÿÒ\u0087ÎÆÍë", "");

		protected readonly ILogger Logger = _xx_x_x__xxx____x_x__._x_x_x_x_x_xx___xxxx_x_x(DecryptString("", "vùÁ\u001EÑ8"));

		public _x__x_x__x___x__xxxx___ ToHttpVerb(int verbIndex)
		{
			// Only 0 and 1 map to concrete verbs, and any other index, including a negative one,
			// gives Unspecified.
			switch (verbIndex)
			{
			case 0:
				return _x__x_x__x___x__xxxx___.Get;
			case 1:
				return _x__x_x__x___x__xxxx___.Post;
			default:
				return _x__x_x__x___x__xxxx___.Unspecified;
			}
		}

		private static string DecryptString(string text, string key)
		{
			// The XOR base is the sum of the first four key characters, truncated to a char.
			char b = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				// Each character is XORed with (base + 7*i) mod 255, so with a base of 100 the
				// character at index 2 uses 114, and running the same key twice restores the text.
				array[i] = (char)(array[i] ^ (int)((uint)(b + i * 7) % 255u));
			}
			return new string(array);
		}

		public _xxx_xxxxxx_x__xx_x_x_x ToThoughtKind(int kind)
		{
			switch (kind)
			{
			case 0:
				return _xxx_xxxxxx_x__xx_x_x_x.Normal;
			case 1:
				return _xxx_xxxxxx_x__xx_x_x_x.Type;
			case 2:
				return _xxx_xxxxxx_x__xx_x_x_x.Event;
			case 3:
				return _xxx_xxxxxx_x__xx_x_x_x.Tag;
			case 4:
				return _xxx_xxxxxx_x__xx_x_x_x.System;
			default:
				return _xxx_xxxxxx_x__xx_x_x_x.Normal;
			}
		}

		public ___xx__x_xx_x__x__xxxxx ToLinkDirection(int direction)
		{
			switch (direction)
			{
			case 0:
				return ___xx__x_xx_x__x__xxxxx.Forward;
			case 1:
				return ___xx__x_xx_x__x__xxxxx.Backward;
			default:
				return ___xx__x_xx_x__x__xxxxx.Forward;
			}
		}

		public _x___x_x__x__xxxx_x_xxx_ ToLinkRelation(int relation)
		{
			switch (relation)
			{
			// Code 0 has no case here and falls through to None like any unlisted value.
			case 1:
				return _x___x_x__x__xxxx_x_xxx_.Child;
			case 2:
				return _x___x_x__x__xxxx_x_xxx_.Parent;
			case 3:
				return _x___x_x__x__xxxx_x_xxx_.Jump;
			default:
				return _x___x_x__x__xxxx_x_xxx_.None;
			}
		}

		public __xx_x_xxx___xxx___xx_ ToLineStyle(int style)
		{
			switch (style)
			{
			case 0:
				return __xx_x_xxx___xxx___xx_.Solid;
			case 1:
				return __xx_x_xxx___xxx___xx_.Dash;
			case 2:
				return __xx_x_xxx___xxx___xx_.Dot;
			case 3:
				return __xx_x_xxx___xxx___xx_.DashDot;
			case 4:
				return __xx_x_xxx___xxx___xx_.DashDotDot;
			case 5:
				return __xx_x_xxx___xxx___xx_.Hidden;
			default:
				return __xx_x_xxx___xxx___xx_.Solid;
			}
		}

		public _x_xx__x___x_x_x_x____x_ ToPriority(int priority)
		{
			switch (priority)
			{
			// Numbering starts at 1, so 0 and anything above 3 fall back to Low.
			case 1:
				return _x_xx__x___x_x_x_x____x_.Low;
			case 2:
				return _x_xx__x___x_x_x_x____x_.Medium;
			case 3:
				return _x_xx__x___x_x_x_x____x_.High;
			default:
				return _x_xx__x___x_x_x_x____x_.Low;
			}
		}

		public string CleanValue(string value, string basePath = null)
		{
			// Only prefixed values are trimmed and logged, and all values still go on to the
			// base-path step.
			if (value.StartsWith(ErrorPrefix))
			{
				value = value.Substring(ErrorPrefix.Length);
				if (value.EndsWith(DecryptString("R", "¶\u0090[Í.\u0087ô«")))
				{
					value = value.Substring(0, value.Length - 1);
				}
				Logger._xxxxxxx__xxxxxxx____xx(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecryptString("", "\u0091*d\u00128"), new object[] { value }), 98);
			}
			// IndexOf returning 0 means the value begins with basePath.
			if (basePath != null && basePath.Length > 0 && value.IndexOf(basePath) == 0)
			{
				// The +1 skips the separator after the base path, so basePath "C:\a" turns
				// "C:\a\b.txt" into "b.txt", and a value equal to basePath becomes empty.
				value = value.Length > basePath.Length ? value.Substring(basePath.Length + 1) : string.Empty;
			}
			return value;
		}

		public _____xx_x_x__xx__xx_x? ToColor(int argb)
		{
			// Zero yields null, and any other value is converted and then rebuilt with
			// byte.MaxValue as the first argument.
			if (argb != 0)
			{
				return _____xx_x_x__xx__xx_x.__x__x_xx__x_xxx_x__x(byte.MaxValue, _____xx_x_x__xx__xx_x.__x__x_xx__x_xxx_x__x(argb));
			}
			return null;
		}
	}
}
