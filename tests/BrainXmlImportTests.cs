using System;
using System.IO;
using Xunit;

namespace WelreLio.Tests
{
    public class BrainXmlImportTests
    {
        /// <summary>
        /// Attachment locations are relative to fileRoot, so T2/plan.txt is read from the files
        /// folder that the test writes. The creation times cover a suffixed form, a plain form and
        /// a missing one. The asserts below fix what the links become: Garden is a child of Home
        /// and the parent of Beans, and Beans is a jump of Home.
        /// </summary>
        private static string Sample(string fileRoot, Guid brainId) => $@"<?xml version=""1.0"" encoding=""UTF-8""?>
<BrainData>
  <Source><guid>{brainId}</guid><name>Xml brain</name><homeThoughtGuid>T1</homeThoughtGuid><fileRoot>{fileRoot}</fileRoot></Source>
  <Thoughts>
    <Thought><guid>T1</guid><name>Home</name><color>0</color><isType>0</isType><creationDateTime>2020-05-01 12:00:00@100</creationDateTime></Thought>
    <Thought><guid>T2</guid><name>Garden</name><color>ff336699</color><isType>0</isType><creationDateTime>2020-05-01 12:00:00</creationDateTime><label>outside</label></Thought>
    <Thought><guid>T3</guid><name>Beans</name><color>0</color><isType>0</isType></Thought>
  </Thoughts>
  <Links>
    <Link><guid>L1</guid><idA>T2</idA><idB>T1</idB><dir>1</dir><meaning>0</meaning><color>0</color><strength>2</strength></Link>
    <Link><guid>L2</guid><idA>T2</idA><idB>T3</idB><dir>2</dir><meaning>0</meaning><color>0</color></Link>
    <Link><guid>L3</guid><idA>T1</idA><idB>T3</idB><dir>3</dir><meaning>0</meaning><color>0</color><name>see also</name></Link>
    <Link><guid>L4</guid><idA>T3</idA><idB>T1</idB><dir>3</dir><isBackward>1</isBackward><color>0</color></Link>
  </Links>
  <Entries>
    <Entry><guid>E1</guid><body>&lt;body&gt;&lt;p&gt;Plant in May&lt;/p&gt;&lt;/body&gt;</body><EntryObjects><EntryObject><objectID>T2</objectID></EntryObject></EntryObjects></Entry>
  </Entries>
  <Attachments>
    <Attachment><guid>A1</guid><objectID>T2</objectID><name>plan.txt</name><attachmentType>1</attachmentType><location>T2/plan.txt</location><dataLength>4</dataLength></Attachment>
    <Attachment><guid>A2</guid><objectID>T3</objectID><name>site</name><attachmentType>3</attachmentType><location>https://example.org/beans</location></Attachment>
  </Attachments>
</BrainData>";

        [Fact]
        public void XmlImportsThoughtsLinksNoteAndAttachmentsFromAReadOnlyFile()
        {
            using var start = new Start();
            var brainId = Guid.NewGuid();
            start.Write("files/T2/plan.txt", "dig!");
            var path = start.Write("brain.xml", Sample(Path.Combine(start.Folder, "files"), brainId));
            // Read-only, so the import must not need write access to its source file.
            File.SetAttributes(path, FileAttributes.ReadOnly);

            Assert.Equal(brainId, start.Import(path));
            var home = start.Run("show", brainId.ToString()).Output;
            // The output starts with Home, which shows that homeThoughtGuid picked the thought
            // shown when no thought is named.
            Assert.StartsWith("Home  [", home);
            Assert.Contains("child: Garden", home);
            Assert.Contains("jump: Beans", home);
            var garden = start.Run("show", brainId.ToString(), start.Find(brainId, "Garden").ToString()).Output;
            Assert.Contains("label: outside", garden);
            Assert.Contains("parent: Home", garden);
            Assert.Contains("child: Beans", garden);
            Assert.Contains("note: <p>Plant in May</p>", garden);
            Assert.Contains("attachment (File): plan.txt", garden);
            // The URL attachment of Beans must come through by its location.
            Assert.Contains("https://example.org/beans", start.Run("show", brainId.ToString(), start.Find(brainId, "Beans").ToString()).Output);
        }

        [Fact]
        public void MalformedXmlIsAnError()
        {
            using var start = new Start();
            // Truncated XML must end with exit code 1 and an error message, with no partial brain
            // reported.
            var (code, output) = start.Run("import", start.Write("brain.xml", "<BrainData><Thoughts>"));
            Assert.Equal(1, code);
            Assert.Contains("Error:", output);
        }
    }
}
