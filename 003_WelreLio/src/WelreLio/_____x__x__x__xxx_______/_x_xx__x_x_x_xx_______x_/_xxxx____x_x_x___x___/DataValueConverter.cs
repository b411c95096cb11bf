/*
 * Translates integer codes from stored data into enum values for link direction, priority,
 * visibility, alignment, line style, line thickness and color, with a fallback for any code a
 * method does not list. CleanValue also strips a marker prefix and a parent path prefix from
 * strings. Literal strings are stored XOR-encoded and turned back into text by Decode when used.
 * No method changes shared state, so calls can come in any order.
 */
using System;
using ColorValue = WelreLio._x__xx________xx___x___x._xx__xxx__x_x______x_;
using ILogger = WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.ILogger;
using LinkDirection = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_;
using Priority = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__;
using Visibility = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._____xx__xxx__xxxx__xxxx;
using Alignment = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_xxxxxx__x_x_x_x__;
using LineStyle = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x_x___x_xx_x__x__x___;
using LineThickness = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___;

namespace WelreLio._____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_._xxxx____x_x_x___x___
{
	public class DataValueConverter
	{
		public LinkDirection ToLinkDirection(int code)
		{
			switch (code)
			{
				case 0:
					return LinkDirection.Forward;
				case 1:
					return LinkDirection.Backward;
				// Any unlisted code, including negative ones, maps to Undefined rather than to a
				// real direction.
				default:
					return LinkDirection.Undefined;
			}
		}

		public Priority ToPriority(int code)
		{
			switch (code)
			{
				case 0:
					return Priority.Lowest;
				case 1:
					return Priority.Low;
				case 2:
					return Priority.Normal;
				case 3:
					return Priority.High;
				case 4:
					return Priority.Highest;
				// An unknown code gets the same result as code 0.
				default:
					return Priority.Lowest;
			}
		}

		public Visibility ToVisibility(int code)
		{
			switch (code)
			{
				case 0:
					return Visibility.Visible;
				case 1:
					return Visibility.Hidden;
				default:
					return Visibility.Visible;
			}
		}

		public Alignment ToAlignment(int code)
		{
			switch (code)
			{
				// Codes here start at 1, so 0 and any other unlisted value give None.
				case 1:
					return Alignment.Left;
				case 2:
					return Alignment.Center;
				case 3:
					return Alignment.Right;
				default:
					return Alignment.None;
			}
		}

		public LineStyle ToLineStyle(int code)
		{
			switch (code)
			{
				case 0:
					return LineStyle.Solid;
				case 1:
					return LineStyle.Dashed;
				case 2:
					return LineStyle.Dotted;
				case 3:
					return LineStyle.DashDot;
				case 4:
					return LineStyle.DashDotDot;
				case 5:
					return LineStyle.Double;
				default:
					return LineStyle.Solid;
			}
		}

		public LineThickness ToLineThickness(int code)
		{
			switch (code)
			{
				// Codes start at 1; 0 and any unlisted value fall back to Thin, the same as code
				// 1.
				case 1:
					return LineThickness.Thin;
				case 2:
					return LineThickness.Medium;
				case 3:
					return LineThickness.Thick;
				default:
					return LineThickness.Thin;
			}
		}

		/// <summary>
		/// value must be non-null, since StartsWith is called on it before anything else.
		/// </summary>
		public string CleanValue(string value, string parentPrefix = null) {
			if (value.StartsWith(MarkerPrefix)) {
				value = value.Substring(MarkerPrefix.Length);
				// The decoded suffix is one character long, so exactly one trailing character is
				// removed.
				if (value.EndsWith(Decode("\u00AD", "Öå\u009B7`Ü"))) {
					value = value.Substring(0, value.Length - 1);
				}
				Logger._____x_x___x_xxxxx_x_x_x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("\"v%", "#õ\u0086."), new object[]{value}), 88);
			}
			// The prefix is removed only when a slash or backslash follows it. With parentPrefix
			// "a", the value "a/b" becomes "b", while "ab" stays unchanged.
			if (parentPrefix != null && parentPrefix.Length > 0 && value.IndexOf(parentPrefix) == 0 && value.Length > parentPrefix.Length && (value[parentPrefix.Length] == '/' || value[parentPrefix.Length] == '\\')) {
				value = value.Substring(parentPrefix.Length + 1);
			}
			return value;
		}

		private static string Decode(string text, string key)
		{
			// The key needs at least four characters, and their sum wraps in the char range.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// % binds tighter than ^, so with seed 10 and i = 2 the mask is (10 + 14) % 255 =
				// 24. XOR undoes itself, so one routine both encodes and decodes.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		public ColorValue? ToColor(int argb)
		{
			// An argb value of 0 means "no color" and gives null.
			if (argb != 0)
			{
				return ColorValue.__xx_xx_xxxx_____xxx_x(255, ColorValue.__xx_xx_xxxx_____xxx_x(argb));
			}
			return null;
		}

		protected readonly ILogger Logger = WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__xx_x_xxxx__x_x_x__x.__xxxxxx__x_x_x__x_x___x(Decode("\u0016!5\u0015,\u0004\u0005\u001DTÂçýó³àÊÆØ\u0085¿\u00AD½½\u008D\u008D\u0094ÖCh`cyQ^TJLh\u000F&:\u000B\u0007H3\u001FñíÐõÏÆÊÕÉ«¹\u0090¸\u0093\u0082", "ã&kÌ á"));

		public DataValueConverter()
		{
		}

		protected static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		protected static readonly string MarkerPrefix = Decode("¼ÛÑØÃßÞ¥¿»¶\u008E\u0094Á¡\u0094aI`xII\0TL3e\u001271\u0012\u0008\u001A\u000Fñ¦ÂòíÊÙÁÙ¤»à·\u00AD\u0094Ä", "");
	}
}
