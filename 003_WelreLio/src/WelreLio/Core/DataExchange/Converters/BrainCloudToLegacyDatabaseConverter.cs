/*
 * Imports a brain into the legacy database layout by way of two entry points. The first extracts
 * an archive, reads the single brain record and its accessor links, makes sure the calling
 * accessor ends up with a link, and returns a Job or a failed Job. The second reads each JSON
 * entity file from the source folder and hands the entities to args; when the target brain id
 * differs from the source brain id, every id is first remapped through args.MapId. Internal
 * attachment files and folders are moved from the source layout to the target layout, brain links
 * inside note files are rewritten to the new ids, and attachments whose source file is missing are
 * recovered afterwards from the closest matching file name. The brain document is rewritten before
 * anything else, and attachments are moved before their note text is read, because notes are read
 * from the target path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

using Keza.Text;
using WelreLio.Client.Sharing;
using WelreLio.Core.Model;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Core.DataExchange.Converters;

/// <summary>
/// Converts welrelio cloud format to the legacy database format
/// </summary>
public class BrainCloudToLegacyDatabaseConverter : KezaJobConverter
{
    /// <summary>
    /// Shared by every instance; assigned once in the static constructor.
    /// </summary>
    protected static readonly ILogger _logger;

    /// <summary>
    /// Assigned false in the static constructor, so an accessor without a link normally makes the
    /// archive overload fail instead of being added.
    /// </summary>
    private static readonly bool Debug;

    static BrainCloudToLegacyDatabaseConverter()
    {
        _logger = LoggerFactory.GetLogger(Decrypt("¾\u0099\u009DBuo|r\ri^JZh\t5/\u0003,\u0008\u0014\u0016äâôÿ\u008FëÀØË¡¹¦¼\u0092\u0094À·®^H}wVB\\AY1", "FãíÒ\u0003"));
        Debug = false;
    }

    /// <summary>
    /// Sums the first four characters of key into one character c, and XORs each character at index
    /// i with (c + 7·i) mod 255; further key characters have no effect. For example, with c = 100
    /// the masks are 100, 107, …, 254 at index 22, then 6 at index 23. The mask stays below 255, so
    /// only the low byte of each character changes, and applying the method twice with the same key
    /// gives back the input.
    /// </summary>
    private static string Decrypt(string toDecrypt, string key)
    {
        char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
        char[] array = toDecrypt.ToCharArray();
        for (int i = 0; i < array.Length; i += 1)
        {
            array[i] = (char)((int)array[i] ^ (((int)c + i * 7) % 255));
        }
        return new string(array);
    }

    /// <summary>
    /// Computed afresh on every get; no value is cached.
    /// </summary>
    public override string ConversionName
    {
        get
        {
            return Decrypt("", "8i\u0013é\u0002·Ëh\u000Cp");
        }
    }

    public override string ConversionDescription
    {
        get
        {
            return Decrypt("|7-:4A)\u001D\u0015\u0015íý÷", "\u0099Y\u007FË/\u001AÔÑ)ê\t«\u0016³e¥ÉÇ");
        }
    }

    public override bool HasSettings
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Returns a new one-element array on each call.
    /// </summary>
    public override string[] SortedSupportedFileExtensions
    {
        get
        {
            return new string[]
            {
                Decrypt("\u0091\u0088x", "\u001B<+qboY\u0082\u00869à\u0097Ô\r[S")
            };
        }
    }

    /// <summary>
    /// Single() throws unless the document file holds exactly one brain. list2 is the link list
    /// without the all-accessor entry. If the file has no links, or only the all-accessor link, the
    /// caller is granted ReadWrite. Example: links [All] gives list2 empty, the caller is added and
    /// the job is created; links [All, X] with X not the caller leaves list2 as [X], the caller is
    /// not found and the job fails.
    /// </summary>
    public override Job CreateConversionJob(string fileName, string destinationFolder, Guid accessorId)
    {
        ZipFiles.ExtractToDirectory(fileName, destinationFolder, false);
        Brain brain = JsonFile.ReadJsonFile<Brain>(Path.Combine(destinationFolder, GraphFileNames._dsyDocFileName)).Single<Brain>();
        List<AccessorLink> list = JsonFile.ReadJsonFile<AccessorLink>(Path.Combine(destinationFolder, GraphFileNames._dsyAccessorsFileName)).ToList<AccessorLink>();
        List<AccessorLink> list2 = (from m in list
                                    where m.AccessorId != BrainAccessorGraph.AllAccessorId
                                    select m).ToList<AccessorLink>();
        bool flag = list.Count == 0;
        bool flag2 = list.Count == 1 && list[0].AccessorId == BrainAccessorGraph.AllAccessorId;
        if (flag || flag2)
        {
            list2.Add(new AccessorLink(brain.BrainId, accessorId, AccessorLinkPermissions.ReadWrite));
        }
        // SingleOrDefault throws if the caller's accessor id appears more than once in list2.
        if (list2.SingleOrDefault((AccessorLink al) => al.AccessorId == accessorId) == null)
        {
            if (BrainCloudToLegacyDatabaseConverter.Debug)
            {
                list2.Add(new AccessorLink(brain.BrainId, accessorId, AccessorLinkPermissions.ReadWrite));
                BrainCloudToLegacyDatabaseConverter._logger.Debug(LogMessage.Format(Decrypt("ÝÀÉÔËÌæª¦º\u008C\u009D\u0095\u0093Þrb4NQLB\u0017", "ñÀU\u0094b") + accessorId + Decrypt("", "")));
            }
            else
            {
                BrainCloudToLegacyDatabaseConverter._logger.Info(LogMessage.Format(Decrypt("JgawmR\rRZ+%53dE\u0018\u001B\u001F¡ëúäïÁÅÆ\u0099µ´«§ü\u008A\u0099Ñ\u0096os.qyEC_][f$:{\u0016\u0001\u0015W\u001FæïöéÒ\u0088ÊØÉ¶¢·ªÎ", "=\u001BÊß\u0014k¢Û")));
                return Job.Failed(Localizer.Translate(Decrypt("ÒÏÙßÅÊë\u0089¡¨\u008E\u009A¡\u0099\u0089DygrNZFLX \u001E!<\u0012", ""), 0, false));
            }
        }
        // Only the filtered links are passed on, so the all-accessor entry never reaches the job.
        return Job.Create(brain.BrainId, "", list2);
    }

    /// <summary>
    /// When flag is true, every entity id and every reference to another entity is passed through
    /// args.MapId before the entity is added; when it is false, entities are added unchanged.
    /// </summary>
    public override CopyJob CreateConversionJob(ConversionArgs args)
    {
        string fileName = Path.Combine(args.SourceFolder, GraphFileNames._dsyDocFileName);
        Brain brain = JsonFile.ReadJsonFile<Brain>(fileName).Single<Brain>();
        bool flag = args.TargetBrainId != brain.BrainId;
        if (flag)
        {
            // Rekeys the attachment file states by mapped id; if two keys map to the same id, the
            // later entry overwrites the earlier one.
            Dictionary<Guid, AttachmentFileState> dictionary = new Dictionary<Guid, AttachmentFileState>();
            foreach (KeyValuePair<Guid, AttachmentFileState> keyValuePair in brain.AttachmentFileStates)
            {
                dictionary[args.MapId(keyValuePair.Key)] = keyValuePair.Value;
            }
            brain.AttachmentFileStates = dictionary;
            // The document on disk is replaced so that it matches the in-memory brain with the
            // remapped keys.
            File.Delete(fileName);
            JsonFile.WriteJsonFile(new Brain[]
            {
                brain
            }, fileName);
        }
        foreach (Thought thought in JsonFile.ReadJsonFile<Thought>(Path.Combine(args.SourceFolder, GraphFileNames._dsyThoughtsFileName)))
        {
            if (flag)
            {
                thought.Id = args.MapId(thought.Id);
            }
            args.AddEntity(thought);
        }
        foreach (ThoughtLink link in JsonFile.ReadJsonFile<ThoughtLink>(Path.Combine(args.SourceFolder, GraphFileNames._dsyLinksFileName)))
        {
            if (flag)
            {
                link.Id = args.MapId(link.Id);
                // The link type is optional, so it is mapped only when present.
                if (link.TypeId != null)
                {
                    link.TypeId = new Guid?(args.MapId(link.TypeId.Value));
                }
                link.ThoughtIdA = args.MapId(link.ThoughtIdA);
                link.ThoughtIdB = args.MapId(link.ThoughtIdB);
            }
            args.AddEntity(link);
        }
        // Collects internal attachments whose source file was not found; they are handled after
        // the main loop.
        List<Attachment> list = new List<Attachment>();
        foreach (Attachment attachment in JsonFile.ReadJsonFile<Attachment>(Path.Combine(args.SourceFolder, GraphFileNames._dsyAttachmentsFileName)))
        {
            // These types keep their content inside the brain layout, so their files or folders
            // must be moved along with the record.
            bool flag2 = attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalFolder || attachment.Type == AttachmentType.NotesImage || attachment.Type == AttachmentType.Icon || attachment.Type == AttachmentType.NotesFile || attachment.Type == AttachmentType.Thumbnail || attachment.Type == AttachmentType.Snapshot || attachment.Type == AttachmentType.NotesAttachment;
            string text = "";
            if (flag2)
            {
                // The source path is taken before the ids are remapped, while the target path is
                // taken after, so the two can differ.
                text = args.SourceLayout.GetAttachmentPath(attachment);
            }
            if (flag)
            {
                attachment.Id = args.MapId(attachment.Id);
                attachment.SourceId = args.MapId(attachment.SourceId);
            }
            if (flag2)
            {
                string path = args.TargetLayout.GetAttachmentPath(attachment);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                // A folder is moved only if the source exists and the target does not. An existing
                // target logs an error and skips the attachment entirely: it is not added and its
                // note is not processed. A missing source is only logged, and the attachment is
                // still added.
                if (attachment.Type == AttachmentType.InternalFolder)
                {
                    if (Directory.Exists(text))
                    {
                        if (!Directory.Exists(path))
                        {
                            Directory.Move(text, path);
                        }
                        else
                        {
                            BrainCloudToLegacyDatabaseConverter._logger.Error(LogMessage.Format(Decrypt("", "²âØG\u008E") + path + Decrypt("\u001C\"&#=>\u0002\u0014T\u001Eúàããí\u0085ÍÝÞá¿¦º±Ä\u0085\u009D\u008D!jj6pK]W]`&n&9\0\u0005\u001F\u001C_òäùþ\u008C\u0089ôÒÍ±¥½»\u0095\u0081\u0080\u0098Ý`bgsUQ\u000FqH-/r", " »òmÖ\u009FÎôäE") + attachment.SourceId));
                            continue;
                        }
                    }
                    else
                    {
                        BrainCloudToLegacyDatabaseConverter._logger.Error(LogMessage.Format(Decrypt("5\0\nV\u001BëçöüÒ\u0087", "") + text + Decrypt("¶ùËÎÁ\u0099®¨ºõ¹\u009B\u0083\u0082\u008C.'JpoWC_YK/\":{\u0007\u0007\u0004\u001E\nü¬ÔïÈÌ\u008F", "õU(#<\u0006") + attachment.SourceId));
                    }
                }
                else if (File.Exists(text))
                {
                    if (!File.Exists(path))
                    {
                        File.Move(text, path);
                    }
                    else
                    {
                        BrainCloudToLegacyDatabaseConverter._logger.Error(LogMessage.Format(Decrypt("qDV\u001A'!#3}", "") + path + Decrypt("\u0003K]JZ')-{\u0007\u0011\u0019\u0004\nö¬òôÅ\u0088ØßÑ¨ë¼¶\u0094Ç\u008C\u0090Üidd|D\u0007O\u0015O&)>6;F\u0019\u001D\u0016ç§°ÓûÖØÚÔ\u00A0¼¦¹³Ä\u008E\u009C\u008Dh|v6ZQBV\u0019", "") + attachment.SourceId));
                        continue;
                    }
                }
                else
                {
                    list.Add(attachment);
                }
            }
            // Note text is read from the target path, where the moves above have placed it; a
            // missing file is treated as empty text, which has no matches.
            if (attachment.IsNote)
            {
                string text2 = "";
                string text3 = args.TargetLayout.GetAttachmentPath(attachment);
                if (File.Exists(text3))
                {
                    text2 = File.ReadAllText(text3, Encoding.UTF8);
                }
                MatchCollection matchCollection = LinkPatterns.BrainLink.Matches(text2);
                if (matchCollection.Count > 0)
                {
                    // Each replacement removes exactly as many characters as it inserts, and it
                    // follows the same layout as the text it covers. This keeps the builder
                    // aligned with text2, so the indexes of later matches still point to the right
                    // place.
                    StringBuilder stringBuilder = new StringBuilder();
                    stringBuilder.Append(text2);
                    foreach (Match match in matchCollection)
                    {
                        // Skips one character at the start of the match and then the prefix. For
                        // example, a match at index 10 with a prefix length of 8 gives startIndex
                        // 19.
                        int startIndex = match.Index + 1 + BrainUri.Prefix.Length;
                        string str = "";
                        // num is the length of the link body up to the terminating character; an
                        // empty body (num 0) or no terminator (num −1) leaves the match untouched.
                        int num = text2.Substring(startIndex).IndexOf(Decrypt("\u0019", "sÍF¨\u0097m5-Ý\u0001"));
                        if (num >= 1)
                        {
                            string text5 = text2.Substring(startIndex, num);
                            bool flag3 = false;
                            int num2 = text5.IndexOf(Decrypt("Ó", "ÖEÁ\u001FÌÖÕÅ\u0090ÇZmo"));
                            // The body must not contain a second prefix, and the first separator
                            // must come after at least one character.
                            if (!text5.Contains(BrainUri.Prefix) && num2 >= 1)
                            {
                                // flag3 becomes true only when two more separators follow the
                                // first one, each after at least one character. That is the host,
                                // brain id, thought id form; otherwise the body is read as a bare
                                // thought id.
                                int num3 = text5.Substring(num2 + 1).IndexOf(Decrypt("\u0085", "\u009By\u009CøE¿"));
                                int num4 = text5.Substring(num2 + 1 + num3 + 1).IndexOf(Decrypt("\u009A", "k¥e?ö"));
                                if (num3 > 0 && num4 > 0)
                                {
                                    flag3 = true;
                                }
                                // The length of this string serves as the fixed width of an id
                                // segment within a link.
                                string bytesForGuidAsString = BrainToSqliteConversionFunctions.GetBytesForGuidAsString(args.TargetBrainId);
                                string b2;
                                if (flag3)
                                {
                                    string host = null;
                                    string b = null;
                                    try
                                    {
                                        // The brain segment starts one character after the host. A
                                        // link whose brain id is not the source brain is left
                                        // unchanged. A parse or Substring failure logs an error
                                        // and leaves the link unchanged.
                                        host = new Uri(BrainUri.Prefix + text5).Host;
                                        b = text5.Substring((host + Decrypt("u", "ªï½\u0002I")).Length, bytesForGuidAsString.Length);
                                        if (BrainToSqliteConversionFunctions.GetGuidFromString(b) != brain.BrainId)
                                        {
                                            continue;
                                        }
                                        b2 = text5.Substring((host + Decrypt("i", "cbó\u008C8Ay¦9")).Length + (b + Decrypt("7", "")).Length, bytesForGuidAsString.Length);
                                    }
                                    catch (Exception)
                                    {
                                        BrainCloudToLegacyDatabaseConverter._logger.Error(LogMessage.Format(Decrypt("\u00A0\u0092ei~|\0SA\u0015l\"8\"=\u007F5\u0005\u001B\töÎåþú\u0085", "\\\tÎÁ") + b + Decrypt("", "") + text5 + Decrypt(" ", "hC©¸¾ÒÚ\u0094")));
                                        continue;
                                    }
                                    // Rebuilds the host and brain part with the target brain id;
                                    // the mapped thought id is appended below.
                                    str = host + Decrypt("{", "¤d\u0011:\u007FÂ") + bytesForGuidAsString + Decrypt("Z", "ÈmäZÜ'");
                                }
                                else
                                {
                                    // Takes one id width from the start of the body, or the whole
                                    // body if it is shorter.
                                    b2 = text5.Substring(0, Math.Min(bytesForGuidAsString.Length, text5.Length));
                                }
                                Guid value;
                                try
                                {
                                    // Links to thoughts that, once mapped, are not in
                                    // args.ThoughtIds are left unchanged, and so are ids that
                                    // cannot be parsed.
                                    value = args.MapId(BrainToSqliteConversionFunctions.GetGuidFromString(b2));
                                    if (!args.ThoughtIds.Contains(value))
                                    {
                                        continue;
                                    }
                                }
                                catch (Exception)
                                {
                                    BrainCloudToLegacyDatabaseConverter._logger.Error(LogMessage.Format(Decrypt("ÑåóûÌÂ\u008EÁÓã\u009A°ª¬\u0083Í§\u0093lxe_jOI\u0014", "\u0095¢bép\u0018{]PLµ\u0006-") + b2 + Decrypt("Ýlb3NIGZQU0k\u001E0\u000E\u000CN", "\u0018Ç\t\u0015f¤V") + text5 + Decrypt("Å", "ú\u0011\u00AD2rP®%*Óõ")));
                                    continue;
                                }
                                string text6 = BrainToSqliteConversionFunctions.GetBytesForGuidAsString(value);
                                str += text6;
                                stringBuilder.Remove(startIndex, str.Length);
                                stringBuilder.Insert(startIndex, str);
                            }
                        }
                    }
                    // The file is rewritten only when at least one link matched.
                    File.WriteAllText(text3, stringBuilder.ToString());
                }
            }
            args.AddEntity(attachment);
        }
        // Recovery for missing files. An exact match after Unicode normalization wins at once.
        // Otherwise the same-length name with the smallest Levenshtein distance is used, and on
        // ties the first one found is kept. Example: if a.txt is missing and the folder holds
        // b.txt (distance 1) and ab.txt (different length, ignored), b.txt is moved to the target.
        // If the directory itself is absent, nothing is logged.
        foreach (Attachment attachment in list)
        {
            string text7 = args.SourceLayout.GetAttachmentPath(attachment);
            string destFileName = args.TargetLayout.GetAttachmentPath(attachment);
            DirectoryInfo directoryInfo = new DirectoryInfo(Path.GetDirectoryName(text7));
            if (directoryInfo.Exists)
            {
                FileInfo[] files = directoryInfo.GetFiles();
                string text8 = null;
                int num5 = -1;
                bool flag4 = false;
                foreach (FileInfo fileInfo in files)
                {
                    if (fileInfo.FullName.Normalize() == text7)
                    {
                        flag4 = true;
                        text8 = fileInfo.FullName;
                        break;
                    }
                    if (fileInfo.FullName.Length == text7.Length)
                    {
                        int num6 = StringMetric.Levenshtein(fileInfo.FullName, text7);
                        if (text8 == null || num6 < num5)
                        {
                            text8 = fileInfo.FullName;
                            num5 = num6;
                        }
                    }
                }
                if (text8 != null)
                {
                    if (flag4)
                    {
                        BrainCloudToLegacyDatabaseConverter._logger.Info(LogMessage.Format(Decrypt("¾\u0093qzyyy\u0005JZV$ro", "\u0088Ð\u008E\u000CÓKµÒöð") + text7 + Decrypt("¤±ÍìÏÃÓ\u009B¤\u00A0¼²þ\u0083\u0083\u0086\u0094f)yy>AIPU,8 %8\0K\u0014\u0016òê\u00A0", "F:EÄ´æ|¦§Çì")));
                    }
                    else
                    {
                        BrainCloudToLegacyDatabaseConverter._logger.Info(LogMessage.Format(Decrypt("iBAJ)))u:\n\u0006\u0014B_", "\u00A0û\u001Am!°") + text7 + Decrypt("?8JUDZ\\b*<8-\0\u001F\u0007Zìéûõõ\u0084", "è{FfçZ\u0010ª") + text8 + Decrypt("$#", "") + num5 + Decrypt("k11\u0001\u0015\u000F\u0016\u0008æøâ¸ûÏËÒÞ°¬¾£÷Ë", "")));
                    }
                    File.Move(text8, destFileName);
                }
                else
                {
                    // Reached when the directory holds no file of the same path length.
                    BrainCloudToLegacyDatabaseConverter._logger.Error(LogMessage.Format(Decrypt("", "\u001FDÃ;\u0099*¦X%D") + text7 + Decrypt("·\u0080éÁ\u0095ß¯¥¢½ÿ\u008B\u008C\u0080\u0098kob8yIXZ_l", "")));
                }
            }
        }
        brain.SynchronizeFiles(args.SourceFolder);
        foreach (Tag tag in JsonFile.ReadJsonFile<Tag>(Path.Combine(args.SourceFolder, GraphFileNames._dsyTagsFileName)))
        {
            if (flag)
            {
                tag.Id = args.MapId(tag.Id);
            }
            args.AddEntity(tag);
        }
        foreach (Note note in JsonFile.ReadJsonFile<Note>(Path.Combine(args.SourceFolder, GraphFileNames._dsyNotesFileName)))
        {
            if (flag)
            {
                note.Id = args.MapId(note.Id);
                note.SourceId = args.MapId(note.SourceId);
            }
            args.AddEntity(note);
        }
        foreach (CalendarEvent calendarEvent in JsonFile.ReadJsonFile<CalendarEvent>(Path.Combine(args.SourceFolder, GraphFileNames._dsyCalendarEventsFileName)))
        {
            if (flag)
            {
                calendarEvent.Id = args.MapId(calendarEvent.Id);
                if (calendarEvent.SourceId != null)
                {
                    calendarEvent.SourceId = new Guid?(args.MapId(calendarEvent.SourceId.Value));
                }
            }
            args.AddEntity(calendarEvent);
        }
        foreach (Modification modification in JsonFile.ReadJsonFile<Modification>(Path.Combine(args.SourceFolder, GraphFileNames._dsyModificationsFileName)))
        {
            if (flag)
            {
                modification.Id = args.MapId(modification.Id);
                modification.SourceId = args.MapId(modification.SourceId);
                // An empty extra id stays empty instead of being mapped.
                if (modification.ExtraAId != Guid.Empty)
                {
                    modification.ExtraAId = args.MapId(modification.ExtraAId);
                }
                if (modification.ExtraBId != Guid.Empty)
                {
                    modification.ExtraBId = args.MapId(modification.ExtraBId);
                }
            }
            args.AddEntity(modification);
        }
        foreach (Style style in JsonFile.ReadJsonFile<Style>(Path.Combine(args.SourceFolder, GraphFileNames._dsyStylesFileName)))
        {
            if (flag)
            {
                style.Id = args.MapId(style.Id);
            }
            args.AddEntity(style);
        }
        // Pins, settings and visits are copied only into the same brain; when the ids are remapped
        // they are dropped.
        if (!flag)
        {
            foreach (Pin pin in JsonFile.ReadJsonFile<Pin>(Path.Combine(args.SourceFolder, GraphFileNames._dsyPinsFileName)))
            {
                args.AddEntity(pin);
            }
            foreach (Setting setting in JsonFile.ReadJsonFile<Setting>(Path.Combine(args.SourceFolder, GraphFileNames._dsySettingsFileName)))
            {
                args.AddEntity(setting);
            }
            foreach (Visit visit in JsonFile.ReadJsonFile<Visit>(Path.Combine(args.SourceFolder, GraphFileNames._dsyVisitsFileName)))
            {
                args.AddEntity(visit);
            }
        }
        // Settings are read again in every case to find the home thought, and its id is mapped
        // when the ids were remapped, so the job points at the thought's id in the target.
        BrainSettings brainSettings = BrainSettings.FromSettings(JsonFile.ReadJsonFile<Setting>(Path.Combine(args.SourceFolder, GraphFileNames._dsySettingsFileName)).ToList<Setting>(), brain.BrainId);
        return CopyJob.Create(flag ? args.MapId(brainSettings.HomeThoughtId) : brainSettings.HomeThoughtId, 0);
    }
}
