/*
 * Imports a small tree of .md notes in the "Markdown Files" and "Obsidian Vault" formats, then
 * checks what "show" and "search" print. Subfolders and notes become thoughts, links become child
 * or jump links, #tags become parent thoughts, and embedded images become attachments. Further
 * cases check that web links, #anchors and percent-escaped paths create no extra thoughts, that a
 * shared image is copied per note, and that a folder with no .md file fails.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace WelreLio.Tests
{
    public class MarkdownImportTests
    {
        private static string WriteNotes(Start start)
        {
            // Home holds front-matter tags, a wiki link, a relative Markdown link, an inline tag,
            // and a %% comment that hides a wiki link. Tomatoes embeds photo.png, which is stored
            // under attachments/ and found by name alone.
            start.Write("Notes/Home.md", "---\ntags: [plants]\n---\n# Home\n\nStart at [[Tomatoes]] and see [Beans](Garden/Beans.md). #project\n%% a hidden [[Secret]] %%\n");
            start.Write("Notes/Garden/Tomatoes.md", "# Tomatoes\n\nPlant in May. ![[photo.png]] #plants/veg\n");
            start.Write("Notes/Garden/Beans.md", "Beans climb.\n");
            start.Write("Notes/attachments/photo.png", "PNG");
            return Path.Combine(start.Folder, "Notes");
        }

        [Fact]
        public void MarkdownFolderImportsNotesFoldersLinksTagsAndImage()
        {
            using var start = new Start();
            var brainId = start.Import(WriteNotes(start), "--as", "Markdown Files");

            var notes = start.Run("show", brainId.ToString()).Output;
            Assert.StartsWith("Notes  [", notes);
            Assert.Contains("child: Garden", notes);
            var home = start.Run("show", brainId.ToString(), start.Find(brainId, "Home").ToString()).Output;
            Assert.Contains("child: Tomatoes", home);
            Assert.Contains("child: Beans", home);
            // Both the inline #project tag and the front-matter plants tag are expected as
            // parents. The front matter stays in the note text, which therefore starts with "---".
            Assert.Contains("parent: project", home);
            Assert.Contains("parent: plants", home);
            Assert.Contains("note: ---", home);
            var tomatoes = start.Run("show", brainId.ToString(), start.Find(brainId, "Tomatoes").ToString()).Output;
            // The nested tag plants/veg is expected to make veg a parent of Tomatoes and a child
            // of plants.
            Assert.Contains("parent: veg", tomatoes);
            Assert.Contains("attachment (Image): photo.png", tomatoes);
            Assert.Contains("child: veg", start.Run("show", brainId.ToString(), start.Find(brainId, "plants").ToString()).Output);
        }

        [Fact]
        public void ObsidianVaultLinksNotesAsJumpsAndDropsComments()
        {
            using var start = new Start();
            // The same notes imported in the vault format are expected to show links as jumps, to
            // drop the %% comment so that Secret is neither shown nor searchable, and to turn the
            // image into its own "photo" thought carrying a File attachment.
            var brainId = start.Import(WriteNotes(start), "--as", "Obsidian Vault");

            var home = start.Run("show", brainId.ToString(), start.Find(brainId, "Home").ToString()).Output;
            Assert.Contains("jump: Tomatoes", home);
            Assert.DoesNotContain("Secret", home);
            Assert.Contains("Nothing found.", start.Run("search", brainId.ToString(), "secret").Output);
            Assert.Contains("attachment (File): photo.png", start.Run("show", brainId.ToString(), start.Find(brainId, "photo").ToString()).Output);
        }

        [Fact]
        public void WebLinksAnchorsAndEscapedImagePathsMakeNoStrayThoughts()
        {
            using var start = new Start();
            // Neither the web link, the #Care anchor nor the #water anchor may add a thought. The
            // %20 in the image path must resolve to the file "my photo.png".
            start.Write("Web/Home.md", "See [site](https://example.org/readme.md), [[Beans#Care]] and [water](Beans.md#water). ![pic](attachments/my%20photo.png) #real\n");
            start.Write("Web/Beans.md", "Beans climb.\n");
            start.Write("Web/attachments/my photo.png", "PNG");
            var brainId = start.Import(Path.Combine(start.Folder, "Web"), "--as", "Markdown Files");

            var home = start.Run("show", brainId.ToString(), start.Find(brainId, "Home").ToString()).Output;
            Assert.Contains("parent: real", home);
            Assert.Contains("attachment (Image): my photo.png", home);
            foreach (var stray in new[] { "readme", "Care", "water" })
                Assert.Contains("Nothing found.", start.Run("search", brainId.ToString(), stray).Output);
        }

        [Theory]
        [InlineData("Markdown Files")]
        [InlineData("Obsidian Vault")]
        public void AnImageInTwoNotesPointsAtEachNotesOwnCopy(string format)
        {
            using var start = new Start();
            start.Write("Two/A.md", "A ![[photo.png]]\n");
            start.Write("Two/B.md", "B ![[photo.png]]\n");
            start.Write("Two/attachments/photo.png", "PNG");
            var brainId = start.Import(Path.Combine(start.Folder, "Two"), "--as", format);

            // Pulls the 36-character guid that follows md-images/ out of a note's output.
            // Comparing the guids of A and B shows that each note points at its own copy of
            // photo.png.
            string Embed(string name) => Regex.Match(start.Run("show", brainId.ToString(), start.Find(brainId, name).ToString()).Output,
                @"md-images/([0-9a-f-]{36})").Groups[1].Value;
            Assert.NotEqual("", Embed("A"));
            Assert.NotEqual(Embed("A"), Embed("B"));
        }

        [Fact]
        public void AFolderWithoutMarkdownGivesTheConvertersMessage()
        {
            using var start = new Start();
            start.Write("Plain/readme.txt", "x");
            // The folder holds only a .txt file, so the run must fail and print the converter's
            // message about missing Markdown files.
            var (code, output) = start.Run("import", Path.Combine(start.Folder, "Plain"), "--as", "Markdown Files");
            Assert.Equal(1, code);
            Assert.Contains("no Markdown (.md) files", output);
        }
    }
}
