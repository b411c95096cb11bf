/*
 * Runs the store commands through a disposable Start fixture and checks their exit codes and
 * printed output. Each test imports a text outline, then runs brains, search or show. The checks
 * cover the brain listing, searches inside one brain, and the files the import leaves in the
 * per-brain folder and in the Sync folder.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace WelreLio.Tests
{
    public class StoreTests
    {
        [Fact]
        public void ImportedBrainIsListedAndFoundByPartOfANameFromItsDatabase()
        {
            using var start = new Start();
            var brainId = start.Import(start.Write("garden.txt", "Garden\n\tTomato plants|summer\n\tBeans\n"));

            // Each listing line pairs the brain id with the lower-case name garden, two spaces
            // apart.
            Assert.Contains($"{brainId}  garden", start.Run("brains").Output);
            // Matching ignores case and includes the text after the | on a line, so "SUMMER" also
            // finds Tomato plants, while "tom" leaves out Beans.
            var (_, found) = start.Run("search", brainId.ToString(), "tom");
            Assert.Contains("Tomato plants", found);
            Assert.DoesNotContain("Beans", found);
            Assert.Contains("Tomato plants", start.Run("search", brainId.ToString(), "SUMMER").Output);
            Assert.Contains("Nothing found.", start.Run("search", brainId.ToString(), "cabbage").Output);
        }

        [Fact]
        public void MergeMovesTheNoteFileIntoTheBrainsFolder()
        {
            using var start = new Start();
            var brainId = start.Import(start.Write("note.txt", "Garden\n-Dig in spring\n"));
            var garden = start.Find(brainId, "Garden");

            var brainFolder = Path.Combine(start.DataFolder, "Brains", brainId.ToString());
            Assert.True(File.Exists(Path.Combine(brainFolder, "Brain.db")));
            Assert.Equal("<p>Dig in spring</p>", File.ReadAllText(Path.Combine(brainFolder, garden.ToString(), "notes.html")));
            // Single() also asserts that the import made exactly one folder under Sync.
            var merge = Directory.GetDirectories(Path.Combine(start.DataFolder, "Sync")).Single();
            // After the merge, the thought's folder under Merge holds no files, while the note
            // sits in the brain's own folder.
            Assert.Empty(Directory.GetFiles(Path.Combine(merge, "Merge", garden.ToString())));
        }

        [Fact]
        public void UnknownBrainIsAnError()
        {
            using var start = new Start();
            var unknown = Guid.NewGuid().ToString();
            // A random id that was never imported must fail with exit code 1 for both commands.
            Assert.Equal(1, start.Run("show", unknown).Code);
            Assert.Equal(1, start.Run("search", unknown, "x").Code);
        }
    }
}
