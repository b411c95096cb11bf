/*
 * Imports a legacy brain archive in two calls on the same instance. Prepare extracts the archive
 * into a work folder, finds its one header file and checks its version. Import then reads the
 * extracted tables through LegacyBrainReader in a fixed order: source records, thoughts, links,
 * attachment owners, attachments, notes, preferences and events. Each table builds dictionaries
 * from legacy integer ids to new Guids that later tables look up. Extracted files become icons,
 * file and folder attachments and note images, copied or moved to paths from the context. The
 * header, the rename map and the move flag are instance fields, so Import needs a successful
 * Prepare first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml;
using System.Xml.Linq;
using WelreLio.Core;
using WelreLio.Core.IO;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Extras;
using WelreLio.Drawing;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Core.DataExchange.Converters
{
    /// <summary>
    /// Keeps per-import state between Prepare and Import, so one instance handles one archive at a
    /// time.
    /// </summary>
    public class LegacyBrainConverter : ImportConverter {
        /// <summary>
        /// The nested BrainHeader and SourceRecordIndex types also log through this logger.
        /// </summary>
        protected static readonly ILogger Logger = LogManager.GetLogger(Unscramble("", "!\u009AFô"));

        private static readonly string FormatDescription = Unscramble("³âÚÁÔÖ¥¬\u00A0²\u008D\u0087\u0083ØªnhViC@^\u0019_5<|\u0019\u000E\u0006\u001B\u0013\u0013ðø½ËÅÔÁÀÎ\u00A0¯¢÷¾\u0096\u009DÛ", "");

        /// <summary>
        /// Prepare rejects headers with a Version below this. A version element that fails to parse
        /// leaves Version at 0, so that header is rejected as well.
        /// </summary>
        private const int MinimumVersion         = 8000;
        /// <summary>
        /// Limit, in characters, on a path taken relative to the folder above an imported folder.
        /// ImportFolder logs and skips longer entries.
        /// </summary>
        private const int MaxRelativePathLength  = 150;
        /// <summary>
        /// Applied only when Platform.IsWindows, to both the source path and the computed target
        /// path of a folder file in ImportFolder.
        /// </summary>
        private const int MaxPathLength          = 260;
        /// <summary>
        /// Lower Windows-only limit for subfolder target paths. A subfolder over it is not created,
        /// and its contents are never visited.
        /// </summary>
        private const int MaxDirectoryPathLength = 247;

        /// <summary>
        /// Set by the catch in ImportBrain to the exception that ended the import.
        /// </summary>
        private Exception? _lastException = null;
        /// <summary>
        /// Becomes true once Prepare extracts an archive. It is passed as the move flag to the
        /// FileUtility.CopyFile calls that take extracted icons, files, folders, note images and
        /// the brain file.
        /// </summary>
        private bool _moveExtractedFiles = false;
        /// <summary>
        /// Loaded by Prepare and read through a null-forgiving operator in Import and ImportBrain,
        /// so Import needs an earlier successful Prepare. ImportBrain writes HomeThoughtId into its
        /// settings, and Import returns that value.
        /// </summary>
        private BrainHeader? _header = null;
        /// <summary>
        /// Map returned by ZipUtility.Extract, keyed by file name. ImportBrain looks names up in it
        /// to rewrite internal file and folder paths.
        /// </summary>
        private Dictionary<string, string>? _renamedFiles = null;

        public override string Name {
            get {
                return Unscramble("", "5I^\u0007\u0094u");
            }
        }
        public override string Description {
            get { return Unscramble("", ">\u0098a\r´\u0097n"); }
        }
        public override bool CanImport {
            get { return true; }
        }
        /// <summary>
        /// The single extension comes from Unscramble, like the other display strings of this
        /// converter.
        /// </summary>
        public override string[] FileExtensions {
            get {
                return new string[] { Unscramble("", "\u0019V³Å×~\u009Bq") };
            }
        }

        /// <summary>
        /// Only the branch whose extension check matches does any work. Any other path returns an
        /// error without touching the work folder. On success, _header, _renamedFiles and
        /// _moveExtractedFiles stay set for Import.
        /// </summary>
        public override PrepareResult Prepare ( string sourcePath, string workFolder, Guid importId ) {
            string headerFile;
            if ( sourcePath.EndsWith ( Unscramble ( "", "" ), StringComparison.Ordinal ) ) {
                _moveExtractedFiles = true;
                Logger.Info ( LogText.Format ( Unscramble ( "P~pjkOCS\u001B'1$%?\u0006\u0018\u001A\u0015ï¨àð½\u008CÐ\u0082Äéé", "" ), new object[] { sourcePath } ), 64 );
                try {
                    // The empty lambda discards the callback. The returned map records files that
                    // the extraction renamed.
                    _renamedFiles = ZipUtility.Extract ( sourcePath, workFolder, 150, _ => { } );
                }
                catch ( PathTooLongException ) {
                    // A path the extraction cannot create ends Prepare with an error result
                    // instead of an exception.
                    Logger.Warn ( LogText.Format ( Unscramble ( "\u0005=\u0017\u0002%\u0017\u0010ÊâúüçÑÓÒÎ±¥¼´Á\u009F\u0087\u0093\u0093%mgnDE_BT*,r-\u000FG\u001B\u001B\u0006êú±", "ljÖ§¼2§+" ) + sourcePath + Unscramble ( "É\u0084\u0098Þ", "Ô/´1i[Y\u008C" ) + workFolder, Array.Empty<object> () ), 72 );
                    return PrepareResult.Error ( Unscramble ( "", "`¸U{_ \u0084" ) );
                }
                Logger.Info ( LogText.Format ( Unscramble ( "çÄßÉ¬¢º°¸Ã\u008F\u0089\u008CrfmauLD\u0011WYfe/k\u001F@P\u0003\u0011¥÷¢ç\u008F", "8u\u008Bk5¦Ô $[" ), new object[] { sourcePath, workFolder } ), 77 );
                // GetFiles without a SearchOption searches only the top of workFolder, so a header
                // file in a subfolder is not found.
                string[] headerFiles = Directory.GetFiles ( workFolder, Unscramble ( "lc6)\u0003\0\u001E", "tà\u000Fá#ÑEÑY;éã%" ) );
                // Both zero matches and several matches fail, because no single header can be
                // chosen.
                if ( headerFiles.Length != 1 ) {
                    return PrepareResult.Error ( Unscramble ( "fYSP.g(<0\u0006J\u001F\u0017\u000B¦ëûîÌÍ", "" ) );
                }
                headerFile = headerFiles [0];
            }
            else {
                return PrepareResult.Error ( Unscramble ( "Qe`|CHI[U9/5x9\u000F\u0001\u0011[çñäòðÖÅÜÔ", "Ä{Â\u0001hz\"un\u000E\u0090Zo" ) );
            }

            // Load throws if the root, version, id, name or home-id element is missing or
            // malformed. Prepare does not catch this, so the exception reaches its caller.
            _header = BrainHeader.Load ( headerFile );
            // Example: a header with version 7999 is logged and rejected; a header with 8000
            // passes.
            if ( _header.Version < MinimumVersion ) {
                Logger.Warn ( LogText.Format ( string.Concat ( Unscramble ( "", "" ), $"{_header.Version}", Unscramble ( "", "" ), $"{MinimumVersion}" ), Array.Empty<object> () ), 97 );
                return PrepareResult.Error ( Localization.Get ( Unscramble ( "¹\u009A\u008Ei\u007F`5mETa[7?:5\u000F", "+>\u008Bû\u0082" ), 0, false ) );
            }
            // The brain id and name come from the header, so the result names the brain stored in
            // the archive rather than anything the caller passed.
            return PrepareResult.Success ( _header.BrainId, _header.Settings.Name, importId );
        }

        public override ImportResult Import ( ImportContext context ) {
            // ImportBrain reads from context.WorkFolder, which must be the folder Prepare
            // extracted into.
            ImportBrain ( context, context.WorkFolder, new LegacyBrainReader (), out bool success, out string error, out int orphanCount );
            if ( success ) {
                // ImportBrain set HomeThoughtId either from the header's home legacy id or from a
                // fallback thought.
                return ImportResult.Succeeded ( _header!.Settings.HomeThoughtId, orphanCount );
            }
            return ImportResult.Failed ( error );
        }

        /// <summary>
        /// Each character of text is XORed with a mask derived from key. XOR is its own inverse, so
        /// passing the output through again with the same key gives back the input.
        /// </summary>
        private static string Unscramble ( string text, string key ) {
            // The seed is the sum of the first four key characters. Example: if they sum to 300,
            // the mask for character 0 is 300 % 255 = 45, and for character 1 it is 307 % 255 =
            // 52.
            char seed = (char) ( key [0] + key [1] + key [2] + key [3] );
            char[] chars = text.ToCharArray ();
            for ( int i = 0; i < chars.Length; i++ ) {
                // % binds tighter than ^, so the modulo applies to the mask before the XOR. This
                // keeps every mask between 0 and 254.
                chars [i] = (char) ( chars [i] ^ ( seed + i * 7 ) % 255 );
            }
            return new string ( chars );
        }

        /// <summary>
        /// Walks folderPath breadth first. Each visible file and subfolder becomes an attachment
        /// under folderAttachment's source, and files are copied or moved to the context's
        /// attachment paths. Problems are logged and added to context.Warnings as path, message and
        /// mapped owner id, instead of being thrown.
        /// </summary>
        public static void ImportFolder ( ImportContext context, Attachment folderAttachment, string folderPath, bool move, Guid sourceId ) {
            Guid ownerId = context.MapId ( sourceId );
            // Relative paths are taken against the parent of folderPath, so they start with the
            // imported folder's own name. Example: folderPath /w/files/A/Docs and file
            // /w/files/A/Docs/x.txt give Docs/x.txt.
            string rootFolder = Path.GetDirectoryName ( folderPath )!;
            // The folder attachment is saved before any of its contents, even when the folder
            // itself turns out to be missing.
            context.Save<Attachment> ( folderAttachment );

            // Holds the folders still to scan. Only subfolders that passed every check are added,
            // so rejected ones are never descended into.
            Queue <string> pendingFolders = new ();
            pendingFolders.Enqueue ( folderPath );

            while ( pendingFolders.Count > 0 ) {
                string currentFolder = pendingFolders.Dequeue ();
                // A queued folder that does not exist is skipped without a warning.
                if ( Directory.Exists ( currentFolder ) ) {
                    foreach ( string file in Directory.EnumerateFiles ( currentFolder ) ) {
                        string fileName = Path.GetFileName ( file );
                        // Names starting with a dot are skipped entirely, without a warning.
                        if ( fileName [0] != '.' ) {
                            string relativePath = file.Substring ( rootFolder.Length + 1 );
                            // The length is checked before separators are normalized. The
                            // replacement does not change the length, so the outcome is the same.
                            if ( relativePath.Length > MaxRelativePathLength ) {
                                Logger.Warn ( LogText.Format ( string.Concat ( new string[] { Unscramble ( "±\u0096tdkx:P\u000B[T0(<!|\u0002\u0004Q\u0011\u0011òèæõÃÅ\u0090Ñ×©©éú", "StUÕQ" ), file, Unscramble ( "t\u001F\u0007\u001D\u0011\u001E\u0012ö¶³ÎÉÍ\u008FÐÔ¨®õªÀ\u0095\u008B\u0099\u009Dpbd|\0WOATc)06\u007F\u0008\u0002\0[àì°ûñËËÖÈá¼§·³Ä", "»çàÏ\u0003Ûa[:\u0006ÈhB«ñ" ), $"{MaxRelativePathLength}", Unscramble ( "õ", "\u001BèúÜ{4ÇQ¥" ) } ), Array.Empty<object> () ), 155 );
                                context.Warnings.Add ( new Tuple <string, string, Guid> ( file, string.Concat ( Unscramble ( "", "\u009AÜhýC/" ), $"{MaxRelativePathLength}", Unscramble ( "<", "Á^J§{J'ã×\u000F|" ) ), ownerId ) );
                            }
                            else {
                                // Relative paths are stored with forward slashes on every
                                // platform.
                                if ( Path.DirectorySeparatorChar == '\\' ) {
                                    relativePath = relativePath.Replace ( '\\', '/' );
                                }

                                // The source path is checked only on Windows. Other platforms go
                                // straight to building the attachment.
                                if ( Platform.IsWindows && file.Length > MaxPathLength ) {
                                    Logger.Warn ( LogText.Format ( string.Concat ( new string[] { Unscramble ( "", "ÁàÒÒ\u009F\u001B\u0097\u007F\ty\"Oú" ), file, Unscramble ( "¿âÈÀÚ«¥£íþ±\u0084\u0096Úd`|r>UMGRa!<v1\u000B\u0005\u0015\u001Cò§úýýÍ\u008AæÑÑ¢¢£¨Â\u0084\u0091\u008F\u0097kxy;RHD_\u001E))==\u0015\0O^", "\u008DO±\u0011ÓU·ß" ), $"{MaxPathLength}", Unscramble ( "äú", "" ) } ), Array.Empty<object> () ), 165 );
                                    context.Warnings.Add ( new Tuple <string, string, Guid> ( file, string.Concat ( Unscramble ( "ÃöÀ\u008CÕÓ\u00AD\u00ADï¦¼\u0090\u0083Ò\u0090r(cysCN@\u00194//;|4\u0003\u001F\u001C\u0010ñþ´öÃÑÙÚË¨ì£»\u0095\u0080Ï\u009A\u0098kkgr\u0001\0", "Ë?9S¦¬HzÑ" ), $"{MaxPathLength}", Unscramble ( "±±", "\u0008G\u0081Ç(¿ò" ) ), ownerId ) );
                                }
                                else {
                                    FileInfo fileInfo = new ( file );
                                    // The size and the UTC last write time are read from the
                                    // source file before it is copied or moved.
                                    Attachment attachment = new Attachment ( context.BrainId, folderAttachment.SourceId, folderAttachment.SourceType, fileName, relativePath, fileInfo.Length, fileInfo.LastWriteTimeUtc, AttachmentType.FolderFile, 0d );
                                    // The target path is computed from the attachment, so the
                                    // attachment must exist before its length can be checked.
                                    string targetPath = context.Paths.GetAttachmentPath ( attachment );
                                    if ( Platform.IsWindows && targetPath.Length > MaxPathLength ) {
                                        Logger.Warn ( LogText.Format ( string.Concat ( new string[] { Unscramble ( " \u0005\u0004\u0014\u001Bèªà»ËÄÀØÌ±ì²´Á\u0081\u0081\u0082\u0098wbrv\u0001NFZX~k", "\\æSÌ¯0øðó\u0080£+\u0097÷" ), file, Unscramble ( "", "\u0018>b\u0098¬Ù" ), $"{MaxPathLength}", Unscramble ( "\\R", "" ) } ), Array.Empty<object> () ), 175 );
                                        context.Warnings.Add ( new Tuple <string, string, Guid> ( file, string.Concat ( Unscramble ( "\03\u0007I\u0004\u0012\u0013õãáûÓÑ\u008FÐÔ¨®ò©\u0081\u0093\u0086Õ\u0088ljf9IT\u000E@O&.q>0\u0014M\u001D\u0016òæâã¾Ìß\u0093Ö®¦¨³¯Ä\u009F\u009A\u0098o(X\u007Fs@DEJ`*/-5\u000E\u001F\u001CX\u000Fçùü»ÎÌÞÐÊ\u00ADìû", "" ), $"{MaxPathLength}", Unscramble ( "#?", "eÀ?¤Z\u0081" ) ), ownerId ) );
                                    }
                                    else {
                                        // Parent folders are created first because the target can
                                        // sit several levels deep.
                                        Directory.CreateDirectory ( Path.GetDirectoryName ( targetPath )! );
                                        // move comes from the caller; ImportBrain passes
                                        // _moveExtractedFiles.
                                        FileUtility.CopyFile ( file, targetPath, move );
                                        // The attachment is saved only after the copy, so a copy
                                        // that throws leaves no record for the file.
                                        context.Save<Attachment> ( attachment );
                                    }
                                }
                            }
                        }
                    }

                    foreach ( string subFolder in Directory.EnumerateDirectories ( currentFolder ) ) {
                        string folderName = Path.GetFileName ( subFolder );
                        if ( folderName [0] != '.' ) {
                            // Subfolders follow the same rule as files: relative to the parent of
                            // folderPath and limited to MaxRelativePathLength.
                            string relativePath = subFolder.Substring ( rootFolder.Length + 1 );
                            if ( relativePath.Length > MaxRelativePathLength ) {
                                Logger.Warn ( LogText.Format ( string.Concat ( new string[] { Unscramble ( "GdguDI\tA\u001C*'!7-\u0012M\u0015\u0015¢àþãû×ÂÒÖá¬¦¤¸\u0087\u009F\u009D\u008Bx2/", "Êò§\u009EÉY" ), subFolder, Unscramble ( "", "¾ì°\u0081l0" ), $"{MaxRelativePathLength}", Unscramble ( "\u0084", "ÜõúÜ>DW" ) } ), Array.Empty<object> () ), 199 );
                                context.Warnings.Add ( new Tuple <string, string, Guid> ( subFolder, string.Concat ( Unscramble ( "", "" ), $"{MaxRelativePathLength}", Unscramble ( "5", "MZ\u008Cæ0Àj" ) ), ownerId ) );
                            }
                            else {
                                if ( Path.DirectorySeparatorChar == '\\' ) {
                                    relativePath = relativePath.Replace ( '\\', '/' );
                                }

                                // Directory attachments carry length 0 and no modification time.
                                Attachment attachment = new Attachment ( context.BrainId, folderAttachment.SourceId, folderAttachment.SourceType, folderName, relativePath, 0L, null, AttachmentType.FolderDirectory, 0d );
                                string targetPath = context.Paths.GetAttachmentPath ( attachment );

                                // Uses the lower directory limit. A rejected subfolder is not
                                // created, not saved and not queued.
                                if ( Platform.IsWindows && targetPath.Length > MaxDirectoryPathLength ) {
                                    Logger.Warn ( LogText.Format ( string.Concat ( new string[] { Unscramble ( "\u007F,?=<1A\u0019T\u0012ïùÿåê\u0085ÍÝ\u009A¨¦»³¯\u008A\u008A\u009EÙea}s~PD@@zg", " X\u000B¸u.M\u0097" ), subFolder, Unscramble ( "6YA_SP,4tu\u0008\u000B\u000FQ\u000C\u001AëýûéÃÛÉ\u0097Ú¬¾¶¹\u0095\u0087\u009D\u008FÝumgr\u0001\\GWId\"!y\u0015\u0014\u000B\u0011\\÷å±ûðÖÔ\u0094Ïª\u00A0£÷º\u008C\u009E\u0096\u0099vfbn>L_\u0013V.&(3/D\u001F\u001A\u0018î§ÙüòÇÅÆË\u009F«¬¬²\u008F\u009C\u009D×\u008Egy|;NL^PJ-l{", "\u0096#*2j=Æ³ü" ), $"{MaxDirectoryPathLength}", Unscramble ( "¶", "x\u008DY@" ) } ), Array.Empty<object> () ), 213 );
                                    context.Warnings.Add ( new Tuple <string, string, Guid> ( subFolder, string.Concat ( Unscramble ( ")ìî²íÅÊÞÚÎ¢¸¨ø»\u008F\u009F\u0091\u0098weca?VL@Sb=86*E\u0005\0Zôûêò½ÐÄ\u0092Ú¯··õ¨\u008B\u0083\u0082Ødn|p\u007FWECA\u001F/>t7\r\u0007\u0017\u0012\u000C¥øûûÏ\u0088øßÓ\u00A0¤¥ªÀ\u008A\u008F\u008D\u0095i~\u007F9PFZ]\u001C//??+\u000EM\\", "v¶1\u001FÞ\u0012Zc" ), $"{MaxDirectoryPathLength}", Unscramble ( "\u0019", "" ) ), ownerId ) );
                                }
                                else {
                                    // The directory is created even when it is empty, so empty
                                    // folders also appear at the target.
                                    Directory.CreateDirectory ( targetPath );
                                    context.Save<Attachment> ( attachment );
                                    // A subfolder is queued only after its own attachment is
                                    // saved, so every parent is saved before its contents.
                                    pendingFolders.Enqueue ( subFolder );
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the whole table import and reports through out parameters instead of throwing. Any
        /// exception is caught, logged and turned into a localized error. The order of steps
        /// matters: thought ids are needed for links and sources, link ids for type links and link
        /// sources, and source records for attachments and notes.
        /// </summary>
        private void ImportBrain ( ImportContext context, string workFolder, LegacyBrainReader reader, out bool success, out string error, out int orphanCount ) {
            orphanCount = 0;
            BrainHeader header = _header!;
            // When the context's brain differs from the header's brain, preferences, deletion
            // entries and settings are not saved at the end.
            bool isOtherBrain = context.BrainId != header.BrainId;
            try {
                Logger.Info ( LogText.Format ( Unscramble ( "¦\u0089kgw7zDXR\u001A\"'!88\u0007\u001F\u001D\u000B\u00A0½®î¬Þ\u0084", "" ), new object[] { reader.GetType ().Name } ), 234 );
                Logger.Info ( LogText.Format ( Unscramble ( "¢\u0087\u0081\u0080\u0098wxztF\u0008mD\\-%rq\u001BW\u0013\\\\ø»ì¸ùÔÂÙ\u009Bê²âª÷", "\u0093è»©A\u0096Ë·" ), new object[] { header.BrainId, header.Settings.Name, workFolder } ), 235 );
                // Extracted files for icons, attachments and note images sit in this folder inside
                // workFolder.
                string filesFolder = Path.Combine ( workFolder, FileUtility.ExtractedFilesFolderName );
                // A reader that fails to open ends the import with a localized error. The finally
                // block still closes it.
                if ( !reader.Open ( workFolder ) ) {
                    success = false;
                    error = Localization.Get ( Unscramble ( "", "ûÔ%_A¼" ), 0, false );
                    return;
                }
                // Set once, before any table is selected.
                reader.SetLegacyEncoding ( header.UsesLegacyEncoding );

                // Source records tie legacy attachment and note ids to the thought or link that
                // owns them. They receive their new Guids while thoughts and links are read.
                SourceRecordIndex sourceRecords = new SourceRecordIndex ();
                reader.SelectTable ( Unscramble ( "±µWXHLPio~~\u0001\u001D", "kiÀ_ù" ) );
                for ( int i = 0; i < reader.RecordCount (); i++ ) {
                    sourceRecords.Add ( reader.ReadSourceRecord () );
                }

                // Deleted thoughts, links, attachments and notes collect here. They are saved only
                // when importing into the same brain.
                List<DeletedEntry> deletions = new List<DeletedEntry> ();
                // Maps legacy thought ids to new thought Guids. Only the first record with each
                // legacy id is entered.
                Dictionary<int, Guid> thoughtIds = new Dictionary<int, Guid> ();
                // Calendar events keyed by the legacy id of their event thought. A
                // RecurrenceBuilder sits under the same key in recurrences, and the two are always
                // added and removed together.
                Dictionary<int, CalendarEvent> events = new Dictionary<int, CalendarEvent> ();
                Dictionary<int, RecurrenceBuilder> recurrences = new Dictionary<int, RecurrenceBuilder> ();

                reader.SelectTable ( Unscramble ( "", "\u0006²^\u0092W" ) );
                // Each line pairs a thought's legacy Guid with its new id, joined by a separator
                // from Unscramble. The second argument, false, overwrites any existing file.
                using ( StreamWriter thoughtMap = new StreamWriter ( Path.Combine ( context.WorkFolder, ImportFileNames.ThoughtMap ), false, TextEncodings.Utf8 ) ) {
                    // The pins thought is saved before any thought record, so the pin links made
                    // later have a target.
                    Thought pinsThought = SpecialThoughts.CreatePinsThought ( header.BrainId );
                    context.Save<Thought> ( pinsThought );
                    for ( int i = 0; i < reader.RecordCount (); i++ ) {
                        ThoughtRecord record = reader.ReadThought ( header.BrainId );
                        if ( record != null ) {
                            // The map line is written before the duplicate check, so duplicate
                            // thoughts also appear in the map.
                            thoughtMap.WriteLine ( string.Concat ( record.LegacyGuid.ToString (), Unscramble ( "Q¤", "eÕ\r5\u000E¸VR2N" ), record.Thought.Id.ToString () ) );
                            // Every source record owned by this legacy thought receives the new
                            // Guid and the legacy Guid. Notes later use the legacy Guid to find
                            // their image folder.
                            if ( sourceRecords.ThoughtOwners.ContainsKey ( record.LegacyId ) ) {
                                foreach ( int sourceRecordId in sourceRecords.ThoughtOwners [record.LegacyId] ) {
                                    sourceRecords.ThoughtSources [sourceRecordId].SourceId = record.Thought.Id;
                                    sourceRecords.ThoughtSources [sourceRecordId].LegacyGuid = record.LegacyGuid;
                                }
                            }
                            record.Thought.BrainId = header.BrainId;
                            // A repeated legacy id is only logged. The first thought keeps the
                            // mapping, and this one is not saved.
                            if ( thoughtIds.ContainsKey ( record.LegacyId ) ) {
                                string[] parts = new string[9];
                                parts [0] = Unscramble ( "", "ýEù." );
                                parts [1] = record.Thought.Name;
                                parts [2] = Unscramble ( "cpq", "âøþh7\u001B^[" );
                                parts [3] = record.LegacyId.ToString ();
                                parts [4] = Unscramble ( "}IK\u0017\u0001éôúüòÄ\u008AÇÙÓ³¨îû", "" );
                                parts [5] = thoughtIds [record.LegacyId].ToString ();
                                parts [6] = Unscramble ( "", "" );
                                parts [7] = record.Thought.Id.ToString ();
                                parts [8] = Unscramble ( "", "" );
                                Logger.Warn ( LogText.Format ( string.Concat ( parts ), Array.Empty<object> () ), 297 );
                            }
                            else {
                                thoughtIds.Add ( record.LegacyId, record.Thought.Id );
                                // Type thoughts get a colour appearance built from the record's
                                // TypeColor.
                                if ( record.Thought.Kind == ThoughtKind.Type ) {
                                    record.Thought.Style = new Appearance ( AppearanceKind.Color, "", 0, record.TypeColor, false, 0, null );
                                }
                                // Event thoughts are never saved as thoughts. Live ones become
                                // calendar events; deleted ones are dropped without a deletion
                                // entry.
                                if ( record.Thought.Kind == ThoughtKind.Event ) {
                                    if ( !record.DeletedDateTime.HasValue ) {
                                        events [record.LegacyId] = CreateEvent ( record.Thought );
                                        recurrences [record.LegacyId] = new RecurrenceBuilder ();
                                    }
                                }
                                else if ( record.DeletedDateTime.HasValue ) {
                                    // A deleted thought is stored as a deletion entry dated at its
                                    // deletion time, not as a thought.
                                    DeletedEntry deletion = DeletedEntry.FromEntity ( record.Thought );
                                    deletion.CreationDateTime = record.DeletedDateTime.Value;
                                    deletions.Add ( deletion );
                                }
                                else {
                                    context.Save<Thought> ( record.Thought );
                                }
                            }
                        }
                    }
                }

                // The home thought comes from the header's legacy id when a thought with that id
                // was read.
                if ( thoughtIds.ContainsKey ( header.HomeThoughtLegacyId ) ) {
                    header.Settings.HomeThoughtId = thoughtIds [header.HomeThoughtLegacyId];
                }
                else {
                    // Otherwise the first id the dictionary yields is used. If no thought was read
                    // at all, First throws, and the import fails through the catch below.
                    header.Settings.HomeThoughtId = thoughtIds.Values.First ();
                    Logger.Warn ( LogText.Format ( string.Concat ( new string[] { Unscramble ( "¬\u0097\u0093kcg:GAAR\u001D7;7:\t\u0001\u0007\u0010\u0018£âþõú\u0086ÙÜÔ·®¸£äÅ", ";\u001Dr%\n(\u0098" ), $"{header.HomeThoughtLegacyId}", Unscramble ( "?8JUDZ\\b=82~\u0003\u0005\u0001\tõ¨æûíËÙÆÜ¤çº½³\u0096\u008D\u0099\u008C:'", "¥\u001A\u0083Í" ), $"{header.Settings.HomeThoughtId}", Unscramble ( "\u0008", "" ) } ), Array.Empty<object> () ), 331 );
                }

                Dictionary<int, Guid> linkIds = new Dictionary<int, Guid> ();
                // Holds links whose type link has not been read yet, until the whole link table is
                // done.
                HashSet<LinkRecord> pendingTypedLinks = new HashSet<LinkRecord> ();
                reader.SelectTable ( Unscramble ( "", "\u0090s¾\u0001°Á:" ) );
                using ( StreamWriter linkMap = new StreamWriter ( Path.Combine ( context.WorkFolder, ImportFileNames.LinkMap ), false, TextEncodings.Utf8 ) ) {
                    Guid pinsThoughtId = SpecialThoughts.GetPinsThoughtId ( header.BrainId );
                    // Each pin text from the header is mapped through context.MapId and linked as
                    // a child of the pins thought.
                    foreach ( string pin in header.Pins ) {
                        context.CreateLink ( pinsThoughtId, context.MapId ( pin ), LinkMeaning.Pin, LinkRelation.Child, null, default ( Color? ), default ( Guid? ), LinkVisibility.Shown );
                    }
                    for ( int i = 0; i < reader.RecordCount (); i++ ) {
                        LinkRecord record = reader.ReadLink ( header.BrainId );
                        if ( record != null ) {
                            // Links without a legacy Guid are left out of the map file but are
                            // still imported.
                            if ( record.LegacyGuid != Guid.Empty ) {
                                linkMap.WriteLine ( string.Concat ( record.LegacyGuid.ToString (), Unscramble ( "wB", "" ), record.Link.Id.ToString () ) );
                            }
                            // Only records with Status 0 are imported. Others are skipped silently
                            // after their map line has been written.
                            if ( record.Status == 0 ) {
                                // Source records owned by this link get its new id before the
                                // endpoints are checked. They keep that id even if the link is
                                // skipped below.
                                if ( sourceRecords.LinkOwners.ContainsKey ( record.LegacyId ) ) {
                                    foreach ( int sourceRecordId in sourceRecords.LinkOwners [record.LegacyId] ) {
                                        sourceRecords.LinkSources [sourceRecordId].SourceId = record.Link.Id;
                                    }
                                }

                                Guid thoughtIdA, thoughtIdB;
                                // Endpoints are resolved only for live links whose two legacy
                                // thought ids are above zero. A live link with an unknown endpoint
                                // is logged and skipped, and it never enters linkIds.
                                if ( !record.DeletedDateTime.HasValue && record.ThoughtA > 0 && record.ThoughtB > 0 ) {
                                    if ( !thoughtIds.TryGetValue ( record.ThoughtA, out thoughtIdA ) ) {
                                        Logger.Warn ( LogText.Format ( Unscramble ( "\u000B\u0007\u001B\u0017£ñ¡å¿\u009C\u008DÝß\u0083á«æ£ÌÌ\u009B\u009Bq)~x>D_@U\"!.\"8\0K\u0006\u0011ïòéýèäßØÜ", "¬L@.\u009C2ºM6" ), new object[] { record.LegacyId, record.ThoughtA } ), 377 );
                                        continue;
                                    }
                                    if ( !thoughtIds.TryGetValue ( record.ThoughtB, out thoughtIdB ) ) {
                                        Logger.Warn ( LogText.Format ( Unscramble ( "\u0013ïãÿ»ËÍò\u009FÅõ±úú\u0089\u0089\u009CÖ\u0093j,riRGL_\\0.6y\u0014\u000F\u0001\0\u001BëþÖíöÂ", "" ), new object[] { record.ThoughtB } ), 381 );
                                        continue;
                                    }
                                }
                                else {
                                    // Deleted links, and links with a zero or negative endpoint,
                                    // keep empty endpoint ids.
                                    thoughtIdA = Guid.Empty;
                                    thoughtIdB = Guid.Empty;
                                }

                                record.Link.BrainId = header.BrainId;
                                // Legacy direction 3 is stored as 5, and 2 as 1. Any other value
                                // keeps the direction the reader set.
                                if ( record.Direction == 3 ) {
                                    record.Link.Direction = 5;
                                }
                                else if ( record.Direction == 2 ) {
                                    record.Link.Direction = 1;
                                }
                                // Parent links are turned into child links by swapping their
                                // endpoints. For a positive legacy direction the stored value then
                                // rises by 2. Example: legacy direction 2 becomes 1 and then 3;
                                // legacy 3 becomes 5 and then 7.
                                if ( record.Link.Relation == LinkRelation.Parent ) {
                                    record.Link.ThoughtIdA = thoughtIdB;
                                    record.Link.ThoughtIdB = thoughtIdA;
                                    record.Link.Relation = LinkRelation.Child;
                                    if ( record.Direction > 0 ) {
                                        record.Link.Direction += 2;
                                    }
                                }
                                else {
                                    record.Link.ThoughtIdA = thoughtIdA;
                                    record.Link.ThoughtIdB = thoughtIdB;
                                }

                                // A repeated legacy link id is only logged. The first link keeps
                                // the mapping, and this one is not saved.
                                if ( linkIds.ContainsKey ( record.LegacyId ) ) {
                                    string[] parts = new string[9];
                                    parts [0] = Unscramble ( "ýµ·¢¼¿\u0082\u009E\u0094ØJfxt<jn\u0011\\Z2(7/\u0007\rP\u0011\u0011÷¬ßóÏÃ\u008F", "Ô¼ÜKesâ©\u008Bõ\u0019" );
                                    parts [1] = record.Link.Name;
                                    parts [2] = Unscramble ( "\u0010\r\u001E", "Ð'\u0085²." );
                                    parts [3] = record.LegacyId.ToString ();
                                    parts [4] = Unscramble ( "", "ÚHØÇ£5\u0095O«\u008F%Qufá" );
                                    parts [5] = linkIds [record.LegacyId].ToString ();
                                    parts [6] = Unscramble ( "S\u0014äÿ¯àüÈÞ×\u0083à", "" );
                                    parts [7] = record.Link.Id.ToString ();
                                    parts [8] = Unscramble ( "\u000B\u000C`Q(8??3\u0003E", "" );
                                    Logger.Warn ( LogText.Format ( string.Concat ( parts ), Array.Empty<object> () ), 414 );
                                }
                                else {
                                    linkIds.Add ( record.LegacyId, record.Link.Id );
                                    // Deleted event links are dropped. Other deleted links become
                                    // deletion entries dated at their deletion time.
                                    if ( record.DeletedDateTime.HasValue ) {
                                        if ( record.Link.Meaning != LinkMeaning.Event ) {
                                            DeletedEntry deletion = DeletedEntry.FromEntity ( record.Link );
                                            deletion.CreationDateTime = record.DeletedDateTime.Value;
                                            deletions.Add ( deletion );
                                        }
                                    }
                                    else if ( record.Link.Meaning == LinkMeaning.Event ) {
                                        // Live event links are not saved as links. Instead, the
                                        // event keyed by the link's legacy ThoughtB gets the
                                        // link's ThoughtIdA, taken after any parent swap, as its
                                        // source thought.
                                        if ( events.ContainsKey ( record.ThoughtB ) ) {
                                            events [record.ThoughtB].SourceId = record.Link.ThoughtIdA;
                                            events [record.ThoughtB].SourceType = CalendarEvent.EventSourceType.Thought;
                                        }
                                    }
                                    else {
                                        // A TypeLinkId of 0 or less means no type, so the link is
                                        // saved with an empty TypeId.
                                        Guid typeId = Guid.Empty;
                                        // A positive TypeLinkId not yet in linkIds defers the
                                        // link. A type link that has already been read is applied
                                        // at once.
                                        if ( record.TypeLinkId > 0 && !linkIds.TryGetValue ( record.TypeLinkId, out typeId ) ) {
                                            Logger.Warn ( LogText.Format ( Unscramble ( "ÿóÏÃ\u008FÚÔª\u00A0\u0086\u00A0\u0090\u0082§\u0091Ô\u007F;o0\0OOF\u001C-%q9,\u0015\u0002\u0017\u0012ãýõó¾ÉÅÝÑ\u0086½¦²ñÄ\u0099\u0097\u009Anzk6tP\u000BSW$g-=9\0\u0001Q\u0011\u000B¦áõïÇÛ", "\u0095Ï/þÆj2f" ), new object[] { record.TypeLinkId } ), 439 );
                                            pendingTypedLinks.Add ( record );
                                        }
                                        else {
                                            record.Link.TypeId = typeId;
                                            context.Save<Link> ( record.Link );
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Runs after the whole table, when every link id is known. A type that is
                    // still missing is logged, and the link is saved without it.
                    foreach ( LinkRecord record in pendingTypedLinks ) {
                        if ( !linkIds.TryGetValue ( record.TypeLinkId, out Guid typeId ) ) {
                            Logger.Warn ( LogText.Format ( Unscramble ( "\u009E\u0090oc/ztJ@f@0\"\u00071t\u0018Z\u000CQ_îìç»ÌÆ\u0090ÖÍ¶£°³\u0080\u009C\u008A\u0092Ýie}qf]FR", "" ), new object[] { record.TypeLinkId } ), 458 );
                        }
                        else {
                            record.Link.TypeId = typeId;
                        }
                        context.Save<Link> ( record.Link );
                    }
                }

                // Maps legacy attachment ids to the source record ids that own them. An attachment
                // with several owners is imported once per owner.
                Dictionary<int, List<int>> attachmentOwners = new Dictionary<int, List<int>> ();
                reader.SelectTable ( Unscramble ( "", "\u009F©ã¸E" ) );
                for ( int i = 0; i < reader.RecordCount (); i++ ) {
                    AttachmentOwnerRecord ownerRecord = reader.ReadAttachmentOwner ();
                    // Rows with a negative attachment id or source record id are ignored.
                    if ( ownerRecord.AttachmentId > -1 && ownerRecord.SourceRecordId > -1 ) {
                        // The owning source record's SourceId is set from the thought or link map
                        // through its OwnerId.
                        if ( sourceRecords.ThoughtSources.ContainsKey ( ownerRecord.SourceRecordId ) ) {
                            SourceRecord source = sourceRecords.ThoughtSources [ownerRecord.SourceRecordId];
                            if ( thoughtIds.ContainsKey ( source.OwnerId ) ) {
                                source.SourceId = thoughtIds [source.OwnerId];
                            }
                        }
                        else if ( sourceRecords.LinkSources.ContainsKey ( ownerRecord.SourceRecordId ) ) {
                            SourceRecord source = sourceRecords.LinkSources [ownerRecord.SourceRecordId];
                            if ( linkIds.ContainsKey ( source.OwnerId ) ) {
                                source.SourceId = linkIds [source.OwnerId];
                            }
                        }
                        if ( !attachmentOwners.ContainsKey ( ownerRecord.AttachmentId ) ) {
                            attachmentOwners [ownerRecord.AttachmentId] = new List<int> () { ownerRecord.SourceRecordId };
                        }
                        else {
                            attachmentOwners [ownerRecord.AttachmentId].Add ( ownerRecord.SourceRecordId );
                        }
                    }
                }

                // Three recursive searches with patterns from Unscramble. Their results are
                // concatenated in that order, not sorted.
                List<string> iconFiles = new List<string> ();
                if ( Directory.Exists ( filesFolder ) ) {
                    string[] firstIcons = Directory.GetFiles ( filesFolder, Unscramble ( "r\u000B\u000E\u00086\tãàþÞýÊÂ\u009DÊ¯¯", "\u0017\u0080Jv" ), SearchOption.AllDirectories );
                    string[] secondIcons = Directory.GetFiles ( filesFolder, Unscramble ( "", "ÌÔ»vm²¸2" ), SearchOption.AllDirectories );
                    string[] thirdIcons = Directory.GetFiles ( filesFolder, Unscramble ( "Y.éíÍäüÍÅûÚ¯©à²µ\u0085", "" ), SearchOption.AllDirectories );
                    iconFiles.AddRange ( firstIcons );
                    iconFiles.AddRange ( secondIcons );
                    iconFiles.AddRange ( thirdIcons );
                }
                List<string> uniqueIconFiles = new List<string> ();
                string? previousIcon = null;
                // Consecutive entries that match except for their last three characters count as
                // the same icon. Each entry is compared only with the last kept one, so
                // non-adjacent pairs are not merged.
                for ( int i = 0; i < iconFiles.Count; i++ ) {
                    string iconFile = iconFiles [i];
                    bool sameIcon = false;
                    if ( previousIcon != null && iconFile.Substring ( 0, iconFile.Length - 3 ).Equals ( previousIcon.Substring ( 0, previousIcon.Length - 3 ) ) ) {
                        sameIcon = true;
                    }
                    if ( !sameIcon ) {
                        previousIcon = iconFile;
                        uniqueIconFiles.Add ( iconFile );
                    }
                    else if ( iconFile.ToLower ().EndsWith ( Unscramble ( "O(*", "" ) ) ) {
                        // A repeat ending with the suffix from Unscramble replaces the entry kept
                        // before it. Other repeats are dropped.
                        uniqueIconFiles.RemoveAt ( uniqueIconFiles.Count - 1 );
                        previousIcon = iconFile;
                        uniqueIconFiles.Add ( iconFile );
                    }
                }
                iconFiles = uniqueIconFiles;
                if ( iconFiles.Count > 0 ) {
                    for ( int i = 0; i < iconFiles.Count; i++ ) {
                        string iconFile = iconFiles [i];
                        string[] pathParts = iconFile.Split ( Path.DirectorySeparatorChar, StringSplitOptions.None );
                        Guid iconOwnerId;
                        // The owner is named by the icon's parent folder. A folder name that
                        // parses as a Guid is rewritten as upper-case Guid text before
                        // GuidUtility.Derive, so different spellings of one Guid give the same
                        // input. Any other name is used as it stands.
                        if ( Guid.TryParse ( pathParts [pathParts.Length - 2], out Guid legacyOwnerGuid ) ) {
                            iconOwnerId = GuidUtility.Derive ( header.BrainId, legacyOwnerGuid.ToString ().ToUpper () );
                        }
                        else {
                            iconOwnerId = GuidUtility.Derive ( header.BrainId, pathParts [pathParts.Length - 2] );
                        }
                        FileInfo iconInfo = new FileInfo ( iconFile );
                        // A listed file that no longer exists is logged and skipped.
                        if ( !iconInfo.Exists ) {
                            Logger.Warn ( LogText.Format ( Unscramble ( "ÿøóÑØÆØÚä¥½·Í\u0082\u0096\u009C\u008Fpn|m\0NMZRyj*h\"", "|¯5+=p" ), new object[] { iconFile } ), 558 );
                        }
                        else {
                            string iconPath = context.Paths.GetIconPath ( iconOwnerId );
                            // An icon already at the target is kept. The new one is logged, and no
                            // attachment is saved for it.
                            if ( !File.Exists ( iconPath ) ) {
                                Directory.CreateDirectory ( Path.GetDirectoryName ( iconPath )! );
                                FileUtility.CopyFile ( iconFile, iconPath, _moveExtractedFiles );
                            }
                            else {
                                Logger.Warn ( LogText.Format ( Unscramble ( "íÎÅÃÊ¨¦¨ö\u00AD\u0096\u008Eß\u009Cya|btJL\u0012P#( o|\u0018Z\u000C", "" ), new object[] { iconFile } ), 567 );
                                continue;
                            }
                            // Icons are always owned by a thought and stored under
                            // FileUtility.IconFileName.
                            Attachment icon = new Attachment ( header.BrainId, iconOwnerId, Attachment.OwnerType.Thought, FileUtility.IconFileName, FileUtility.IconFileName, iconInfo.Length, iconInfo.LastWriteTimeUtc, AttachmentType.Icon, 0d );
                            icon.IsIcon = true;
                            context.Save<Attachment> ( icon );
                        }
                    }
                }

                // Attachments are read after the icons and after the owner map, which decides
                // which owners each attachment gets.
                reader.SelectTable ( Unscramble ( "8ÔÓÏÖÔîïÿìì", "&Q'Úµ\u0008Å*" ) );
                for ( int i = 0; i < reader.RecordCount (); i++ ) {
                    AttachmentRecord record = reader.ReadAttachment ( header.BrainId );
                    if ( record != null ) {
                        // A record with neither a location nor a name is logged and skipped.
                        if ( record.Attachment.Location == null && record.Attachment.Name == null ) {
                            Logger.Warn ( LogText.Format ( Unscramble ( "\u00A0\u0097\u0099\u0091tdz|\u0002H^\u0017_1829\t\u0005\n\u0018\t¤üûíÈ\u0087ÏÛ\u009C¦§¡¬¦Æ\u0083\u0095\u0096f*pv{\u0006A[X#=980K", "" ), Array.Empty<object> () ), 592 );
                        }
                        else {
                            if ( record.Attachment.Location == null ) {
                                Logger.Warn ( LogText.Format ( Unscramble ( "VjQMPR,-!\"}\u0013\u0002\u0006\u0011\u00A0âãåèÚ\u008AÝ×Ü§¹½´\u008CÉ\u0087\u0096\u008D&k{nLM\u001E\u0017p$!6`A\u0013_\u000B", "±\u0015\u0087Èª¡\u001B" ), new object[] { record.Attachment.Name } ), 597 );
                                // A missing location is logged and replaced with an empty string.
                                record.Attachment.Location = "";
                            }
                            record.Attachment.BrainId = header.BrainId;
                            // Attachments not named in the owner table are never saved or recorded
                            // as deleted.
                            if ( attachmentOwners.ContainsKey ( record.LegacyId ) ) {
                                List<int> owners = attachmentOwners [record.LegacyId];
                                for ( int j = 0; j < owners.Count; j++ ) {
                                    int sourceRecordId = owners [j];
                                    SourceRecord? source = null;
                                    if ( sourceRecords.ThoughtSources.ContainsKey ( sourceRecordId ) ) {
                                        source = sourceRecords.ThoughtSources [sourceRecordId];
                                    }
                                    else if ( source == null && sourceRecords.LinkSources.ContainsKey ( sourceRecordId ) ) {
                                        source = sourceRecords.LinkSources [sourceRecordId];
                                    }
                                    // An owner with no source record sends a live attachment to
                                    // the orphans thought. orphanCount rises once per such owner,
                                    // so one attachment can be counted more than once.
                                    if ( source == null ) {
                                        if ( !record.DeletedDateTime.HasValue ) {
                                            Logger.Warn ( LogText.Format ( Unscramble ( "}u\u0001\\GYH##&v\u000C\u000E\0\u001E\\ðåäêüÃ\u008DÒÔ·§´÷¸\u008A\u009EÓ\u009Bv}qtvHI]N\u0008,uv&T\u0016RQû¶ó¼", "v°`\u008B\tp;·ü)ñ" ), new object[] { record.Attachment.Id, record.LegacyId } ), 624 );
                                            record.Attachment.SourceId = SpecialThoughts.GetOrphansThoughtId ( header.BrainId );
                                            record.Attachment.SourceType = Attachment.OwnerType.Thought;
                                            orphanCount++;
                                        }
                                    }
                                    else {
                                        record.Attachment.SourceId = source.SourceId;
                                        record.Attachment.SourceType = source.SourceType;
                                    }
                                    // For the second and later owners, the id is replaced with one
                                    // derived from the current id and this owner's source id. The
                                    // creation and modification times are reset and the sync time
                                    // is cleared, so each owner is saved under its own id.
                                    if ( j > 0 ) {
                                        Attachment copy = record.Attachment;
                                        copy.Id = GuidUtility.Derive ( copy.Id, copy.SourceId.ToString () );
                                        copy.CreationDateTime = DateTime.UtcNow;
                                        copy.ModificationDateTime = DateTime.UtcNow;
                                        copy.SyncUpdateDateTime = null;
                                    }
                                    // A deleted attachment produces one deletion entry per owner
                                    // and nothing else.
                                    if ( record.DeletedDateTime.HasValue ) {
                                        DeletedEntry deletion = DeletedEntry.FromEntity ( record.Attachment );
                                        deletion.CreationDateTime = record.DeletedDateTime.Value;
                                        deletions.Add ( deletion );
                                    }
                                    else {
                                        if ( record.Attachment.Type == AttachmentType.InternalFile ) {
                                            // Renamed files are looked up by bare file name. A hit
                                            // swaps the name in both the relative path and the
                                            // attachment's location.
                                            string fileName = Path.GetFileName ( record.RelativePath );
                                            if ( _renamedFiles!.ContainsKey ( fileName ) ) {
                                                record.RelativePath = Path.Combine ( record.RelativePath.Substring ( 0, record.RelativePath.LastIndexOf ( '/' ) ), _renamedFiles [fileName] );
                                                record.Attachment.Location = _renamedFiles [fileName];
                                            }
                                            string sourcePath = Path.Combine ( filesFolder, record.RelativePath );
                                            // Paths that resolve outside filesFolder, for example
                                            // through .. segments, are not read.
                                            bool isInFilesFolder = IsWithinFolder ( filesFolder, sourcePath );
                                            // Internal files are saved only when the extracted
                                            // file exists. The attachment is saved before its
                                            // target path is computed from it.
                                            if ( isInFilesFolder && File.Exists ( sourcePath ) ) {
                                                context.Save<Attachment> ( record.Attachment );
                                                string targetPath = context.Paths.GetAttachmentPath ( record.Attachment );
                                                // An existing target file is not overwritten. The
                                                // attachment stays saved, and only a warning is
                                                // logged.
                                                if ( File.Exists ( targetPath ) ) {
                                                    Logger.Warn ( LogText.Format ( Unscramble ( "4\u0008÷ëòðòÃÃÀò¦éø¬î\u0098ÅÓ\u009Ckeu7\u007FI^V[%1o3%\r\u0018\u0006\n\u00A0æú¯¼Ø\u009BÌ", "t´;\u0011\u000E1n^¾v¯" ), new object[] { record.LegacyId, targetPath } ), 662 );
                                                }
                                                else {
                                                    Directory.CreateDirectory ( Path.GetDirectoryName ( targetPath )! );
                                                    FileUtility.CopyFile ( sourcePath, targetPath, _moveExtractedFiles );
                                                }
                                            }
                                            else if ( isInFilesFolder && Directory.Exists ( sourcePath ) ) {
                                                // A path that turns out to be a directory is retyped
                                                // as an internal folder and handled by the folder
                                                // branch below.
                                                record.Attachment.Type = AttachmentType.InternalFolder;
                                                Logger.Warn ( LogText.Format ( Unscramble ( "ïÁÈ¢©¹µº\u0088\u0099½\u009F#\"j(b\u000F\rXT!($2:E\r\u0007@¡ó¾ë½ÓÊÁ\u0099¬®½¡¹\u0087Ê\u0090\u008B f.suOO\u001D\u0018]39t2\u000CI\u0016\u0016\u001Dñ¬úé\u0081É\u008FÒÔ¶®±\u00AD\u008F\u0095\u0097Û", "¤FÊø8÷" ), new object[] { record.LegacyId, sourcePath } ), 670 );
                                            }
                                            else {
                                                // A missing source is logged, and the attachment is
                                                // not saved.
                                                Logger.Warn ( LogText.Format ( Unscramble ( "\u0096ª\u0091\u008D\u0090\u0092ol~cWA\u000C\u001BAq5fv;\r\u0007\u0017YîèúµúÌßßÜ\u009F§¹îû\u0099Ø\u008D", "" ), new object[] { record.LegacyId, sourcePath } ), 672 );
                                            }
                                        }
                                        // Internal folder attachments are saved only inside
                                        // ImportFolder, which stores the folder attachment before
                                        // its contents.
                                        if ( record.Attachment.Type == AttachmentType.InternalFolder ) {
                                            if ( _renamedFiles!.ContainsKey ( PathUtility.GetFileName ( record.RelativePath ) ) ) {
                                                // Renames are applied to both the relative path and
                                                // the location, but only when the last path segment
                                                // is in the rename map.
                                                record.RelativePath = ZipUtility.ApplyRenames ( record.RelativePath, _renamedFiles );
                                                record.Attachment.Location = ZipUtility.ApplyRenames ( record.Attachment.Location, _renamedFiles );
                                            }
                                            string folderPath = Path.Combine ( filesFolder, record.RelativePath );
                                            if ( !IsWithinFolder ( filesFolder, folderPath ) ) {
                                                Logger.Warn ( LogText.Format ( Unscramble ( "\u0096ª\u0091\u008D\u0090\u0092ol~cWA\u000C\u001BAq5fv;\r\u0007\u0017YîèúµúÌßßÜ\u009F§¹îû\u0099Ø\u008D", "" ), new object[] { record.LegacyId, folderPath } ), 672 );
                                            }
                                            else try {
                                                // Exceptions from ImportFolder are caught so one
                                                // folder cannot end the import. The message goes to
                                                // the log and to context.Warnings under the mapped
                                                // owner id.
                                                ImportFolder ( context, record.Attachment, folderPath, _moveExtractedFiles, record.Attachment.SourceId );
                                            }
                                            catch ( Exception ex ) {
                                                Logger.Warn ( LogText.Format ( string.Concat ( Unscramble ( "\u0016,&(\u0007 \u001E\u0003\u001B÷âòöåÁÝÓÞ°¤\u00A0\u00A0À\u0088\u0088Õ", "\u0096ì¸\nA´L\u0091qÇ²\u000FC" ), $"{record.LegacyId}", Unscramble ( "´ýÃÀÜÒÚå»º®\u0089È\u008A\u008E\u009E`|gsNF\u000F", "[A¨O\\úÍ" ), ex.Message ), Array.Empty<object> () ), 689 );
                                                context.Warnings.Add ( new Tuple <string, string, Guid> ( folderPath, string.Concat ( new string[] { Unscramble ( "öÐ²¢\u00AD¡³\u0091\u0093Ñ\u008Fisf5VB\\Pq[|m", "e\u0080sY±Þëm\u0085\u00052I," ), $"{record.LegacyId}", Unscramble ( "ç\u00ADº©\u008F\u008EÑ\u0096os.wy\u0003C\\HP491?XI", "" ), ex.Message, Unscramble ( "\u0007", "-µ\n<éWc*ùÞ" ) } ), context.MapId ( record.Attachment.SourceId ) ) );
                                            }
                                        }
                                        // Every other attachment type is saved here directly.
                                        // Internal files and folders were already saved, or
                                        // skipped, above.
                                        if ( record.Attachment.Type != AttachmentType.InternalFile && record.Attachment.Type != AttachmentType.InternalFolder ) {
                                            context.Save<Attachment> ( record.Attachment );
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The orphans thought is created only if some attachment was redirected to it. It
                // is then linked as a child of the home thought.
                if ( orphanCount > 0 ) {
                    Thought orphansThought = SpecialThoughts.CreateOrphansThought ( header.BrainId );
                    context.Save<Thought> ( orphansThought );
                    context.CreateLink ( header.Settings.HomeThoughtId, orphansThought.Id, LinkMeaning.Normal, LinkRelation.Child, null, default ( Color? ), default ( Guid? ), LinkVisibility.Shown );
                }

                // Set of note ids from the reader. Removing an id marks that note as handled, so
                // each note is written at most once.
                HashSet<int> noteIds = reader.ReadNoteIds ();
                reader.SelectTable ( Unscramble ( "K[Hqctk", "Ä>v\u00946èz\u001DôÃ" ) );
                for ( int i = 0; i < reader.RecordCount (); i++ ) {
                    AttachmentRecord note = reader.ReadNote ( header.BrainId );
                    if ( note != null ) {
                        note.Attachment.BrainId = header.BrainId;
                        note.Attachment.Type = AttachmentType.Notes;
                        note.Attachment.Location = FileUtility.GetNoteFileName ( NoteType.Markdown );
                        note.Attachment.NoteType = NoteType.Markdown;
                        // The note's legacy id is the key used in the source record maps to find
                        // its owner.
                        int noteId = note.LegacyId;
                        bool isDeleted = note.DeletedDateTime.HasValue;
                        // Deleted notes become deletion entries and are removed from noteIds.
                        if ( isDeleted ) {
                            DeletedEntry deletion = DeletedEntry.FromEntity ( note.Attachment );
                            deletion.CreationDateTime = note.DeletedDateTime!.Value;
                            deletions.Add ( deletion );
                            noteIds.Remove ( noteId );
                        }
                        else {
                            SourceRecord source;
                            if ( sourceRecords.ThoughtSources.ContainsKey ( noteId ) ) {
                                source = sourceRecords.ThoughtSources [noteId];
                                // A note owned by an event thought becomes that event's
                                // description instead of a note file.
                                if ( events.ContainsKey ( source.OwnerId ) && noteIds.Contains ( noteId ) ) {
                                    noteIds.Remove ( noteId );
                                    events [source.OwnerId].Description = reader.ReadNoteText ( noteId );
                                    continue;
                                }
                            }
                            else if ( sourceRecords.LinkSources.ContainsKey ( noteId ) ) {
                                source = sourceRecords.LinkSources [noteId];
                            }
                            else {
                                // A note with neither a thought owner nor a link owner is logged
                                // and skipped.
                                Logger.Warn ( LogText.Format ( Unscramble ( "~x>QD\\O& ;y1\r\u0005\u0019YóèûçÿÆ\u008A××Ê¨©ô½\u008D\u009BÐ\u0092\u0090r\u007FmRF\u0013\u0010L\u000E8", "ò\u0093BGeµ\"" ), new object[] { noteId } ), 752 );
                                continue;
                            }

                            note.Attachment.SourceId = source.SourceId;
                            // OwnerGuid is the owner's legacy Guid, which names the folder holding
                            // the note's images.
                            note.OwnerGuid = source.LegacyGuid;
                            note.Attachment.SourceType = source.SourceType;
                            // Remove returns false for ids that are missing from the set or
                            // already handled. Such notes are neither written nor saved.
                            if ( noteIds.Remove ( noteId ) ) {
                                try {
                                    string notePath = context.Paths.GetNotePath ( note.Attachment.SourceId, note.Attachment.Location );
                                    // An existing note file is left untouched, and the note is not
                                    // saved again.
                                    if ( File.Exists ( notePath ) ) {
                                        Logger.Warn ( LogText.Format ( Unscramble ( "ØÖÚÝÑÜ§¹±û\u008C\u0086\u0084\u0092Þcc`i[`T\rEu1s<\u000E\u001AO\u001F\táæ²â\u0091Ú\u008EÜÏã¨´±±\u0081Í\u009D\u009Cmec}{\u0008", "" ), new object[] { noteId, note.Attachment.SourceId } ), 769 );
                                        continue;
                                    }
                                    Logger.Info ( LogText.Format ( Unscramble ( "", "M2Ð£LHò2\\\u009B×" ), new object[] { noteId, notePath } ), 773 );
                                    Directory.CreateDirectory ( Path.GetDirectoryName ( notePath )! );
                                    note.Attachment.BrainId = header.BrainId;
                                    string noteText = reader.ReadNoteText ( noteId );
                                    // After ConvertNoteText, the keys are matched against image
                                    // file names in the owner's image folder. Each value is the
                                    // name to store the image under; its stem must parse as a
                                    // Guid, which becomes the attachment id.
                                    Dictionary<string, string> noteImages = new Dictionary<string, string> ();
                                    noteText = ConvertNoteText ( noteText, note.Attachment, noteImages );
                                    File.WriteAllText ( notePath, noteText );
                                    // DataLength is the size of the file just written, measured
                                    // after conversion.
                                    note.Attachment.DataLength = new FileInfo ( notePath ).Length;
                                    context.Save<Attachment> ( note.Attachment );
                                    // The images folder sits under the owner's legacy Guid,
                                    // written in upper case.
                                    string imagesFolder = Path.Combine ( filesFolder, note.OwnerGuid.ToString ().ToUpper (), Unscramble ( "ßóï×ÄÜØ¬\u0085¼´µ\u008DÊ¿\u0097tb}", "\u008F\u00ADièq3" ) );
                                    if ( Directory.Exists ( imagesFolder ) ) {
                                        string noteFolder = Path.GetDirectoryName ( notePath )!;
                                        foreach ( string imageFile in Directory.GetFiles ( imagesFolder ) ) {
                                            FileInfo imageInfo = new FileInfo ( imageFile );
                                            // Only images named in noteImages are copied. Other
                                            // files in the folder are ignored.
                                            if ( noteImages.ContainsKey ( imageInfo.Name ) ) {
                                                string imageName = noteImages [imageInfo.Name];
                                                Guid imageId = Guid.Parse ( Path.GetFileNameWithoutExtension ( imageName ) );
                                                Attachment image = new Attachment ( header.BrainId, source.SourceId, source.SourceType, imageName, imageName, imageInfo.Length, imageInfo.LastWriteTimeUtc, AttachmentType.NotesAsset, 0d );
                                                image.Id = imageId;
                                                string imagePath = Path.Combine ( noteFolder, imageName );
                                                Directory.CreateDirectory ( noteFolder );
                                                FileUtility.CopyFile ( imageInfo.FullName, imagePath, _moveExtractedFiles );
                                                context.Save<Attachment> ( image );
                                            }
                                        }
                                    }
                                }
                                catch ( Exception ex ) {
                                    // A failure for one note is logged, and the loop moves on.
                                    // Under a debugger it is rethrown instead, which ends the
                                    // import through the outer catch.
                                    Logger.Error ( LogText.Format ( Unscramble ( "¨ê\u009C", "" ), new object[] { ex } ), 830 );
                                    if ( Debugger.IsAttached ) {
                                        throw;
                                    }
                                }
                            }
                        }
                    }
                }

                // Preferences, deletion entries and settings are saved only when importing into
                // the brain the archive came from.
                if ( !isOtherBrain ) {
                    reader.SelectTable ( Unscramble ( "", "" ) );
                    for ( int i = 0; i < reader.RecordCount (); i++ ) {
                        BrainPreference preference = reader.ReadPreference ( header.BrainId );
                        if ( preference is not null ) {
                            preference.BrainId = header.BrainId;
                            context.Save<BrainPreference> ( preference );
                        }
                    }
                    foreach ( DeletedEntry deletion in deletions ) {
                        context.Save<DeletedEntry> ( deletion );
                    }
                    List<BrainSetting> settingEntries = new List<BrainSetting> ();
                    // CollectSettings flattens header.Settings into entries to save; by this point
                    // it holds the resolved HomeThoughtId.
                    BrainSettings.CollectSettings ( settingEntries, header.Settings, header.BrainId );
                    foreach ( BrainSetting setting in settingEntries ) {
                        context.Save<BrainSetting> ( setting );
                    }
                }

                string brainFile = Path.Combine ( workFolder, Unscramble ( "", "+Ó]T\u0002J" ) );
                // The legacy brain file, when present, is copied or moved into the brain folder.
                // It is recorded as an internal file owned by the brain itself.
                if ( File.Exists ( brainFile ) ) {
                    string targetPath = Path.Combine ( context.Paths.GetBrainFolder ( header.BrainId ), Attachment.BrainFileName );
                    Directory.CreateDirectory ( Path.GetDirectoryName ( targetPath )! );
                    FileUtility.CopyFile ( brainFile, targetPath, _moveExtractedFiles );
                    FileInfo targetInfo = new FileInfo ( targetPath );
                    Attachment brainAttachment = new Attachment ( header.BrainId, header.BrainId, Attachment.OwnerType.Brain, Attachment.BrainFileName, Attachment.BrainFileName, targetInfo.Length, targetInfo.LastWriteTimeUtc, AttachmentType.InternalFile, 0d );
                    context.Save<Attachment> ( brainAttachment );
                }

                // Event details are read only when at least one live event thought exists. Rows in
                // each of the three tables are matched to events by EventId.
                if ( events.Count > 0 ) {
                    Logger.Info ( LogText.Format ( Unscramble ( "sMNRT*,r8\u0014\u0013\u001C\u001C\u001Eöþô¸ëÇÏØÞ±é¶¸¬Å\u0089\u0085\u009Fl}c9", "" ), Array.Empty<object> () ), 894 );
                    reader.SelectTable ( Unscramble ( "¤¸§¨KKEC[acfx\r\r\u000B\u0017\t%", "" ) );
                    for ( int i = 0; i < reader.RecordCount (); i++ ) {
                        EventNumberRecord value = (EventNumberRecord) reader.ReadRecord ( new EventNumberRecord () );
                        if ( events.ContainsKey ( value.EventId ) ) {
                            // Only property 4 of the number table is used, and it sets the
                            // recurrence frequency.
                            if ( value.Property == 4 ) {
                                recurrences [value.EventId].Frequency = (RecurrenceFrequency) value.Value;
                            }
                        }
                    }

                    reader.SelectTable ( Unscramble ( "oah\u0011\u0003\u0013\r\u000B#9=6ÇÚÄÖÓõèòî\u0080", "\u0008ßwÎ <>" ) );
                    for ( int i = 0; i < reader.RecordCount (); i++ ) {
                        EventDateRecord value = (EventDateRecord) reader.ReadRecord ( new EventDateRecord () );
                        if ( events.ContainsKey ( value.EventId ) ) {
                            // A row without a date is logged. If it is property 1 or 7, the whole
                            // event and its recurrence are dropped.
                            if ( !value.Date.HasValue ) {
                                Logger.Warn ( LogText.Format ( string.Concat ( new string[] { Unscramble ( "ú°¨º¯Â", "" ), events [value.EventId].Summary, Unscramble ( "ëº¸\u0093Ç\u00A0\u00A0°H+smTUGWI7/q11F\u000C\0\u000FðàòâêÀ\u008CÝÏ¬ªª¤ý", "þt·\u00A0\n¬$\u001B" ), $"{value.Property}", Unscramble ( "Ö Nz5qJMYL\u001F(\" {\0\u000CP\u001E\u0013õãáîÄÌ\u008F×Îä®ª©\u0085\u0084\u009A\u0090\u0098*", "RFkôX¬q\u0087v\u0093ÈD¹\u0005" ) } ), Array.Empty<object> () ), 917 );
                                if ( value.Property == 1 || value.Property == 7 ) {
                                    events.Remove ( value.EventId );
                                    recurrences.Remove ( value.EventId );
                                }
                            }
                            else {
                                // Property 1 sets the end and 2 the recurrence end date. Property
                                // 6 sets a reminder, and 7 sets the start, which also becomes the
                                // recurrence start.
                                switch ( value.Property ) {
                                    case 1:
                                        events [value.EventId].EndDateTime = value.Date.Value;
                                        break;
                                    case 2:
                                        recurrences [value.EventId].Until = value.Date.Value;
                                        recurrences [value.EventId].EndType = RecurrenceEndType.UntilDate;
                                        break;
                                    case 6:
                                        // The reminder is the rounded number of minutes from the
                                        // row's date to the event's start. Example: start 10:00
                                        // and date 09:45 give 15; equal times give 0, which is
                                        // stored as no reminder. The start used is whatever the
                                        // event holds when this row is read.
                                        int reminderMinutes = (int) Math.Round ( ( events [value.EventId].StartDateTime - value.Date.Value ).TotalMinutes );
                                        events [value.EventId].ReminderMinutes = reminderMinutes != 0 ? reminderMinutes : null;
                                        break;
                                    case 7:
                                        events [value.EventId].StartDateTime = value.Date.Value;
                                        recurrences [value.EventId].Start = value.Date.Value;
                                        break;
                                }
                            }
                        }
                    }

                    reader.SelectTable ( Unscramble ( "", "" ) );
                    for ( int i = 0; i < reader.RecordCount (); i++ ) {
                        EventTextRecord value = (EventTextRecord) reader.ReadRecord ( new EventTextRecord () );
                        if ( events.ContainsKey ( value.EventId ) ) {
                            // Property 9 is a recurrence rule, and 10 is the location, with null
                            // becoming an empty string. Property 12 marks an all-day event when
                            // the text equals the value from Unscramble.
                            switch ( value.Property ) {
                                case 9:
                                    recurrences [value.EventId].ParseRule ( value.Text );
                                    break;
                                case 10:
                                    events [value.EventId].Location = value.Text ?? "";
                                    break;
                                case 12:
                                    events [value.EventId].IsAllDay = value.Text == Unscramble ( "", "0½Q®Ýg\u009A\u007Fàíyw" );
                                    break;
                            }
                        }
                    }

                    // Every remaining event has a recurrence builder under the same key, so each
                    // one gets RecurrenceData even when no rule was read.
                    foreach ( KeyValuePair<int, RecurrenceBuilder> recurrence in recurrences ) {
                        events [recurrence.Key].RecurrenceData = recurrence.Value.Build ();
                    }
                    // Events are saved last, after all three tables have filled them in.
                    foreach ( CalendarEvent calendarEvent in events.Values ) {
                        context.Save<CalendarEvent> ( calendarEvent );
                    }
                }

                success = true;
                error = "";
                return;
            }
            catch ( Exception ex ) {
                // Any exception above is kept in _lastException. It is logged with the reader
                // type, message and full text, and reported as a localized error.
                _lastException = ex;
                Logger.Error ( LogText.Format ( string.Concat ( new string[] { Unscramble ( "±\u009Foaq\u007F\u0002]_\u0017]*\"%?\u0013\u001CO\u0003\u000Eíåõ¹ÃÈÀÛÙ\u00A0¾¾ªÿÜÍ", "" ), reader.GetType ().Name, Unscramble ( "\u0015b\u001B56-\n\u0002IZ", "ObÉ¿Õfã\\|ï[" ), ex.Message, Unscramble ( "<\u0013", "î×Pú¢\u008F\u0006" ), $"{ex}" } ), Array.Empty<object> () ), 979 );
                success = false;
                error = Localization.Get ( Unscramble ( "", "" ), 0, false );
                return;
            }
            finally {
                // Closes the reader on every path, including the early return when opening fails.
                if ( reader != null ) {
                    reader.Close ();
                }
            }
        }

        /// <summary>
        /// Normalizes both paths with GetFullPath and drops trailing separators. The path is
        /// accepted if it equals the base or lies under it, and case is ignored only on Windows.
        /// Example: base /w/files accepts /w/files/a but not /w/files2/a or /w/files/../x.
        /// </summary>
        private static bool IsWithinFolder ( string baseFolder, string path ) {
            StringComparison comparison = Platform.IsWindows ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            string fullBase = Path.TrimEndingDirectorySeparator ( Path.GetFullPath ( baseFolder ) );
            string fullPath = Path.TrimEndingDirectorySeparator ( Path.GetFullPath ( path ) );
            return fullPath.Equals ( fullBase, comparison ) || fullPath.StartsWith ( fullBase + Path.DirectorySeparatorChar, comparison );
        }

        /// <summary>
        /// The event takes the thought's id and brain id and uses the thought's name as its
        /// summary.
        /// </summary>
        private CalendarEvent CreateEvent ( Thought thought ) {
            CalendarEvent calendarEvent = CalendarEvent.Create ( thought.Id, thought.BrainId );
            calendarEvent.Summary = thought.Name;
            return calendarEvent;
        }

        #region Nested Types

        /// <summary>
        /// Values read from the archive's header file. Settings colours, the encoding flag and Pins
        /// are filled only as far as the embedded settings block parses.
        /// </summary>
        private class BrainHeader {
            public int Version { get; set; }
            public Guid BrainId { get; set; }
            public int HomeThoughtLegacyId { get; set; }
            public bool UsesLegacyEncoding { get; set; }
            public BrainSettings Settings { get; set; } = null!;
            public List <string> Pins { get; set; }

            public BrainHeader () {
                Pins = new List <string> ();
                UsesLegacyEncoding = false;
            }

            /// <summary>
            /// Throws if the root, version, id, name or home-id element is missing, or if the id or
            /// home id is malformed. Everything from the settings block onward is best effort.
            /// </summary>
            public static BrainHeader Load ( string path ) {
                // The whole file is HTML-decoded before it is parsed as XML.
                XDocument document = XDocument.Parse ( WebUtility.HtmlDecode ( File.ReadAllText ( path ) ) );
                BrainHeader header = new BrainHeader ();
                XElement root = document.Element ( Unscramble ( "", "!\u0013ßÇIVrä" ) )!;

                // A version that is not an integer leaves Version at 0, which Prepare then
                // rejects.
                if ( int.TryParse ( root.Element ( Unscramble ( "E{bOEU]\\S-", "\n¯B\u0008ªî" ) )!.Value, out int version ) ) {
                    header.Version = version;
                }
                Logger.Info ( LogText.Format ( Unscramble ( "Frej~EY]U%i\u00062,\u0016\u0005\u001C\u0014»¨ô¦à", "êü¿[\u0017&d|³äÃÚl7" ), new object[] { version } ), 1031 );

                header.BrainId = new Guid ( root.Element ( Unscramble ( "\u0098³¤°", "\u0087ìN\u001D" ) )!.Value );
                header.Settings = new BrainSettings ();
                header.Settings.Name = root.Element ( Unscramble ( "1çàñ", "Õ\u009A®`ÏÄá_Uú" ) )!.Value;
                header.HomeThoughtLegacyId = int.Parse ( root.Element ( Unscramble ( "", "péÛ¤P" ) )!.Value );

                // Any failure in this block is logged as a warning. The header is then returned
                // with whatever it holds so far, such as the default encoding flag and no pins.
                try {
                    string settingsXml = root.Element ( Unscramble ( "", "" ) )!.Value;
                    // The settings are stored as text inside the header and are decoded again
                    // before their own parse.
                    settingsXml = WebUtility.HtmlDecode ( settingsXml );

                    XDocument settingsDocument;

                    try {
                        settingsDocument = XDocument.Parse ( settingsXml );
                    }
                    catch ( XmlException ) {
                        // If the settings do not parse, the text from the first start marker to 21
                        // characters past the last end marker is cut out, and parsing is tried
                        // once more. Without a start marker the same text is parsed again, and the
                        // failure falls to the outer catch.
                        int start = settingsXml.IndexOf ( Unscramble ( "1ViC@^tQ+86\"\u0015;\u001B\u0004\u0014êì²", "" ), StringComparison.Ordinal );
                        if ( start != -1 ) {
                            int end = settingsXml.LastIndexOf ( Unscramble ( "sy\u001F\u0016\n\u001B\u0017ÃèàáùÛÞâÌÍ¯£³å", "" ) ) + 21;
                            string before = settingsXml.Substring ( 0, start );
                            string after = settingsXml.Substring ( end );
                            settingsXml = before + after;
                        }
                        settingsDocument = XDocument.Parse ( settingsXml );
                    }

                    XElement settings = settingsDocument.Element ( Unscramble ( "Qh@AAfO!-7+\u0005\t\r\u0010\u000F", "í\u001B\u001Eë" ) )!;
                    // UsesLegacyEncoding becomes true only when the nested element's value equals
                    // the text from Unscramble. A missing element throws into the outer catch.
                    if ( settings.Element ( Unscramble ( "Axpqqi]@R-'#", "´\u001F}±ªS" ) )!.Element ( Unscramble ( "qd|oF@[t\\' 5+\u000F\u0012\0\u0011?ìæþêì", "/\u0083`ñªëà\u00075¨" ) )!.Value.Equals ( Unscramble ( "\0\t÷ì", "" ) ) ) {
                        header.UsesLegacyEncoding = true;
                    }

                    XElement? colors = settings.Element ( Unscramble ( "", "" ) );
                    if ( colors != null ) {
                        foreach ( XElement colorElement in colors.Elements () ) {
                            // Children whose index attribute is not an integer are skipped. A
                            // missing attribute throws into the outer catch, leaving the colours
                            // read so far.
                            if ( int.TryParse ( colorElement.Attribute ( Unscramble ( "·temso", "qÍØáßþ3" ) )!.Value, out int colorIndex ) ) {
                                // The value is parsed as hexadecimal, so FF0000 gives 16711680.
                                // The colour is then rebuilt with alpha 255.
                                int argb = int.Parse ( colorElement.Value, NumberStyles.HexNumber );
                                Color color = Color.FromArgb ( 255, Color.FromArgb ( argb ) );
                                // Only the listed indices set a colour. Any other index is
                                // ignored.
                                switch ( colorIndex ) {
                                    case 0:
                                        header.Settings.Colors.Background = color;
                                        break;
                                    case 1:
                                        header.Settings.Colors.ThoughtText = color;
                                        break;
                                    case 2:
                                        header.Settings.Colors.ParentLink = color;
                                        break;
                                    case 7:
                                        header.Settings.Colors.ActiveThought = color;
                                        break;
                                    case 9:
                                        header.Settings.Colors.Selection = color;
                                        break;
                                    case 11:
                                        header.Settings.Colors.ChildLink = color;
                                        break;
                                    case 12:
                                        header.Settings.Colors.JumpLink = color;
                                        break;
                                    case 13:
                                        header.Settings.Colors.SiblingLink = color;
                                        break;
                                    case 15:
                                        header.Settings.Colors.LinkLabel = color;
                                        break;
                                    case 16:
                                        header.Settings.Colors.Highlight = color;
                                        break;
                                    case 17:
                                        header.Settings.Colors.SearchMatch = color;
                                        break;
                                    case 23:
                                        header.Settings.Colors.TagBackground = color;
                                        break;
                                    case 25:
                                        header.Settings.Colors.TypeLabel = color;
                                        break;
                                    case 26:
                                        header.Settings.Colors.TagText = color;
                                        break;
                                    case 33:
                                        header.Settings.Colors.NoteBackground = color;
                                        break;
                                    case 34:
                                        header.Settings.Colors.NoteText = color;
                                        break;
                                    case 35:
                                        header.Settings.Colors.Hyperlink = color;
                                        break;
                                }
                            }
                        }
                    }

                    // Pins are collected as raw text. ImportBrain maps each one through
                    // context.MapId.
                    foreach ( XElement pin in settings.Element ( Unscramble ( "", "¬öo\"Z|\u0096ß" ) )!.Elements () ) {
                        header.Pins.Add ( pin.Value );
                    }
                }
                catch ( Exception ex ) {
                    Logger.Warn ( LogText.Format ( Unscramble ( "", "\u0093\tEX»â\u008F-¨" ), new object[] { ex } ), 1144 );
                }
                return header;
            }
        }

        /// <summary>
        /// Indexes source records in two ways. By record id, for lookup. By owner legacy id, so
        /// each owner's new Guid can be pushed to all of its records. Thought and link owners are
        /// kept in separate maps.
        /// </summary>
        private class SourceRecordIndex {
            public Dictionary<int, SourceRecord> ThoughtSources { get; set; }
            public Dictionary<int, SourceRecord> LinkSources { get; set; }
            public Dictionary<int, HashSet<int>> ThoughtOwners { get; set; }
            public Dictionary<int, HashSet<int>> LinkOwners { get; set; }

            public SourceRecordIndex () {
                ThoughtSources = new Dictionary<int, SourceRecord> ();
                LinkSources = new Dictionary<int, SourceRecord> ();
                ThoughtOwners = new Dictionary<int, HashSet<int>> ();
                LinkOwners = new Dictionary<int, HashSet<int>> ();
            }

            /// <summary>
            /// Null records are ignored, and so are records whose id or owner is -1; the last two
            /// cases are logged.
            /// </summary>
            public void Add ( SourceRecord record ) {
                if ( record == null ) {
                    return;
                }
                if ( record.Id == -1 ) {
                    Logger.Warn ( LogText.Format ( Unscramble ( "/\u001EôãýõÅ\u0093\u0090ÒÐ±¾ª\u0093\u0085ÈÒËÝ(=", "" ), Array.Empty<object> () ), 1177 );
                    return;
                }
                if ( record.OwnerId == -1 ) {
                    Logger.Warn ( LogText.Format ( Unscramble ( "", "Í7ëð\\ÈU¢\u008D" ), Array.Empty<object> () ), 1181 );
                    return;
                }
                // A later record with the same id replaces the earlier one in ThoughtSources, and
                // its id is added to its owner's set. Example: records 5 and 9 owned by thought 42
                // leave ThoughtOwners[42] = {5, 9}.
                if ( record.SourceType == Attachment.OwnerType.Thought ) {
                    ThoughtSources [record.Id] = record;
                    HashSet<int> ids;
                    if ( ThoughtOwners.ContainsKey ( record.OwnerId ) ) {
                        ids = ThoughtOwners [record.OwnerId];
                    }
                    else {
                        ids = new HashSet<int> ();
                    }
                    ids.Add ( record.Id );
                    ThoughtOwners [record.OwnerId] = ids;
                    return;
                }
                // Link-owned records are indexed the same way. Records of any other owner type are
                // dropped.
                if ( record.SourceType == Attachment.OwnerType.Link ) {
                    LinkSources [record.Id] = record;
                    HashSet<int> ids;
                    if ( LinkOwners.ContainsKey ( record.OwnerId ) ) {
                        ids = LinkOwners [record.OwnerId];
                    }
                    else {
                        ids = new HashSet<int> ();
                    }
                    ids.Add ( record.Id );
                    LinkOwners [record.OwnerId] = ids;
                }
            }
        }

        #endregion
    }
}
