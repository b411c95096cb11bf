/*
 * Imports a brain stored as an XML document into the given brain object. The first override
 * deserializes the file into the brainData field and returns a result built from the source's guid
 * and name. The second override then reads that same field, so it must run after the first. It
 * converts thoughts, links, attachments and entries in that order. The thought and link ids
 * recorded on the way let each attachment find its source type, and the matched home thought id is
 * what the import returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml;
using System.Xml.Serialization;
namespace WelreLio._____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_._xxxx____x_x_x___x___
{
  public class ___xx_____xxx_________ : ________x_____x_xxx___
  {
    /// <summary>
    /// Filled by the file-reading override and only read by the conversion override; it stays null
    /// until the file has been read.
    /// </summary>
    private WelreLio._____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_._xxxx____x_x_x___x___.__xx_xxx___xx___x_.BrainData brainData;
    public override string __x_____x___xxxx___x__xx
    {
      get
      {
        return DecodeString("", "Bm\u0086¸%Ùä");
      }
    }
    public override bool _____x_x_x__xx_x_x__x_x
    {
      get
      {
        return true;
      }
    }
    public override string[] _x__x_xxx___x_xx_x_xx
    {
      get
      {
        return new string[] {DecodeString(":$<", "")};
      }
    }
    public override ____xx___x__x_xxx______ __xx___xxxxxxxxx__xxx__x(string filePath, string parameter, Guid brainId)
    {
      XmlSerializer serializer = new XmlSerializer(typeof (WelreLio._____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_._xxxx____x_x_x___x___.__xx_xxx___xx___x_.BrainData));
      // DTDs are ignored and no resolver is set, so the document cannot pull in external entities
      // or files while it is parsed.
      XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
      using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
      using (XmlReader reader = XmlReader.Create(stream, settings))
        brainData = (WelreLio._____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_._xxxx____x_x_x___x___.__xx_xxx___xx___x_.BrainData) serializer.Deserialize(reader);
      // Guid.Parse throws if the source guid in the file is missing or not a valid guid, so a
      // malformed header aborts the read before any conversion.
      return ____xx___x__x_xxx______.___xxxx__x_xxx____x____(Guid.Parse(brainData.Source.guid), brainData.Source.name, brainId);
    }
    public override ___x__x_____x_x___x_x_x __x_x___x_x__x_xxx__x_x(__x_x____x___x__x_x__xx brain)
    {
      _x_____xx_x_xxxx__xx_x_x mapper = new _x_____xx_x_xxxx__xx_x_x();
      // Maps each imported thought or link id to its kind, so the attachment pass can set
      // SourceType and drop attachments whose owner was never imported. Dictionary.Add throws on a
      // repeated key, so ids must be unique across thoughts and links.
      Dictionary<System.Guid, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_> sourceTypes = new Dictionary<System.Guid, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_>();
      string homeThoughtGuid = brainData.Source.homeThoughtGuid;
      // Stays Guid.Empty if no thought's guid equals the source's home thought guid, and that
      // empty id is what gets returned.
      System.Guid homeThoughtId = System.Guid.Empty;
      foreach (WelreLio._____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_._xxxx____x_x_x___x___.__xx_xxx___xx___x_.Thought thought in brainData.Thoughts)
      {
        WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__ newThought = new WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__();
        ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x) newThought).BrainId = brain._x_xxxxx_x__x__xxxxxxx__;
        ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x) newThought).Id = brain.__xxx_xx____xx_xxxxx_xx(thought.guid);
        newThought.Name = thought.name;
        // A color equal to the marker string gives no color; any other value is read as
        // hexadecimal by Convert.ToInt32, which throws on text that is not hex.
        newThought._x_x_x_x__xx_x_xxx = (thought.color == DecodeString("u", "") ? new WelreLio._x__xx________xx___x___x._xx__xxx__x_x______x_?() : new WelreLio._x__xx________xx___x___x._xx__xxx__x_x______x_?(WelreLio._x__xx________xx___x___x._xx__xxx__x_x______x_.__xx_xx_xxxx_____xxx_x(Convert.ToInt32(thought.color, 16))));
        newThought.Kind = mapper.___x_x__x_xxx______x_x_(ParseInt(thought.isType));
        // Content is Image when the mapped kind is Child and PlainText otherwise, with empty text
        // and zeroed or false remaining arguments.
        newThought.___x__x__x_x_xxxxxxx__x = new WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx.__x_x_x__x___x_xx__x_x(newThought.Kind != WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.Child ? WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x____x_x___x___xxxxx_x_.PlainText : WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x____x_x___x___xxxxx_x_.Image, "", 0, false, false, 0, (string) null);
        ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x) newThought).CreationDateTime = ParseDate(thought.creationDateTime);
        ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x) newThought).ModificationDateTime = ParseDate(thought.realModificationDateTime);
        newThought.ForgottenDateTime = ParseOptionalDate(thought.forgottenDateTime);
        newThought.Label = thought.label;
        // The label is copied into two separate properties.
        newThought.__xx__xxxxx_x_xxx___x___ = thought.label;
        brain.__xxx___xx_xx_x________<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>(newThought);
        if (homeThoughtGuid == thought.guid)
          homeThoughtId = ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x) newThought).Id;
        // Recorded after the thought is added, so attachments processed later can look up this id
        // as a Thought source.
        sourceTypes.Add(((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x) newThought).Id, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_.Thought);
      }
      foreach (WelreLio._____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_._xxxx____x_x_x___x___.__xx_xxx___xx___x_.Link link in brainData.Links)
      {
        // Links are skipped when isBackward equals the marker string or when either endpoint id is
        // null or empty; skipped links are not recorded in sourceTypes.
        if (!(link.isBackward == DecodeString("»", "×±[¥K\u0092")) && !string.IsNullOrEmpty(link.idA) && !string.IsNullOrEmpty(link.idB))
        {
          WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x_xx___x_x__xxxx_xxxx_ newLink = new WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x_xx___x_x__xxxx_xxxx_();
          ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x) newLink).Id = brain.__xxx_xx____xx_xxxxx_xx(link.guid);
          ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x) newLink).BrainId = brain._x_xxxxx_x__x__xxxxxxx__;
          newLink.Name = link.name;
          newLink.Thickness = ParseInt(link.thickness);
          newLink._x_x_x_x__xxxxxxxx___xxx = (link.color == DecodeString("W", "\u008AF_7\u000Cò^\u0098") ? new WelreLio._x__xx________xx___x___x._xx__xxx__x_x______x_?() : new WelreLio._x__xx________xx___x___x._xx__xxx__x_x______x_?(WelreLio._x__xx________xx___x___x._xx__xxx__x_x______x_.__xx_xx_xxxx_____xxx_x(Convert.ToInt32(link.color, 16))));
          ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x) newLink).CreationDateTime = ParseDate(link.creationDateTime);
          ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x) newLink).ModificationDateTime = ParseDate(link.modificationDateTime);
          if (!string.IsNullOrWhiteSpace(link.linkTypeID))
            newLink.TypeId = new Guid?(brain.__xxx_xx____xx_xxxxx_xx(link.linkTypeID));
          // Only strengths "3" and "2" set Direction, to 5 and 1; any other strength leaves
          // Direction at whatever the new link starts with.
          switch (link.strength)
          {
            case "3":
              newLink.Direction = 5;
              break;
            case "2":
              newLink.Direction = 1;
              break;
          }
          newLink.Kind = mapper.__xxx__xxx__x___xx____x(ParseInt(link.isType));
          newLink.Meaning = mapper.__xx_x____xxx_xx_x__xx_(ParseInt(link.meaning));
          newLink.Relation = mapper.___x_x___xxx_xx_x_x_xxx_(ParseInt(link.dir));
          // Parent links are stored reversed: the endpoints are swapped and the relation becomes
          // Child. For a nonzero strength, 2 is added to the direction, so strength "3" gives 5 +
          // 2 = 7 and "2" gives 1 + 2 = 3.
          if (newLink.Relation == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_xxxxxx__x_x_x_x__.Parent)
          {
            newLink.ThoughtIdA = brain.__xxx_xx____xx_xxxxx_xx(link.idB);
            newLink.ThoughtIdB = brain.__xxx_xx____xx_xxxxx_xx(link.idA);
            newLink.Relation = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_xxxxxx__x_x_x_x__.Child;
            if (ParseInt(link.strength) > 0)
              newLink.Direction += 2;
          }
          else
          {
            newLink.ThoughtIdA = brain.__xxx_xx____xx_xxxxx_xx(link.idA);
            newLink.ThoughtIdB = brain.__xxx_xx____xx_xxxxx_xx(link.idB);
          }
          brain.__xxx___xx_xx_x________<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x_xx___x_x__xxxx_xxxx_>(newLink);
          sourceTypes.Add(((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x) newLink).Id, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_.Link);
        }
      }
      foreach (WelreLio._____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_._xxxx____x_x_x___x___.__xx_xxx___xx___x_.Attachment attachment in brainData.Attachments)
      {
        WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ newAttachment = new WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______();
        ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x) newAttachment).Id = brain.__xxx_xx____xx_xxxxx_xx(attachment.guid);
        newAttachment.Type = mapper.__xx_x_x_xx_x__xx____xx_(ParseInt(attachment.attachmentType));
        newAttachment.Name = attachment.name;
        ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x) newAttachment).BrainId = brain._x_xxxxx_x__x__xxxxxxx__;
        newAttachment.Format = attachment.format;
        newAttachment.DataLength = ParseLong(attachment.dataLength);
        newAttachment.SourceId = brain.__xxx_xx____xx_xxxxx_xx(attachment.objectID);
        ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x) newAttachment).CreationDateTime = ParseDate(attachment.creationDateTime);
        ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x) newAttachment).ModificationDateTime = ParseDate(attachment.modificationDateTime);
        // The mapper gets the location with backslashes turned into forward slashes, while
        // sourcePath below combines the unmodified location with the file root.
        newAttachment.Location = mapper.__xxx__xxxx__x_xx__x_x(attachment.location.Replace('\\', '/'), attachment.objectID);
        // Attachments whose source id is not an imported thought or link are dropped entirely, so
        // attachments on skipped links are never added.
        if (!sourceTypes.ContainsKey(newAttachment.SourceId))
        {
          continue;
        }
        newAttachment.SourceType = sourceTypes[newAttachment.SourceId];
        string sourcePath = Path.Combine(brainData.Source.fileRoot, attachment.location);
        string targetPath = brain.__x_xxxx__x__x_x______._xx_x_xxxx_xx____x______(newAttachment);
        // The stored type says file, but if the path on disk is a directory, the attachment is
        // treated as a directory instead.
        if (Directory.Exists(sourcePath) && newAttachment.Type == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.InternalFile)
          newAttachment.Type = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.InternalDirectory;
        if (newAttachment.Type == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.InternalDirectory)
          _xxx_xx___x_xx___x_x___._xx_xxx_xxxx___xx__xxx__(brain, newAttachment, sourcePath, false, newAttachment.SourceId);
        else if (newAttachment.Type == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.InternalFile)
        {
          // A file attachment whose source file is missing is neither added nor copied.
          if (!File.Exists(sourcePath))
            continue;
          // The attachment is added before the copy, so it stays registered even when the target
          // already exists and nothing is copied.
          brain.__xxx___xx_xx_x________<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______>(newAttachment);
          if (File.Exists(targetPath))
            Log.__xx_xx_xx_x__xxxx__x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(DecodeString("ÉûâüÇÃßÜ®³\u0087±üË\u0091Á\u0085)'h|pF\nPTM#,0\"B\u000C\u0008\u001E\rñÿ³ûÕ\u0092\u008FÍ\u008C¹", "Ìfçm@\u001D"), new object[] {((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x) newAttachment).Id, targetPath}), 169);
          else
          {
            Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
            // File.Copy is called without overwrite; the File.Exists check above is what routes an
            // existing target to the log instead.
            File.Copy(sourcePath, targetPath);
          }
        }
        else
          brain.__xxx___xx_xx_x________<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______>(newAttachment);
      }
      foreach (WelreLio._____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_._xxxx____x_x_x___x___.__xx_xxx___xx___x_.Entry entry in brainData.Entries)
      {
        // Entries with an empty body produce no note.
        if (!(entry.body == ""))
        {
          WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ note = new WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______();
          ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x) note).Id = brain.__xxx_xx____xx_xxxxx_xx(entry.guid);
          note.Type = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.Notes;
          // Only the first entry object is used as the note's source, and the source type is
          // always set to Thought, with no sourceTypes lookup.
          note.SourceId = brain.__xxx_xx____xx_xxxxx_xx(entry.EntryObjects[0].objectID);
          note.Name = WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___._xxx__xx_xxxxx__xxx_x_.____x____x__xx_____x__(WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x___x_xx___xxxx__xx__.Markdown);
          note.Location = WelreLio._____x__x__x__xxx_______.___x_____xx_x_x_xxxx___._xxx__xx_xxxxx__xxx_x_.____x____x__xx_____x__(WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x___x_xx___xxxx__xx__.Markdown);
          note.NoteType = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x___x_xx___xxxx__xx__.Markdown;
          note.SourceType = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_.Thought;
          ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x) note).BrainId = brain._x_xxxxx_x__x__xxxxxxx__;
          // The body is HTML-decoded before the transform call, which receives the note and a null
          // third argument.
          string body = WebUtility.HtmlDecode(entry.body);
          body = __x___x_x_xx_xx_xxxx_x_(body, note, null);
          // DataLength counts UTF-16 characters of the transformed text, not the bytes
          // File.WriteAllText writes.
          note.DataLength = (long) body.Length;
          string notePath = brain.__x_xxxx__x__x_x______._x__x___x__xx___x_xxxx_(note);
          // When the note file already exists, it is logged and the note is not added to the
          // brain. This differs from file attachments, which are added either way.
          if (File.Exists(notePath))
            Log.__xx_xx_xx_x__xxxx__x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(DecodeString("OgiLNMTH&j?7+\u0003M\u000FKÿ©öøì\u0085ÅÇß¬è´ç\u00A0Ä\u0082\u0081Ùcmfxz\u0004BUW/5+1r", "®ÊZ7±]ú~Ø\u0096\u008C"), new object[] {"", note.SourceId}), 202);
          else
          {
            Log._xxxxxx__xx_xxx_xxxx___x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(DecodeString("Nf~C]YYYe\"<.\u0004\u001BO\u001F\u0013¾«é©Ý", "x|a¶ªI"), new object[] {notePath}), 205);
            Directory.CreateDirectory(Path.GetDirectoryName(notePath));
            File.WriteAllText(notePath, body);
            brain.__xxx___xx_xx_x________<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______>(note);
          }
        }
      }
      // Built from the home thought id, which is Guid.Empty when no thought matched, and 0.
      return ___x__x_____x_x___x_x_x._______xx_xx_x_xxxx_x_xx(homeThoughtId, 0);
    }
    /// <summary>
    /// Null, empty or non-numeric text all become 0, so unknown numeric fields fall back to
    /// whatever the mapper does with 0.
    /// </summary>
    private int ParseInt(string value)
    {
      if (string.IsNullOrEmpty(value))
        return 0;
      int result;
      return int.TryParse(value, out result) ? result : 0;
    }
    /// <summary>
    /// Each character is XORed with (keyChar + 7·i) % 255, where keyChar is the sum of the key's
    /// first four characters, so the key needs at least four characters. For example, a key summing
    /// to 10 gives index 2 the mask (10 + 14) % 255 = 24. Applying the same key again restores the
    /// text.
    /// </summary>
    private static string DecodeString(string text, string key)
    {
      char keyChar = (char) (key[0] + key[1] + key[2] + key[3]);
      char[] chars = text.ToCharArray();
      for (int i = 0; i < chars.Length; ++i)
        chars[i] = (char) ((uint) chars[i] ^ ((uint) keyChar + (uint) (i * 7)) % byte.MaxValue);
      return new string(chars);
    }
    private long ParseLong(string value)
    {
      // Null or empty gives 0; any other text goes straight to long.Parse with no fallback.
      if (!string.IsNullOrEmpty(value))
        return long.Parse(value);
      return 0;
    }
    /// <summary>
    /// Only a missing or empty value gives null; any other text goes through ParseDate, which falls
    /// back to the current UTC time rather than null.
    /// </summary>
    private DateTime? ParseOptionalDate(string value)
    {
      if (string.IsNullOrEmpty(value))
        return new DateTime?();
      return new DateTime?(ParseDate(value));
    }
    /// <summary>
    /// Parses a date with a trailing numeric part. The text after the last separator marker is read
    /// as an integer and divided by 100 using integer division, so 200 gives 2 hours and 250 also
    /// gives 2. The text is then cut at the last occurrence of a second marker, and the remaining
    /// date gets those hours added. A null, empty or unparsable date yields DateTime.UtcNow.
    /// </summary>
    private DateTime ParseDate(string value)
    {
      if (value == null)
        return DateTime.UtcNow;
      int hours;
      // If the separator is absent, LastIndexOf returns -1, so the whole string is tried as the
      // number, and non-numeric text gives 0 hours.
      if (int.TryParse(value.Substring(value.LastIndexOf(DecodeString("/", "é3þS¿¤S»\u0018")) + 1), out hours))
        hours /= 100;
      else
        hours = 0;
      // When the second marker is absent, the whole string is parsed as the date.
      value = value.LastIndexOf(DecodeString("D", "")) < 0 ? value : value.Substring(0, value.LastIndexOf(DecodeString("D", "")));
      if (string.IsNullOrEmpty(value))
        return DateTime.UtcNow;
      DateTime date;
      if (DateTime.TryParse(value, out date))
      {
        // The hour offset is added only when the date itself parsed successfully.
        date = date.AddHours((double) hours);
        return date;
      }
      return DateTime.UtcNow;
    }
    protected static readonly WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.ILogger Log = WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__xx_x_xxxx__x_x_x__x.__xxxxxx__x_x_x__x_x___x(DecodeString("", ""));
  }
}
