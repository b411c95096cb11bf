/*
 * Tests for importing an old brain format, which arrives either as a zip holding a sample folder
 * and its .brain file, or as a .brain file next to its table folder. Each test gets its own
 * temporary data folder from Start and a sample written by OldBrainFiles.WriteSample. Successful
 * imports are then checked through the text of "show" commands, and failed ones through the exit
 * code and message of "import".
 */
using System;
using System.IO;
using System.IO.Compression;
using Xunit;

namespace WelreLio.Tests
{
    public class OldBrainImportTests
    {
        /// <summary>
        /// Must run after the import. Each thought is looked up by name through "search" via
        /// start.Find, so the sample's thought names must stay unique for Find to pick the right
        /// one.
        /// </summary>
        private static void AssertSampleImported(Start start, Guid brainId)
        {
            var home = start.Run("show", brainId.ToString()).Output;
            Assert.StartsWith("Home  [", home);
            Assert.Contains("child: Garden", home);

            var garden = start.Run("show", brainId.ToString(), start.Find(brainId, "Garden").ToString()).Output;
            Assert.Contains("child: Tomatoes", garden);
            Assert.Contains("child: Beans", garden);
            Assert.Contains("parent: Home", garden);

            var tomatoes = start.Run("show", brainId.ToString(), start.Find(brainId, "Tomatoes").ToString()).Output;
            Assert.Contains("jump: Beans", tomatoes);
            Assert.Contains("note: <p>Plant in May</p>", tomatoes);
            Assert.Contains("attachment (File): plan.txt", tomatoes);

            var beans = start.Run("show", brainId.ToString(), start.Find(brainId, "Beans").ToString()).Output;
            Assert.Contains("attachment (Icon): Icon.png", beans);
            Assert.Contains("parent: Pins", beans);

            // The wallpaper is expected two levels deep, under Brains/<id>/<id> inside the data
            // folder.
            var brainFolder = Path.Combine(start.DataFolder, "Brains", brainId.ToString());
            Assert.True(File.Exists(Path.Combine(brainFolder, brainId.ToString(), "wallpaper.png")));
            // Reuses the Tomatoes output from above, so the event must be listed on that thought.
            Assert.Contains("event: Meeting, 2024-03-01 09:00 to 10:00 at Town hall", tomatoes);
        }

        [Fact]
        public void BrainZipImportsThoughtsLinksNoteFileIconWallpaperAndEvent()
        {
            using var start = new Start();
            var brainId = Guid.NewGuid();
            var folder = Path.Combine(start.Folder, "zip");
            // The .brain file is written inside the folder being zipped, so the archive contains
            // it.
            OldBrainFiles.WriteSample(folder, Path.Combine(folder, "Old.brain"), brainId);
            var zip = Path.Combine(start.Folder, "Old.brainzip");
            ZipFile.CreateFromDirectory(folder, zip);

            Assert.Equal(brainId, start.Import(zip));
            AssertSampleImported(start, brainId);

            // Run is used rather than Import because Import throws on a non-zero exit code, and
            // the second import of the same brain is expected to fail.
            var (code, output) = start.Run("import", zip);
            Assert.Equal(1, code);
            Assert.Contains("imported already", output);
        }

        [Fact]
        public void BrainFileWithTableFolderImportsTheSameWay()
        {
            using var start = new Start();
            var brainId = Guid.NewGuid();
            // The table folder Old_brain sits beside Old.brain, with no zip involved.
            OldBrainFiles.WriteSample(Path.Combine(start.Folder, "Old_brain"), Path.Combine(start.Folder, "Old.brain"), brainId);

            // The other program still has a table open for reading.
            using (File.Open(Path.Combine(start.Folder, "Old_brain", "brain_cdbb", "THOUGHTS.tbl"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                Assert.Equal(brainId, start.Import(Path.Combine(start.Folder, "Old.brain")));
            // The shared read handle has been closed by now, but the import ran while it was open.
            AssertSampleImported(start, brainId);
        }

        [Fact]
        public void BrainFileWithAnH2DatabaseGivesTheConvertersMessage()
        {
            using var start = new Start();
            OldBrainFiles.WriteSample(Path.Combine(start.Folder, "Old_brain"), Path.Combine(start.Folder, "Old.brain"), Guid.NewGuid());
            // Just an empty brain.h2.db under brain_db is enough to make the import fail.
            start.Write("Old_brain/brain_db/brain.h2.db", "");

            var (code, output) = start.Run("import", Path.Combine(start.Folder, "Old.brain"));
            Assert.Equal(1, code);
            Assert.Contains("could not be opened", output);
        }

        [Fact]
        public void BrainZipWithoutABrainFileIsAnError()
        {
            using var start = new Start();
            var folder = Path.Combine(start.Folder, "zip");
            // The .brain file lands outside the zipped folder, so the archive lacks one.
            OldBrainFiles.WriteSample(folder, Path.Combine(start.Folder, "elsewhere.brain"), Guid.NewGuid());
            var zip = Path.Combine(start.Folder, "Old.brainzip");
            ZipFile.CreateFromDirectory(folder, zip);

            var (code, output) = start.Run("import", zip);
            Assert.Equal(1, code);
            Assert.Contains("Brain file not found", output);
        }
    }
}
