using WelreLio.Core.Model;
using WelreLio.Graphics;

namespace WelreLio.Core.DataExchange.Converters
{
    /// <summary>
    /// Converter for Obsidian Vaults (folders of Markdown files).
    /// Inherits from MarkdownFilesConverter to reuse the Markdown import.
    /// </summary>
    public class ObsidianVaultConverter : MarkdownFilesConverter
    {
        public override string Icon => "fa-solid vault";

        public override string DisplayName=> Localization.GetText("Import.ObsidianVault");

        public override string Description => Localization.GetText("Import.ObsidianVaultDescription");

        public override ImportType ImportType => ImportType.ObsidianVault;

        /// <summary>
        /// Jump links are only the default; a caller can still change NoteLinkCreation after
        /// construction.
        /// </summary>
        public ObsidianVaultConverter() : base()
        {
            // Default to Jumps (NoteLinks).
            this.NoteLinkCreation = NoteLinkType.Jumps;
        }

        /// <summary>
        /// Settings applied after the base initialization take precedence over whatever the base
        /// set while initializing.
        /// </summary>
        public override async Task<InitializationResult> InitializeAsync(string sourcePath, string workingDirectory, Guid userId)
        {
            var initializationResult = await base.InitializeAsync(sourcePath, workingDirectory, userId);
            // Set after the base call so the base initialization cannot reset these
            // Obsidian-specific flags.
            this.IsObsidian = true;
            
            // H1 headers are not used as titles.
            this.UseH1AsTitle = false;

            return initializationResult;
        }
    }
}
