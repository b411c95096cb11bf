/*
 * Imports a brain stored as one XML document. Parse deserializes the file into the brainData field
 * and reports the brain's id and name. Process reads that field, so it must run after Parse, and
 * turns its thoughts, links, attachments and notes into model objects added to the
 * ImportConfiguration, with every id translated through configuration.MapId. A dictionary filled
 * while thoughts and links are added later tells each attachment what kind of source it belongs
 * to. File attachments are copied and note bodies are written into the configuration's storage,
 * and targets that already exist are kept and logged.
 */
using WelreLio.Sys.Logging;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Styles;
using WelreLio.Core.Notes;
using WelreLio.Graphics;
using System.Collections.Generic;

namespace WelreLio.Core.DataExchange.Converters;

using System;
using System.Xml.Serialization;
using WelreLio.Core.DataExchange.Converters.BrainXml;

public class FirstBrainToMindManagerImporter : DataConverter
{
    protected static readonly ILogger Logger = LoggerManager.GetLogger(Decode("\r\u0008\u0002,\u0007\u001Dêä¿ÛðÔÈ\u009Aÿ£½±\u0092¦\u0086\u0084\u0092\u0094el>TqKZVH5-=%s&\u0019\u0013\u0010îßÃÙßÌÄÇÝÍ²¨¦", ""));

    /// <summary>
    /// Set by Parse and read by Process; holds the whole deserialized document between the two
    /// calls.
    /// </summary>
    private FirstBrainToMindManager brainData;

    public override string Name
    {
        get
        {
            return Decode("u@JtO%\"<yXG680", "");
        }
    }

    /// <summary>
    /// A new array is built and decoded on every access.
    /// </summary>
    public override string[] Extensions => new[] { Decode("`rJ", "") };

    public override bool CanImport => true;

    public override ParseResult Parse(string fileName, string options, Guid importId)
    {
        // The whole file is read into memory by XmlSerializer; Guid.Parse below throws if the
        // brain id is not a GUID.
        XmlSerializer serializer = new XmlSerializer(typeof(FirstBrainToMindManager));
        using(System.IO.FileStream stream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
        {
            brainData = (FirstBrainToMindManager)serializer.Deserialize(stream);
        }

        return ParseResult.Create(Guid.Parse(brainData.Brain.Id), brainData.Brain.Name, importId);
    }

    public override ProcessedBrain Process(ImportConfiguration configuration)
    {
        ImportValueMapper mapper = new ImportValueMapper();
        // Maps each mapped thought or link id to its kind so attachments can resolve their source;
        // Dictionary.Add throws if two entities map to the same id.
        Dictionary<Guid, Attachment.SourceKinds> sourceKinds = new Dictionary<Guid, Attachment.SourceKinds>();
        // homeId stays Guid.Empty when no thought matches this id, and that value is passed to
        // ProcessedBrain.Create.
        string homeThoughtId = brainData.Brain.HomeThoughtId;
        Guid homeId = Guid.Empty;
        foreach(var entity in brainData.Thoughts)
        {
            var thought = new Thought();
            thought.BrainId = configuration.BrainId;
            thought.Id = configuration.MapId(entity.Id);
            thought.Name = entity.Name;
            // A color equal to the decoded marker leaves the color null; any other text is read as
            // a base-16 ARGB integer, and Convert.ToInt32 throws if the text is not hexadecimal.
            thought.ForegroundColor = entity.ForegroundColor == Decode("J", "") ? (BrainColor?)null : BrainColor.FromArgb(Convert.ToInt32(entity.ForegroundColor, 16));
            thought.Kind = mapper.ToThoughtKind(ParseInt(entity.Kind));
            // Tag thoughts get the tag style and every other kind gets the standard style.
            thought.Style = new ThoughtStyle(thought.Kind != ThoughtKind.Tag ? ThoughtStyleKind.Standard : ThoughtStyleKind.Tag, "", 0, false, false, 0, null);
            thought.CreationDateTime = ParseDate(entity.CreationDateTime);
            thought.ModificationDateTime = ParseDate(entity.ModificationDateTime);
            thought.ForgottenDateTime = ParseOptionalDate(entity.ForgottenDateTime);
            thought.Label = entity.Label;
            thought.DisplayLabel = entity.Label;
            configuration.Add(thought);
            if(homeThoughtId == entity.Id)
            {
                homeId = thought.Id;
            }
            sourceKinds.Add(thought.Id, Attachment.SourceKinds.Thought);
        }

        // Links are handled after thoughts, so that attachments processed later can resolve
        // sources of either kind.
        foreach(var linkData in brainData.Links)
        {
            // A link is skipped when its status matches the decoded value or when either endpoint
            // id is missing.
            if(linkData.Status == Decode("2", "é1\u008B\\µÌ%í1×\n½") || string.IsNullOrEmpty(linkData.ThoughtIdA) || string.IsNullOrEmpty(linkData.ThoughtIdB))
            {
                continue;
            }

            var link = new Link();
            link.Id = configuration.MapId(linkData.Id);
            link.BrainId = configuration.BrainId;
            link.Name = linkData.Name;
            link.Thickness = ParseInt(linkData.Thickness);
            link.Color = linkData.Color == Decode("\u0091", "±\"\u0091<\u0094®") ? (BrainColor?)null : BrainColor.FromArgb(Convert.ToInt32(linkData.Color, 16));
            link.CreationDateTime = ParseDate(linkData.CreationDateTime);
            link.ModificationDateTime = ParseDate(linkData.ModificationDateTime);
            if(!string.IsNullOrWhiteSpace(linkData.TypeId))
            {
                link.TypeId = configuration.MapId(linkData.TypeId);
            }

            // Only "3" and "2" set a direction, giving 5 and 1; any other text leaves Direction
            // unchanged.
            switch(linkData.Direction)
            {
                case "3":
                    link.Direction = 5;
                    break;

                case "2":
                    link.Direction = 1;
                    break;
            }

            link.Kind = mapper.ToLinkKind(ParseInt(linkData.Kind));
            link.Meaning = mapper.ToLinkMeaning(ParseInt(linkData.Meaning));
            link.Relation = mapper.ToLinkRelation(ParseInt(linkData.Relation));
            // Parent links are stored as Child links with their ends swapped. A positive direction
            // gains 2, so "3" becomes 7 and "2" becomes 3.
            if(link.Relation == LinkRelation.Parent)
            {
                link.ThoughtIdA = configuration.MapId(linkData.ThoughtIdB);
                link.ThoughtIdB = configuration.MapId(linkData.ThoughtIdA);
                link.Relation = LinkRelation.Child;
                if(ParseInt(linkData.Direction) > 0)
                {
                    link.Direction += 2;
                }
            }
            else
            {
                link.ThoughtIdA = configuration.MapId(linkData.ThoughtIdA);
                link.ThoughtIdB = configuration.MapId(linkData.ThoughtIdB);
            }

            configuration.Add(link);
            sourceKinds.Add(link.Id, Attachment.SourceKinds.Link);
        }

        foreach(var file in brainData.Attachments)
        {
            var attachment = new Attachment();
            attachment.Id = configuration.MapId(file.Id);
            attachment.Type = mapper.ToAttachmentKind(ParseInt(file.Type));
            attachment.Name = file.Name;
            attachment.BrainId = configuration.BrainId;
            attachment.Format = file.Format;
            attachment.DataLength = ParseLong(file.DataLength);
            attachment.SourceId = configuration.MapId(file.SourceId);
            attachment.CreationDateTime = ParseDate(file.CreationDateTime);
            attachment.ModificationDateTime = ParseDate(file.ModificationDateTime);
            // Backslashes become forward slashes before the location is mapped.
            attachment.Location = mapper.ToLocation(file.LocalPath.Replace('\\', '/'), file.SourceId);
            // Attachments whose source is neither an imported thought nor an imported link are
            // dropped.
            if(!sourceKinds.ContainsKey(attachment.SourceId))
            {
                continue;
            }
            attachment.SourceType = sourceKinds[attachment.SourceId];
            string sourcePath = System.IO.Path.Combine(brainData.Brain.FilesFolder, file.LocalPath);
            string targetPath = configuration.Storage.GetAttachmentPath(attachment);
            // Only file and folder attachments must lie inside the files folder. Other kinds pass
            // without this check and are added as they are.
            if((attachment.Type == AttachmentKinds.File || attachment.Type == AttachmentKinds.Folder) && !IsInsideFolder(brainData.Brain.FilesFolder, sourcePath))
            {
                continue;
            }

            // A path declared as a file that is really a directory is imported as a folder.
            if(System.IO.Directory.Exists(sourcePath) && attachment.Type == AttachmentKinds.File)
            {
                attachment.Type = AttachmentKinds.Folder;
            }

            if(attachment.Type == AttachmentKinds.Folder)
            {
                FolderImporter.Import(configuration, attachment, sourcePath, false, attachment.SourceId);
            }
            else if(attachment.Type == AttachmentKinds.File)
            {
                // A file attachment whose source file is absent is neither added nor copied.
                if(!System.IO.File.Exists(sourcePath))
                {
                    continue;
                }
                // The attachment is added before the copy, so an existing target file is kept as
                // it is and only logged.
                configuration.Add(attachment);
                if(System.IO.File.Exists(targetPath))
                {
                    Logger.Warning(LogText.Format(Decode("ÓíÔÆÍÝÑ¦¤¥\u0091»ÆÅ\u008FË~#1~vJH\u0014Z.;56:\u001CL\u0016\u0002èûûå½Åß\u0088\u0099»ö³", "\u0086mUI\u0093[%P"), attachment.Id, targetPath), 169);
                }
                else
                {
                    // The target folder is created first, since File.Copy does not create missing
                    // directories.
                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(targetPath));
                    System.IO.File.Copy(sourcePath, targetPath);
                }
            }
            else
            {
                configuration.Add(attachment);
            }
        }

        foreach(var noteData in brainData.Notes)
        {
            // Only an exactly empty body is skipped; a null body continues to the steps below.
            if(noteData.Body == "")
            {
                continue;
            }

            var note = new Attachment();
            note.Id = configuration.MapId(noteData.Id);
            note.Type = AttachmentKinds.Note;
            // Only the first owner becomes the note's source, and it is always treated as a
            // thought.
            note.SourceId = configuration.MapId(noteData.Owners[0].Id);
            note.Name = NoteHelper.GetFileName(NoteTypeKinds.Content);
            note.Location = NoteHelper.GetFileName(NoteTypeKinds.Content);
            note.NoteType = NoteTypeKinds.Content;
            note.SourceType = Attachment.SourceKinds.Thought;
            note.BrainId = configuration.BrainId;
            string noteText = System.Net.WebUtility.HtmlDecode(noteData.Body);
            noteText = ConvertNoteReferences(noteText, note, null);
            // The length counts characters of the decoded and converted text, not bytes on disk.
            note.DataLength = noteText.Length;
            string notePath = configuration.Storage.GetNotePath(note.SourceId, note.Location);
            // Unlike file attachments, a note is added only when its file is newly written; an
            // existing note file is logged and the note is left out.
            if(System.IO.File.Exists(notePath))
            {
                Logger.Warning(LogText.Format(Decode("àÞÂÕ©¤¯¡¹Ã\u0084\u009E\u008Ce'u%a\u0003L^J\u001F/916B\u0012A\n^ìÿ³øÄÁÁÑ\u009D\u00AD¬¼¶\u0092\u0082\u008AÛ", ""), "", note.SourceId), 202);
            }
            else
            {
                Logger.Info(LogText.Format(Decode("%\u001F\u0011\u001Aöàþð¾ËÃÇß²è¦¸çÄ\u0090Â\u0084", "Èzz¨cûp\u001E¹"), notePath), 205);
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(notePath));
                System.IO.File.WriteAllText(notePath, noteText);
                configuration.Add(note);
            }
        }

        return ProcessedBrain.Create(homeId, 0);
    }

    /// <summary>
    /// Null, empty or non-numeric text gives 0, so unknown kinds map from 0.
    /// </summary>
    private int ParseInt(string text)
    {
        if(string.IsNullOrEmpty(text))
        {
            return 0;
        }

        return int.TryParse(text, out int value) ? value : 0;
    }

    private static bool IsInsideFolder(string baseFolder, string path)
    {
        // An empty base folder stands for the current directory.
        string root = System.IO.Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
        string full = System.IO.Path.GetFullPath(path);
        // Both paths are fully resolved first, so "base/../x" yields "../x" and is rejected. A
        // relative path that is still rooted, such as one on another drive, is also rejected.
        string relative = System.IO.Path.GetRelativePath(root, full);
        return relative != ".."
            && !relative.StartsWith(".." + System.IO.Path.DirectorySeparatorChar)
            && !relative.StartsWith(".." + System.IO.Path.AltDirectorySeparatorChar)
            && !System.IO.Path.IsPathRooted(relative);
    }

    private long ParseLong(string text)
    {
        // Unlike ParseInt, long.Parse throws on text that is not a number.
        return !string.IsNullOrEmpty(text) ? long.Parse(text) : 0L;
    }

    private DateTime? ParseOptionalDate(string text)
    {
        // ParseDate turns null into the current time, so this check is what keeps a missing date
        // null.
        return string.IsNullOrEmpty(text) ? null : ParseDate(text);
    }

    static string Decode(string text, string key)
    {
        // The seed is the sum of the first four key characters. Each character is XORed with (seed
        // + 7 × index) % 255, so applying the method twice with the same key restores the text.
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for(int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^(seed + i * 7) % 255);
        }

        return new string(chars);
    }

    private DateTime ParseDate(string text)
    {
        if(text == null)
        {
            return DateTime.UtcNow;
        }

        int offsetHours = 0;
        // The text after the last decoded separator is read as an offset and divided by 100, so
        // "0200" gives 2 and "0530" gives 5, because integer division drops the minutes.
        if(int.TryParse(text.Substring(text.LastIndexOf(Decode("y", "Æt,ÑÆ\u0084b")) + 1), out offsetHours))
        {
            offsetHours /= 100;
        }
        else
        {
            offsetHours = 0;
        }

        // The text is cut at the last occurrence of a second separator before it is parsed; text
        // without that separator is parsed whole.
        text = text.LastIndexOf(Decode(">", "ÐÓË\u000E\u0017¸á")) < 0 ? text : text.Substring(0, text.LastIndexOf(Decode(">", "ÐÓË\u000E\u0017¸á")));
        if(string.IsNullOrEmpty(text))
        {
            return DateTime.UtcNow;
        }

        if(DateTime.TryParse(text, out var date))
        {
            // The offset hours are added to the parsed time; text that cannot be parsed falls back
            // to the current UTC time.
            date = date.AddHours(offsetHours);
            return date;
        }

        return DateTime.UtcNow;
    }
}
