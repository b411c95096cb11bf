using System.Text.Json.Serialization;
using Keza.Model;

namespace WelreLio.Core.Model.Transient
{
    /// <summary>
    /// What icon a thought shows, and the facts about it that drawing needs.
    /// </summary>
    public class ThoughtIconInfo
    {
        public ThoughtIconType Type { get; }

        public string StorageLocation { get; }

        public long FileLength { get; }

        public bool HasNote { get; }

        public bool CrossBrainLink { get; }

        public int Version { get; }

        public GlyphIcon Glyph { get; }

        [JsonConstructor]
        public ThoughtIconInfo(ThoughtIconType type, string storageLocation, long fileLength, bool hasNote,
            bool crossBrainLink, int version = 0, GlyphIcon glyph = GlyphIcon.None)
        {
            Type = type;
            StorageLocation = storageLocation;
            FileLength = fileLength;
            HasNote = hasNote;
            CrossBrainLink = crossBrainLink;
            Version = version;
            Glyph = glyph;
        }

        /// <summary>
        /// A symbol of the icon font as the icon.
        /// </summary>
        public ThoughtIconInfo(ThoughtIconType type, GlyphIcon glyph) : this(type, "", 0, false, false, 0, glyph)
        {
        }
    }
}
