/*
 * Imports tab-indented text outlines and checks the brains they produce. A line one tab deeper
 * than the line before becomes its child, and a leading # is dropped from the thought's name. A +
 * line adds a link and a - line adds a note to the thought above it. Results are read from the
 * JSON files in the Sync merge folder and from the show command's output. Malformed text must fail
 * without leaving a brain.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace WelreLio.Tests
{
    public class TextOutlineImportTests
    {
        private const string Outline =
            "Projects\n\tGarden\n\t\t#green\n\t\tTomatoes\n\t\t+https://example.org/tomatoes\n\t\t-Plant in May\n\tHouse\nIdeas\n";

        [Fact]
        public void ImportWritesTheOutlineToTheMergeFolderAndTheBrain()
        {
            using var start = new Start();
            var brainId = start.Import(start.Write("outline.txt", Outline));

            var merge = Directory.GetDirectories(Path.Combine(start.DataFolder, "Sync")).Single();
            var thoughts = File.ReadAllLines(Path.Combine(merge, "Merge", "thoughts.json"));
            // Projects, Garden, #green, Tomatoes, House and Ideas make 6 thoughts, and the home
            // added over the roots Projects and Ideas makes 7; the + and - lines attach to
            // Tomatoes instead.
            Assert.Equal(7, thoughts.Length); // 6 lines and a home thought for the two roots
            // The 6 links are home to Projects and Ideas, Projects to Garden and House, and Garden
            // to #green and Tomatoes.
            Assert.Equal(6, File.ReadAllLines(Path.Combine(merge, "Merge", "links.json")).Length);

            var tomatoes = start.Find(brainId, "Tomatoes");
            var (code, shown) = start.Run("show", brainId.ToString(), tomatoes.ToString());
            Assert.Equal(0, code);
            Assert.Contains("parent: Garden", shown);
            Assert.Contains("note: <p>Plant in May</p>", shown);
            Assert.Contains("https://example.org/tomatoes", shown);
        }

        [Fact]
        public void HomeThoughtIsTheOnlyRootOrANewThoughtNamedAfterTheFile()
        {
            using var start = new Start();
            var single = start.Import(start.Write("single.txt", "Root\n\tLeaf\n"));
            // A single root becomes the home thought itself, and show prints the thought's name
            // first, followed by two spaces and a bracket.
            Assert.StartsWith("Root  [", start.Run("show", single.ToString()).Output);

            // With two roots, a new home named after the file (two.txt gives two) is created, and
            // A and B become its children.
            var two = start.Import(start.Write("two.txt", "A\nB\n"));
            var shown = start.Run("show", two.ToString()).Output;
            Assert.StartsWith("two  [", shown);
            Assert.Contains("child: A", shown);
            Assert.Contains("child: B", shown);
        }

        [Fact]
        public void LabelLinesAtTheTopLevelBecomeRoots()
        {
            using var start = new Start();
            // #Plants and #Crops sit at the top level, so they become roots beside Garden; Beans,
            // one tab under #Crops, gets Crops as its parent.
            var brainId = start.Import(start.Write("labels.txt", "#Plants\nGarden\n#Crops\n\tBeans\n"));

            var shown = start.Run("show", brainId.ToString()).Output;
            Assert.Contains("child: Plants", shown);
            Assert.Contains("child: Crops", shown);
            Assert.Contains("parent: Crops", start.Run("show", brainId.ToString(), start.Find(brainId, "Beans").ToString()).Output);
        }

        /// <summary>
        /// One case indents two levels at once; the other has a note with no thought above it to
        /// attach to.
        /// </summary>
        [Theory]
        [InlineData("A\n\t\tB\n")] // two levels deeper
        [InlineData("-note before any thought\n")]
        public void MalformedOutlineGivesTheConvertersErrorAndNoBrain(string text)
        {
            using var start = new Start();
            var (code, output) = start.Run("import", start.Write("bad.txt", text));
            Assert.Equal(1, code);
            Assert.Contains("An error occurred", output);
            // A failed import must not leave a half-made brain behind, so the brains command
            // prints nothing.
            Assert.Equal("", start.Run("brains").Output);
        }
    }
}
