/*
 * Tests the paste command and import with --into, both of which add an outline under a chosen
 * thought of an existing brain, and the errors for an unknown brain or thought.
 */
using System;
using System.Linq;
using Xunit;

namespace WelreLio.Tests
{
    public class PasteTests
    {
        [Fact]
        public void PasteAddsTheOutlineUnderTheThoughtAndReusesAThoughtOfTheSameName()
        {
            using var start = new Start();
            var brainId = start.Import(start.Write("garden.txt", "Garden\n\tTomatoes\nHouse\n"));
            var house = start.Find(brainId, "House");
            var tomatoes = start.Find(brainId, "Tomatoes");

            // "tomatoes" matches the existing Tomatoes despite its case and is linked rather than
            // created, so only Cherry and Windows count as the "2 thoughts"; "-small ones" becomes
            // Cherry's note.
            var (code, output) = start.Run("paste", brainId.ToString(), house.ToString(),
                start.Write("paste.txt", "tomatoes\n\tCherry\n\t-small ones\nWindows\n"));
            Assert.Equal(0, code);
            Assert.Contains("2 thoughts", output);

            var shown = start.Run("show", brainId.ToString(), house.ToString()).Output;
            // The child line carries the existing Tomatoes id, proving reuse rather than a new
            // thought.
            Assert.Contains($"child: Tomatoes  [{tomatoes}]", shown);
            Assert.Contains("child: Windows", shown);
            var cherry = start.Run("show", brainId.ToString(), start.Find(brainId, "Cherry").ToString()).Output;
            Assert.Contains($"parent: Tomatoes  [{tomatoes}]", cherry);
            Assert.Contains("note: <p>small ones</p>", cherry);

            // The same paste again links nothing twice.
            start.Run("paste", brainId.ToString(), house.ToString(), start.Write("again.txt", "Tomatoes\n"));
            var again = start.Run("show", brainId.ToString(), house.ToString()).Output;
            // Exactly one child line for Tomatoes after the second paste.
            Assert.Single(again.Split('\n'), l => l.Contains("child: Tomatoes"));
        }

        [Fact]
        public void ImportIntoABrainLinksTheImportUnderTheThought()
        {
            using var start = new Start();
            var brainId = start.Import(start.Write("garden.txt", "Garden\n"));
            var garden = start.Find(brainId, "Garden");

            // With --into the import reports the target brain's id instead of a new one.
            var into = start.Import(start.Write("shed.txt", "Shed\n\tTools\n"), "--into", brainId.ToString(), garden.ToString());
            Assert.Equal(brainId, into);
            Assert.Contains("child: Shed", start.Run("show", brainId.ToString(), garden.ToString()).Output);
            // One line in the brain list: the import made no second brain.
            Assert.Single(start.Run("brains").Output.Trim().Split('\n'));
        }

        [Fact]
        public void UnknownBrainOrThoughtIsAnError()
        {
            using var start = new Start();
            var brainId = start.Import(start.Write("garden.txt", "Garden\n"));
            var outline = start.Write("paste.txt", "Beans\n");
            var unknown = Guid.NewGuid().ToString();

            var (code, output) = start.Run("paste", brainId.ToString(), unknown, outline);
            Assert.Equal(1, code);
            Assert.Contains("has no thought", output);
            (code, output) = start.Run("import", outline, "--into", unknown, unknown);
            Assert.Equal(1, code);
            Assert.Contains("There is no brain", output);
        }
    }
}
