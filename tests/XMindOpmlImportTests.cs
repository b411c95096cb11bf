/*
 * Builds XMind archives and OPML files in the test folder, imports them and inspects the resulting
 * brains with show. Topics become parent and child thoughts, and notes become notes. A web href
 * becomes an InternetLink attachment, while an href into the archive becomes a LegacyAttachment
 * whose file is copied into the thought's folder. Relationships become jumps. The same XMind tree
 * is given in both its JSON and its XML form, so one theory checks that the two readers agree.
 * Damaged or empty sources must exit with code 1 and print an error.
 */
using System;
using System.IO;
using System.IO.Compression;
using Xunit;

namespace WelreLio.Tests
{
    public class XMindOpmlImportTests
    {
        /// <summary>
        /// The root topic Garden has two children. Tomatoes carries a web href, a plain note and
        /// the child Cherry. The href of plan.txt points into the archive. A relationship titled
        /// uses runs from Cherry (t3) to plan.txt (t2).
        /// </summary>
        private const string ContentJson = @"[{""id"":""s1"",""title"":""Sheet"",""rootTopic"":{""id"":""r"",""title"":""Garden"",
  ""children"":{""attached"":[
    {""id"":""t1"",""title"":""Tomatoes"",""href"":""https://example.org/tomatoes"",""notes"":{""plain"":{""content"":""Plant in May""}},
     ""children"":{""attached"":[{""id"":""t3"",""title"":""Cherry""}]}},
    {""id"":""t2"",""title"":""plan.txt"",""href"":""xap:attachments/plan.txt""}]}},
  ""relationships"":[{""end1Id"":""t3"",""end2Id"":""t2"",""title"":""uses""}]}]";

        /// <summary>
        /// This is the same tree in XML. The note is an XHTML paragraph, so the assertion on "note:
        /// Plant in May" holds only if the import keeps the text without its p tag.
        /// </summary>
        private const string ContentXml = @"<xmap-content xmlns=""urn:xmind:xmap:xmlns:content:2.0"" xmlns:xlink=""http://www.w3.org/1999/xlink"" version=""2.0"">
 <sheet id=""s1""><topic id=""r""><title>Garden</title><children><topics type=""attached"">
   <topic id=""t1"" xlink:href=""https://example.org/tomatoes""><title>Tomatoes</title>
     <notes><html><xhtml:p xmlns:xhtml=""http://www.w3.org/1999/xhtml"">Plant in May</xhtml:p></html></notes>
     <children><topics type=""attached""><topic id=""t3""><title>Cherry</title></topic></topics></children></topic>
   <topic id=""t2"" xlink:href=""xap:attachments/plan.txt""><title>plan.txt</title></topic>
 </topics></children></topic>
 <relationships><relationship end1=""t3"" end2=""t2""><title>uses</title></relationship></relationships></sheet>
</xmap-content>";

        /// <summary>
        /// The using on the archive disposes it before the caller continues, so the zip is complete
        /// when its path is used. Each archive also holds attachments/plan.txt containing dig!.
        /// </summary>
        private static string MakeXMind(Start start, string contentName, string content)
        {
            var path = Path.Combine(start.Folder, "garden.xmind");
            using var zip = ZipFile.Open(path, ZipArchiveMode.Create);
            // Each entry stream is closed in its own block before the next CreateEntry, because a
            // zip in Create mode lets only one entry be open for writing at a time.
            using (var writer = new StreamWriter(zip.CreateEntry(contentName).Open()))
                writer.Write(content);
            using (var writer = new StreamWriter(zip.CreateEntry("attachments/plan.txt").Open()))
                writer.Write("dig!");
            return path;
        }

        [Theory]
        [InlineData("content.json", ContentJson)]
        [InlineData("content.xml", ContentXml)]
        public void XMindImportsTopicsNoteLinkRelationshipAndFile(string contentName, string content)
        {
            using var start = new Start();
            var brainId = start.Import(MakeXMind(start, contentName, content));

            var garden = start.Run("show", brainId.ToString()).Output;
            Assert.StartsWith("Garden  [", garden);
            Assert.Contains("child: Tomatoes", garden);
            Assert.Contains("child: plan.txt", garden);
            var tomatoes = start.Run("show", brainId.ToString(), start.Find(brainId, "Tomatoes").ToString()).Output;
            Assert.Contains("child: Cherry", tomatoes);
            Assert.Contains("note: Plant in May", tomatoes);
            Assert.Contains("attachment (InternetLink): https://example.org/tomatoes", tomatoes);
            // The uses relationship shows on Cherry as a jump to plan.txt.
            Assert.Contains("jump: plan.txt  [", start.Run("show", brainId.ToString(), start.Find(brainId, "Cherry").ToString()).Output);
            var plan = start.Find(brainId, "plan.txt");
            // The xap: href is listed as a LegacyAttachment, and the archived bytes are copied
            // into Brains/<brain>/<thought>/plan.txt.
            Assert.Contains("attachment (LegacyAttachment): plan.txt", start.Run("show", brainId.ToString(), plan.ToString()).Output);
            Assert.Equal("dig!", File.ReadAllText(Path.Combine(start.DataFolder, "Brains", brainId.ToString(), plan.ToString(), "plan.txt")));
        }

        [Fact]
        public void OpmlImportsNestedOutlinesWithNotesAndUrls()
        {
            using var start = new Start();
            // The home takes its name from the head title. Garden's _note becomes its note, and
            // both URLs of Tomatoes end up on that thought. House has only a title attribute and
            // no text, yet it still names a child.
            var opml = start.Write("feeds.opml", @"<opml version=""2.0""><head><title>Reading</title></head><body>
<outline text=""Garden"" _note=""Plant in May""><outline text=""Tomatoes"" htmlUrl=""https://example.org/tomatoes"" xmlUrl=""https://example.org/feed""/></outline>
<outline title=""House""/></body></opml>");

            var brainId = start.Import(opml);
            var home = start.Run("show", brainId.ToString()).Output;
            Assert.StartsWith("Reading  [", home);
            Assert.Contains("child: Garden", home);
            Assert.Contains("child: House", home);
            var garden = start.Run("show", brainId.ToString(), start.Find(brainId, "Garden").ToString()).Output;
            Assert.Contains("child: Tomatoes", garden);
            Assert.Contains("note: Plant in May", garden);
            var tomatoes = start.Run("show", brainId.ToString(), start.Find(brainId, "Tomatoes").ToString()).Output;
            Assert.Contains("https://example.org/tomatoes", tomatoes);
            Assert.Contains("https://example.org/feed", tomatoes);
        }

        /// <summary>
        /// The three cases are a .xmind file that is not a zip, an outline element that is never
        /// closed, and an OPML body with no outlines.
        /// </summary>
        [Theory]
        [InlineData("bad.xmind", "not a zip")]
        [InlineData("bad.opml", "<opml><body><outline text=\"x\">")]
        [InlineData("empty.opml", "<opml><body></body></opml>")]
        public void ADamagedOrEmptySourceIsAnError(string name, string text)
        {
            using var start = new Start();
            var (code, output) = start.Run("import", start.Write(name, text));
            Assert.Equal(1, code);
            Assert.Contains("An error occurred", output);
        }
    }
}
