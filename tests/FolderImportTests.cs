/*
 * Checks the "--as Folders" import of a directory tree. Each folder becomes a thought that is a
 * child of its parent folder's thought, and each file becomes an attachment copied into the
 * brain's data folder. A folder laid out like a brain's own data, an empty folder and a missing
 * path must all end with exit code 1.
 */
using System.IO;
using Xunit;

namespace WelreLio.Tests
{
    public class FolderImportTests
    {
        [Fact]
        public void FolderTreeImportsAThoughtForEachFolderWithItsFiles()
        {
            using var start = new Start();
            start.Write("Projects/readme.txt", "a");
            start.Write("Projects/Garden/plan.txt", "b");
            start.Write("Projects/Garden/Seeds/list.csv", "c");
            // House is created with no files, so the test expects an empty subfolder to still
            // become a child thought.
            Directory.CreateDirectory(Path.Combine(start.Folder, "Projects", "House"));

            var brainId = start.Import(Path.Combine(start.Folder, "Projects"), "--as", "Folders");
            var projects = start.Run("show", brainId.ToString()).Output;
            Assert.StartsWith("Projects  [", projects);
            Assert.Contains("child: Garden", projects);
            Assert.Contains("child: House", projects);
            Assert.Contains("attachment (File): readme.txt", projects);
            var garden = start.Run("show", brainId.ToString(), start.Find(brainId, "Garden").ToString()).Output;
            Assert.Contains("child: Seeds", garden);
            Assert.Contains("attachment (File): plan.txt", garden);
            var seeds = start.Find(brainId, "Seeds");
            // Copied files are expected under DataFolder/Brains/<brain id>/<thought id>/ with
            // their content unchanged.
            Assert.Equal("c", File.ReadAllText(Path.Combine(start.DataFolder, "Brains", brainId.ToString(), seeds.ToString(), "list.csv")));

            // The same folder given with a trailing separator must import the same tree.
            var typed = start.Import(Path.Combine(start.Folder, "Projects") + Path.DirectorySeparatorChar, "--as", "Folders");
            Assert.Contains("child: Garden", start.Run("show", typed.ToString()).Output);
        }

        [Fact]
        public void ABrainsDataFolderIsRefused()
        {
            using var start = new Start();
            // A THOUGHTS.tbl file in this nested layout marks the folder as a brain's data, which
            // the import must refuse.
            start.Write("Old/Old_brain/brain_cdbb/THOUGHTS.tbl", "");
            var (code, output) = start.Run("import", Path.Combine(start.Folder, "Old"), "--as", "Folders");
            Assert.Equal(1, code);
            Assert.Contains("holds a brain's data", output);
        }

        [Fact]
        public void AnEmptyFolderOrAMissingPathIsAnError()
        {
            using var start = new Start();
            Directory.CreateDirectory(Path.Combine(start.Folder, "empty"));
            Assert.Equal(1, start.Run("import", Path.Combine(start.Folder, "empty"), "--as", "Folders").Code);
            var (code, output) = start.Run("import", Path.Combine(start.Folder, "missing"), "--as", "Folders");
            Assert.Equal(1, code);
            Assert.Contains("Error:", output);
        }
    }
}
