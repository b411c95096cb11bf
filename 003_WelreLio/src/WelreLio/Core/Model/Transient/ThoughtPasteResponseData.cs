namespace WelreLio.Core.Model.Transient
{
    /// <summary>
    /// How many entities a paste or an import added to a brain.
    /// </summary>
    public class ThoughtPasteResponseData
    {
        public int ThoughtCount { get; set; }

        public int LinkCount { get; set; }

        public int AttachmentCount { get; set; }
    }
}
