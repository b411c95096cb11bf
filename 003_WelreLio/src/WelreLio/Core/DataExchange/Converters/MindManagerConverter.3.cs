/*
 * Imports a zipped mind map. ReadMap extracts the archive and deserializes its XML document into
 * an MMAPclasses.Map. Import then walks that tree through ImportTopic, which creates one thought
 * per topic and links it to its parent. Notes, hyperlinks, files and images are attached from the
 * extracted temp directory. Topic and relationship ids both pass through context.MapId, so
 * relationships created after the tree point at the imported thoughts. ExtractText reuses ReadMap
 * to flatten the same tree into plain text without creating anything.
 */
using System;
using System.Collections.Generic;
using System.Text;
namespace WelreLio.Core.DataExchange.Converters {
  public class MindManagerConverter : ImportConverter {
    /// <summary>
    /// Id of the thought imported with an empty parent id, set in ImportTopic.
    /// </summary>
    private System.Guid rootThoughtId;

    /// <summary>
    /// Produced by Decode on every access rather than cached.
    /// </summary>
    public override System.String Name => Decode("", "Óê7ãá\u001C<±¾å");

    public override global::System.Boolean CanImport => true;

    /// <summary>
    /// The seed is the sum of the first four key characters, and character i is XORed with (seed +
    /// 7*i) % 255. For a seed of 300, index 0 uses mask 45 and index 1 uses mask 52. Because XOR
    /// undoes itself, applying it twice with the same key returns the input.
    /// </summary>
    private static System.String Decode(System.String value, System.String key) {
      System.Char seed = (System.Char) ((System.Int32) key[0] + (System.Int32) key[1] + (System.Int32) key[2] + (System.Int32) key[3]);
      System.Char[] chars = value.ToCharArray();
      for (System.Int32 index = 0; index < chars.Length; index++) chars[index] = (System.Char)((System.Int32)chars[index] ^ ((seed + index * 7) % 255));
      return new System.String(chars);
    }

    /// <summary>
    /// Builds a new array on each read, so changing a returned array does not affect later reads.
    /// </summary>
    public override System.String[] FileExtensions {
      get {
        return new System.String[] {
          Decode("pIJB", ""),
        };
      }
    }

    /// <summary>
    /// Gives each import a fresh id and names it after the file: a path ending in Plan.zip yields
    /// the title Plan. The title argument is not used.
    /// </summary>
    public override ImportTarget CreateImportTarget(System.String path, System.String title, System.Guid brainId) {
      return ImportTarget.Create(global::System.Guid.NewGuid(), global::System.IO.Path.GetFileNameWithoutExtension(path), brainId);
    }

    // An import keeps the files in the temp directory itself, where its attachments are read from.
    private global::MMAPclasses.Map ReadMap(global::System.IO.Stream stream, System.String tempDirectory, bool keepFiles = false) {
      // Without keepFiles, the archive goes into a new Guid-named subfolder, so that folder alone
      // can be deleted afterwards. With keepFiles, it is extracted straight into tempDirectory and
      // nothing is deleted.
      System.String extractDirectory = keepFiles ? tempDirectory : global::System.IO.Path.Combine(tempDirectory, global::System.Guid.NewGuid().ToString());
      global::WelreLio.Sys.ZipHelper.Extract(stream, extractDirectory);
      global::MMAPclasses.Map map;
      // Expects DocumentFileName at the extraction root; FileMode.Open throws if it is missing,
      // and this method does not catch that.
      using (global::System.IO.FileStream file = new global::System.IO.FileStream(global::System.IO.Path.Combine(extractDirectory, DocumentFileName), global::System.IO.FileMode.Open, global::System.IO.FileAccess.Read))
      {
        global::System.Xml.Serialization.XmlSerializer serializer = new global::System.Xml.Serialization.XmlSerializer(typeof (global::MMAPclasses.Map));
        map = (global::MMAPclasses.Map)serializer.Deserialize((global::System.IO.Stream) file);
      }
      try {
        // A failed cleanup is only logged, so the map that was already read is still returned.
        if (!keepFiles) global::WelreLio.Core.IO.FileHelper.DeleteDirectory(extractDirectory, true);
      }
      catch {
        Log.Error(global::WelreLio.Sys.Logging.StringFormatter.Format(Decode("«\u0095\u0092oou8kI\rP^.,$2~\u0011\t\u001E\nîúîää\u0084ÏÛË¥¤ºº®\u009AÊ", "r_9â\t\u008D\u0002Bâ") + extractDirectory + Decode("ë", "¤²P\u001Eðì¯"), global::System.Array.Empty<System.Object>()), 81);
      }
      return map;
    }

    /// <summary>
    /// Walks the tree with an explicit stack. Each popped topic pushes its subtopics, then its
    /// floating topics, and only then appends its own text. A parent's text therefore precedes its
    /// descendants', siblings come out in reverse order, and floating topics come before subtopics.
    /// </summary>
    public System.String ExtractText(global::System.IO.Stream stream, System.String tempDirectory) {
      global::MMAPclasses.Map map = ReadMap(stream, tempDirectory);
      System.Text.StringBuilder text = new global::System.Text.StringBuilder();
      global::System.Collections.Generic.Stack<global::MMAPclasses.Topic> topics = new global::System.Collections.Generic.Stack<global::MMAPclasses.Topic>();
      topics.Push(map.OneTopic.Topic);
      while (!global::CSharpMath.Extensions.IsEmpty<global::MMAPclasses.Topic>((global::System.Collections.Generic.IEnumerable<global::MMAPclasses.Topic>)topics)) {
        global::MMAPclasses.Topic topic = topics.Pop();
        if (topic.SubTopics != null) foreach (global::MMAPclasses.Topic subTopic in topic.SubTopics.Topic) topics.Push(subTopic);
        if (topic.FloatingTopics != null) foreach (global::MMAPclasses.Topic floatingTopic in topic.FloatingTopics.Topic) topics.Push(floatingTopic);
        if (topic.Text != null) text.Append(topic.Text.PlainText + Decode("!", ""));
        // A topic with a notes group but no XHTML body is skipped by this null-conditional chain
        // instead of throwing.
        if (topic.NotesGroup?.NotesXhtmlData?.Any?.InnerXml != null) {
          System.String notes = Keza.Html.HtmlConverter.ToPlainText(topic.NotesGroup.NotesXhtmlData.Any.InnerXml, false, false, true);
          text.Append(notes + Decode("·", "\u0091½·¶«"));
        }
        if (topic.Hyperlink?.Url != null) text.Append(Decode("¹", "") + topic.Hyperlink.Url + Decode("ô\u0098", "ú£¸R\u00900\u00A0×\u0085´") + topic.Hyperlink.Name + Decode("\u008B", "àC\u008Fîæ") + Decode("\u008E", "E¦ó¤Ö\u008E"));
        // Only entries with Type 0 contribute, and only their file names.
        if (topic.AttachmentGroup?.AttachmentData != null) foreach (var attachment in topic.AttachmentGroup.AttachmentData) {
          if (attachment.Type == 0) text.Append(attachment.FileName + Decode("Õ", "Ë'»13"));
        }
      }
      return text.ToString();
    }

    /// <summary>
    /// Extracts into context.TempDirectory with keepFiles set, because ImportTopic later resolves
    /// attachment and image paths against that directory.
    /// </summary>
    public override ImportResult Import(ImportContext context) {
      global::MMAPclasses.Map map;
      System.Guid rootId;
      using (var file = global::System.IO.File.OpenRead(context.FilePath)) {
        map = ReadMap(file, context.TempDirectory, true);
      }
      // Guid.Empty as the parent marks the root, so ImportTopic records it instead of linking it.
      rootId = ImportTopic(map.OneTopic.Topic, global::System.Guid.Empty, global::WelreLio.Core.Model.ThoughtRelation.NoValue, context);
      // Runs after the whole tree exists, so both ends of each relationship already have thoughts.
      // The first two connection groups give source and target, mapped the same way as topic OIds.
      if (map.Relationships != null) foreach (var relationship in map.Relationships.Relationship) {
          System.Guid fromId = context.MapId(new global::System.Guid(relationship.ConnectionGroup[0].Connection.ObjectReference.OIdRef));
          System.Guid toId = context.MapId(new global::System.Guid(relationship.ConnectionGroup[1].Connection.ObjectReference.OIdRef));
          context.CreateLink(fromId, toId, global::WelreLio.Core.Model.LinkKind.Normal, global::WelreLio.Core.Model.ThoughtRelation.Child, null, default(global::System.Nullable<global::WelreLio.Common.ArgbColor>), default(global::System.Nullable<global::System.Guid>), global::WelreLio.Core.Model.LinkMeaning.Normal);
        }
      return ImportResult.Create(rootId, 0);
    }

    /// <summary>
    /// Creates the thought for one topic, imports its floating topics, saves it, links it to its
    /// parent, then imports its subtopics, and returns the thought's mapped id.
    /// </summary>
    private global::System.Guid ImportTopic(global::MMAPclasses.Topic topic, global::System.Guid parentId, global::WelreLio.Core.Model.ThoughtRelation relation, ImportContext context) {
      System.String name = topic.Text == null ? DefaultTopicName : topic.Text.PlainText;
      Core.Model.Thought thought = CreateThought(name, context.BrainId);
      ((Core.Model.Entity)thought).Id = context.MapId(new global::System.Guid(topic.OId));
      if (topic.Text != null && topic.Text.Font?.Color != null) thought.ForegroundColor = new global::WelreLio.Common.ArgbColor?(ToColor(topic.Text.Font.Color));
      if (topic.Color != null && topic.Color.FillColor != null) thought.BackgroundColor = new global::WelreLio.Common.ArgbColor?(ToColor(topic.Color.FillColor));
      // Any exception from notes, hyperlink, attachments or image is logged and skips the rest of
      // this block, but the thought is still saved and its children imported. A notes group
      // without XHTML data, for example, throws here and its attachments are not added.
      try {
        if (topic.NotesGroup != null) context.SetNotes(topic.NotesGroup.NotesXhtmlData.Any.InnerXml.ToString(), ((Core.Model.Entity)thought).Id);
        if (topic.Hyperlink != null) context.AddUrlAttachment(topic.Hyperlink.Url, topic.Hyperlink.Url, ((Core.Model.Entity)thought).Id, true);
        if (topic.AttachmentGroup != null) foreach (var attachment in topic.AttachmentGroup.AttachmentData) {
          if (attachment.Type == 0) {
            string item = (string)attachment.Item;
            // The stored item is cut from the first occurrence of the marker string onward and
            // resolved under TempDirectory. If the marker is absent, IndexOf returns -1, Substring
            // throws, and the catch below handles it.
            string attachmentPath = global::System.IO.Path.Combine(context.TempDirectory, item.Substring(item.IndexOf(Decode("¤¤º", ""))));
            // Skips any path that resolves outside TempDirectory, such as one that climbs out with
            // .. segments.
            if (IsInsideDirectory(attachmentPath, context.TempDirectory))
              context.AddFileAttachment(attachmentPath, attachment.FileName, global::System.Convert.ToInt64(attachment.FileSize), ((Core.Model.Entity)thought).Id, false);
          }
        }
        // Only image data of type 0 is imported. Its size is read from the extracted file, so a
        // missing file throws FileNotFoundException into the catch.
        if (topic.OneImage != null && topic.OneImage.Image.ImageData.ImageType == 0) {
          var imageItem = (string)topic.OneImage.Image.ImageData.Item;
          System.String imagePath = global::System.IO.Path.Combine(context.TempDirectory, imageItem.Substring(imageItem.IndexOf(Decode("}OC", "&8Wi"))));
          if (IsInsideDirectory(imagePath, context.TempDirectory))
            context.AddFileAttachment(imagePath, Core.IO.FileHelper.DefaultImageName, new global::System.IO.FileInfo(imagePath).Length, ((Core.Model.Entity)thought).Id, true);
        }
      } catch (global::System.Exception) {
        Log.Error(global::WelreLio.Sys.Logging.StringFormatter.Format(Decode("", "\u0005\u000C¢?\u001Bþ;ÜN®»4Mn0ü"), global::System.Array.Empty<System.Object>()), 226);
      }
      // Floating topics are imported before this thought is saved. Under a non-root topic they get
      // Jump and a link; under the root they get NoValue and stay unlinked.
      if (topic.FloatingTopics != null) {
        var floatingRelation = Core.Model.ThoughtRelation.Jump;
        if (parentId == global::System.Guid.Empty) floatingRelation = Core.Model.ThoughtRelation.NoValue;
        foreach (global::MMAPclasses.Topic floatingTopic in topic.FloatingTopics.Topic) {
          ImportTopic(floatingTopic, ((Core.Model.Entity)thought).Id, floatingRelation, context);
        }
      }
      context.Save(thought);
      // An empty parent id records the root. NoValue, reachable here only for the root's floating
      // topics, records the thought without a link. Any other relation links parent to child.
      if (parentId == global::System.Guid.Empty) rootThoughtId = ((Core.Model.Entity)thought).Id;
      else if (relation == Core.Model.ThoughtRelation.NoValue) floatingThoughtIds.Add(((Core.Model.Entity)thought).Id);
      else context.CreateLink(parentId, ((Core.Model.Entity)thought).Id, global::WelreLio.Core.Model.LinkKind.Normal, relation, null, default(global::System.Nullable<global::WelreLio.Common.ArgbColor>), default(global::System.Nullable<global::System.Guid>), global::WelreLio.Core.Model.LinkMeaning.Normal);
      // Subtopics always use Child and are imported after this thought is saved and linked.
      if (topic.SubTopics != null) {
        foreach (var subTopic in topic.SubTopics.Topic) {
          ImportTopic(subTopic, ((Core.Model.Entity)thought).Id, global::WelreLio.Core.Model.ThoughtRelation.Child, context);
        }
      }
      return ((Core.Model.Entity)thought).Id;
    }

    /// <summary>
    /// Passes the four bytes to FromArgb in array order; an array shorter than four throws
    /// IndexOutOfRangeException.
    /// </summary>
    private global::WelreLio.Common.ArgbColor ToColor(System.Byte[] argb) => global::WelreLio.Common.ArgbColor.FromArgb((System.Int32)argb[0], (System.Int32)argb[1], (System.Int32)argb[2], (System.Int32)argb[3]);

    /// <summary>
    /// Compares full paths ordinally after giving the base a trailing separator. With base /tmp/a,
    /// /tmp/a/x is accepted and /tmp/ab/x rejected. A null or empty base means the current
    /// directory, and case always matters.
    /// </summary>
    private static System.Boolean IsInsideDirectory(System.String path, System.String baseDirectory) {
      System.String basePath = global::System.IO.Path.GetFullPath(System.String.IsNullOrEmpty(baseDirectory) ? "." : baseDirectory);
      if (!basePath.EndsWith(global::System.IO.Path.DirectorySeparatorChar)) basePath += global::System.IO.Path.DirectorySeparatorChar;
      return global::System.IO.Path.GetFullPath(path).StartsWith(basePath, global::System.StringComparison.Ordinal);
    }

    /// <summary>
    /// Ids of the root's floating topics, which ImportTopic saves without a link.
    /// </summary>
    private global::System.Collections.Generic.List<System.Guid> floatingThoughtIds = new global::System.Collections.Generic.List<System.Guid>();

    /// <summary>
    /// Logger shared by the class; its name and the messages logged with it come from Decode.
    /// </summary>
    protected static readonly global::WelreLio.Sys.Logging.ILogger Log = global::WelreLio.Sys.Logging.LogManager.GetLogger(Decode("qDVx3)&8s'\u0004\0\u001C®ÃïáýæÒÒÐÞ¨ª±õ¡\u0086\u009E\u0081\u009BtyqiQ\u0007}Z_5\u000F<4\u0017\r\u001D\u0002\u0018ö", "g\u000EVYcÅ"));

    /// <summary>
    /// Title used for topics that have no Text element.
    /// </summary>
    private static readonly System.String DefaultTopicName = Decode("\u001B9-\r\u0008", "\u0092§ì(ä¡ò");

    /// <summary>
    /// Name of the XML document that ReadMap opens inside the extracted archive.
    /// </summary>
    private static readonly System.String DocumentFileName = Decode("", "");
  }
}
