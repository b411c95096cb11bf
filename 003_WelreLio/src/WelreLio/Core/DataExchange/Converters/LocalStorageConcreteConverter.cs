/*
 * Maps integer codes read from local storage onto the program's enums, turns stored ARGB integers
 * into optional opaque colors, and trims note text before it is stored. Each enum converter is a
 * standalone switch that falls back to a fixed value for any unrecognised code, so none of them
 * throws. Some literals and the logger name are produced at run time by the private DecodeString
 * transform. The only instance state is the logger, which ConvertNoteTextToStorage writes to.
 */
using System;
using WelreLio.Core.Enums;
using WelreLio.Core.Enums.Links;
using WelreLio.Drawing;
using WelreLio.Sys.Logging;

namespace WelreLio.Core.DataExchange.Converters
{
    public class LocalStorageConcreteConverter
    {
        /// <summary>
        /// Codes 0 and 1 are the only recognised ones; every other value, including negatives,
        /// yields Unknown rather than a default meaning.
        /// </summary>
        public LinkMeaning ConvertToLinkMeaning(int value)
        {
            switch (value)
            {
                case 0:
                    return LinkMeaning.Primary;
                case 1:
                    return LinkMeaning.Secondary;
                default:
                    return LinkMeaning.Unknown;
            }
        }

        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the key's first
        /// four characters; for example, with seed 10 the character at index 2 is XORed with 24.
        /// Keys shorter than four characters throw IndexOutOfRangeException.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public ThoughtKind ConvertToThoughtKind(int value)
        {
            switch (value)
            {
                case 0:
                    return ThoughtKind.Normal;
                case 1:
                    return ThoughtKind.Type;
                case 2:
                    return ThoughtKind.Event;
                case 3:
                    return ThoughtKind.Tag;
                case 4:
                    return ThoughtKind.System;
                // Unknown codes collapse into Normal, so they cannot be told apart from code 0
                // afterwards.
                default:
                    return ThoughtKind.Normal;
            }
        }

        public LinkKind ConvertToLinkKind(int value)
        {
            switch (value)
            {
                case 0:
                    return LinkKind.Normal;
                case 1:
                    return LinkKind.Type;
                default:
                    return LinkKind.Normal;
            }
        }

        public LinkRelation ConvertToLinkRelation(int value)
        {
            switch (value)
            {
                case 1:
                    return LinkRelation.Child;
                case 2:
                    return LinkRelation.Parent;
                case 3:
                    return LinkRelation.Jump;
                // Code 0 is not listed here, so it and every unknown code become NoValue.
                default:
                    return LinkRelation.NoValue;
            }
        }

        public AttachmentType ConvertToAttachmentType(int value)
        {
            switch (value)
            {
                case 0:
                    return AttachmentType.InternalFile;
                case 1:
                    return AttachmentType.ExternalFile;
                case 2:
                    return AttachmentType.ExternalUrl;
                case 3:
                    return AttachmentType.InternalDirectory;
                case 4:
                    return AttachmentType.ExternalDirectory;
                case 5:
                    return AttachmentType.NotesAsset;
                // An unknown code falls back to InternalFile, the same result as code 0.
                default:
                    return AttachmentType.InternalFile;
            }
        }

        public LinkDirection ConvertToLinkDirection(int value)
        {
            switch (value)
            {
                case 1:
                    return LinkDirection.Undirected;
                case 2:
                    return LinkDirection.Forward;
                case 3:
                    return LinkDirection.Backward;
                // Code 1 and all unknown codes, including 0, both give Undirected.
                default:
                    return LinkDirection.Undirected;
            }
        }

        /// <summary>
        /// A null noteText throws on the StartsWith call; a null or empty basePath skips the path
        /// trimming.
        /// </summary>
        public string ConvertNoteTextToStorage(string noteText, string basePath = null)
        {
            if (noteText.StartsWith(DocTypePrefix))
            {
                noteText = noteText.Substring(DocTypePrefix.Length);
                // Drops at most one trailing character, and only when it equals the decoded
                // one-character string.
                if (noteText.EndsWith(DecodeString("_", "Í\u0095SÆ*væ,hT@Ñ\u00A0¤{")))
                {
                    noteText = noteText.Substring(0, noteText.Length - 1);
                }
                _logger.Log(StringFormatter.Format(DecodeString("n&9>4)\u0003\tT,ëçôøéÖ\u0083þÛ¢è¿·©\u008CË\u0082\u008Bnjcsp\n\u000B|\\7g\":?\u0002\u001E\u0018\u0017\u0011¼\u00ADï«ß", "\u0015¬0JÏÈÛ"), new object[] { noteText }), 89);
            }
            // The character right after the base path must be a separator, so with basePath
            // "C:\notes", "C:\notes\a.txt" becomes "a.txt" while "C:\notes2\a.txt" is left
            // unchanged.
            if (basePath != null && basePath.Length > 0 && noteText.IndexOf(basePath) == 0
                && noteText.Length > basePath.Length && (noteText[basePath.Length] == '/' || noteText[basePath.Length] == '\\'))
            {
                noteText = noteText.Substring(basePath.Length + 1);
            }
            return noteText;
        }

        public Color? ConvertIntToColor(int argb)
        {
            // Zero means no color and gives null; any other value is made fully opaque, so
            // 0x00FF0000 becomes opaque red.
            if (argb != 0)
            {
                return Color.FromArgb(255, Color.FromArgb(argb));
            }
            return null;
        }

        /// <summary>
        /// Created from a decoded name during field initialisation, which works because
        /// DecodeString is static.
        /// </summary>
        protected readonly ILogger _logger = LogManager.GetLogger(DecodeString("§\u0092gKbvwK\u0002pU3-a\u0012<\u0010\n7\u0001ãïïûûÆ\u0084ò×Ñ°¨¦¯\u0087\u009B\u0083Ù¼tl}u\u001AmQC_\u0006#=4\u0004\u000B\u001B\u0019\u000FÆêáü", "Àí\u0086¾úe°Ù"));

        protected static readonly DateTime UnixEpoch = new(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        protected static readonly string DocTypePrefix = "";
    }
}
