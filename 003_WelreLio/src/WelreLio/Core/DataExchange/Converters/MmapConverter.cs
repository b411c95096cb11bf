/*
 * Turns a MindManager .mmap archive into thoughts, links, notes and attachments on a
 * ConversionJob. Convert extracts the archive into the working directory, deserializes
 * Document.xml into a Map, and hands the central topic to AddThoughtsFromTopic. That method
 * recurses through floating topics and subtopics, creating one thought per topic and linking it to
 * its parent. Relationship entries are then turned into extra links, with their endpoints looked
 * up through the same GetGuid mapping used when the thoughts were created. The walk also fills the
 * homeThoughtId and disconnectedTopics fields on the converter instance.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Model;
using System.Collections.Generic;
using WelreLio.Graphics;

namespace WelreLio.Core.DataExchange.Converters
{
	using MMAPclasses;
	using Color = WelreLio.Graphics.Color;

	public class MmapConverter : ConverterBase
	{
		#region Constants

		/// <summary>
		/// Entry inside the extracted archive that Convert deserializes as the map.
		/// </summary>
		private const String MMAP_DOC_FILE = "Document.xml";
		/// <summary>
		/// Thought name used when a topic has no Text element.
		/// </summary>
		private const String TOPIC_DEFAULT_NAME = "Topic";

		#endregion

        #region Attributes
        /// <summary>
        /// Set to the id of the thought created for a topic passed with an empty parent id, which
        /// is the root topic Convert starts from.
        /// </summary>
        Guid homeThoughtId;
        #endregion

        #region Public Methods

        public override string DisplayName
        {
            get { return "MindManager"; }
        }

        public override bool IsConversion
        {
            get { return true; }
        }

        public override String[] FileExtensions
        {
            get { return new String[] { "mmap" }; }
        }

        /// <summary>
        /// Initializes the converter based on the given source and destination paths.
        /// </summary>
		public override InitializationResult Initialize(String sourcePath, String workingDirectory, Guid userId)
		{
            // Initialization here always succeeds, with a fresh random id and a name taken from
            // the source file name without its extension; for example, "Plan.mmap" gives "Plan".
            return InitializationResult.CreateSuccessWithNewUser(Guid.NewGuid(), Path.GetFileNameWithoutExtension(sourcePath), userId);
		}

        /// <summary>
        /// Start the conversion of welrelio at the path given during the Initialize method in the destination path
        /// created as well as in the initialize.
        /// </summary>
		public override ConversionResult Convert(ConversionJob conversionJob)
		{
            // Extraction must come first, because Document.xml and the attachment and image files
            // are all read from the working directory.
            FileManager.Unzip(conversionJob.SourcePath, conversionJob.WorkingDirectory);
            
            Map map;
            Guid firstTopicGuid;
            using (FileStream mmapFileStream = new FileStream(Path.Combine(conversionJob.WorkingDirectory, MMAP_DOC_FILE), FileMode.Open))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Map));
                map = (Map)serializer.Deserialize(mmapFileStream);
            }

            // The root call passes Guid.Empty and NoValue, so the root becomes homeThoughtId and
            // gets no parent link.
            firstTopicGuid = AddThoughtsFromTopic(map.OneTopic.Topic, Guid.Empty, LinkRelation.NoValue, conversionJob);

            if (null != map.Relationships)
            {
                foreach (Relationship relation in map.Relationships.Relationship)
                {
                    // The first two connection groups are the two ends of the link. An OIdRef that
                    // is not a valid Guid makes the Guid constructor throw, and nothing here
                    // catches that.
                    Guid thoughtAGuid = conversionJob.GetGuid(new System.Guid(relation.ConnectionGroup[0].Connection.ObjectReference.OIdRef));
                    Guid thoughtBGuid = conversionJob.GetGuid(new System.Guid(relation.ConnectionGroup[1].Connection.ObjectReference.OIdRef));
                    conversionJob.AddLink(thoughtAGuid, thoughtBGuid);
                }
            }

            // Returns the root thought's id. The second argument is always 0 here.
            return ConversionResult.CreateSuccess(firstTopicGuid, 0);
        }
        #endregion

        #region Supporting Methods
        protected static readonly ILogger logger = LogManager.GetLogger(typeof(MmapConverter).FullName);

        /// <summary>
        /// Ids of non-root thoughts that were reached with relation NoValue and so received no
        /// link; these are the floating topics hosted by the root.
        /// </summary>
        List<Guid> disconnectedTopics = new List<Guid>();

        /// <summary>
        /// Add all the thoughts contained in the topic and its subtopic
        /// </summary>
        Guid AddThoughtsFromTopic(Topic topic, Guid parentGuid, WelreLio.Core.Model.LinkRelation relation, ConversionJob conversionJob)
        {
            string name = (topic.Text == null) ? TOPIC_DEFAULT_NAME : topic.Text.PlainText;
            Thought thought = CreateSimpleThought(name, conversionJob.DestinationBrainId);
            // The topic's OId is mapped through the job, so relationship references in Convert
            // resolve to this same id.
            thought.Id = conversionJob.GetGuid(new Guid(topic.OId));

            if (topic.Text != null && topic.Text.Font?.Color != null)
            {
                // This call and the fill-colour call below sit outside the try, so a bad colour
                // array aborts the whole conversion.
                thought.ForegroundColor = ByteArrayToColor(topic.Text.Font.Color);
            }

            if (topic.Color != null && topic.Color.FillColor != null)
            {
                thought.BackgroundColor = ByteArrayToColor(topic.Color.FillColor);
            }

            // When any note, hyperlink, attachment or image step throws, the remaining steps for
            // this topic are skipped and a warning is logged. The thought and its children are
            // still added.
            try
            {
                if (null != topic.NotesGroup)
                    conversionJob.AddNote(topic.NotesGroup.NotesXhtmlData.Any.InnerXml.ToString(), thought.Id);
                if (null != topic.Hyperlink)
                    conversionJob.AddExternalAttachment(topic.Hyperlink.Url, topic.Hyperlink.Url, thought.Id, true);

                if (null != topic.AttachmentGroup)
                    foreach (AttachmentData attData in topic.AttachmentGroup.AttachmentData)
                    {
                        // Only file-type attachments are imported. Other attachment types are
                        // passed over without a log entry.
                        if (attData.Type == AttachmentType.urnmindjetFile)
                        {
                            string recordedPath = (string)attData.Item;
                            string actualPath = ResolveExtractedPath(conversionJob.WorkingDirectory, recordedPath);
                            if (actualPath == null)
                            {
                                logger.Warn(LogMessage.Create("Skipped an attachment located outside the extracted document."));
                                continue;
                            }
                            conversionJob.AddInternalFileAttachment(actualPath, attData.FileName, System.Convert.ToInt64(attData.FileSize), thought.Id);
                        }
                    }

                // Only PNG images are imported. Each becomes an attachment named "Icon.png", sized
                // from the extracted file on disk.
                if (null != topic.OneImage && topic.OneImage.Image.ImageData.ImageType == ImageType.urnmindjetPngImage)
                {
                    string recordedPath = (string)topic.OneImage.Image.ImageData.Item;
                    string actualPath = ResolveExtractedPath(conversionJob.WorkingDirectory, recordedPath);

                    if (actualPath != null)
                        conversionJob.AddInternalFileAttachment(actualPath, "Icon.png", new FileInfo(actualPath).Length, thought.Id, true);
                    else
                        logger.Warn(LogMessage.Create("Skipped an image located outside the extracted document."));
                }
            }
            catch (Exception)
            {
                logger.Warn(LogMessage.Create("Failed converting one of the notes/attacmnets."));
            }

            //add also floating topics
            //Note that if the floating topics are linked together, the xml will use the normal hierarchy structure
            //and will put the next floating topic as a subtopic
            if (null != topic.FloatingTopics)
            {
                // Floating topics get a Jump link to their host. Under the root they get NoValue
                // instead, which leaves them unlinked and puts them in disconnectedTopics.
                LinkRelation childRelation = LinkRelation.Jump;
                if (parentGuid == Guid.Empty)
                {
                    childRelation = LinkRelation.NoValue;
                }
                foreach (Topic floatingTopic in topic.FloatingTopics.Topic)
                {
                    AddThoughtsFromTopic(floatingTopic, thought.Id, childRelation, conversionJob);
                }
            }

            // Floating topics were already added through recursion before this entity. Subtopics
            // are added after it.
            conversionJob.AddEntity(thought);
            if (parentGuid == Guid.Empty)
            {
                homeThoughtId = thought.Id;
            }
            else
            {
                if (relation != LinkRelation.NoValue)
                    conversionJob.AddLink(parentGuid, thought.Id, LinkMeaning.UserDefined, relation);
                else
                    disconnectedTopics.Add(thought.Id);
            }

            if (null != topic.SubTopics)
                foreach (Topic subTopic in topic.SubTopics.Topic)
                {
                    // Subtopics are always linked to their parent as Child.
                    AddThoughtsFromTopic(subTopic, thought.Id, LinkRelation.Child, conversionJob);
                }
            return thought.Id;
        }

        /// <summary>
        /// Keeps the recorded path from its first "bin" onward and joins it to the working
        /// directory. For example, "C:\x\bin\a.png" under "D:\w" gives "D:\w\bin\a.png". The joined
        /// path is returned only if its full form lies under the working directory; otherwise the
        /// result is null. A path without "bin" makes Substring throw.
        /// </summary>
        private static string ResolveExtractedPath(string workingDirectory, string recordedPath)
        {
            string combinedPath = Path.Combine(workingDirectory, recordedPath.Substring(recordedPath.IndexOf("bin")));
            string basePath = Path.GetFullPath(String.IsNullOrEmpty(workingDirectory) ? "." : workingDirectory);
            // Appending the separator stops a sibling directory such as "D:\w2" from matching the
            // prefix "D:\w". The match ignores case.
            string prefix = basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? basePath : basePath + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(String.IsNullOrEmpty(workingDirectory) ? Path.Combine(".", combinedPath) : combinedPath);
            if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                return null;
            return combinedPath;
        }

        Color ByteArrayToColor(byte[] source)
        {
            // The first four bytes are read as alpha, red, green and blue. A shorter array throws
            // IndexOutOfRangeException.
            return Color.FromArgb(source[0], source[1], source[2], source[3]);
        }

        #endregion
    }
}
