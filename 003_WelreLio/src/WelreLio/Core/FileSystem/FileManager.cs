using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using WelreLio.Core.Model;
using WelreLio.Sys;

namespace WelreLio.Core.FileSystem
{
    public static class FileManager
    {
        /// <summary>
        /// The longest file name, in UTF-8 bytes, that the file systems take.
        /// </summary>
        private const int MaxFileNameBytes = 255;

        public static string GetNotesFileName(NoteType noteType)
        {
            return BrainFilePathResolver.NotesFileName;
        }

        public static void Unzip(string zipPath, string destinationDirectory)
        {
            ZipFile.ExtractToDirectory(zipPath, destinationDirectory, true);
        }

        /// <summary>
        /// Unpacks a zip whose entries may have names too long for the disk: such a file or folder
        /// name is cut short, keeping its extension and made unique. Returns the changed names,
        /// from the name in the zip to the name written.
        /// </summary>
        public static Dictionary<string, string> UnzipLongPaths(string zipPath, string destinationDirectory,
            Action<int> progress)
        {
            var changes = new Dictionary<string, string>();
            var root = Path.GetFullPath(destinationDirectory);
            using (var archive = ZipFile.OpenRead(zipPath))
            {
                var count = 0;
                foreach (var entry in archive.Entries)
                {
                    var parts = entry.FullName.Replace('\\', '/').Split('/');
                    for (var i = 0; i < parts.Length; i++)
                    {
                        var shortName = ShortenName(parts[i]);
                        if (shortName != parts[i])
                            changes[parts[i]] = shortName;
                        parts[i] = shortName;
                    }
                    var target = Path.GetFullPath(Path.Combine(root, string.Join("/", parts)));
                    if (!target.StartsWith(root, StringComparison.Ordinal))
                        throw new IOException("The zip entry " + entry.FullName + " lies outside the destination folder.");
                    if (entry.FullName.EndsWith("/"))
                    {
                        Directory.CreateDirectory(target);
                    }
                    else
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        entry.ExtractToFile(target, true);
                    }
                    progress?.Invoke(++count * 100 / Math.Max(1, archive.Entries.Count));
                }
            }
            return changes;
        }

        private static string ShortenName(string name)
        {
            if (Encoding.UTF8.GetByteCount(name) <= MaxFileNameBytes)
                return name;
            var extension = Path.GetExtension(name);
            if (Encoding.UTF8.GetByteCount(extension) > 16)
                extension = "";
            var suffix = "~" + GuidUtility.Create(Guid.Empty, name).ToString("N").Substring(0, 8) + extension;
            var stem = name.Substring(0, name.Length - Path.GetExtension(name).Length);
            while (Encoding.UTF8.GetByteCount(stem + suffix) > MaxFileNameBytes)
                stem = stem.Substring(0, stem.Length - 1);
            return stem + suffix;
        }

        /// <summary>
        /// A path with each of its names that was changed on unpacking (see UnzipLongPaths)
        /// replaced by the name written.
        /// </summary>
        public static string GetChangedPath(string path, Dictionary<string, string> changes)
        {
            var parts = path.Replace('\\', '/').Split('/');
            for (var i = 0; i < parts.Length; i++)
            {
                if (changes.TryGetValue(parts[i], out var changed))
                    parts[i] = changed;
            }
            return string.Join("/", parts);
        }

        public static void DeleteDirectory(string path, bool recursive)
        {
            if (Directory.Exists(path))
                Directory.Delete(path, recursive);
        }

        public static string GetFileOrDirectoryName(string path)
        {
            return Path.GetFileName(path.TrimEnd('/', '\\'));
        }

        /// <summary>
        /// Moves or copies a file, making the destination folder and replacing a file there.
        /// </summary>
        public static void MoveOrCopyFile(string source, string destination, bool move)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(destination));
            if (move)
                File.Move(source, destination, true);
            else
                File.Copy(source, destination, true);
        }
    }
}
