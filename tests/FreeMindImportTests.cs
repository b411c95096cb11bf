/*
 * Tests the import of a FreeMind .mm map through the import command: one map exercising nested
 * nodes, colours, a link, a note, an icon and a node named by rich content, and one file that is
 * no map.
 */
using Xunit;

namespace WelreLio.Tests
{
    public class FreeMindImportTests
    {
        /// <summary>
        /// The last node has no TEXT attribute, so its name comes from the NODE rich content: the
        /// img tag is dropped and " Beans" keeps its leading space, which is why the test expects
        /// "child:  Beans" and finds it by " Beans" only through the search suffix.
        /// </summary>
        private const string Map = @"<map version=""1.0.1"">
<node TEXT=""Garden"" COLOR=""#336699"" BACKGROUND_COLOR=""#ffffcc"" ID=""ID_1"">
  <font BOLD=""true"" NAME=""SansSerif"" SIZE=""14""/>
  <node TEXT=""Tomatoes"" POSITION=""right"" FOLDED=""false"" LINK=""https://example.org/tomatoes"" ID=""ID_2"">
    <richcontent TYPE=""NOTE""><html><body><p>Plant in May</p></body></html></richcontent>
    <node TEXT=""Cherry"" ID=""ID_3""><icon BUILTIN=""idea""/></node>
  </node>
  <node POSITION=""left"" ID=""ID_4""><edge COLOR=""#808080""/><cloud/><arrowlink DESTINATION=""ID_2""/>
    <richcontent TYPE=""NODE""><html><body><img src=""beans.png""/> Beans</body></html></richcontent>
  </node>
</node>
</map>";

        [Fact]
        public void MapImportsNestedNodesLinkColoursNoteAndImageIcon()
        {
            using var start = new Start();
            // beans.png sits beside map.mm so the img src resolves; its content needs no valid
            // image here.
            start.Write("beans.png", "png");
            var brainId = start.Import(start.Write("map.mm", Map));

            var garden = start.Run("show", brainId.ToString()).Output;
            Assert.StartsWith("Garden  [", garden);
            // Each six-digit colour is expected back with a leading "00", e.g. #336699 as
            // #00336699.
            Assert.Contains("colour: #00336699  background: #00ffffcc", garden);
            Assert.Contains("child: Tomatoes", garden);
            Assert.Contains("child:  Beans", garden);
            var tomatoes = start.Run("show", brainId.ToString(), start.Find(brainId, "Tomatoes").ToString()).Output;
            Assert.Contains("child: Cherry", tomatoes);
            Assert.Contains("<p>Plant in May</p>", tomatoes);
            Assert.Contains("attachment (InternetLink): https://example.org/tomatoes", tomatoes);
            Assert.Contains("attachment (File): Icon.png", start.Run("show", brainId.ToString(), start.Find(brainId, "Beans").ToString()).Output);
        }

        [Fact]
        public void AFileThatIsNoMapIsAnError()
        {
            using var start = new Start();
            // "<html/>" parses as XML but has no map root, so the import ends with code 1.
            var (code, output) = start.Run("import", start.Write("bad.mm", "<html/>"));
            Assert.Equal(1, code);
            Assert.Contains("An error occurred", output);
        }
    }
}
