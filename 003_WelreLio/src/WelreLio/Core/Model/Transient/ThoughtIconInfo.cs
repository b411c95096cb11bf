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

        public ThoughtIconInfo(ThoughtIconType type, string storageLocation, long fileLength, bool hasNote,
            bool crossBrainLink, int version = 0)
        {
            Type = type;
            StorageLocation = storageLocation;
            FileLength = fileLength;
            HasNote = hasNote;
            CrossBrainLink = crossBrainLink;
            Version = version;
        }
    }
}
