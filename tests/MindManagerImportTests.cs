/*
 * Builds a mind-map .mmap file, a zip holding Document.xml and bin/ files, then imports it and
 * checks through "show" the topics, floating topics, a relationship, a note, a hyperlink, a file
 * attachment and colours. Another case checks that a zip without Document.xml fails. The last
 * check builds an XmlSerializer for each root class in the MMAPclasses namespace.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Serialization;
using Xunit;

namespace WelreLio.Tests
{
    public class MindManagerImportTests
    {
        /// <summary>
        /// OId values are a guid's 16 bytes in Base64, so the relationship's OIdRef attributes can
        /// name the same ids as the topics.
        /// </summary>
        private static string Id(Guid id) => Convert.ToBase64String(id.ToByteArray());

        private static readonly Guid Central = Guid.NewGuid(), Tomatoes = Guid.NewGuid(), Beans = Guid.NewGuid(),
            Cherry = Guid.NewGuid(), Shed = Guid.NewGuid(), Stakes = Guid.NewGuid(), Relation = Guid.NewGuid();

        /// <summary>
        /// The central topic Garden carries a font colour, a fill colour and an image. Tomatoes
        /// carries a note, a hyperlink, a file and the subtopic Cherry. Beans has the floating
        /// topic Stakes, and Shed floats on the central topic. The relationship's group 0 is Cherry
        /// and group 1 is Beans.
        /// </summary>
        private static string Document() => $@"<?xml version=""1.0"" encoding=""UTF-8""?>
<ap:Map xmlns:ap=""http://schemas.mindjet.com/MindManager/Application/2003"" xmlns:cor=""http://schemas.mindjet.com/MindManager/Core/2003"" OId=""{Id(Guid.NewGuid())}"">
 <ap:OneTopic><ap:Topic OId=""{Id(Central)}"">
  <ap:Text PlainText=""Garden""><ap:Font Color=""ff336699""/></ap:Text>
  <ap:Color FillColor=""ffffffcc""/>
  <ap:OneImage><ap:Image><ap:ImageData ImageType=""urn:mindjet:PngImage""><cor:Uri>bin/garden.png</cor:Uri></ap:ImageData></ap:Image></ap:OneImage>
  <ap:SubTopics>
   <ap:Topic OId=""{Id(Tomatoes)}""><ap:Text PlainText=""Tomatoes""><ap:Font/></ap:Text>
    <ap:NotesGroup><ap:NotesXhtmlData><html xmlns=""http://www.w3.org/1999/xhtml""><p>Plant in May</p></html></ap:NotesXhtmlData></ap:NotesGroup>
    <ap:Hyperlink Url=""https://example.org/tomatoes""/>
    <ap:AttachmentGroup><ap:AttachmentData FileName=""plan.txt"" FileSize=""4"" Type=""urn:mindjet:File""><cor:Uri>bin/plan.txt</cor:Uri></ap:AttachmentData></ap:AttachmentGroup>
    <ap:SubTopics><ap:Topic OId=""{Id(Cherry)}""><ap:Text PlainText=""Cherry""/></ap:Topic></ap:SubTopics>
   </ap:Topic>
   <ap:Topic OId=""{Id(Beans)}""><ap:Text PlainText=""Beans""><ap:Font/></ap:Text>
    <ap:FloatingTopics><ap:Topic OId=""{Id(Stakes)}""><ap:Text PlainText=""Stakes""><ap:Font/></ap:Text></ap:Topic></ap:FloatingTopics></ap:Topic>
  </ap:SubTopics>
  <ap:FloatingTopics><ap:Topic OId=""{Id(Shed)}""><ap:Text PlainText=""Shed""><ap:Font/></ap:Text></ap:Topic></ap:FloatingTopics>
 </ap:Topic></ap:OneTopic>
 <ap:Relationships><ap:Relationship OId=""{Id(Relation)}"">
  <ap:ConnectionGroup Index=""0""><ap:Connection><ap:ObjectReference OIdRef=""{Id(Cherry)}""/></ap:Connection></ap:ConnectionGroup>
  <ap:ConnectionGroup Index=""1""><ap:Connection><ap:ObjectReference OIdRef=""{Id(Beans)}""/></ap:Connection></ap:ConnectionGroup>
 </ap:Relationship></ap:Relationships>
</ap:Map>";

        [Fact]
        public void MmapImportsTopicsFloatingTopicRelationshipNoteLinkFileAndImage()
        {
            using var start = new Start();
            var path = Path.Combine(start.Folder, "garden.mmap");
            // The zip entries' paths match the cor:Uri values in Document.xml, so the image and
            // the attachment can be found inside the archive.
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                using (var writer = new StreamWriter(zip.CreateEntry("Document.xml").Open()))
                    writer.Write(Document());
                using (var writer = new StreamWriter(zip.CreateEntry("bin/plan.txt").Open()))
                    writer.Write("dig!");
                using (var writer = new StreamWriter(zip.CreateEntry("bin/garden.png").Open()))
                    writer.Write("PNG");
            }

            var brainId = start.Import(path);
            var garden = start.Run("show", brainId.ToString()).Output;
            Assert.StartsWith("Garden  [", garden);
            // The central topic's font Color is expected as the colour and its FillColor as the
            // background.
            Assert.Contains("colour: #ff336699  background: #ffffffcc", garden);
            Assert.Contains("child: Tomatoes", garden);
            Assert.Contains("child: Beans", garden);
            // A floating topic of the central topic stays apart, unlinked.
            Assert.DoesNotContain("Shed", garden);
            Assert.StartsWith("Shed  [", start.Run("show", brainId.ToString(), start.Find(brainId, "Shed").ToString()).Output);
            // The central topic's image is expected as a file attachment named Icon.png, not by
            // its name in the archive.
            Assert.Contains("attachment (File): Icon.png", garden);
            var tomatoes = start.Run("show", brainId.ToString(), start.Find(brainId, "Tomatoes").ToString()).Output;
            Assert.Contains("child: Cherry", tomatoes);
            // The note keeps the XHTML namespace, which moves onto the p element.
            Assert.Contains("note: <p xmlns=\"http://www.w3.org/1999/xhtml\">Plant in May</p>", tomatoes);
            Assert.Contains("attachment (InternetLink): https://example.org/tomatoes", tomatoes);
            Assert.Contains("attachment (File): plan.txt", tomatoes);
            // The relationship from Cherry (index 0) to Beans (index 1) is expected to make Beans
            // a child of Cherry.
            Assert.Contains("child: Beans", start.Run("show", brainId.ToString(), start.Find(brainId, "Cherry").ToString()).Output);
            // A floating topic of any other topic is a jump from it.
            Assert.Contains("jump: Stakes", start.Run("show", brainId.ToString(), start.Find(brainId, "Beans").ToString()).Output);
        }

        [Fact]
        public void AZipWithoutDocumentXmlIsAnError()
        {
            using var start = new Start();
            var path = Path.Combine(start.Folder, "empty.mmap");
            // The archive holds only an empty readme.txt entry.
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
                zip.CreateEntry("readme.txt");
            var (code, output) = start.Run("import", path);
            Assert.Equal(1, code);
            Assert.Contains("An error occurred", output);
        }

        [Fact]
        public void ASerializerCanBeMadeForEachRootClassOfTheSchema()
        {
            // Collects the non-abstract types in MMAPclasses that declare XmlRootAttribute
            // themselves; inherited attributes are not counted. The Contains check guards against
            // this filter finding nothing.
            var roots = typeof(MMAPclasses.Map).Assembly.GetTypes()
                .Where(t => t.Namespace == "MMAPclasses" && t.IsDefined(typeof(XmlRootAttribute), false) && !t.IsAbstract)
                .ToList();
            Assert.Contains(typeof(MMAPclasses.Map), roots);
            // An XmlSerializer constructor throws InvalidOperationException when it cannot map a
            // type. Collecting the names lets the failure list every bad class at once.
            var failed = roots.Where(t => { try { new XmlSerializer(t); return false; } catch (InvalidOperationException) { return true; } })
                .Select(t => t.Name).ToList();
            Assert.Empty(failed);
        }
    }
}
