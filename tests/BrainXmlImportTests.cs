/*
 * Exercises the XML brain import end to end. Each test writes an export into the Start folder,
 * imports it with Start.Import or Start.Run, and then checks the text the "show" command prints.
 * The large sample covers thoughts, links with each dir value, an escaped HTML note, file and
 * internet-link attachments, an attachment on a link, and a file that does not exist. The smaller
 * cases cover a folder attachment, a note link into a second brain, and truncated XML.
 */
using System;
using System.IO;
using System.Net;
using WelreLio.Sys;
using Xunit;

namespace WelreLio.Tests
{
    public class BrainXmlImportTests
    {
        /// <summary>
        /// The brain id goes into the Source guid so the id returned by the import can be compared
        /// with it. File locations are relative to fileRoot, so A1 is read from
        /// fileRoot/T2/plan.txt. A4 names a file that is never written. A3 hangs on link L4 rather
        /// than on a thought. The entry body is HTML-escaped so the XML parser reads it as text,
        /// not markup.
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
    <Attachment><guid>A4</guid><objectID>T2</objectID><name>gone.txt</name><attachmentType>1</attachmentType><location>T2/gone.txt</location></Attachment>
    <Attachment><guid>A2</guid><objectID>T3</objectID><name>site</name><attachmentType>3</attachmentType><location>https://example.org/beans</location></Attachment>
    <Attachment><guid>A3</guid><objectID>L4</objectID><name>back</name><attachmentType>3</attachmentType><location>https://example.org/back</location></Attachment>
  </Attachments>
</BrainData>";

        [Fact]
        public void XmlImportsThoughtsLinksNoteAndAttachmentsFromAReadOnlyFile()
        {
            using var start = new Start();
            var brainId = Guid.NewGuid();
            start.Write("files/T2/plan.txt", "dig!");
            var path = start.Write("brain.xml", Sample(Path.Combine(start.Folder, "files"), brainId));
            // Making the export read-only checks that the import succeeds without write access to
            // its source.
            File.SetAttributes(path, FileAttributes.ReadOnly);

            Assert.Equal(brainId, start.Import(path));
            // With only a brain id, "show" prints the home thought named by homeThoughtGuid (T1),
            // so the output starts with its name.
            var home = start.Run("show", brainId.ToString()).Output;
            Assert.StartsWith("Home  [", home);
            // L1 runs from Garden to Home with dir 1 and is expected to show Garden as Home's
            // child. L3 (dir 3) is expected to show Beans as a jump.
            Assert.Contains("child: Garden", home);
            Assert.Contains("jump: Beans", home);
            var garden = start.Run("show", brainId.ToString(), start.Find(brainId, "Garden").ToString()).Output;
            Assert.Contains("label: outside", garden);
            Assert.Contains("parent: Home", garden);
            // L2 runs from Garden to Beans with dir 2 and is expected to make Beans a child of
            // Garden.
            Assert.Contains("child: Beans", garden);
            // The note is expected to be the unescaped body with its outer body element removed.
            Assert.Contains("note: <p>Plant in May</p>", garden);
            Assert.Contains("attachment (File): plan.txt", garden);
            // gone.txt has no file under fileRoot, so no attachment for it may appear.
            Assert.DoesNotContain("gone.txt", garden);
            Assert.Contains("https://example.org/beans", start.Run("show", brainId.ToString(), start.Find(brainId, "Beans").ToString()).Output);
        }

        /// <summary>
        /// Builds a minimal brain with one home thought and no links. The entries and attachments
        /// strings are inserted verbatim, so each test supplies only the XML it needs.
        /// </summary>
        private static string Brain(Guid brainId, string homeId, string fileRoot, string entries = "", string attachments = "") =>
            $"<BrainData><Source><guid>{brainId}</guid><name>b</name><homeThoughtGuid>{homeId}</homeThoughtGuid><fileRoot>{fileRoot}</fileRoot></Source>" +
            $"<Thoughts><Thought><guid>{homeId}</guid><name>Home</name></Thought></Thoughts><Links/><Entries>{entries}</Entries><Attachments>{attachments}</Attachments></BrainData>";

        [Fact]
        public void AFolderAttachmentAtTheThoughtsOwnFolderIsImported()
        {
            using var start = new Start();
            var brainId = Guid.NewGuid();
            start.Write("files/T1/a.txt", "hi");
            // The attachment's location is the thought's own folder name, T1, so the whole folder
            // is attached.
            start.Import(start.Write("brain.xml", Brain(brainId, "T1", Path.Combine(start.Folder, "files"), "",
                "<Attachment><guid>A1</guid><objectID>T1</objectID><name>T1</name><attachmentType>1</attachmentType><location>T1</location></Attachment>")));

            var home = start.Run("show", brainId.ToString()).Output;
            // The folder attachment is expected to be listed as a Directory, and the a.txt inside
            // it as a File.
            Assert.Contains("attachment (Directory): T1", home);
            Assert.Contains("attachment (File): a.txt", home);
        }

        [Fact]
        public void ANoteLinkIntoAnotherBrainPointsAtThatBrainsThought()
        {
            using var start = new Start();
            Guid otherId = Guid.NewGuid(), otherHome = Guid.NewGuid(), brainId = Guid.NewGuid();
            start.Import(start.Write("other.xml", Brain(otherId, otherHome.ToString(), start.Folder)));
            var body = WebUtility.HtmlEncode($"<body><a href=\"brain://{otherId}/{otherHome}\">There</a></body>");
            start.Import(start.Write("brain.xml", Brain(brainId, "T1", start.Folder,
                $"<Entry><guid>E1</guid><body>{body}</body><EntryObjects><EntryObject><objectID>T1</objectID></EntryObject></EntryObjects></Entry>")));

            // The thought id is looked up by name rather than reused from otherHome, so the check
            // does not assume the import keeps the XML guid. The link must be rewritten with the
            // short-guid forms of both ids.
            var thoughtId = start.Find(otherId, "Home");
            Assert.Contains($"/{GuidUtility.ToShortGuid(otherId)}/{GuidUtility.ToShortGuid(thoughtId)}/", start.Run("show", brainId.ToString()).Output);
        }

        [Fact]
        public void MalformedXmlIsAnError()
        {
            using var start = new Start();
            // The export stops after an open Thoughts element; the run must exit with code 1 and
            // print an error.
            var (code, output) = start.Run("import", start.Write("brain.xml", "<BrainData><Thoughts>"));
            Assert.Equal(1, code);
            Assert.Contains("Error:", output);
        }
    }
}
