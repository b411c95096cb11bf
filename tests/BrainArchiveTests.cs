/*
 * Tests restoring a .brz archive through the import command. MakeArchive builds the archive by
 * hand from what a plain outline import leaves in the data folder: the JSON files of the single
 * folder under Sync's Merge folder, the brain's folder without its .db files, an attachments.json
 * with one added file record, and that file's text under the thought's id. One test restores into
 * a fresh data folder and expects ids kept, one restores under a thought of another brain and
 * expects new ids, and one feeds files that are no zip or no archive.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.Json;
using Xunit;

namespace WelreLio.Tests
{
    public class BrainArchiveTests
    {
        /// <summary>
        /// A .brz made from a brain that the start imported: its merge output, the brain's note
        /// files, a file attachment "plan.txt" of Tomatoes (stored under fileName) and an empty
        /// access list.
        /// </summary>
        private static string MakeArchive(Start start, string fileName, out Guid brainId, out Guid tomatoes)
        {
            // The tab-indented lines make Tomatoes and Beans children of Garden, and the line
            // starting with "-" becomes Tomatoes' note, which the restore tests later expect as
            // "<p>Plant in May</p>".
            brainId = start.Import(start.Write("garden.txt", "Garden\n\tTomatoes\n\t-Plant in May\n\tBeans\n"));
            tomatoes = start.Find(brainId, "Tomatoes");
            // Single throws unless the import left exactly one folder under Sync.
            var merge = Path.Combine(Directory.GetDirectories(Path.Combine(start.DataFolder, "Sync")).Single(), "Merge");
            var brainFolder = Path.Combine(start.DataFolder, "Brains", brainId.ToString());
            var archive = Path.Combine(start.Folder, "garden.brz");
            using (var zip = ZipFile.Open(archive, ZipArchiveMode.Create))
            {
                // attachments.json is left out here because it is written again below with one
                // more record.
                foreach (var file in Directory.GetFiles(merge, "*.json").Where(f => !f.EndsWith("attachments.json")))
                    zip.CreateEntryFromFile(file, Path.GetFileName(file));
                foreach (var file in Directory.GetFiles(brainFolder, "*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".db")))
                    zip.CreateEntryFromFile(file, Path.GetRelativePath(brainFolder, file).Replace('\\', '/'));
                var attachments = File.ReadAllText(Path.Combine(merge, "attachments.json"));
                // Only the first line of the line-per-record attachments file is read; this record
                // is taken as the template, and its "notes.html" name is the one replaced.
                var attachment = JsonSerializer.Deserialize<JsonElement>(attachments.Split('\n')[0]);
                // The copy is renamed to plan.txt, its type code changed from 6 to 1 in both
                // spellings, and its id replaced by a fresh Guid so it does not clash with the
                // template's record.
                var file2 = attachment.ToString().Replace("notes.html", "plan.txt").Replace("\"TypeInt\":6", "\"TypeInt\":1")
                    .Replace("\"Type\":6", "\"Type\":1").Replace(attachment.GetProperty("Id").GetString(), Guid.NewGuid().ToString());
                using (var writer = new StreamWriter(zip.CreateEntry("attachments.json").Open()))
                    writer.Write(attachments + file2 + "\n");
                // The entry name comes from fileName, not from the record: with "plan.txx" the
                // record still says plan.txt, so the restore has to match the file by a close
                // name.
                using (var writer = new StreamWriter(zip.CreateEntry($"{tomatoes}/{fileName}").Open()))
                    writer.Write("dig!");
                // An empty entry stands for an access list with no entries.
                zip.CreateEntry("access.json");
            }
            return archive;
        }

        [Fact]
        public void RestoreKeepsTheBrainIdThoughtsLinksNoteAndFile()
        {
            using var start = new Start();
            var archive = MakeArchive(start, "plan.txt", out var brainId, out var tomatoes);

            using var other = new Start();
            // A second Start has its own data folder, so the brain id is still free there and the
            // restore must keep it.
            var (code, output) = other.Run("import", archive);
            Assert.Equal(0, code);
            Assert.Contains($"Brain {brainId} \"garden\"", output);
            var shown = other.Run("show", brainId.ToString(), tomatoes.ToString()).Output;
            Assert.Contains("parent: Garden", shown);
            Assert.Contains("note: <p>Plant in May</p>", shown);
            Assert.Contains("attachment (File): plan.txt", shown);
            Assert.Equal("dig!", File.ReadAllText(Path.Combine(other.DataFolder, "Brains", brainId.ToString(), tomatoes.ToString(), "plan.txt")));

            (code, output) = other.Run("import", archive);
            Assert.Equal(1, code);
            Assert.Contains("exists already", output);
        }

        [Fact]
        public void RestoreIntoAnotherBrainRemapsIdsAndFindsAFileUnderACloseName()
        {
            using var start = new Start();
            var archive = MakeArchive(start, "plan.txx", out var gardenBrain, out var tomatoes);
            var shedBrain = start.Import(start.Write("shed.txt", "Shed\n"));
            var shed = start.Find(shedBrain, "Shed");

            // Restoring under Shed puts the archive's thoughts into an existing brain, so their
            // ids are expected to change.
            start.Import(archive, "--into", shedBrain.ToString(), shed.ToString());
            var copy = start.Find(shedBrain, "Tomatoes");
            Assert.NotEqual(tomatoes, copy);
            var shown = start.Run("show", shedBrain.ToString(), copy.ToString()).Output;
            Assert.Contains("parent: Garden", shown);
            Assert.Contains("note: <p>Plant in May</p>", shown);
            // The entry was stored as plan.txx, yet the file is expected under the record's name
            // plan.txt.
            Assert.Equal("dig!", File.ReadAllText(Path.Combine(start.DataFolder, "Brains", shedBrain.ToString(), copy.ToString(), "plan.txt")));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ADamagedZipOrAZipThatIsNoArchiveIsAnError(bool isZip)
        {
            using var start = new Start();
            var path = Path.Combine(start.Folder, "bad.brz");
            // true gives a valid zip holding only readme.txt; false gives a file that is no zip at
            // all.
            if (isZip)
            {
                using var zip = ZipFile.Open(path, ZipArchiveMode.Create);
                zip.CreateEntry("readme.txt");
            }
            else
            {
                File.WriteAllText(path, "no zip");
            }
            var (code, output) = start.Run("import", path);
            Assert.Equal(1, code);
            Assert.Contains("Error:", output);
        }
    }
}
