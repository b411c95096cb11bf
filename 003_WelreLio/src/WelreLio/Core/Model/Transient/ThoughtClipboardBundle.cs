using System;

namespace WelreLio.Core.Model.Transient
{
    /// <summary>
    /// Thoughts ready to be pasted into a brain: the entity files and note and attachment files
    /// of a folder in the exchange layout that ConversionJob writes.
    /// </summary>
    public class ThoughtClipboardBundle
    {
        public string SourceDirectory { get; }

        /// <summary>
        /// The brain the folder's entities were written for.
        /// </summary>
        public Guid SourceBrainId { get; }

        public ThoughtClipboardBundle(string sourceDirectory, Guid sourceBrainId)
        {
            SourceDirectory = sourceDirectory;
            SourceBrainId = sourceBrainId;
        }
    }
}
