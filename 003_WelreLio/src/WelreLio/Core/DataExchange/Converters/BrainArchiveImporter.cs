/*
 * Imports a packaged brain archive into the current brain storage in two calls that share instance
 * state. Prepare extracts the archive into the working directory, expects exactly one matching
 * top-level file there, parses it into a BrainFile header and rejects versions below
 * MinimumVersion. Import then runs ImportBrain, which reads the tables of a BrainDatabaseReader in
 * a fixed order: relations, thoughts, links, attachment owners, attachments, notes, brain records
 * and calendar properties. Each table resolves its references through the maps built from the
 * earlier ones, and the results are saved through the ImportContext. Files are copied into storage
 * on the way: icons, internal files, whole folder trees through ImportFolder, and note resources.
 * The fields _brainFile, _renamedFiles and _moveFiles are set by Prepare and read by Import, so
 * both calls must go to the same instance, in that order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml;
using System.Xml.Linq;

using WelreLio.Core.Model;
using WelreLio.Core.Storage;
using WelreLio.Graphics;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Core.DataExchange.Converters
{
    /// <summary>
    /// Keeps per-archive state between Prepare and Import. A successful Prepare must come first,
    /// because Import dereferences the header that Prepare loads.
    /// </summary>
    public class BrainArchiveImporter : ImporterBase
    {
        /// <summary>
        /// Logger shared by the nested BrainFile and RelationIndex classes as well, since they
        /// reach this static field directly. Its name is produced by Decode when the type
        /// initializes.
        /// </summary>
        protected static readonly ILogger Logger = LogManager.GetLogger(Decode("aT&\u0008#96\u0008C7\u0014ðì¾ÓÿÑÍöÂ¢\u00A0®¸º\u0081Å±\u0096o~jdiAYA\u0017\n&84\u001E\u0011\u000B\u0018\u0016<éãâþÐÝÕÅ", ""));
        private static readonly string ComponentName = Decode("\tlDK. 36*\u000C\u0003\u001D\t®ÜçóßÖÊÛ×î¦¾¥ó\u00A0\u0085\u009F\u008Ceizf3qOBWJ4.1(M\u0008\0\u0007Q", "\u001A5\u0018¾");
        /// <summary>
        /// Header versions below this value make Prepare fail. A header whose version text does not
        /// parse leaves Version at 0, and 0 &lt; 8000 also fails.
        /// </summary>
        private const int MinimumVersion = 8000;
        /// <summary>
        /// Set only in the catch block of ImportBrain. It holds the exception that ended the last
        /// failed import.
        /// </summary>
        private Exception _lastException;
        /// <summary>
        /// Set to true once Prepare accepts the archive path. It is handed as the third argument to
        /// every FileStorage.CopyFile call made while importing, including those inside
        /// ImportFolder.
        /// </summary>
        private bool _moveFiles;
        /// <summary>
        /// Header parsed by Prepare. Import reads its BrainId, settings, active thought number,
        /// compatibility flag and file paths, so it stays null until Prepare gets past extraction.
        /// </summary>
        private BrainFile _brainFile;
        /// <summary>
        /// Map returned by ArchiveHelper.Extract, keyed by a file or folder name. ImportBrain looks
        /// up attachment file names and folder last segments here to point them at the names the
        /// extraction produced.
        /// </summary>
        private Dictionary<string, string> _renamedFiles;

        public override string Name
        {
            get { return Decode("ö«½»©\u0096Ç±\u009B\u008CclpbkD@XL1)7\u0010\0\u001E\u000E", "ÇEr@»\u001F6¶zT"); }
        }
        public override string Description
        {
            get { return Decode("", "ð¿sBÕÝ\u00A0Y©"); }
        }

        /// <summary>
        /// Rebuilds a string by XOR-ing each character with a mask taken from the key. It reads
        /// key[0] through key[3], so the key is expected to hold at least four characters. The text
        /// may have any length, and an empty text gives an empty result.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The four character codes are added as ints and cast back to char, so the seed wraps
            // at 65536. For example, codes 1, 2, 3 and 4 give a seed of 10.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            // The mask for position i is (seed + 7·i) % 255, which always lies in 0..254. With
            // seed 10 the masks run 10, 17, 24 and so on. Because XOR undoes itself, applying the
            // same key to the result gives back the input.
            for (int i = 0; i < chars.Length; i++) { chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255)); }
            return new String(chars);
        }

        /// <summary>
        /// True because Prepare extracts into the working directory, and ImportBrain later reads
        /// its database and files from context.WorkingDirectory.
        /// </summary>
        public override bool UsesWorkingDirectory { get { return true; } }
        public override string[] FileExtensions { get { return new string[] { Decode("", "") }; } }

        /// <summary>
        /// Validates and unpacks the archive, then reports the source brain id, its display name
        /// and the target brainId. Any path without the expected ending fails at once, without
        /// touching the working directory.
        /// </summary>
        public override PrepareResult Prepare(string filePath, string workingDirectory, Guid brainId)
        {
            string importFilePath;
            // The ending check is ordinal, so it is case-sensitive. A path differing from the
            // expected suffix only in letter case is rejected.
            if (filePath.EndsWith(Decode("", "\u0094?ì\u000C\u001C"), StringComparison.Ordinal))
            {
                // Set before extraction. Everything later copied from the working directory comes
                // from this extraction, and the flag marks it as movable.
                _moveFiles = true;
                Logger.Info(LogMessage.Format(Decode("IUI]BT*,r<\u0018\u0013\u001C\u0014\u001F÷ãþö¿ÉË\u0094\u0093¹ù\u00ADþð", "\u008DS.\u000B+¨¯"), filePath), 65);
                try
                {
                    // The extraction returns the rename map kept in _renamedFiles. The callback
                    // returns without acting, so any error code passed to it does not change the
                    // flow here.
                    _renamedFiles = ArchiveHelper.Extract(filePath, workingDirectory, 150, (errCode) =>
                    {
                        return;
                    });
                }
                catch (PathTooLongException)
                {
                    Logger.Warn(LogMessage.Format(Decode(">\u0014\u0008ëÞþ÷ÓÉÃÓþºªµ§ª\u008C\u0083\u009DÚuauy>DXG_,8;?3\u0003K\u0006\u0016\u00A0òàïõÓ\u008A", "£ºÑ>±dE") + filePath + Decode("]ðä²", "\u001BS\u009At¨%ås´\u0001É¦,Ï") + workingDirectory), 73);
                    return PrepareResult.Failure(Decode("ñÒ¶¢¦¯Ì¬\u0082\u0085\u0091t]uoJ}_Xr*\"4", ""));
                }

                Logger.Info(LogMessage.Format(Decode("\u0088½´\u0090\u008B\u008B\u0081\u0099`+waTUOVH*%?x0\0M\\\0²ô¹·êÊ\u008CÈ\u008B¼æ", "\"&Ê¸h®W¯^\u0007"), filePath, workingDirectory), 78);
                // Non-recursive search of the working directory's top level for the decoded
                // pattern.
                string[] f = Directory.GetFiles(workingDirectory, Decode("Ð,kbvwK", ""));
                // Zero matches and two or more matches both fail, so the header file must be
                // unique at the top level.
                if (f.Length != 1) {
                    return PrepareResult.Failure(Decode("", "Ðkû\u0008ð7¨\u0006¥Ä"));
                }
                importFilePath = f[0];
            }
            else
            {
                // Reached for every path that lacks the expected ending.
                return PrepareResult.Failure(Decode("øÚÉ§ª¿°°\u008C\u0096\u0096\u009E\"oy{{\u0005IKN$&<?2\n", ""));
            }

            // Exceptions from the required header fields in BrainFile.Load are not caught here and
            // propagate to the caller of Prepare.
            _brainFile = BrainFile.Load(importFilePath);

            if (_brainFile.Version < MinimumVersion)
            {
                // Logs the found and the required version before returning a localized failure.
                Logger.Warn(LogMessage.Format(Decode("¶\u0084\u0082\u008DpwaghFN\u0011nZ4>=4\u000CSP", "") + string.Format("{0}", _brainFile.Version) + Decode("", "\u00A0`\u000B5fõ\u0095bÚ\u0007j") + string.Format("{0}", MinimumVersion)), 98);
                return PrepareResult.Failure(Localizer.Get(Decode("", ""), 0, false));
            }

            Guid sourceBrainId = _brainFile.BrainId;
            string displayName = _brainFile.Settings.Name;

            // The source brain id comes from the archive header, while brainId is the target
            // passed in by the caller. ImportBrain later compares the two to decide whether
            // brain-level data is imported.
            return PrepareResult.Success(sourceBrainId, displayName, brainId);
        }

        /// <summary>
        /// Runs the whole import against context.WorkingDirectory with a fresh BrainDatabaseReader.
        /// On success it returns the home thought chosen during the import and the number of
        /// attachments sent to the orphan folder.
        /// </summary>
        public override ImportResult Import(ImportContext context)
        {
            bool isBrainImported;
            string errorMessage;
            int numberOfOrphanedItems;
            ImportBrain(context, context.WorkingDirectory, new BrainDatabaseReader(), out isBrainImported, out errorMessage, out numberOfOrphanedItems);
            if (isBrainImported)
            {
                // HomeThoughtId is assigned inside ImportBrain, from the header's active thought
                // or else the first imported thought.
                return ImportResult.Succeeded(_brainFile.Settings.HomeThoughtId, numberOfOrphanedItems);
            }
            else
            {
                return ImportResult.Failed(errorMessage);
            }
        }

        /// <summary>
        /// Copies the folder tree at folderPath into storage as attachments under the same source
        /// as folder. Each file becomes a FolderFile attachment and each subdirectory a
        /// FolderSubfolder attachment. The folder attachment itself is saved first. Entries that
        /// are hidden, have titles over 150 characters, or exceed the Windows path limits are
        /// skipped, and all but the hidden ones are recorded in context.Errors against the note
        /// resolved from sourceId.
        /// </summary>
        public static void ImportFolder(ImportContext context, Attachment folder, string folderPath, bool moveFiles, Guid sourceId)
        {
            // The resolved id is what each error tuple carries, so errors point at the owning note
            // rather than the raw source id.
            Guid originalNoteId = context.ResolveId(sourceId);
            // Titles are measured from the parent of folderPath, so they include the folder's own
            // name. For example, folderPath "/s/A" and the file "/s/A/b.txt" give the title
            // "A/b.txt".
            string internalStoragePath = Path.GetDirectoryName(folderPath);
            context.Save(folder);
            // A FIFO queue, so directories are visited breadth-first: all entries of one level
            // before those of the next.
            Queue<string> directoryStack = new Queue<string>();
            directoryStack.Enqueue(folderPath);
            while (directoryStack.Count > 0)
            {
                string dir = directoryStack.Dequeue();
                // A directory that no longer exists when dequeued is skipped without an error
                // entry.
                if (!Directory.Exists(dir))
                    continue;
                foreach (string file in Directory.EnumerateFiles(dir))
                {
                    string fileName = Path.GetFileName(file);
                    // Names beginning with a dot are treated as hidden and skipped silently, with
                    // no error recorded.
                    if (fileName[0] == '.') // Skip hidden files.
                        continue;
                    // The +1 drops the separator that follows internalStoragePath.
                    string title = file.Substring(internalStoragePath.Length + 1);
                    // Titles longer than 150 characters are logged, added to context.Errors as
                    // (path, message, note id) and skipped.
                    if (title.Length > 150)
                    {
                        Logger.Warn(LogMessage.Format(Decode("ÕòÑÇÖ×ç³î¼±\u0093\u0085\u0083\u008C f`5uM^TJQ'!t=\u000B\u0005\u0015M^", "") + file + Decode("á\u008Cª¢¼\u008D\u0087\u0081Ã!\\gs=BB^\\g4n'9\u000F\u000B\u0005\u0011\tã\u00ADäúÖÁ\u0090Ôß«ì½µ\u0095È\u008D\u0093Ýic}}DZ\u000FBU%%r", "¦$B´EOõ´Ã") + string.Format("{0}", 150) + Decode("3", "½\u008B+¨G¢ë")), 155);
                        context.Errors.Add(new Tuple<string, string, Guid>(file, Decode("üÇÓ\u009D¢¢¾¼Ç\u0094Î\u0087\u0099hjfpVB\u000EE]7\"q;>\u0008M\u001A\u0014ö©òò¾ÉÃÝÝ¤ºï¢µ\u0085\u0085Ò", "\\²_:íNí\u0004é") + string.Format("{0}", 150) + Decode("\\", "¯Ý§=^\u009A·M_"), originalNoteId));
                        continue;
                    }
                    // Titles are stored with '/' on every platform. On Windows, where the
                    // separator is '\', each backslash in the title is replaced.
                    if (Path.DirectorySeparatorChar == '\\')
                    {	// On Windows, use POSIX-style path separator for titles.
                        title = title.Replace('\\', '/');
                    }
                    // On Windows, a source path over 260 characters is rejected before any
                    // FileInfo is built for it.
                    if (PlatformInfo.IsWindows && file.Length > 260)
                    {
                        Logger.Warn(LogMessage.Format(Decode("", "À\u0090;C\u009B½ùO") + file + Decode("#Ntl~OAG\u0001b\u001D82~\u0003\u0005\u001F\u001F¡øîâõ\u0084ÂÁ\u0099¬¨\u00A0²¹\u0091Ê\u0085\u0090ai.BuMN^OLf 5#\u000B\u0004\u0005\u001A^õíçò\u0081ÄÊØÚ°£òñ", "®¨6u\u0015\u0002ío") + string.Format("{0}", 260) + Decode("µ\u008D", "SÊ\u000Crý\u009B²J\u0083\n")), 165);
                        context.Errors.Add(new Tuple<string, string, Guid>(file, Decode("k.(t=\u000B\u0005\u0015W\u000EäøûºÈÛ\u008FÚÒª¬·«À\u0093\u0086\u0094\u0092$\\{wDHYF\u001C.+)12\u0013\0T\u000Bãýø·òÀÂÔÎ©èç", "waá\u0084ãþ\u0006") + string.Format("{0}", 260) + Decode("ª¤", ""), originalNoteId));
                        continue;
                    }
                    FileInfo fileInfo = new FileInfo(file);
                    // The attachment inherits the folder's SourceId and SourceType. Its size and
                    // UTC write time are taken from the source file.
                    Attachment noteInfo = new Attachment(context.BrainId, folder.SourceId, folder.SourceType, fileName, title, fileInfo.Length, fileInfo.LastWriteTimeUtc, AttachmentType.FolderFile, 0d);
                    // The destination path is derived from the attachment just built, so it
                    // depends on the title computed above.
                    string exportFilePath = context.Storage.GetFilePath(noteInfo);
                    // The destination path is also checked against 260 characters on Windows. A
                    // file can pass the source check and still be rejected here.
                    if (PlatformInfo.IsWindows && exportFilePath.Length > 260)
                    {
                        Logger.Warn(LogMessage.Format(Decode("", "ÜÔìÅ\nú\u000CC") + file + Decode("È«\u0093\u0089de\u007Fi\u001B\u0008{^Xd?74\u0010\u0008\u001C\u0014\u000Eúª÷ñóÃ\u008DÄÚ¶¡ð£¶\u0084\u0098Ó\u0093q)ed{A\u000CUU3h&;-\u000B\u0019\u0006Yéô®ùóÍÍÔÊ\u009F²¥µµÂ¾\u0099\u0099\u009Aizg;OHH^S0!s*\0\u001C\u0007V\u0011áåõíÈ\u0087\u0086", "") + string.Format("{0}", 260) + Decode("}u", "\u001BI\u0090_Ú¢^")), 175);
                        context.Errors.Add(new Tuple<string, string, Guid>(file, Decode("©mi3nDE_YO%9+y\u0006\u000E\u0002\u0010\\óëåð¿ÒÅÕÏâ\u00A0£÷«\u0096\u0089\u0097Údfb7wH\\\\H5h&%}\u0008\u0004\u001C\u001Eåõ®áôÂÄ\u0091ïÖ¨©»¬\u0091É\u009D\u0096\u0086o`av\u0002YQCVe 64\u0006\u001C\u0007VU", "\u001B)¯\nÝ") + string.Format("{0}", 260) + Decode("¦¸", "Ñ\u0013L^[A"), originalNoteId));
                        continue;
                    }
                    else
                    {
                        // The parent directory is created first so the copy has a target. The
                        // attachment is saved only after the copy, so a copy that throws leaves no
                        // saved record for that file.
                        Directory.CreateDirectory(Path.GetDirectoryName(exportFilePath));
                        FileStorage.CopyFile(file, exportFilePath, moveFiles);
                        context.Save(noteInfo);
                    }
                }
                // Subdirectories are handled after all files of the current directory.
                foreach (string childDir in Directory.EnumerateDirectories(dir))
                {
                    string dirName = Path.GetFileName(childDir);
                    // Hidden subdirectories are skipped, so nothing inside them is ever visited.
                    if (dirName[0] == '.') // Skip hidden directories.
                        continue;
                    string title = childDir.Substring(internalStoragePath.Length + 1);
                    // Same 150-character title limit as for files. A rejected subfolder is not
                    // enqueued, so its whole subtree is left out.
                    if (title.Length > 150)
                    {
                        Logger.Warn(LogMessage.Format(Decode("ÄáàðÇÄ\u0096Ì\u009F¯\u00A0¤´\u0090\u009DÐ\u0096\u0090&dzoG[^VRe(:(\u0004\u000B\u001B\u0019\u000Fý±²", "") + childDir + Decode("", "") + string.Format("{0}", 150) + Decode("\u007F", "\r¹î\u009Bb")), 199);
                        context.Errors.Add(new Tuple<string, string, Guid>(childDir, Decode("¥Øûÿ\u0081ÌÆÄØ§¿½«\u0099À\u009DÕ\u008EagsmIQK\u0015L\">9x<\u0007\u0003T\u0015íý°õû\u0085ÀÜÔ¦\u00AD½ö©\u008C\u008A\u009CÙ", "´Õ£W{î!¤ºµÏ¬") + string.Format("{0}", 150) + Decode("\u0018", "uw\u0088ÀêÛ\u0090"), originalNoteId));
                        continue;
                    }
                    if (Path.DirectorySeparatorChar == '\\')
                    {	// On Windows, use POSIX-style path separator for titles.
                        title = title.Replace('\\', '/');
                    }

                    // Subfolder attachments carry size 0 and no write time.
                    Attachment noteInfo = new Attachment(context.BrainId, folder.SourceId, folder.SourceType, dirName, title, 0, null, AttachmentType.FolderSubfolder, 0d);
                    string exportDir = context.Storage.GetFilePath(noteInfo);
                    // Directories use a lower Windows limit than files, 247 characters instead of
                    // 260, and are measured on the destination path.
                    if (PlatformInfo.IsWindows && exportDir.Length > 247)
                    {
                        Logger.Warn(LogMessage.Format(Decode("\u00105\u0014\u0004\u000B\u0018Zð«ûôÐÈÜÁ\u009C¢¤ñ±±\u0092\u0088\u0086\u0095bf1|vTHWO-;)m~", "0\u0017°[\u008Fm0") + childDir + Decode("~!\t\u0007\u001Bèäü¬½ðÃ×\u0099´¢£¥³\u0091\u008B\u0083\u0081 cggy@^^JFf=5/\nI\u0004\u001F\u001Fñ¬úé\u0081ÝÜÓÙä¿½ù\u0083\u0088\u009E\u008CÜpc{j\0CGGY >>*&F\u0004\u0007[îæþðû×\u008CÇÒ\u00A0¦ï\u0081´\u008A\u008F\u009D\u008Er(bweMFGT`7/!4C\u0006\u0014\u0016\u0018òå´³", "\u00AD\u0098j\u00ADØ¨§Rî") + string.Format("{0}", 247) + Decode("\u008E", "")), 213);
                        context.Errors.Add(new Tuple<string, string, Guid>(childDir, Decode("", "") + string.Format("{0}", 247) + Decode("\u00AD", ":Ýc\t<Âa÷"), originalNoteId));
                        continue;
                    }
                    // The directory is created and its attachment saved before the subfolder is
                    // enqueued. Each saved subfolder therefore exists in storage before its
                    // contents are copied into it.
                    Directory.CreateDirectory(exportDir);
                    context.Save(noteInfo);
                    directoryStack.Enqueue(childDir);
                }
            }
        }

        /// <summary>
        /// Does the table-by-table import. The order matters: relations are indexed first so
        /// thought and link rows can fill in their owners, thoughts come before links so link
        /// endpoints resolve, and links come before attachments and notes so their owners have
        /// imported ids. Every failure inside the try is caught, reported through the out
        /// parameters and logged. The reader is closed in finally on every path.
        /// </summary>
        private void ImportBrain(ImportContext context, string sourceDirectory, BrainDatabaseReader reader, out bool succeeded, out string errorMessage, out int orphanCount)
        {
            // Assigned before the try because out parameters must be set on every path, including
            // the early return after a failed Open.
            orphanCount = 0;
            // When the import targets a brain other than the archive's own, brain records,
            // creation infos and settings are left out near the end.
            bool isDifferentBrain = context.BrainId != _brainFile.BrainId;

            try
            {
                Logger.Info(LogMessage.Format(Decode("", "£\u0016\u0002ÙÝ VÜ$"), reader.GetType().Name), 234);
                Logger.Info(LogMessage.Format(Decode("LysRN@M)))u\u001E\u0011\u000B\u0018\u0016_®ö¤æ\u008B\u0089Ë\u0086Ãåª¡µ\u008CÈÇ\u008DÏx%", "\u0097Ï¤\u0003ìà*"), _brainFile.BrainId, _brainFile.Settings.Name, sourceDirectory), 235);

                // Internal files, icons and note resources are read from this folder inside the
                // source directory.
                string internalStoragePath = Path.Combine(sourceDirectory, FileStorage.FilesFolderName);
                // A reader that cannot open the source fails the import with a localized message.
                // The finally block still closes it.
                if (!reader.Open(sourceDirectory))
                {
                    succeeded = false;
                    errorMessage = Localizer.Get(Decode("×ÈÜÜÈµæ\u009A¸¸\u009C\u009B\u0097\u009AumkP|MGGK%", "²ã½JÄ*\u001E"), 0, false);
                    return;
                }
                // The compatibility flag comes from the header's notes section. It stays false if
                // that section could not be read.
                reader.SetCompatibilityMode(_brainFile.IsCompatibilityMode);
                // Collects every relation row of the first table. RelationIndex.Add drops null
                // rows and rows whose id or source number is -1.
                RelationIndex items = new RelationIndex();
                reader.BeginTable(Decode("}q\u0012\u001F\r\u000F-&2=;ÆØ", "d?ÆÍd¨"));
                // RowCount is called again before each row.
                for (int n0 = 0; n0 < reader.RowCount(); ++n0)
                {
                    items.Add(reader.ReadRelation());
                }

                // Entities that carry a creation date are not saved directly. They are gathered
                // here as EntityCreationInfo and saved only later, and only for the same brain.
                List<EntityCreationInfo> creationInfos = new List<EntityCreationInfo>();
                // Maps a thought's number in the source table to its new Guid. Link endpoints, the
                // home thought, attachment owners and note owners are all resolved through it.
                Dictionary<int, Guid> thoughtIdToImportedThoughtId = new Dictionary<int, Guid>();
                // Holds calendar events built from event thoughts, keyed by thought number. They
                // are completed from link, note and property rows before being saved last.
                Dictionary<int, CalendarEvent> thoughtIdToCalendarEvent = new Dictionary<int, CalendarEvent>();
                Dictionary<int, ThoughtExtras.Recurrence> thoughtIdToCalendarRecurrence = new Dictionary<int, ThoughtExtras.Recurrence>();

                reader.BeginTable(Decode("PC]Lgozf", ""));
                // Writes the thought id map file in the working directory, replacing any earlier
                // copy, as UTF-8 without a byte order mark.
                using (StreamWriter sw = new StreamWriter(Path.Combine(context.WorkingDirectory, ImportMapFiles.ThoughtMapFileName), false, TextEncodings.Utf8NoBom))
                {
                    // The root thought is created and saved before any row, so links from it to
                    // the header's file paths have an endpoint.
                    Thought rootThought = BrainDefaults.CreateRootThought(_brainFile.BrainId);

                    context.Save(rootThought);

                    for (int n1 = 0; n1 < reader.RowCount(); ++n1)
                    {
                        ThoughtRow item = reader.ReadThought(_brainFile.BrainId);
                        if (item != null)
                        {
                            // One line per readable thought row: the original GUID, a separator,
                            // then the new id. It is written before the duplicate check, so
                            // repeated numbers also get a line.
                            sw.WriteLine(item.OriginalGuid.ToString() + Decode("íè", "\u0097UîåÓ") + item.Thought.Id.ToString());

                            // Every relation owned by this thought number gets the new thought id
                            // and the original GUID. Attachments and notes later take their
                            // SourceId from these entries.
                            if (items.ThoughtChildren.ContainsKey(item.Number))
                            {
                                foreach (int id in items.ThoughtChildren[item.Number])
                                {
                                    items.ThoughtRelations[id].SourceId = item.Thought.Id;
                                    items.ThoughtRelations[id].OriginalGuid = item.OriginalGuid;
                                }
                            }

                            item.Thought.BrainId = _brainFile.BrainId;

                            // Only the first row with a given number is kept. Later rows with the
                            // same number are logged and not saved.
                            if (thoughtIdToImportedThoughtId.ContainsKey(item.Number))
                            {
                                Logger.Warn(LogMessage.Format(Decode("ïÇÉ¬®\u00AD´¨\u0086Ê»\u0099vf.\\X\u0003NTLZ%91?B\u000F\u001F\u0005^", "") + item.Thought.Name + Decode("", "ëÞ\u0001ÛÈÎX*") + item.Number + Decode("{OI\u0015\u000F\u0017öøúôÆ\u0088Ù×Ñ±®èù", "") + thoughtIdToImportedThoughtId[item.Number] + Decode("¬ýÿÖ\u0088Ù×Ñ±®èù", "b´³Á(¯7õ") + item.Thought.Id + Decode("4\u0001{D_M4\"<>N", "vt¢\u008C\\\u008Aú")), 297);
                            }
                            else
                            {
                                thoughtIdToImportedThoughtId.Add(item.Number, item.Thought.Id);

                                if (item.Thought.Kind == ThoughtKind.Link)
                                {
                                    // Link thoughts get a URL reference built from the row's Url.
                                    item.Thought.Reference = new ThoughtExtras.Reference(ReferenceKind.Url, "", 0, item.Url, false, 0, null);
                                }

                                // Event thoughts are never passed to context.Save here. Without a
                                // creation date they become a CalendarEvent with an empty
                                // recurrence, filled in from the property tables. With a creation
                                // date neither is created.
                                if (item.Thought.Kind == ThoughtKind.Event)
                                {
                                    if (!item.CreationDateTime.HasValue)
                                    {
                                        thoughtIdToCalendarEvent[item.Number] = CreateCalendarEvent(item.Thought);
                                        thoughtIdToCalendarRecurrence[item.Number] = new ThoughtExtras.Recurrence();
                                    }
                                }
                                else if (item.CreationDateTime.HasValue)
                                {
                                    EntityCreationInfo e = EntityCreationInfo.FromEntity(item.Thought);
                                    e.CreationDateTime = item.CreationDateTime.Value;
                                    creationInfos.Add(e);
                                }
                                else
                                {
                                    context.Save(item.Thought);
                                }
                            }
                        }
                    }
                }

                // The header's active thought becomes the home thought when it was imported.
                if (thoughtIdToImportedThoughtId.ContainsKey(_brainFile.ActiveThoughtNumber))
                {
                    _brainFile.Settings.HomeThoughtId = thoughtIdToImportedThoughtId[_brainFile.ActiveThoughtNumber];
                }
                else
                {
                    // Otherwise the first value the dictionary enumerates is used. If no thought
                    // was imported at all, First throws and the import ends through the catch
                    // below.
                    _brainFile.Settings.HomeThoughtId = thoughtIdToImportedThoughtId.Values.First();
                    Logger.Warn(LogMessage.Format(Decode("", "") + string.Format("{0}", _brainFile.ActiveThoughtNumber) + Decode("U¢ÜãþðÂ\u008CÇÒ¤è©¿¯\u0097\u009FÒ\u0090lx`diAO\u0012M((;24\u0017PQ", "F£h)Ý\u0092Íà¦©") + string.Format("{0}", _brainFile.Settings.HomeThoughtId) + Decode("Á", "½&\u007F\u008C¿O\\ÐR")), 331);
                }

                // Maps a link's number in the source table to its new Guid. It is used for link
                // types, link-owned relations and attachment owners.
                Dictionary<int, Guid> linkIdToImportedLinkId = new Dictionary<int, Guid>();
                // Links whose type link had not been read yet when they were met. They are
                // resolved and saved after the whole table has been read.
                HashSet<LinkRow> linksWithMissingType = new HashSet<LinkRow>();

                reader.BeginTable(Decode("#?3ÏØ", "k\u009C34çÓV93"));
                // Link id map file, written the same way as the thought map.
                using (StreamWriter sw = new StreamWriter(Path.Combine(context.WorkingDirectory, ImportMapFiles.LinkMapFileName), false, TextEncodings.Utf8NoBom))
                {
                    Guid rootThoughtId = BrainDefaults.GetRootThoughtId(_brainFile.BrainId);
                    // Each path listed in the header is linked to the root thought as an
                    // attachment child, through the id the context resolves for that path.
                    foreach (string path in _brainFile.FilePaths)
                    {
                        context.AddLink(rootThoughtId, context.ResolveId(path), LinkMeaning.Attachment, Relation.Child, null, null, null, LinkKind.Normal);
                    }

                    for (int n3 = 0; n3 < reader.RowCount(); n3++)
                    {
                        LinkRow item = reader.ReadLink(_brainFile.BrainId);
                        if (item != null)
                        {
                            // Only links with a non-empty original GUID get a line in the map.
                            if (item.OriginalGuid != Guid.Empty)
                            {
                                sw.WriteLine(item.OriginalGuid.ToString() + Decode("mh", "") + item.Link.Id.ToString());
                            }

                            // Rows with any Category other than 0 are read and mapped but
                            // otherwise ignored.
                            if (item.Category == 0)
                            {
                                Guid idA;
                                Guid idB;

                                // Relations owned by this link number get the new link id as their
                                // SourceId.
                                if (items.LinkChildren.ContainsKey(item.Number))
                                {
                                    foreach (int id in items.LinkChildren[item.Number])
                                    {
                                        items.LinkRelations[id].SourceId = item.Link.Id;
                                    }
                                }

                                // Endpoints are resolved only for rows without a creation date
                                // whose two thought numbers are positive. If either number has no
                                // imported thought, the row is skipped entirely and its number
                                // stays out of linkIdToImportedLinkId.
                                if (!item.CreationDateTime.HasValue && item.ThoughtANumber > 0 && item.ThoughtBNumber > 0)
                                {
                                    if (!thoughtIdToImportedThoughtId.TryGetValue(item.ThoughtANumber, out idA))
                                    {
                                        Logger.Warn(LogMessage.Format(Decode("vHFD\u0016Ft6rc@\u000E\n4Tø»ì±¿ÎÌÇ\u009B¬¦ð¶\u00AD\u0096\u0083\u0090\u0093c}us>QD\\O& ;\u0011(\r\u000F", ""), item.Number, item.ThoughtANumber), 377);
                                        continue;
                                    }

                                    if (!thoughtIdToImportedThoughtId.TryGetValue(item.ThoughtBNumber, out idB))
                                    {
                                        Logger.Warn(LogMessage.Format(Decode("", "ó5pX\u001E<j\u0087"), item.ThoughtBNumber), 381);
                                        continue;
                                    }
                                }
                                else
                                {
                                    // Rows that skip resolution keep both endpoints at Guid.Empty.
                                    idA = Guid.Empty;
                                    idB = Guid.Empty;
                                }

                                item.Link.BrainId = _brainFile.BrainId;

                                // The line style overrides the direction the reader produced:
                                // style 3 gives 5 and style 2 gives 1. Other styles keep the
                                // reader's value.
                                if (item.LineStyle == 3)
                                {
                                    item.Link.Direction = 5;
                                }
                                else if (item.LineStyle == 2)
                                {
                                    item.Link.Direction = 1;
                                }

                                // Convert a parent link into a child link.
                                if (item.Link.Relation == Relation.Parent)
                                {
                                    // Endpoints are swapped so the former parent becomes thought A
                                    // of a child link.
                                    item.Link.ThoughtIdA = idB;
                                    item.Link.ThoughtIdB = idA;
                                    item.Link.Relation = Relation.Child;

                                    if (item.LineStyle > 0)
                                    {
                                        // Styled parent links shift their direction by 2 after the
                                        // swap. For example, style 3 first gives 5 and then 7, and
                                        // style 2 gives 1 and then 3.
                                        item.Link.Direction += 2;
                                    }
                                }
                                else
                                {
                                    item.Link.ThoughtIdA = idA;
                                    item.Link.ThoughtIdB = idB;
                                }

                                // As with thoughts, the first row with a given number wins, and
                                // later duplicates are only logged.
                                if (linkIdToImportedLinkId.ContainsKey(item.Number))
                                {
                                    Logger.Warn(LogMessage.Format(Decode("", "S\u0087Á¥?Ü") + item.Link.Name + Decode("no|", "\u0007ÉÕ§Lüû_\u001Cz") + item.Number + Decode("", "»\u0080*JC\rø¥\u0007Ñ/æ") + linkIdToImportedLinkId[item.Number] + Decode("V\u0013áü²ïÁËÛÐ\u0086ã", "\u0008ª£ ¯") + item.Link.Id + Decode("", "~@·ÜgÌ\u0093?\u0010¹")), 414);
                                }
                                else
                                {
                                    linkIdToImportedLinkId.Add(item.Number, item.Link.Id);

                                    if (item.CreationDateTime.HasValue)
                                    {
                                        // Calendar-event links that carry a creation date are
                                        // neither saved nor recorded.
                                        if (item.Link.Meaning != LinkMeaning.CalendarEvent)
                                        {
                                            EntityCreationInfo creationInfo = EntityCreationInfo.FromEntity(item.Link);
                                            creationInfo.CreationDateTime = item.CreationDateTime.Value;
                                            creationInfos.Add(creationInfo);
                                        }
                                    }
                                    else if (item.Link.Meaning == LinkMeaning.CalendarEvent)
                                    {
                                        // A calendar-event link without a creation date is not
                                        // saved as a link. Instead, the event built from thought B
                                        // is attached to thought A. Thought A is read after the
                                        // parent swap above.
                                        if (thoughtIdToCalendarEvent.ContainsKey(item.ThoughtBNumber))
                                        {
                                            thoughtIdToCalendarEvent[item.ThoughtBNumber].SourceId = item.Link.ThoughtIdA;
                                            thoughtIdToCalendarEvent[item.ThoughtBNumber].SourceType = CalendarEvent.SourceTypes.Thought;
                                        }
                                    }
                                    else
                                    {
                                        Guid parentTypeId = Guid.Empty;

                                        // A positive TypeNumber must refer to a link already read.
                                        // If it does not, the link waits in linksWithMissingType.
                                        // A TypeNumber of 0 or less saves the link at once with
                                        // TypeId set to Guid.Empty.
                                        if (item.TypeNumber > 0 && !linkIdToImportedLinkId.TryGetValue(item.TypeNumber, out parentTypeId))
                                        {
                                            Logger.Warn(LogMessage.Format(Decode("¸²\u008C\u0082Ð\u009B\u0097hf@bRLyS\u0016>|.sA\0\u000E\u0005]êä²øÓÔÁÖÕ¢¾´¼ÿ\u008A\u0084\u009A\u0090D\u007Fx|3\u0006_QX-;4w7\u0011L\u0012\u0014å¨ìþøÇÀ\u0092Ð´ç¢´¨\u0086\u0098", "¤F®;>\u001D¤-Yº\u001Bwì"), item.TypeNumber), 439);
                                            linksWithMissingType.Add(item);
                                        }
                                        else
                                        {
                                            item.Link.TypeId = parentTypeId;

                                            context.Save(item.Link);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Second pass over deferred links, now that every link number is known. This
                    // resolves types that appeared later in the table.
                    foreach (LinkRow missingItem in linksWithMissingType)
                    {
                        Guid typeId;
                        // A type that is still unknown is logged. The link is then saved without a
                        // TypeId being assigned here.
                        if (!linkIdToImportedLinkId.TryGetValue(missingItem.TypeNumber, out typeId))
                        {
                            Logger.Warn(LogMessage.Format(Decode("»·\u008B\u0087Ó\u0096kg{CgUIz^i3\u007F+tD\u0003\u0013\n\u00A0éáµýÐÙÞÛÖ§¹±¿Â\u0085\u0099\u0099\u0095Ax}\u007F", ""), missingItem.TypeNumber), 458);
                        }
                        else
                        {
                            missingItem.Link.TypeId = typeId;
                        }

                        context.Save(missingItem.Link);
                    }
                }

                // Maps an attachment number to the relation numbers that own it, in row order.
                // Each entry later produces one saved copy of the attachment.
                Dictionary<int, List<int>> attachmentToOwnerIds = new Dictionary<int, List<int>>();
                reader.BeginTable(Decode("", "\u000Ccod"));

                for (int n4 = 0; n4 < reader.RowCount(); ++n4)
                {
                    AttachmentOwnerRow pair = reader.ReadAttachmentOwner();

                    // A value of -1 in either column marks an incomplete row, and such rows are
                    // ignored.
                    if (pair.AttachmentNumber > -1 && pair.RelationNumber > -1)
                    {
                        // The owner's SourceId is refreshed from the thought map, or else the link
                        // map, by the relation's SourceNumber. Thought relations are checked
                        // first.
                        if (items.ThoughtRelations.ContainsKey(pair.RelationNumber))
                        {
                            RelationInfo relationInfo = items.ThoughtRelations[pair.RelationNumber];
                            if (thoughtIdToImportedThoughtId.ContainsKey(relationInfo.SourceNumber))
                            {
                                relationInfo.SourceId = thoughtIdToImportedThoughtId[relationInfo.SourceNumber];
                            }
                        }
                        else if (items.LinkRelations.ContainsKey(pair.RelationNumber))
                        {
                            RelationInfo relationInfo = items.LinkRelations[pair.RelationNumber];
                            if (linkIdToImportedLinkId.ContainsKey(relationInfo.SourceNumber))
                            {
                                relationInfo.SourceId = linkIdToImportedLinkId[relationInfo.SourceNumber];
                            }
                        }

                        // First owner starts a new list. Further owners are appended, so an
                        // attachment with two owner rows yields two copies.
                        if (!attachmentToOwnerIds.ContainsKey(pair.AttachmentNumber))
                        {
                            attachmentToOwnerIds[pair.AttachmentNumber] = new List<int> { pair.RelationNumber };
                        }
                        else
                        {
                            attachmentToOwnerIds[pair.AttachmentNumber].Add(pair.RelationNumber);
                        }
                    }
                }

                // Candidate icon images from three recursive searches of internal storage,
                // concatenated in search order.
                List<string> filesInFolder = new List<string>();

                if (Directory.Exists(internalStoragePath))
                {
                    string[] pngFiles = Directory.GetFiles(internalStoragePath, Decode("", "0É¯\u009D6Èp:"), SearchOption.AllDirectories);
                    string[] jpgFiles = Directory.GetFiles(internalStoragePath, Decode("V×âôÚíÇÄÚò¡¦¾ù´\u0095\u008B", "\u001Få2E#&\u008A}"), SearchOption.AllDirectories);
                    string[] jpegFiles = Directory.GetFiles(internalStoragePath, Decode("_(ëïÓêþÏÃýØ\u00AD§þ°·\u0083", ""), SearchOption.AllDirectories);
                    filesInFolder.AddRange(pngFiles);
                    filesInFolder.AddRange(jpgFiles);
                    filesInFolder.AddRange(jpegFiles);
                }

                // Remove multiple files with the same name in different case (e.g. XYZ.png, XYZ.PNG)
                List<string> filesToKeep = new List<string>();
                string lastFileName = null;

                // Only the last kept name is compared, so two names count as duplicates only when
                // they are adjacent in the concatenated list. The comparison is ordinal over each
                // path minus its last three characters. For example, "x/A.png" and "x/A.PNG" both
                // reduce to "x/A." and so match.
                for (int i = 0; i < filesInFolder.Count; i++)
                {
                    string fileName = filesInFolder[i];

                    bool duplicate = false;
                    if (lastFileName != null && fileName.Substring(0, fileName.Length - 3).Equals(lastFileName.Substring(0, lastFileName.Length - 3)))
                        duplicate = true;

                    if (!duplicate)
                    {
                        lastFileName = fileName;
                        filesToKeep.Add(fileName);
                        continue;
                    }

                    // For a duplicate, the later file replaces the kept one only if its
                    // lower-cased name has the decoded ending. Otherwise the later file is
                    // dropped.
                    if (fileName.ToLower().EndsWith(Decode("¡¶¸", "ÄV\u0003³èÅg9òÈ")))
                    {
                        filesToKeep.RemoveAt(filesToKeep.Count - 1);
                        lastFileName = fileName;
                        filesToKeep.Add(fileName);
                    }
                }

                filesInFolder = filesToKeep;

                if (filesInFolder.Count > 0)
                    for (int i = 0; i < filesInFolder.Count(); ++i)
                    {
                        string fileName = filesInFolder[i];

                        // The parent directory name of each image identifies its owner, so the
                        // file is expected to sit at least one folder deep.
                        string[] parts = fileName.Split(Path.DirectorySeparatorChar);
                        Guid folderId;
                        Guid thoughtId;
                        // A parent name that parses as a GUID is normalized to upper case before
                        // the id is derived. Lower-case and upper-case folder names therefore map
                        // to the same thought id.
                        if (Guid.TryParse(parts[parts.Length - 2], out folderId))
                        {
                            thoughtId = GuidHelper.CreateId(_brainFile.BrainId, folderId.ToString().ToUpper());
                        }
                        else
                        {
                            thoughtId = GuidHelper.CreateId(_brainFile.BrainId, parts[parts.Length - 2]);
                        }

                        FileInfo imageFileInfo = new FileInfo(fileName);
                        // A file that vanished since the search is logged and skipped.
                        if (!imageFileInfo.Exists)
                        {
                            Logger.Warn(LogMessage.Format(Decode("N/\"\")\t\t\tU\u0012ìä¼ýçÏÞÀÞ¬½ð¾½\u008A\u0082ÉÚy9m", ""), fileName), 558);
                            continue;
                        }

                        string iconFile = context.Storage.GetIconPath(thoughtId);
                        // Only the first image per thought is used. When the icon path already
                        // exists, later images are logged and skipped without overwriting it.
                        if (!File.Exists(iconFile))
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(iconFile));
                            FileStorage.CopyFile(fileName, iconFile, _moveFiles);
                        }
                        else
                        {
                            Logger.Warn(LogMessage.Format(Decode("qbygnLBT\u001A1:*{8\u001C\u0002\u0001\réééµõÀÅß\u0082\u009F½ý©", ""), fileName), 567);
                            continue;
                        }

                        // The icon attachment belongs to the derived thought id and uses the fixed
                        // icon file name for both name and title, with size and time taken from
                        // the source image.
                        Attachment iconInfo = new Attachment(_brainFile.BrainId, thoughtId, Attachment.SourceTypes.Thought, FileStorage.IconFileName, FileStorage.IconFileName, imageFileInfo.Length, imageFileInfo.LastWriteTimeUtc, AttachmentType.Icon, 0d);
                        iconInfo.IsIcon = true;

                        context.Save(iconInfo);
                    }

                reader.BeginTable(Decode("", "V\u008BÁ#ÂAG"));
                for (int n5 = 0; n5 < reader.RowCount(); ++n5)
                {
                    AttachmentRow note = reader.ReadAttachment(_brainFile.BrainId);

                    if (note != null)
                    {
                        // Rows with neither location nor name are skipped. Rows with only a name
                        // get an empty location.
                        if (note.Attachment.Location == null && note.Attachment.Name == null)
                        {
                            Logger.Warn(LogMessage.Format(Decode("Ml|vRN@R\u001C\"$q9+\u0012\u000C\u0017\u0013ïìþã¾ÒÅÇÒá©¡ö¸\u0089\u009B\u0086\u0080!fn{x\u0004J\\]`+!6=\u0017\u0003\u001E\u0016Q", "jO)!")), 592);
                            continue;
                        }

                        if (note.Attachment.Location == null)
                        {
                            Logger.Warn(LogMessage.Format(Decode("îÂÉ¥¨º´\u0085\u0089\u009AÕ\u008Bm\u007Fz9EJ^AEc&>;>\u0012\u0004\u001B\u0015¢þñä¾ÃÃÆÔ¥æï\u0098¼\u0089\u008EÈÙz8r", "4\u0015ê{5kÍSNCÔS¦\u0013î\u00AD;"), note.Attachment.Name), 597);
                            note.Attachment.Location = "";
                        }

                        note.Attachment.BrainId = _brainFile.BrainId;

                        // Attachments with no owner row are not saved at all.
                        if (attachmentToOwnerIds.ContainsKey(note.Number))
                        {
                            List<int> ownerIds = attachmentToOwnerIds[note.Number];

                            for (int c = 0; c < ownerIds.Count; c++)
                            {
                                int ownerId = ownerIds[c];
                                RelationInfo ownerInfo = null;

                                // Thought relations take precedence when a relation number appears
                                // in both maps.
                                if (items.ThoughtRelations.ContainsKey(ownerId))
                                {
                                    ownerInfo = items.ThoughtRelations[ownerId];
                                }
                                else if (ownerInfo == null && items.LinkRelations.ContainsKey(ownerId))
                                {
                                    ownerInfo = items.LinkRelations[ownerId];
                                }

                                if (ownerInfo == null)
                                {
                                    // An attachment whose owner relation is unknown and that has
                                    // no creation date moves to the orphan folder and is counted.
                                    // With a creation date it keeps whatever source the reader
                                    // gave it.
                                    if (!note.CreationDateTime.HasValue)
                                    {
                                        Logger.Warn(LogMessage.Format(Decode("", "4àßËù³\u0012ev"), note.Attachment.Id, note.Number), 624);
                                        note.Attachment.SourceId = BrainDefaults.GetOrphanFolderId(_brainFile.BrainId);
                                        note.Attachment.SourceType = Attachment.SourceTypes.Thought;
                                        orphanCount = orphanCount + 1;
                                    }
                                }
                                else
                                {
                                    note.Attachment.SourceId = ownerInfo.SourceId;
                                    note.Attachment.SourceType = ownerInfo.SourceType;
                                }

                                // Every copy after the first gets an id derived from the current
                                // id and its new SourceId, with fresh timestamps and a cleared
                                // sync time. Because the id is overwritten each time, the third
                                // copy's id builds on the second's.
                                if (c > 0)
                                {
                                    note.Attachment.Id = GuidHelper.CreateId(note.Attachment.Id, note.Attachment.SourceId.ToString());
                                    note.Attachment.CreationDateTime = DateTime.UtcNow;
                                    note.Attachment.ModificationDateTime = DateTime.UtcNow;
                                    note.Attachment.SyncUpdateDateTime = null;
                                }

                                // Dated attachments are only recorded, so no file is copied for
                                // them.
                                if (note.CreationDateTime.HasValue)
                                {
                                    EntityCreationInfo creationInfo = EntityCreationInfo.FromEntity(note.Attachment);
                                    creationInfo.CreationDateTime = note.CreationDateTime.Value;
                                    creationInfos.Add(creationInfo);
                                }
                                else
                                {
                                    if (note.Attachment.Type == AttachmentType.InternalFile)
                                    {
                                        var fileName = Path.GetFileName(note.RelativePath);

                                        // The file name is redirected when extraction renamed it.
                                        // Both the relative path and the stored location take the
                                        // new name.
                                        if (_renamedFiles.ContainsKey(fileName))
                                        {
                                            note.RelativePath = Path.Combine(note.RelativePath.Substring(0, note.RelativePath.LastIndexOf('/')), _renamedFiles[fileName]);
                                            note.Attachment.Location = _renamedFiles[fileName];
                                        }

                                        string importFile = Path.Combine(internalStoragePath, note.RelativePath);
                                        // The resolved path must stay inside internal storage. For
                                        // example, a relative path starting with ".." that leads
                                        // outside fails this test and falls through to the warning
                                        // branch.
                                        bool isInStorage = IsInsideFolder(internalStoragePath, importFile);

                                        // The attachment is saved before its destination path is
                                        // computed. An existing destination file is kept and only
                                        // logged.
                                        if (isInStorage && File.Exists(importFile))
                                        {
                                            context.Save(note.Attachment);

                                            string exportFile = context.Storage.GetFilePath(note.Attachment);

                                            if (File.Exists(exportFile))
                                            {
                                                Logger.Warn(LogMessage.Format(Decode("ÎâéÅÈÚÔ¥©º\u009C¸ÃÂ\u008AÈ}..suOO\u0011YS4(5?\u001BI\u0015\u000F\u0017öøàºÀÜ\u0095\u0096Æõ¶", ""), note.Number, exportFile), 662);
                                            }
                                            else
                                            {
                                                Directory.CreateDirectory(Path.GetDirectoryName(exportFile));
                                                FileStorage.CopyFile(importFile, exportFile, _moveFiles);
                                            }
                                        }
                                        else if (isInStorage && Directory.Exists(importFile))
                                        {
                                            note.Attachment.Type = AttachmentType.InternalFolder;
                                            Logger.Warn(LogMessage.Format(Decode("ºw~p{wKHZO\u000B-p\u007F%U\u0011ZZíçì÷éÁÏ\u0092Ø´ýî®í\u009EÊ\u0086\u0099s'b|oWOU\u0018^5m5{\u0004\0\u001C\u0012R¥îæî\u0081ÁÁ\u0096Û¥¨¦ù\u0089\u0094Î\u0094Ü`b`|CSAGEm", "R-ò\u0089NÙ\u0019 ~"), note.Number, importFile), 670);
                                        }
                                        else
                                        {
                                            // An internal file that is missing or outside storage
                                            // is logged and never saved, because the final Save
                                            // skips internal types.
                                            Logger.Warn(LogMessage.Format(Decode("", "p5©\u0099\u001A#wª>"), note.Number, importFile), 672);
                                        }
                                    }

                                    if (note.Attachment.Type == AttachmentType.InternalFolder)
                                    {
                                        // A renamed last segment triggers name replacement across
                                        // both the relative path and the location.
                                        if (_renamedFiles.ContainsKey(PathHelper.GetLastSegment(note.RelativePath)))
                                        {
                                            note.RelativePath = ArchiveHelper.ReplaceFileNames(note.RelativePath, _renamedFiles);
                                            note.Attachment.Location = ArchiveHelper.ReplaceFileNames(note.Attachment.Location, _renamedFiles);
                                        }

                                        string importFolder = Path.Combine(internalStoragePath, note.RelativePath);

                                        try
                                        {
                                            // Paths outside storage are turned into a
                                            // DirectoryNotFoundException, so they go through the
                                            // same error reporting as a failed copy.
                                            if (!IsInsideFolder(internalStoragePath, importFolder))
                                            {
                                                throw new DirectoryNotFoundException(importFolder);
                                            }
                                            // Errors while copying the folder are recorded against
                                            // the note resolved from the attachment's source. The
                                            // import itself goes on.
                                            ImportFolder(context, note.Attachment, importFolder, _moveFiles, note.Attachment.SourceId);
                                        }
                                        catch (Exception exc)
                                        {
                                            Logger.Warn(LogMessage.Format(Decode("\u009E´®\u0090\u008F¸\u0096tb|{}OnXJZ%9;)\u001BI\u001F\u0011^", "äù¦IÄÚ") + string.Format("{0}", note.Number) + Decode("Ó\u009Cc`|rz\u0005[ZN)h*.>\u0001\u001B\u0006\u0010ïé®", "ÙnÜÎ¸ðË'") + exc.Message), 689);
                                            context.Errors.Add(new Tuple<string, string, Guid>(importFolder, Decode("y-97:\u0014\u0008\u001C\u000C\\ôãåð¿ìÌÂÚ\u008B\u00ADê÷", "\u0007¾M*±z]ç\u0094lûé") + string.Format("{0}", note.Number) + Decode("", "p\u0004w{¼á") + exc.Message + Decode("n", "Æ\u0001G1úçT7Ó[k|o²"), context.ResolveId(note.Attachment.SourceId)));
                                        }
                                    }

                                    // Internal files and folders are saved in their own branches
                                    // above, while every other type is saved here.
                                    if (note.Attachment.Type != AttachmentType.InternalFile && note.Attachment.Type != AttachmentType.InternalFolder)
                                    {
                                        context.Save(note.Attachment);
                                    }
                                }
                            }
                        }
                    }
                }

                // The orphan folder is created only when something was sent to it, and is linked
                // as a child of the home thought.
                if (orphanCount > 0)
                {
                    Thought orphanFolder = BrainDefaults.CreateOrphanFolder(_brainFile.BrainId);
                    context.Save(orphanFolder);

                    context.AddLink(_brainFile.Settings.HomeThoughtId, orphanFolder.Id, LinkMeaning.Normal, Relation.Child, null, null, null, LinkKind.Normal);
                }

                // Note numbers still waiting to be written. Removing a number marks its note as
                // handled, so a repeated row with the same number does nothing.
                HashSet<int> remainingNoteNumbers = reader.GetNoteNumbers();
                reader.BeginTable(Decode("", ""));
                for (int n6 = 0; n6 < reader.RowCount(); ++n6)
                {
                    AttachmentRow note = reader.ReadNote(_brainFile.BrainId);

                    if (note != null)
                    {
                        note.Attachment.BrainId = _brainFile.BrainId;
                        // Every note is stored as an HTML notes attachment whose location is the
                        // standard HTML note file name.
                        note.Attachment.Type = AttachmentType.Notes;
                        note.Attachment.Location = FileStorage.GetNoteFileName(NoteType.Html);
                        note.Attachment.NoteType = NoteType.Html;

                        int nId = note.Number;
                        bool hasCreationDate = note.CreationDateTime.HasValue;
                        if (hasCreationDate)
                        {
                            EntityCreationInfo creationInfo = EntityCreationInfo.FromEntity(note.Attachment);
                            creationInfo.CreationDateTime = note.CreationDateTime.Value;
                            creationInfos.Add(creationInfo);
                            // Dated notes are only recorded, without a file being written.
                            remainingNoteNumbers.Remove(nId);
                        }
                        else
                        {
                            RelationInfo noteInfo = null;
                            if (items.ThoughtRelations.ContainsKey(nId))
                            {
                                noteInfo = items.ThoughtRelations[nId];
                                // A note owned by an event thought becomes that event's
                                // Description instead of a file, the first time its number is
                                // seen.
                                if (thoughtIdToCalendarEvent.ContainsKey(noteInfo.SourceNumber) && remainingNoteNumbers.Contains(nId))
                                {
                                    remainingNoteNumbers.Remove(nId);
                                    thoughtIdToCalendarEvent[noteInfo.SourceNumber].Description = reader.GetNoteText(nId);
                                    continue;
                                }
                            }
                            else if (noteInfo == null && items.LinkRelations.ContainsKey(nId))
                            {
                                noteInfo = items.LinkRelations[nId];
                            }
                            else
                            {
                                // Notes with no known owner relation are logged and skipped.
                                Logger.Warn(LogMessage.Format(Decode("", "Z³÷ìQ\u009FÞr\u0087¼"), nId), 752);
                                continue;
                            }

                            note.Attachment.SourceId = noteInfo.SourceId;
                            note.OriginalGuid = noteInfo.OriginalGuid;
                            note.Attachment.SourceType = noteInfo.SourceType;

                            // Remove returns true only the first time a number is seen, which
                            // keeps each note to a single write.
                            if (remainingNoteNumbers.Remove(nId))
                            {
                                try
                                {
                                    var noteFilePath = context.Storage.GetNoteFilePath(note.Attachment.SourceId, note.Attachment.Location);
                                    // An existing note file is left as it is, and nothing for this
                                    // note is saved.
                                    if (File.Exists(noteFilePath))
                                    {
                                        Logger.Warn(LogMessage.Format(Decode("YQ[^P#&:0|\r\u0005\u0005\u001D_ããàéÛàÔ\u008DÅõ±ó¼\u008E\u009AÏ\u009F\u0089`a3a\u0010U\u000F_Nd)70\u000E\0N\u001C\u001Bíåãýû\u0088", "yìjL·\u008B¢õ\u009CÖÎ"), nId, note.Attachment.SourceId), 769);
                                        continue;
                                    }

                                    Logger.Info(LogMessage.Format(Decode("VtUZV\u007FY~0b$@JCK\\ø»ì", ""), nId, noteFilePath), 773);
                                    Directory.CreateDirectory(Path.GetDirectoryName(noteFilePath));
                                    note.Attachment.BrainId = _brainFile.BrainId;
                                    string text = reader.GetNoteText(nId);
                                    Dictionary<string, string> fileNameMapping = new Dictionary<string, string>();
                                    // ReplaceResourceLinks rewrites the note text and fills
                                    // fileNameMapping, from old resource name to new file name.
                                    // The loop below relies on that mapping.
                                    text = ReplaceResourceLinks(text, note.Attachment, fileNameMapping);
                                    File.WriteAllText(noteFilePath, text);
                                    // The recorded length is that of the written file, not of the
                                    // text before rewriting.
                                    note.Attachment.DataLength = new FileInfo(noteFilePath).Length;

                                    context.Save(note.Attachment);

                                    // Import files from corresponding folder
                                    string exportAttachmentsFolder = Path.Combine(internalStoragePath, note.OriginalGuid.ToString().ToUpper(), Decode("", "¶\u0099\u009FÖwHÁúA&áô\u0097"));
                                    if (Directory.Exists(exportAttachmentsFolder))
                                    {
                                        string backupAttachmentsFolder = Path.GetDirectoryName(noteFilePath);
                                        foreach (var file in Directory.GetFiles(exportAttachmentsFolder))
                                        {
                                            FileInfo fileInfo = new FileInfo(file);

                                            // Only files named in the mapping are imported. The
                                            // new name, minus its extension, must parse as a Guid,
                                            // which becomes the attachment's id. A name that does
                                            // not parse throws and is caught below.
                                            if (fileNameMapping.ContainsKey(fileInfo.Name))
                                            {
                                                var renamedFile = fileNameMapping[fileInfo.Name];
                                                Guid fileId = Guid.Parse(Path.GetFileNameWithoutExtension(renamedFile));

                                                var attachmentItem = new Attachment(_brainFile.BrainId, noteInfo.SourceId, noteInfo.SourceType, renamedFile, renamedFile, fileInfo.Length, fileInfo.LastWriteTimeUtc, AttachmentType.NoteResource, 0d);
                                                attachmentItem.Id = fileId;

                                                if (hasCreationDate)
                                                {
                                                    EntityCreationInfo creationInfo = EntityCreationInfo.FromEntity(attachmentItem);
                                                    creationInfo.CreationDateTime = note.CreationDateTime.Value;
                                                    creationInfos.Add(creationInfo);
                                                }
                                                else
                                                {
                                                    string backupAttachmentFile = Path.Combine(backupAttachmentsFolder, renamedFile);
                                                    Directory.CreateDirectory(backupAttachmentsFolder);
                                                    // Resources are copied next to the note file and
                                                    // saved as NoteResource attachments of the note's
                                                    // owner.
                                                    FileStorage.CopyFile(fileInfo.FullName, backupAttachmentFile, _moveFiles);
                                                    context.Save(attachmentItem);
                                                }
                                            }
                                        }
                                    }
                                }
                                catch (Exception exc)
                                {
                                    // Errors for one note are logged and the loop moves on to the
                                    // next note. With a debugger attached the exception is
                                    // rethrown instead and ends the whole import.
                                    Logger.Error(LogMessage.Format(Decode("Í\u008D¹", "-¦Ú\u0008§3\u001F³R"), exc), 830);
                                    if (Debugger.IsAttached)
                                    {
                                        throw;
                                    }
                                }
                            }
                        }
                    }
                }

                // Brain records, deferred creation infos and settings are written only when
                // importing into the archive's own brain.
                if (!isDifferentBrain)
                {
                    reader.BeginTable(Decode("", "6\u000B\u009EgÆ¯úi"));
                    for (int n7 = 0; n7 < reader.RowCount(); ++n7)
                    {
                        BrainRecord record = reader.ReadBrainRecord(_brainFile.BrainId);
                        if (record != null)
                        {
                            record.BrainId = _brainFile.BrainId;
                            context.Save(record);
                        }
                    }

                    // Creation infos are saved after all entities have been read, so every
                    // recorded entity has its final id and source.
                    foreach (EntityCreationInfo creationInfo in creationInfos)
                    {
                        context.Save(creationInfo);
                    }

                    List<SettingEntry> settingEntries = new List<SettingEntry>();
                    // The header settings, including colours and the home thought chosen above,
                    // are turned into setting entries and saved.
                    BrainSettings.CreateEntries(settingEntries, _brainFile.Settings, _brainFile.BrainId);
                    foreach (SettingEntry settingEntry in settingEntries)
                    {
                        context.Save(settingEntry);
                    }
                }

                string iconsPath = Path.Combine(sourceDirectory, Decode("poypSKA]Mh=:<", ""));
                // An icons file in the source directory is copied into the brain folder and saved
                // as an internal file owned by the brain itself.
                if (File.Exists(iconsPath))
                {
                    string backupIconsPath = Path.Combine(context.Storage.GetBrainFolder(_brainFile.BrainId), Attachment.IconsFileName);
                    Directory.CreateDirectory(Path.GetDirectoryName(backupIconsPath));
                    FileStorage.CopyFile(iconsPath, backupIconsPath, _moveFiles);

                    FileInfo fileInfo = new FileInfo(backupIconsPath);
                    Attachment iconsInfo = new Attachment(_brainFile.BrainId, _brainFile.BrainId, Attachment.SourceTypes.Brain, Attachment.IconsFileName, Attachment.IconsFileName, fileInfo.Length, fileInfo.LastWriteTimeUtc, AttachmentType.InternalFile, 0d);
                    context.Save(iconsInfo);
                }

                // The three property tables are read only when at least one event thought was
                // found.
                if (thoughtIdToCalendarEvent.Count > 0)
                {
                    Logger.Info(LogMessage.Format(Decode("", "\u000C\u000C¹Æyù")), 894);
                    reader.BeginTable(Decode("ÌÀÏðàòâê\u0080\u0088\u009C\u008F£¤ª²¼QM", ""));
                    for (int n8 = 0; n8 < reader.RowCount(); ++n8)
                    {
                        IntegerPropertyRow property = (IntegerPropertyRow)reader.ReadRow(new IntegerPropertyRow());
                        if (thoughtIdToCalendarEvent.ContainsKey(property.ThoughtNumber))
                        {
                            if (property.PropertyId == 4)
                            {
                                // Integer property 4 sets the recurrence frequency by casting the
                                // stored value.
                                thoughtIdToCalendarRecurrence[property.ThoughtNumber].Frequency = (RecurrenceFrequency)(int)property.Value;
                            }
                        }
                    }

                    reader.BeginTable(Decode("¹TS\\\\^v~tlv\u000B\u0008\u0007\u000F#$ 3?ÑÍ", ""));
                    for (int n9 = 0; n9 < reader.RowCount(); ++n9)
                    {
                        DatePropertyRow property = (DatePropertyRow)reader.ReadRow(new DatePropertyRow());
                        if (thoughtIdToCalendarEvent.ContainsKey(property.ThoughtNumber))
                        {
                            // A missing date is logged. For property 1 or 7 the event and its
                            // recurrence are dropped, so later properties for that thought are
                            // ignored and the event is not saved.
                            if (!property.Value.HasValue)
                            {
                                Logger.Warn(LogMessage.Format(Decode("\u0003;15\u0016I", "\u0081»K½Ó\u009Cbæ") + thoughtIdToCalendarEvent[property.ThoughtNumber].Summary + Decode("", ":¨Qeß}¥¼\u00801¶ë\u008E") + string.Format("{0}", property.PropertyId) + Decode("", "G×Í\t-NVà\u0086\u008CÐ0nJ\u0088")), 917);
                                if (property.PropertyId == 1 ||
                                    property.PropertyId == 7)
                                {
                                    thoughtIdToCalendarEvent.Remove(property.ThoughtNumber);
                                    thoughtIdToCalendarRecurrence.Remove(property.ThoughtNumber);
                                }
                            }
                            else
                            {
                                switch (property.PropertyId)
                                {
                                    case 1:
                                        thoughtIdToCalendarEvent[property.ThoughtNumber].EndDateTime = property.Value.Value;
                                        break;
                                    case 2:
                                        // Property 2 ends the recurrence on the given date.
                                        thoughtIdToCalendarRecurrence[property.ThoughtNumber].EndDate = property.Value.Value;
                                        thoughtIdToCalendarRecurrence[property.ThoughtNumber].EndMode = RecurrenceEndMode.OnDate;
                                        break;
                                    case 6:
                                        {
                                            // Reads StartDateTime as it stands when this row is
                                            // reached. It reflects property 7 only if that row
                                            // came earlier in the table.
                                            DateTime startTime = thoughtIdToCalendarEvent[property.ThoughtNumber].StartDateTime;
                                            int diffInMinutes = (int)Math.Round((startTime - property.Value.Value).TotalMinutes);
                                            // The reminder is the rounded number of minutes before
                                            // the start. For example, a start at 10:00 and a value
                                            // of 9:45 give 15, and a difference of 0 clears the
                                            // reminder.
                                            thoughtIdToCalendarEvent[property.ThoughtNumber].ReminderMinutes = (diffInMinutes == 0) ? (int?)null : diffInMinutes;
                                        }
                                        break;
                                    case 7:
                                        // Property 7 sets both the event start and the recurrence
                                        // start.
                                        thoughtIdToCalendarEvent[property.ThoughtNumber].StartDateTime = property.Value.Value;
                                        thoughtIdToCalendarRecurrence[property.ThoughtNumber].StartDate = property.Value.Value;
                                        break;
                                }
                            }
                        }
                    }

                    reader.BeginTable(Decode("ü\u0090\u009F\u0080\u0090¢²º°¯PY[Wgcoa}", ""));
                    for (int n10 = 0; n10 < reader.RowCount(); ++n10)
                    {
                        TextPropertyRow property = (TextPropertyRow)reader.ReadRow(new TextPropertyRow());
                        if (thoughtIdToCalendarEvent.ContainsKey(property.ThoughtNumber))
                        {
                            switch (property.PropertyId)
                            {
                                case 9:
                                    // Property 9 holds the recurrence week days, property 10 the
                                    // location (null becomes empty), and property 12 marks all-day
                                    // events when the text equals the decoded value.
                                    thoughtIdToCalendarRecurrence[property.ThoughtNumber].SetWeekDays(property.Value);
                                    break;
                                case 10:
                                    thoughtIdToCalendarEvent[property.ThoughtNumber].Location = property.Value ?? "";
                                    break;
                                case 12:
                                    thoughtIdToCalendarEvent[property.ThoughtNumber].IsAllDay = (property.Value == Decode("S\\@Y", "móêÚ}é\u0080;{ÚÕ\u000C\u0089u"));
                                    break;
                            }
                        }
                    }

                    // Events and recurrences are added and removed together, so each remaining
                    // recurrence has a matching event to receive its serialized form.
                    foreach (KeyValuePair<int, ThoughtExtras.Recurrence> item in thoughtIdToCalendarRecurrence)
                    {
                        thoughtIdToCalendarEvent[item.Key].RecurrenceData = item.Value.Serialize();
                    }

                    // Events are saved last, after the link, note and property rows have completed
                    // them.
                    foreach (CalendarEvent item in thoughtIdToCalendarEvent.Values)
                    {
                        context.Save(item);
                    }
                }

                succeeded = true;
                errorMessage = "";
            }
            catch (Exception exc)
            {
                // The exception is kept, logged with its message and details, and replaced by a
                // localized message for the caller.
                _lastException = exc;
                Logger.Error(LogMessage.Format(Decode("", "}8]\tZ") + reader.GetType().Name + Decode("Ö UktoLD\u000B\u0018", "") + exc.Message + Decode(";\u0016", ".uV\u001B9¾,<-\u0088\u0084TL") + string.Format("{0}", exc)), 979);

                succeeded = false;
                errorMessage = Localizer.Get(Decode("", ""), 0, false);
            }
            finally
            {
                if (reader != null)
                {
                    // Closing runs after success, after failure, and after the early return on a
                    // failed Open.
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Builds a calendar event for an event thought, keyed by the thought's id and brain, with
        /// the thought name as its summary.
        /// </summary>
        private CalendarEvent CreateCalendarEvent(Thought thought)
        {
            CalendarEvent r = CalendarEvent.Create(thought.Id, thought.BrainId);
            r.Summary = thought.Name;
            return r;
        }

        /// <summary>
        /// Checks whether path is baseFolder itself or lies beneath it, after resolving both to
        /// full paths and trimming trailing separators. The comparison ignores case on Windows
        /// only. For example, the base "/data/files" does not contain "/data/files2/x", because a
        /// match must continue with a separator after the base.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            StringComparison comparison = PlatformInfo.IsWindows ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            string basePath = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string fullPath = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            return fullPath.Equals(basePath, comparison) || fullPath.StartsWith(basePath + Path.DirectorySeparatorChar, comparison);
        }

        /// <summary>
        /// Archive header read by Prepare: version, brain id, name, active thought number,
        /// compatibility flag, colour settings and file paths.
        /// </summary>
        private class BrainFile
        {
            public int Version { get; set; }
            public Guid BrainId { get; set; }
            public int ActiveThoughtNumber { get; set; }
            public bool IsCompatibilityMode { get; set; }
            public BrainSettings Settings { get; set; }
            public List<string> FilePaths { get; set; }

            public BrainFile()
            {
                FilePaths = new List<string>();
                IsCompatibilityMode = false;
            }

            /// <summary>
            /// Reads the whole file, decodes HTML entities, then parses the result as XML. The
            /// version, id, name and active thought number are read outside the inner try, so a
            /// missing or malformed one throws to the caller. Failures in the embedded notes
            /// section are only logged, and the fields read so far are returned.
            /// </summary>
            public static BrainFile Load(string path)
            {
                var xDoc = XDocument.Parse(WebUtility.HtmlDecode(File.ReadAllText(path)));

                BrainFile r = new BrainFile();

                var header = xDoc.Element(Decode("mD\\-%\u001B7\u0006\u0008", ""));
                int version;
                // When the version text does not parse, TryParse leaves version at 0 and Version
                // stays 0, which Prepare then rejects.
                if (int.TryParse((header.Element(Decode("", "gm%Ww[")).Value), out version))
                    r.Version = version;
                Logger.Info(LogMessage.Format(Decode("\\XS\\T_7#??\u007F0\u0008\u0006\u0008ëæþ\u00AD¾Þ\u009CÎ", "ÜÍ\u0004j1é+\u000E~"), version), 1031);
                // The Guid constructor throws on text that is not a valid GUID.
                r.BrainId = new Guid(header.Element(Decode("", "")).Value);
                r.Settings = new BrainSettings();
                r.Settings.Name = header.Element(Decode("Fn{x", "¹èÆ\u009EÁ")).Value;
                r.ActiveThoughtNumber = int.Parse(header.Element(Decode("\u001972\u0003$0", "")).Value);

                try
                {
                    var html = header.Element(Decode("", "\u0014?\u0083â}")).Value;
                    // The embedded HTML is entity-decoded a second time before it is parsed.
                    html = WebUtility.HtmlDecode(html);
                    XDocument bodyDoc;
                    try
                    {
                        bodyDoc = XDocument.Parse(html);
                    }
                    catch (XmlException)
                    {
                        // If the first parse fails and the decoded marker is present, the text
                        // before the marker is joined to the text from 21 characters after the
                        // last occurrence of another decoded string. If that string is absent,
                        // LastIndexOf gives -1 and the cut starts at index 20.
                        int markerPos = html.IndexOf(Decode("", ""), StringComparison.Ordinal);
                        if (markerPos != -1)
                        {
                            int headerEnd = html.LastIndexOf(Decode("±»ÙÐÈÙÙýª¢§¿\u0099\u009C¼\u0082\u008Flbt$", "Ø8Â¹§Î\u0095t ")) + 21;
                            var customPartOfHTML = html.Substring(0, markerPos);
                            var originalHTML = html.Substring(headerEnd);
                            html = customPartOfHTML + originalHTML;
                        }

                        // A second parse failure, or the same failure when the marker is absent,
                        // goes to the outer catch.
                        bodyDoc = XDocument.Parse(html);
                    }
                    var notes = bodyDoc.Element(Decode("Re\u007FLBcH$.*$8\n\u0008\u0017\n", "Tµ\u0088}F\u008F<UöÞ"));

                    // Compatibility mode is switched on only when the nested setting equals the
                    // decoded value. A missing element throws into the outer catch.
                    if (notes.Element(Decode("\\WMZT\u000E8;?2\n\u0018", "2Ë(÷\u008BÑ")).Element(Decode("RE[N%!$\u0015?\u0006\u0007\u0014\u0008îýáòÞËÇÝË³", "\u0090ëdE{à\u0081ÁÚß\u0006\nÆL")).Value.Equals(Decode("", "ð´\u009A¯*(z¿0/Óbbt")))
                        r.IsCompatibilityMode = true;

                    var sheets = notes.Element(Decode("@{q~pfC_U3;", ""));
                    if (sheets != null)
                    {
                        foreach (var sheet in sheets.Elements())
                        {
                            int sheetOrdinal;
                            // Child elements whose ordinal attribute does not parse are skipped.
                            if (int.TryParse(sheet.Attribute(Decode("", "1B\u008AÉ\u001F")).Value, out sheetOrdinal))
                            {
                                // The element text is parsed as hexadecimal and made fully opaque
                                // with alpha 255. For example, "1A2B3C" gives 0x1A2B3C, which is
                                // 1715004.
                                int s = int.Parse(sheet.Value, System.Globalization.NumberStyles.HexNumber);
                                DataColor color = DataColor.FromArgb(255, DataColor.FromArgb(s));
                                // Ordinals without a case leave the default colour in place.
                                switch (sheetOrdinal)
                                {
                                    case 0:
                                        r.Settings.Colors.BackgroundColor = color;
                                        break;
                                    case 1:
                                        r.Settings.Colors.TextColor = color;
                                        break;
                                    case 2:
                                        r.Settings.Colors.ThoughtTextColor = color;
                                        break;
                                    case 7:
                                        r.Settings.Colors.LinkColor = color;
                                        break;
                                    case 9:
                                        r.Settings.Colors.ParentLinkColor = color;
                                        break;
                                    case 11:
                                        r.Settings.Colors.ChildLinkColor = color;
                                        break;
                                    case 12:
                                        r.Settings.Colors.JumpLinkColor = color;
                                        break;
                                    case 13:
                                        r.Settings.Colors.SiblingLinkColor = color;
                                        break;
                                    case 15:
                                        r.Settings.Colors.SelectionColor = color;
                                        break;
                                    case 16:
                                        r.Settings.Colors.HighlightColor = color;
                                        break;
                                    case 17:
                                        r.Settings.Colors.HoverColor = color;
                                        break;
                                    case 23:
                                        r.Settings.Colors.PinColor = color;
                                        break;
                                    case 25:
                                        r.Settings.Colors.TagColor = color;
                                        break;
                                    case 26:
                                        r.Settings.Colors.TypeColor = color;
                                        break;
                                    case 33:
                                        r.Settings.Colors.SearchColor = color;
                                        break;
                                    case 34:
                                        r.Settings.Colors.CalendarColor = color;
                                        break;
                                    case 35:
                                        r.Settings.Colors.NoteColor = color;
                                        break;
                                }
                            }
                        }
                    }

                    // Each child's text becomes a file path, which ImportBrain links as an
                    // attachment to the root thought.
                    foreach (var relationship in notes.Element(Decode("", "")).Elements())
                    {
                        r.FilePaths.Add(relationship.Value);
                    }
                }
                catch (Exception exc1)
                {
                    // Any failure in the notes section is logged. The header fields read before it
                    // are kept in the returned object.
                    Logger.Warn(LogMessage.Format(Decode("í×ÕØ´¿»¶\u008EÇ\u008D\u0094\u0089ccf9WOGYYc>#!6\u0008\nT\u000Fí©àöìÖÉ\u0093â\u008C\u0084ï¦¯\u0081\u008D\u0097\u008Bdflsn\u001E\u000BI\t=", "Sçøt"), exc1), 1144);
                }

                return r;
            }
            private static string Decode(string text, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++) { chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255)); }
                return new String(chars);
            }
        }

        /// <summary>
        /// Indexes relation rows by id, separately for thought-owned and link-owned relations. For
        /// each owner number it keeps the set of relation ids, so owners can fill in their
        /// relations' SourceId once their new ids are known.
        /// </summary>
        private class RelationIndex
        {
            public Dictionary<int, RelationInfo> ThoughtRelations { get; set; }
            public Dictionary<int, RelationInfo> LinkRelations { get; set; }
            public Dictionary<int, HashSet<int>> ThoughtChildren { get; set; }
            public Dictionary<int, HashSet<int>> LinkChildren { get; set; }

            public RelationIndex()
            {
                ThoughtRelations = new Dictionary<int, RelationInfo>();
                LinkRelations = new Dictionary<int, RelationInfo>();
                ThoughtChildren = new Dictionary<int, HashSet<int>>();
                LinkChildren = new Dictionary<int, HashSet<int>>();
            }

            /// <summary>
            /// Null rows are ignored silently, and rows with id -1 or source number -1 are logged
            /// and ignored. Rows of any other source type are dropped without a message. A repeated
            /// id replaces the earlier entry in the relation map, while the owner's set keeps the
            /// id only once.
            /// </summary>
            public void Add(RelationInfo relation)
            {
                if (relation == null)
                    return;

                if (relation.Id == -1)
                {
                    Logger.Warn(LogMessage.Format(Decode("³\u008A\u0080\u0097hfh,=AEFK9\u000E*ua^J\\I", "[\u007FÃFæ é")), 1177);
                    return;
                }

                if (relation.SourceNumber == -1)
                {
                    Logger.Warn(LogMessage.Format(Decode("UhbywKK\t\u001A.f\047\u0001\u0008\u00060ä§³¨¼\u008E\u009B", "?;I>Zõ")), 1181);
                    return;
                }

                if (relation.SourceType == Attachment.SourceTypes.Thought)
                {
                    // Existing sets are reused, so a thought owning several relations collects all
                    // their ids in one set.
                    ThoughtRelations[relation.Id] = relation;
                    HashSet<int> a;
                    if (ThoughtChildren.ContainsKey(relation.SourceNumber))
                        a = ThoughtChildren[relation.SourceNumber];
                    else
                        a = new HashSet<int>();
                    a.Add(relation.Id);
                    ThoughtChildren[relation.SourceNumber] = a;
                }
                else if (relation.SourceType == Attachment.SourceTypes.Link)
                {
                    LinkRelations[relation.Id] = relation;
                    HashSet<int> a;
                    if (LinkChildren.ContainsKey(relation.SourceNumber))
                        a = LinkChildren[relation.SourceNumber];
                    else
                        a = new HashSet<int>();
                    a.Add(relation.Id);
                    LinkChildren[relation.SourceNumber] = a;
                }
            }
            private static string Decode(string text, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = text.ToCharArray();
                for (int i = 0; i < chars.Length; i++) { chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255)); }
                return new String(chars);
            }
        }
    }
}
