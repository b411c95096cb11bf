namespace WelreLio.Core.DataExchange.Converters
{
    /// <summary>
    /// The kind of source an importer takes.
    /// </summary>
    public enum ImportType
    {
        Other,
        XMind,
        Opml,
        MarkdownFiles,
        ObsidianVault
    }
}
