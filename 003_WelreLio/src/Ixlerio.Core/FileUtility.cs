/*
 * Unpacks every entry of a zip stream under the full path of the target folder. Any entry whose
 * resolved path falls outside that folder stops the whole extraction.
 */
using System.IO.Compression;

namespace Ixlerio.Core
{
    public static class FileUtility
    {
        /// <summary>
        /// Unpacks a zip stream into a folder; an entry whose path would lie outside the folder is
        /// refused.
        /// </summary>
        public static async Task UnzipAsync(Stream zipStream, string destinationDirectory)
        {
            // The trailing separator makes the prefix test exact. With root C:\out\, the target
            // C:\outside\x fails StartsWith, although it would pass against a bare C:\out.
            var root = Path.GetFullPath(destinationDirectory) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(root);
            // leaveOpen is true, so the caller still owns zipStream and must dispose it.
            using var archive = new ZipArchive(zipStream, ZipArchiveMode.Read, true);
            foreach (var entry in archive.Entries)
            {
                var target = Path.GetFullPath(Path.Combine(root, entry.FullName));
                if (!target.StartsWith(root, StringComparison.Ordinal))
                    throw new IOException("The zip entry " + entry.FullName + " lies outside the destination folder.");
                if (entry.FullName.EndsWith("/"))
                {
                    Directory.CreateDirectory(target);
                    continue;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                await using var source = entry.Open();
                await using var destination = File.Create(target);
                await source.CopyToAsync(destination);
            }
        }
    }
}
