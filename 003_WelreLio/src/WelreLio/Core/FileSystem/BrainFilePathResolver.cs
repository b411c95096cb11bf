using System;
using System.IO;
using WelreLio.Core.Model;

namespace WelreLio.Core.FileSystem
{
    /// <summary>
    /// Where the files of a brain lie under a base folder: each entity with files has a folder
    /// named by its id, holding its note (notes.html), its icon (Icon.png) and its attached files.
    /// </summary>
    public class BrainFilePathResolver
    {
        public const string NotesFileName = "notes.html";

        public const string IconFileName = "Icon.png";

        public string BaseDirectory { get; }

        public BrainFilePathResolver(string baseDirectory)
        {
            BaseDirectory = baseDirectory;
        }

        public string ResolveAttachmentsDirectory(Guid id)
        {
            return Path.Combine(BaseDirectory, id.ToString());
        }

        public string ResolveFullAttachmentLocation(Attachment a)
        {
            return Path.Combine(ResolveAttachmentsDirectory(a.SourceId), a.Location);
        }

        public string ResolveNotesFilePath(Guid thoughtId)
        {
            return Path.Combine(ResolveAttachmentsDirectory(thoughtId), NotesFileName);
        }

        public string ResolveThoughtIconFilePath(Guid thoughtId)
        {
            return Path.Combine(ResolveAttachmentsDirectory(thoughtId), IconFileName);
        }
    }
}
