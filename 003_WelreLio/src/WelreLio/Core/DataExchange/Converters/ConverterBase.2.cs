/*
 * Maps integer codes from exchanged data to model enums, colours and relative paths, and gives
 * derived converters a shared epoch, a logger and a string decoder. Each To* method is a stateless
 * switch that falls back to a default for unrecognised codes, so bad codes never throw there.
 * StripPathPrefix and the Logger depend on DecodeString, which the static and instance field
 * initialisers call when the type and each instance are set up.
 */
using System;

namespace WelreLio.Core.DataExchange.Converters
{
    public class ConverterBase
    {
        protected static readonly DateTime UnixEpoch = new DateTime(1970,1,1,0,0,0,DateTimeKind.Utc);
		protected static readonly string PathPrefix = DecodeString("\u0089ìÄË®\u00A0³¶ª\u008C\u0083\u009D\u0089-]xr\\WMZTo)?&r'\u0004\u001C\råéúæ³ñÏÂ×Ê´®±¨Í\u0088\u0080\u0087Ñ", "");

		/// <summary>
		/// Any code other than 0 or 1, negative ones included, gives Undefined rather than an
		/// exception.
		/// </summary>
		public Core.Model.Links.LinkDirection ToLinkDirection(int value)
		{
			switch (value)
			{
			default:
				return Core.Model.Links.LinkDirection.Undefined;
			case 0:
				return Core.Model.Links.LinkDirection.OneWay;
			case 1:
				return Core.Model.Links.LinkDirection.TwoWay;
			}
		}

		public Core.Model.ThoughtKind ToThoughtKind(int value)
		{
			switch (value)
			{
			default:
				return Core.Model.ThoughtKind.Normal;
			case 0:
				return Core.Model.ThoughtKind.Normal;
			case 1:
				return Core.Model.ThoughtKind.Type;
			case 2:
				return Core.Model.ThoughtKind.Event;
			case 3:
				return Core.Model.ThoughtKind.Tag;
			case 4:
				return Core.Model.ThoughtKind.System;
			}
		}

		public Core.Model.AccessType ToAccessType(int value)
		{
			switch (value)
			{
			default:
				return Core.Model.AccessType.Public;
			case 0:
				return Core.Model.AccessType.Public;
			case 1:
				return Core.Model.AccessType.Private;
			}
		}

		/// <summary>
		/// 0 has no case of its own, so it and every unknown code yield None; numbering starts at 1
		/// here.
		/// </summary>
		public Core.Model.LinkRelation ToLinkRelation(int value)
		{
			switch (value)
			{
			default:
				return Core.Model.LinkRelation.None;
			case 1:
				return Core.Model.LinkRelation.Child;
			case 2:
				return Core.Model.LinkRelation.Parent;
			case 3:
				return Core.Model.LinkRelation.Jump;
			}
		}

		public Core.Model.AttachmentType ToAttachmentType(int value)
		{
			switch (value)
			{
			default:
				return Core.Model.AttachmentType.InternalFile;
			case 0:
				return Core.Model.AttachmentType.InternalFile;
			case 1:
				return Core.Model.AttachmentType.ExternalFile;
			case 2:
				return Core.Model.AttachmentType.InternalDirectory;
			case 3:
				return Core.Model.AttachmentType.ExternalDirectory;
			case 4:
				return Core.Model.AttachmentType.Url;
			case 5:
				return Core.Model.AttachmentType.Note;
			}
		}

		/// <summary>
		/// Each character is XORed with (seed + 7*i) % 255, where seed is the sum of the first four
		/// key characters, so the key needs at least four; e.g. seed 300 gives mask 45 at i=0 and
		/// 52 at i=1. Applying it twice with the same key restores the text.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			char num = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((num + i * 7) % 255));
			}
			return new string(array);
		}

		/// <summary>
		/// As in ToLinkRelation, 0 is not a case, so 0 and unknown codes fall back to Thin.
		/// </summary>
		public Core.Model.LinkThickness ToLinkThickness(int value)
		{
			switch (value)
			{
			default:
				return Core.Model.LinkThickness.Thin;
			case 1:
				return Core.Model.LinkThickness.Thin;
			case 2:
				return Core.Model.LinkThickness.Medium;
			case 3:
				return Core.Model.LinkThickness.Thick;
			}
		}

		/// <summary>
		/// path must not be null. The prefix step runs first, so a root is matched against the
		/// already shortened path.
		/// </summary>
		public string StripPathPrefix(string path, string root = null)
		{
			if (path.StartsWith(PathPrefix))
			{
				path = path.Substring(PathPrefix.Length);
				// Drops just one trailing character when the path ends with the decoded marker.
				if (path.EndsWith(DecodeString("2", "þ⣀ჾ⯩Ⳉ⟶ⱰᏨ᷍ẎỆ➭✋̲℮ⷶ⼵㷓㿣㗐㋚㫺㣴㍣㩌㷟㏝㉨㰮㸟㤎㜿㏢㴏㻨㝱㵸㵼㽰Ὤᘪᤘ᱐ᶏ᬴ᰍᎡᚒᩆᨧᮜ⓲Ⴣ⎔⍒⭟⇓▖≈⑨⑪⑦♨╀☆⅂℔ℨⰦⶌ⸞⼐㏦㣤㷆㿬㝪㉠㉾㟈㩞㣴㹶㻾㿠㕆Ἆᐾἴὺᙶἰᒲᓚ᥊ᴀᶎ㉐")))
				{
					path = path.Substring(0, path.Length - 1);
				}
				Logger.Write(WelreLio.Sys.Logging.LogText.Format(DecodeString("?ǑǒǑǒٟʾɷē䏿񛛓۫Փ٨ޑ\u0C71\u0BEBஓ\u0C33\u0B2Aஐஔৰ৻\u09a6৩ৠĥª\u3242䪬ઐ\u0ABF\u0AF7\u36bc\u7eb2\u39eaஊ\u0BD2➬❤䪬", "¦ç_ö±\u0087"), new object[]
				{
					path
				}), 98);
			}
			// The root is removed only when a / or \ follows it, so root C:\data turns
			// C:\data\a.txt into a.txt but leaves C:\database unchanged.
			if (!((root?.Length ?? 0) == 0) && (path.IndexOf(root) == 0) && path.Length > root.Length && (path[root.Length] == '/' || path[root.Length] == '\\'))
			{
				path = path.Substring(root.Length + 1);
			}
			return path;
		}

		public WelreLio.Media.ColourDataType? ToColour(int argb)
		{
			// Only exactly 0 means no colour; any other value, even one whose alpha byte is 0,
			// becomes fully opaque through the 255 alpha passed to FromArgb.
			if (argb != 0)
			{
				return new WelreLio.Media.ColourDataType?(WelreLio.Media.ColourDataType.FromArgb(255, WelreLio.Media.ColourDataType.FromArgb(argb)));
			}
			return null;
		}

		/// <summary>
		/// Instance field, so its initialiser runs for every converter object before the
		/// constructor body.
		/// </summary>
		protected readonly WelreLio.Sys.Logging.ILogger Logger = WelreLio.Sys.Logging.LogManager.GetLogger(DecodeString("²\u0085\u0091¹qkxv1eBF^l\r1#? \u0014\u0010\u0012àæèó³çÄÜÏ¥µº°®\u0090Ä³\u008Aan`-XB^P{P(#18\u0016\u0006\u00025\u001Föé", "¸\u0098³áØáÔ@¢"));
	}
}
