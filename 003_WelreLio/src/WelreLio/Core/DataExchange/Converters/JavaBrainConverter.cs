/*
 * Imports a brain exported by the Java app, either a .brain file with a sibling data folder or a
 * .brainzip archive, into a ConversionJob. Initialize must run first: it unpacks an archive if
 * needed, reads the .brain XML header into a JavaBrain, rejects versions below 8000 and picks the
 * delegate that Convert later calls. Both delegates lead into ConvertJBrain, which reads the
 * tables through an IBrain8DataConnector in a fixed order (entry map, thoughts, links, attachment
 * mappings, icons, attachments, notes, sync data, settings, wallpaper, event attributes), and
 * later tables resolve ids through dictionaries built from earlier ones. Files behind attachments,
 * icons and notes are moved from an unpacked archive or copied from a .brain folder into paths
 * given by the job's resolver. For a plain .brain, a failed H2 pass is retried with the TblFile
 * connector on a reset job.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using WelreLio.Graphics;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Core.DataExchange.Converters
{
    /// <summary>
    /// WelreLio 8.0 Converter which reads data input in the Java .bZIP format
    /// </summary>
    public class JavaBrainConverter : ConverterBase
    {
        /// <summary>
        /// Static so the nested JavaBrain and JavaEntryToObjectMap classes, which hold no converter
        /// instance, can log through it too.
        /// </summary>
        protected static readonly ILogger logger = LogManager.GetLogger("WelreLio.Core.DataExchange.Converters.JavaBrainConverter");

        /// <summary>
        /// Initialize rejects any brain whose AppVersion is below this; an AppVersion that fails to
        /// parse leaves Version at 0 and is rejected the same way.
        /// </summary>
        private const int MIN_PERSONALBRAIN_VERSION = 8000; // Version number for PersonalBrain 8.0

        private const string InvalidLocationPrefix = "/Applications/WelreLio.app/Contents/Resources/app/";

        /// <summary>
        /// Set only by the catch in ConvertJBrain to the exception the last failed pass threw; a
        /// later successful pass does not clear it.
        /// </summary>
        private Exception conversionException;
        /// <summary>
        /// True only after Initialize unpacked a .brainzip; it is passed to every
        /// FileManager.MoveOrCopyFile call, so files extracted into the working directory are
        /// moved, while files beside a plain .brain stay in place and are copied.
        /// </summary>
        private bool moveFile;
        /// <summary>
        /// Header data read by Initialize and used by every conversion pass, so Convert depends on
        /// a prior successful Initialize.
        /// </summary>
        private JavaBrain javaBrain;
        /// <summary>
        /// Maps a file name from the archive to the name it was given on extraction; it is empty
        /// for a plain .brain, so the renaming branches in ConvertJBrain never apply there.
        /// </summary>
        private Dictionary<string, string> fileNameChanges;
        /// <summary>
        /// Chosen by Initialize from the file extension and invoked unchanged by Convert; it stays
        /// null when Initialize fails on an unrecognised extension, an over-long path or a missing
        /// .brain file.
        /// </summary>
        private Func<ConversionJob, ConversionResult> javaBrainConversionDelegate;

        /// <summary>
        /// Header of a Java brain taken from the .brain XML: id, name, app version, home thought
        /// id, plus the colors, background-color flag and pinned thought ids read from the embedded
        /// preferences.
        /// </summary>
        private class JavaBrain
        {
            public int Version { get; set; }
            public Guid BrainId { get; set; }
            public int HomeId { get; set; }
            public bool ApplyThoughtBackgroundColor { get; set; }
            public BrainSettings BrainSettings { get; set; }
            public List<string> PinIds { get; set; }

            /// <summary>
            /// Starts with an empty pin list and the background-color flag off, which are the
            /// values kept when the preferences block is missing or fails to parse.
            /// </summary>
            public JavaBrain()
            {
                PinIds = new List<string>();
                ApplyThoughtBackgroundColor = false;
            }

            /// <summary>
            /// Parses the .brain file in two layers: the outer BrainInfo element gives version,
            /// GUID, name and home id, and its xmlPrefs text is itself an encoded XML document
            /// holding colors and pins. Failures in the outer fields propagate to the caller,
            /// because Element returns null for a missing element and reading Value on null throws;
            /// failures anywhere in the preferences are only logged, keeping whatever was set
            /// before the failure.
            /// </summary>
            public static JavaBrain FromBrainFile(string brainFilePath)
            {
                // The whole file text is HTML-decoded before XML parsing, so entity-encoded markup
                // becomes real elements.
                XDocument doc = XDocument.Parse(WebUtility.HtmlDecode(File.ReadAllText(brainFilePath)));
                JavaBrain javaBrain = new JavaBrain();
                XElement brainInfoElement = doc.Element("BrainInfo");
                int version;
                // A non-numeric AppVersion is not an error here; the brain keeps Version 0 and is
                // turned away later by the version check in Initialize.
                if (int.TryParse(brainInfoElement.Element("AppVersion").Value, out version))
                {
                    javaBrain.Version = version;
                }
                logger.Debug(LogMessage.Create("Extracting Version: {0}", version));
                // new Guid throws FormatException for a malformed GUID and int.Parse below throws
                // for a non-numeric HomeID; neither is caught in this method.
                javaBrain.BrainId = new Guid(brainInfoElement.Element("GUID").Value);
                javaBrain.BrainSettings = new BrainSettings();
                javaBrain.BrainSettings.BrainName = brainInfoElement.Element("Name").Value;
                // HomeId is the Java id of the home thought; ConvertJBrain maps it to a GUID once
                // the thought table has been read.
                javaBrain.HomeId = int.Parse(brainInfoElement.Element("HomeID").Value);

                // Everything read from xmlPrefs sits inside this try, so a missing BrainOptions, a
                // color without a Number attribute or a missing BrainPins element ends preference
                // parsing early without failing the import.
                try
                {
                    string xmlPrefsValue = brainInfoElement.Element("xmlPrefs").Value;
                    // The element text is decoded again after extraction, so entities still
                    // present in it become markup before the second parse.
                    xmlPrefsValue = WebUtility.HtmlDecode(xmlPrefsValue);

                    XDocument docPrefs;
                    try
                    {
                        docPrefs = XDocument.Parse(xmlPrefsValue);
                    }
                    catch (System.Xml.XmlException) // fallback for brain.xmlPrefs as there's a bug in convertor.
                    {
                        // When the prefs text is not well-formed, everything from the first
                        // opening BrainContextString tag to the end of the last closing tag is cut
                        // out and the remainder parsed again; ordinal search keeps culture rules
                        // out of the tag match.
                        int startIndex = xmlPrefsValue.IndexOf("<BrainContextString ", StringComparison.Ordinal);
                        if (startIndex != -1)
                        {
                            // 21 is the length of the closing tag "</BrainContextString>", so
                            // endIndex points just past it. Example: for "<a><BrainContextString
                            // x>..</BrainContextString></a>" the kept text is "<a>" followed by
                            // "</a>".
                            int endIndex = xmlPrefsValue.LastIndexOf("</BrainContextString>") + 21;
                            string frontText = xmlPrefsValue.Substring(0, startIndex);
                            string endText = xmlPrefsValue.Substring(endIndex);
                            xmlPrefsValue = frontText + endText;
                        }
                        // If the trimmed text still fails, or no BrainContextString was found,
                        // this parse throws and the outer catch logs it.
                        docPrefs = XDocument.Parse(xmlPrefsValue);
                    }

                    // A prefs document without a BrainPreferences root makes the next statement
                    // throw, leaving every preference at its default.
                    XElement brainPrefsElement = docPrefs.Element("BrainPreferences");

                    // extract brain theme colors
                    string applyBrainColorValue = brainPrefsElement.Element("BrainOptions").Element("thoughtBackgroundColors").Value;
                    // Case-sensitive comparison: only the exact text "true" turns the flag on,
                    // while "True" leaves it off.
                    if (applyBrainColorValue.Equals("true")) // it is a boolean value
                    {
                        javaBrain.ApplyThoughtBackgroundColor = true;
                    }
                    // BrainColors is optional; without it the settings keep their default colors
                    // and pins are still read.
                    XElement colorsElement = brainPrefsElement.Element("BrainColors");
                    if (colorsElement != null)
                    {
                        foreach (XElement element in colorsElement.Elements())
                        {
                            // Attribute:Number --> Element_value
                            int number;
                            // Each child carries a numeric Number attribute naming the color slot
                            // and hex text as its value; children whose Number is not an integer
                            // are skipped, while a missing Number attribute throws into the outer
                            // catch.
                            if (int.TryParse(element.Attribute("Number").Value, out number))
                            {
                                // The value is hex without a prefix, e.g. "FF8000" parses to
                                // 0xFF8000 (16744448); int.Parse throws on non-hex text, which
                                // stops color parsing at that element through the outer catch.
                                int colorValue = int.Parse(element.Value, System.Globalization.NumberStyles.HexNumber);
                                // The outer FromArgb pairs the parsed color with 255 as its first
                                // argument, so a six-digit hex value, whose top byte is 0, does
                                // not leave the result with a zero alpha byte.
                                Color temp = Color.FromArgb(255, Color.FromArgb(colorValue));
                                // Slot numbers listed as ignored, and any unlisted ones, leave the
                                // corresponding BrainSettings color at its default.
                                switch (number)
                                {
                                    //
                                    // Ignored attributes (not used by the Java app).
                                    //
                                    case 3:
                                    case 4:
                                    case 5:
                                    case 6:
                                    case 8:
                                    case 10:
                                    case 14:
                                    case 18:
                                    case 19:
                                    case 20:
                                    case 21:
                                    case 22:
                                    case 24:
                                        // Ignore these settings.
                                        break;
                                    //
                                    // Important attributes that should be imported.
                                    //
                                    case 0:
                                        javaBrain.BrainSettings.Colors.PlexBackgroundCenter = temp;
                                        break;
                                    case 1:
                                        javaBrain.BrainSettings.Colors.PlexBackgroundTopBottom = temp;
                                        break;
                                    case 2:
                                        javaBrain.BrainSettings.Colors.ThoughtText = temp;
                                        break;
                                    case 7:
                                        javaBrain.BrainSettings.Colors.ThoughtActiveOutline = temp;
                                        break;
                                    case 9:
                                        javaBrain.BrainSettings.Colors.ThoughtHighlightOutline = temp;
                                        break;
                                    case 11:
                                        javaBrain.BrainSettings.Colors.GateNormal = temp;
                                        break;
                                    case 12:
                                        javaBrain.BrainSettings.Colors.GateHighlighted = temp;
                                        break;
                                    case 13:
                                        javaBrain.BrainSettings.Colors.LinkNormal = temp;
                                        break;
                                    case 15:
                                        javaBrain.BrainSettings.Colors.LinkHighlighted = temp;
                                        break;
                                    case 16:
                                        javaBrain.BrainSettings.Colors.ThoughtActiveRotatingIndicator = temp;
                                        break;
                                    case 17:
                                        javaBrain.BrainSettings.Colors.ThoughtActiveResizeCircle = temp;
                                        break;
                                    case 23:
                                        javaBrain.BrainSettings.Colors.ScrollBarFill = temp;
                                        break;
                                    case 25:
                                        javaBrain.BrainSettings.Colors.ScrollBarOutline = temp;
                                        break;
                                    case 26:
                                        javaBrain.BrainSettings.Colors.ScrollBarHighlighted = temp;
                                        break;
                                    case 33:
                                        javaBrain.BrainSettings.Colors.ThoughtSelectionOutline = temp;
                                        break;
                                    case 34:
                                        javaBrain.BrainSettings.Colors.ThoughtTextShadow = temp;
                                        break;
                                    case 35:
                                        javaBrain.BrainSettings.Colors.ThoughtBackground = temp;
                                        break;
                                    default: // other
                                        break;
                                }
                            }
                        }
                    }

                    // Pin ids are kept as the raw text of each BrainPins child; they become GUIDs
                    // only when ConvertJBrain links them to the pin thought.
                    XElement pinsElement = brainPrefsElement.Element("BrainPins");
                    foreach (XElement pinElement in pinsElement.Elements())
                    {
                        javaBrain.PinIds.Add(pinElement.Value);
                    }
                }
                catch (Exception e)
                {
                    // Logged as a warning only; the brain still loads with its header fields and
                    // any colors or pins read before the exception.
                    logger.Warn(LogMessage.Create("Exception caught while trying to parse XML preferences: {0}", e));
                }

                return javaBrain;
            }
        }

        /// <summary>
        /// Since the thought Id in the LocalState table and the output brain can be different, we need a map to keep track of the two.
        /// </summary>
        private class JavaEntryToObjectMap
        {
            /// <summary>
            /// Entry id to mapping record for entries attached to thoughts; ConvertJBrain writes
            /// the new thought GUID and the original GUID into these records while reading the
            /// thought table.
            /// </summary>
            public Dictionary<int, JavaEntryToObject> ThoughtSources { get; set; }

            /// <summary>
            /// Entry id to mapping record for entries attached to links; only the Guid is filled
            /// in, from the link table.
            /// </summary>
            public Dictionary<int, JavaEntryToObject> LinkSources { get; set; }

            /// <summary>
            /// Thought Java id to all entry ids attached to it, used to find which ThoughtSources
            /// records to update when that thought is read.
            /// </summary>
            public Dictionary<int, HashSet<int>> ThoughtToEntries { get; set; }

            /// <summary>
            /// Link Java id to its entry ids, the link-side counterpart of ThoughtToEntries.
            /// </summary>
            public Dictionary<int, HashSet<int>> LinkToEntries { get; set; }

            public JavaEntryToObjectMap()
            {
                ThoughtSources = new Dictionary<int, JavaEntryToObject>();
                LinkSources = new Dictionary<int, JavaEntryToObject>();
                ThoughtToEntries = new Dictionary<int, HashSet<int>>();
                LinkToEntries = new Dictionary<int, HashSet<int>>();
            }

            /// <summary>
            /// Indexes one ENTRYTOOBJECT row both ways. Null rows and rows with an entry or object
            /// id of -1 are dropped, and an object type other than Thought or Link is ignored. A
            /// repeated entry id replaces the earlier record. Example: rows (entry 10, thought 5)
            /// and (entry 11, thought 5) give ThoughtSources keys {10, 11} and ThoughtToEntries {5:
            /// {10, 11}}.
            /// </summary>
            public void AddEntryToObject(JavaEntryToObject eto)
            {
                if (eto == null)
                {
                    return;
                }
                if (eto.EntryId == -1)
                {
                    logger.Warn(LogMessage.Create("Warning: entryId == -1"));
                    return;
                }

                if (eto.ObjectId == -1)
                {
                    logger.Warn(LogMessage.Create("Warning: o.ObjectId == -1"));
                    return;
                }

                if (eto.ObjectType == Model.Attachment.EntityType.Thought)
                {
                    ThoughtSources[eto.EntryId] = eto; // keyed by entry ID
                    HashSet<int> entryIDs;
                    if (ThoughtToEntries.ContainsKey(eto.ObjectId))
                    {
                        entryIDs = ThoughtToEntries[eto.ObjectId];
                    }
                    else
                    {
                        entryIDs = new HashSet<int>();
                    }
                    entryIDs.Add(eto.EntryId);
                    // Writing the set back matters only when it was just created; an existing set
                    // was already changed in place.
                    ThoughtToEntries[eto.ObjectId] = entryIDs; // keyed by object ID (thought)
                }
                else if (eto.ObjectType == Model.Attachment.EntityType.Link)
                {
                    LinkSources[eto.EntryId] = eto; // keyed by entry ID
                    HashSet<int> entryIDs;
                    if (LinkToEntries.ContainsKey(eto.ObjectId))
                    {
                        entryIDs = LinkToEntries[eto.ObjectId];
                    }
                    else
                    {
                        entryIDs = new HashSet<int>();
                    }
                    entryIDs.Add(eto.EntryId);
                    LinkToEntries[eto.ObjectId] = entryIDs; // keyed by object ID (link)
                }
            }
        }

        public override string BrainExistsLocalizationId
        {
            get { return "Import.AlreadyImportedJava"; }
        }

        public override string DisplayName
        {
            get { return "WelreLio 8 Brain"; }
        }

        public override bool IsConversion
        {
            get { return true; }
        }

        /// <summary>
        /// Extensions are given without dots; Initialize itself matches ".brainzip" and ".brain"
        /// with ordinal, case-sensitive comparison, so a name ending in ".BRAIN" is rejected there.
        /// </summary>
        public override string[] FileExtensions
        {
            get { return new[] { "brainzip", "brain" }; }
        }

        /// <summary>
        /// Prepares a conversion and has to run before Convert. A .brainzip is unpacked into
        /// workingDirectory and its single top-level .brain file is used; a .brain is read in
        /// place. It then reads the header, refuses versions below MIN_PERSONALBRAIN_VERSION and
        /// reports success with the brain's id and name. Exceptions from a malformed header are not
        /// caught here.
        /// </summary>
        public override InitializationResult Initialize(string sourcePath, string workingDirectory, Guid userId)
        {
            string brainFilePath;
            if (sourcePath.EndsWith(".brainzip", StringComparison.Ordinal))
            {
                moveFile = true;
                logger.Debug(LogMessage.Create("Starting extraction of ({0}).", sourcePath));
                try
                {
                    // The progress callback is empty, so extraction progress is not reported. The
                    // returned map records files renamed on extraction, used later to find
                    // internal attachments under their new names.
                    fileNameChanges = FileManager.UnzipLongPaths(sourcePath, workingDirectory, (progressPercentage) => { });
                }
                catch (PathTooLongException)
                {
                    logger.Warn(LogMessage.Create("PathTooLongException when attempting to unzip " + sourcePath + " to " + workingDirectory));
                    return InitializationResult.CreateError("Import.ErrorPathTooLong");
                }
                logger.Debug(LogMessage.Create("Completed extraction of ({0}) to {1}.", sourcePath, workingDirectory));

                // Only the top level of the working directory is searched; finding no .brain file,
                // or more than one, is an error.
                var brainFiles = Directory.GetFiles(workingDirectory, "*.brain");
                if (brainFiles.Length != 1)
                {
                    return InitializationResult.CreateError("Brain file not found");
                }
                brainFilePath = brainFiles[0];
                javaBrainConversionDelegate = ConvertJavaBrainZip;
            }
            else if (sourcePath.EndsWith(".brain", StringComparison.Ordinal))
            {
                // The tables and files are expected in a sibling folder named after the file,
                // which ConvertJavaBrain computes later.
                brainFilePath = sourcePath;
                fileNameChanges = new Dictionary<string, string>();
                javaBrainConversionDelegate = ConvertJavaBrain;
            }
            else
            {
                return InitializationResult.CreateError("Unrecognized file extension");
            }

            // Both branches reach this point with brainFilePath set; a malformed header throws out
            // of Initialize.
            javaBrain = JavaBrain.FromBrainFile(brainFilePath);

            // Example: AppVersion 7100 fails because 7100 < 8000, while 8000 or higher passes.
            if (javaBrain.Version < MIN_PERSONALBRAIN_VERSION)
            {
                logger.Warn(LogMessage.Create(string.Format("Unsupported Version: {0}. Required: {1}", javaBrain.Version, MIN_PERSONALBRAIN_VERSION)));
                return InitializationResult.CreateError(Localization.GetText("Import.OldVersion"));
            }

            // The user id is passed through unchanged and the brain id is the one read from the
            // header; ConvertJBrain later compares it with the job's destination id to decide
            // whether sync data is kept.
            return InitializationResult.CreateSuccessWithNewUser(javaBrain.BrainId, javaBrain.BrainSettings.BrainName, userId);
        }

        /// <summary>
        /// Calls the delegate chosen by Initialize; before a successful Initialize the delegate can
        /// be null and this call throws.
        /// </summary>
        public override ConversionResult Convert(ConversionJob conversionJob)
        {
            return javaBrainConversionDelegate(conversionJob);
        }

        /// <summary>
        /// Unpacked archives are read only with the TblFile connector from the working directory;
        /// shouldTryOtherConnector is ignored, so there is no second attempt. On success the home
        /// thought id chosen during conversion is returned with the orphan count.
        /// </summary>
        private ConversionResult ConvertJavaBrainZip(ConversionJob conversionJob)
        {
            bool conversionWasSuccess, shouldTryOtherConnector;
            string errorMessage;
            int orphanedAttachmentCount;

            ConvertJBrain(conversionJob, conversionJob.WorkingDirectory, new TblFileConnector(),
                out conversionWasSuccess, out shouldTryOtherConnector, out errorMessage, out orphanedAttachmentCount);

            if (conversionWasSuccess)
            {
                return ConversionResult.CreateSuccess(javaBrain.BrainSettings.HomeThoughtId, orphanedAttachmentCount);
            }

            return ConversionResult.CreateError(errorMessage);
        }

        /// <summary>
        /// Reads a plain .brain whose data lives beside it: for /x/Notes.brain the folder is
        /// /x/Notes_brain. The H2 connector is tried first, and the TblFile connector only when the
        /// H2 pass failed and ConvertJBrain asked for another connector.
        /// </summary>
        private ConversionResult ConvertJavaBrain(ConversionJob conversionJob)
        {
            string suffix = "_brain";
            string name = Path.GetFileNameWithoutExtension(conversionJob.SourcePath) + suffix;
            string brainDataDirectory = Path.Combine(Path.GetDirectoryName(conversionJob.SourcePath), name);

            bool conversionWasSuccess, shouldTryOtherConnector;
            string errorMessage;
            int orphanedAttachmentCount;

            ConvertJBrain(conversionJob, brainDataDirectory, new H2Connector(),
                out conversionWasSuccess, out shouldTryOtherConnector, out errorMessage, out orphanedAttachmentCount);

            // No retry when ConvertJBrain decided another connector would not help, for example
            // when the H2 database file exists but could not be opened.
            if (!conversionWasSuccess && !shouldTryOtherConnector)
            {
                return ConversionResult.CreateError(errorMessage);
            }

            // Try again with tblfile connector.
            if (!conversionWasSuccess)
            {
                // The failed pass may already have added entities to the job and copied files, so
                // the job is reset before the TblFile attempt reads everything again.
                conversionJob.Reset();
                ConvertJBrain(conversionJob, brainDataDirectory, new TblFileConnector(),
                    out conversionWasSuccess, out shouldTryOtherConnector, out errorMessage, out orphanedAttachmentCount);
            }

            if (conversionWasSuccess)
            {
                return ConversionResult.CreateSuccess(javaBrain.BrainSettings.HomeThoughtId, orphanedAttachmentCount);
            }

            return ConversionResult.CreateError(errorMessage);
        }

        /// <summary>
        /// Creates an Attachment object from the Directory and recusively adds all its Files and Subdirectories to the convesionJob
        /// </summary>
        /// <param name="moveFiles">We need to copy internal attachments from a subfolder when it is in a .brain file. But if we are unwrapping a .brainzip file, we need to move them.</param>
        public static void ParseInternalDirectory(ConversionJob conversionJob, Model.Attachment attachment, string directoryPath, bool moveFiles, Guid sourceGuid)
        {
            // GUID for the owning thought or link as the job maps it, used only to tag the
            // skipped-path records below.
            Guid ThingGuid = conversionJob.GetGuid(sourceGuid);

            // Locations are made relative to the parent of the top directory, so they start with
            // the top directory's own name. Example: directoryPath /d/Files/A/Docs and file
            // /d/Files/A/Docs/sub/x.txt give location Docs/sub/x.txt.
            string parentPath = Path.GetDirectoryName(directoryPath);

            // The top directory attachment is registered before any check, so it is added even if
            // the directory does not exist or all of its children are skipped.
            conversionJob.AddEntity(attachment); // add the directory

            // Breadth-first walk: each accepted subdirectory is queued and scanned later, so the
            // contents of a skipped subdirectory are never visited.
            Queue<string> searchQueue = new Queue<string>();
            searchQueue.Enqueue(directoryPath);

            while (searchQueue.Count > 0)
            {
                string currentDirectory = searchQueue.Dequeue();
                // A queued path that no longer exists is skipped without a warning.
                if (Directory.Exists(currentDirectory))
                {
                    foreach (string filePath in Directory.EnumerateFiles(currentDirectory))
                    {
                        string name = Path.GetFileName(filePath);
                        // Names starting with a dot are treated as hidden and skipped, for files
                        // and directories alike.
                        if (name[0] == '.') { continue; }
                        string location = filePath.Substring(parentPath.Length + 1);
                        // Relative locations longer than 150 characters are recorded in
                        // SkippedAttachmentPaths with the reason and the owner GUID instead of
                        // being imported.
                        if (location.Length > 150)
                        {
                            logger.Warn(LogMessage.Create(string.Format("Couldn't import an internal file: {0} Details: The file's relative path can not be longer than {1}.", filePath, 150)));
                            conversionJob.SkippedAttachmentPaths.Add(new Tuple<string, string, Guid>(filePath, string.Format("The file's relative path can not be longer than {0}.", 150), ThingGuid));
                            continue;
                        }

                        if (Path.DirectorySeparatorChar == '\\') // invert it for Windows
                        {
                            location = location.Replace('\\', '/');
                        }
                        // On Windows the source path itself must not exceed 260 characters; this
                        // is checked before FileInfo reads the file's length and time.
                        if (Utils.IsWindows && filePath.Length > 260)
                        {
                            logger.Warn(LogMessage.Create(string.Format("Couldn't import an internal file: {0} Details: The file path is longer than Windows maximum path length ({1}).", filePath, 260)));
                            conversionJob.SkippedAttachmentPaths.Add(new Tuple<string, string, Guid>(filePath, string.Format("The file path is longer than Windows maximum path length ({0}).", 260), ThingGuid));
                            continue;
                        }

                        FileInfo file = new FileInfo(filePath);

                        // Every nested file inherits the source id and source type of the top
                        // attachment, so all of them belong to the same thought or link.
                        Model.Attachment fileAttachment = new Model.Attachment(conversionJob.DestinationBrainId, attachment.SourceId, attachment.SourceType,
                                                            name, location, file.Length, file.LastWriteTimeUtc, WelreLio.Core.Model.AttachmentType.SubFile);

                        // The destination path comes from the job's resolver and is held to the
                        // same 260-character Windows limit.
                        string fullLocation = conversionJob.OutputBrainFilePathResolver.ResolveFullAttachmentLocation(fileAttachment);
                        if (Utils.IsWindows && fullLocation.Length > 260)
                        {
                            logger.Warn(LogMessage.Create(string.Format("Couldn't import an internal file: {0} Details: The temporary file path that is used for import is longer than Windows maximum path length ({1}).", filePath, 260)));
                            conversionJob.SkippedAttachmentPaths.Add(new Tuple<string, string, Guid>(filePath, string.Format("The temporary file path that is used for import is longer than Windows maximum path length ({0}).", 260), ThingGuid));
                            continue;
                        }
                        // The destination folder is created so it exists before the file is moved
                        // or copied there.
                        Directory.CreateDirectory(Path.GetDirectoryName(fullLocation));

                        FileManager.MoveOrCopyFile(filePath, fullLocation, moveFiles);

                        conversionJob.AddEntity(fileAttachment);
                    }

                    // Subdirectories are handled after all files of the current directory.
                    foreach (var directoryName in Directory.EnumerateDirectories(currentDirectory))
                    {
                        string name = Path.GetFileName(directoryName);
                        if (name[0] == '.') { continue; }
                        // Computed like file locations, relative to the parent of the top
                        // directory.
                        string location = directoryName.Substring(parentPath.Length + 1);
                        if (location.Length > 150)
                        {
                            logger.Warn(LogMessage.Create(string.Format("Couldn't import an internal directory: {0} Details: The directory's relative path can not be longer than {1}.", directoryName, 150)));
                            conversionJob.SkippedAttachmentPaths.Add(new Tuple<string, string, Guid>(directoryName, string.Format(" The directory's relative path can not be longer than {0}.", 150), ThingGuid));
                            continue;
                        }

                        if (Path.DirectorySeparatorChar == '\\') // invert it for Windows
                        {
                            location = location.Replace('\\', '/');
                        }

                        // Directory attachments carry length 0 and no timestamp.
                        Model.Attachment dirAttachment = new Model.Attachment(conversionJob.DestinationBrainId, attachment.SourceId, attachment.SourceType,
                                                            name, location, 0, null, Model.AttachmentType.SubDirectory);

                        // sanity check for Directory.CreateDirectory limitation and making the internal directory
                        // Directory.CreateDirectory : directory path length must be < 248 chars
                        string fullLocation = conversionJob.OutputBrainFilePathResolver.ResolveFullAttachmentLocation(dirAttachment);
                        if (Utils.IsWindows && fullLocation.Length > 247)
                        {
                            logger.Warn(LogMessage.Create(string.Format("Couldn't import an internal directory: {0} Details: The temporary directory path that is used to copy this directory is longer than Windows maximum path length ({1})", directoryName, 247)));
                            conversionJob.SkippedAttachmentPaths.Add(new Tuple<string, string, Guid>(directoryName, string.Format("The temporary directory path that is used to copy this directory is longer than Windows maximum path length ({0})", 247), ThingGuid));
                            continue;
                        }
                        // Each accepted directory is created at its destination, so an empty
                        // source folder still appears in the output.
                        Directory.CreateDirectory(fullLocation);

                        conversionJob.AddEntity(dirAttachment);

                        // Enqueued only after its attachment was added, so nested entries are
                        // registered under an already registered directory.
                        searchQueue.Enqueue(directoryName);
                    }
                }
            }
        }

        /// <summary>
        /// Runs one full conversion pass with one connector and reports through out parameters.
        /// Tables are read in an order where later ones resolve through dictionaries built by
        /// earlier ones: thoughts before links for link ends, links before deferred types, the
        /// entry map and both dictionaries before attachments and notes, and events collected
        /// before the attribute tables. Any exception stops the pass and asks the caller to try
        /// another connector; the connector is disconnected on every path.
        /// </summary>
        private void ConvertJBrain(ConversionJob conversionJob, string brainDataDirectory, IBrain8DataConnector dataConnector,
                                    out bool conversionWasSuccessful, out bool shouldTryOtherConnector, out string errorMessage, out int orphanedAttachmentCount)
        {
            // Set before the try so it has a value on every early return and in the catch.
            orphanedAttachmentCount = 0;

            // A differing id means welrelio is being imported as a new brain, which affects
            // sync-related data further down.
            bool newBrainId = conversionJob.DestinationBrainId != javaBrain.BrainId;
            try
            {
                logger.Debug(LogMessage.Create("Using data connector : {0}.", dataConnector.GetType().Name));
                logger.Debug(LogMessage.Create("Converting Brain ({0}) {1} from ({2})", javaBrain.BrainId, javaBrain.BrainSettings.BrainName, brainDataDirectory));

                // directory = directory with all associated files
                string databaseSubdirectory = Path.Combine(brainDataDirectory, "Files");

                // An InitConnector failure with an existing H2 database file means the file is
                // present but could not be opened, so a retry with TblFile is refused; any other
                // initialization failure allows the retry.
                if (!dataConnector.InitConnector(brainDataDirectory))
                {
                    conversionWasSuccessful = false;
                    if (dataConnector is H2Connector && ((H2Connector)dataConnector).DoesDatabaseFileExist(brainDataDirectory))
                    {
                        errorMessage = Localization.GetText("Import.ErrorOpenDBFailedCloseBrain");
                        shouldTryOtherConnector = false;
                    }
                    else
                    {
                        errorMessage = Localization.GetText("Import.UnexpectedFailure");
                        shouldTryOtherConnector = true;
                    }
                    return;
                }

                // Set before any table is read, so every thought the connector returns is read
                // with the same flag.
                dataConnector.SetApplyThoughtBackgroundColor(javaBrain.ApplyThoughtBackgroundColor); // it is significant for apply thought color

                //
                // Process the LocalState (entry) table.
                //

                JavaEntryToObjectMap entryToObjectMap = new JavaEntryToObjectMap();

                // Each loop reads GetRowsCount() rows from the current table, one record per Next
                // call; ConnectToTable switches which table those calls read.
                dataConnector.ConnectToTable("ENTRYTOOBJECT");
                for (int i = 0; i < dataConnector.GetRowsCount(); i++) // maps each thought or link back to the entries
                {
                    entryToObjectMap.AddEntryToObject(dataConnector.NextEntryToObject());
                }

                //
                // Process the thought table
                //

                List<Tombstone> tombstones = new List<Tombstone>();
                // Java thought id to new thought GUID for every non-duplicate thought, including
                // deleted and event thoughts; links, attachments and the home lookup resolve
                // through it.
                Dictionary<int, Guid> thoughtDictionary = new Dictionary<int, Guid>();
                // Java thought id to the event built from a live event thought; its fields are
                // filled in by links, notes and the attribute tables later in the pass.
                Dictionary<int, CalendarEvent> calendarEventDictionary = new Dictionary<int, CalendarEvent>();
                // Recurrence settings per event thought, kept separately and serialized into
                // RecurrenceData at the end; it always has the same keys as
                // calendarEventDictionary.
                Dictionary<int, RecurrenceModel> recurrenceModelDictionary = new Dictionary<int, RecurrenceModel>();

                dataConnector.ConnectToTable("THOUGHTS");
                // Each thought read is written as "originalGuid, newId" to
                // ImportGuidMapThoughts.txt in the working directory, overwritten on each pass;
                // rows are written before the duplicate check, so skipped duplicates appear too.
                using (var sw = new StreamWriter(Path.Combine(conversionJob.WorkingDirectory, "ImportGuidMapThoughts.txt"), false, DataExchangeConstants.ENCODING))
                {
                    // The pin thought is added before any brain thought, so the Pinned links
                    // created in the link phase start from a thought already in the job.
                    Model.Thought pinThought = Model.Brain.CreatePinThought(javaBrain.BrainId);
                    conversionJob.AddEntity(pinThought);

                    for (int i = 0; i < dataConnector.GetRowsCount(); i++)
                    {
                        // A null row is skipped without ending the loop, which still runs the full
                        // row count.
                        JavaThought nextThought = dataConnector.NextThought(javaBrain.BrainId);
                        if (nextThought != null) // null check BEFORE we reach end of file
                        {
                            sw.WriteLine(nextThought.OriginalGuid.ToString() + ", " + nextThought.Thought.Id.ToString());
                            // Updates the entry records for this thought so notes and attachments
                            // later carry the new GUID as their source, and the original GUID for
                            // finding files on disk.
                            if (entryToObjectMap.ThoughtToEntries.ContainsKey(nextThought.JavaId)) // if we have notes
                            {
                                foreach (var entryId in entryToObjectMap.ThoughtToEntries[nextThought.JavaId])
                                {
                                    entryToObjectMap.ThoughtSources[entryId].Guid = nextThought.Thought.Id;
                                    entryToObjectMap.ThoughtSources[entryId].OriginalGuid = nextThought.OriginalGuid;
                                }
                            }

                            // Every thought is put in the header's brain id, whatever the
                            // connector set.
                            nextThought.Thought.BrainId = javaBrain.BrainId;
                            if (thoughtDictionary.ContainsKey(nextThought.JavaId)) // Ignore duplicate entries (some OS X brain files have them).
                            {
                                logger.Warn(LogMessage.Create("Duplicate Java ID detected for " + nextThought.Thought.Name + " : " + nextThought.JavaId + " - existing value: " + thoughtDictionary[nextThought.JavaId] + " new value: " + nextThought.Thought.Id + ". Skipping."));
                                continue;
                            }

                            thoughtDictionary.Add(nextThought.JavaId, nextThought.Thought.Id); // map between our dictionary indices and those used by the connector

                            if (nextThought.Thought.Kind == Model.ThoughtKind.Unsupported)
                            {
                                // Unsupported thoughts are also called orphaned attachment thoughts which hold internal files/directories.
                                // In the Java brain file, the icon of these unsupported thoughts is destroyed so overwrite it manually.
                                nextThought.Thought.ThoughtIconInfo = new Model.Transient.ThoughtIconInfo(Model.ThoughtIconType.FileManager, "", 0, nextThought.HasNotes, false);
                            }

                            // Event thoughts are never added as thoughts: a live one becomes a
                            // CalendarEvent, and a deleted one is dropped without a tombstone.
                            if (nextThought.Thought.Kind == Model.ThoughtKind.Event)
                            {
                                if (!nextThought.DeletedDateTime.HasValue) // transform any active event thought into an event (no deleted events were showing in 8.0)
                                {
                                    // create event with no data. it will be filled in later with data from ATTRIBUTEs table.
                                    calendarEventDictionary[nextThought.JavaId] = TransformThoughtToEvent(nextThought.Thought);
                                    recurrenceModelDictionary[nextThought.JavaId] = new RecurrenceModel();
                                }
                            }
                            else if (nextThought.DeletedDateTime.HasValue)
                            {
                                // Deleted non-event thoughts become tombstones dated with the
                                // deletion time; tombstones are added only at the end, and only
                                // when the brain keeps its id.
                                var tombstone = Tombstone.CreateNew(nextThought.Thought);
                                tombstone.CreationDateTime = nextThought.DeletedDateTime.Value;
                                tombstones.Add(tombstone);
                            }
                            else
                            {
                                // Only live non-event thoughts are added directly.
                                conversionJob.AddEntity(nextThought.Thought);
                            }
                        }
                    }
                }

                // If HomeID is not among the imported thoughts, the first GUID the dictionary
                // enumerates is used; with no thoughts at all First() throws, the catch marks the
                // pass failed and the caller may retry with another connector.
                if (thoughtDictionary.ContainsKey(javaBrain.HomeId))
                {
                    javaBrain.BrainSettings.HomeThoughtId = thoughtDictionary[javaBrain.HomeId];
                }
                else
                {
                    javaBrain.BrainSettings.HomeThoughtId = thoughtDictionary.Values.First();
                    logger.Warn(LogMessage.Create(string.Format("Cannot find specified home thought: {0}. Using the first imported thought: {1}.", javaBrain.HomeId, javaBrain.BrainSettings.HomeThoughtId)));
                }

                //
                // Process the link table
                //
                Dictionary<int, Guid> linkDictionary = new Dictionary<int, Guid>();
                // Links whose type names another link not yet read; they are added after the whole
                // table, when every link id is known.
                HashSet<JavaLink> shouldFixTypesLater = new HashSet<JavaLink>();

                dataConnector.ConnectToTable("LINKS");

                using (var sw = new StreamWriter(Path.Combine(conversionJob.WorkingDirectory, "ImportGuidMapLinks.txt"), false, DataExchangeConstants.ENCODING))
                {
                    // Link pinned thoughts to the pin thought.
                    Guid pinThoughtId = Model.Brain.GetPinThoughtId(javaBrain.BrainId);
                    // Pin ids from the preferences are turned into thought GUIDs through the job's
                    // GetGuid and each becomes a Pinned link from the pin thought; they do not go
                    // through thoughtDictionary.
                    foreach (string pinId in javaBrain.PinIds)
                    {
                        conversionJob.AddLink(pinThoughtId, conversionJob.GetGuid(pinId), LinkMeaning.Pinned);
                    }

                    for (int i = 0; i < dataConnector.GetRowsCount(); i++)
                    {
                        JavaLink nextLink = dataConnector.NextLink(javaBrain.BrainId);
                        if (nextLink != null) // null check BEFORE we reach end of file
                        {
                            // As with thoughts, every link row is recorded here, including back
                            // entries and links skipped below.
                            sw.WriteLine(nextLink.OriginalGuid.ToString() + ", " + nextLink.Link.Id.ToString());

                            // Only forward entries are converted; each row with a non-zero
                            // IsBackward is dropped before any mapping or entity work.
                            if (nextLink.IsBackward != 0) { continue; } // skip back entries

                            // Link entry records receive only the new link GUID.
                            if (entryToObjectMap.LinkToEntries.ContainsKey(nextLink.JavaId)) // if we have notes
                            {
                                foreach (var entryId in entryToObjectMap.LinkToEntries[nextLink.JavaId])
                                {
                                    entryToObjectMap.LinkSources[entryId].Guid = nextLink.Link.Id;
                                }
                            }

                            Guid aId, bId;
                            // Ends are resolved only for live links with positive ids; a link
                            // whose end thought was skipped or never imported is dropped with a
                            // warning.
                            if (nextLink.DeletedDateTime == null && nextLink.IdA > 0 && nextLink.IdB > 0)
                            {
                                if (!thoughtDictionary.TryGetValue(nextLink.IdA, out aId))
                                {
                                    logger.Warn(LogMessage.Create("link {0} : idA({1}) has no associated thoughtGuid", nextLink.JavaId, nextLink.IdA));
                                    continue;
                                }
                                if (!thoughtDictionary.TryGetValue(nextLink.IdB, out bId))
                                {
                                    logger.Warn(LogMessage.Create("link idB({0}) has no associated thoughtGuid", nextLink.IdB));
                                    continue;
                                }
                            }
                            else
                            {
                                // Deleted links and links with a non-positive end get empty ends;
                                // they can still be tombstoned, and a live one with a non-positive
                                // end still goes through the normal path below.
                                aId = Guid.Empty;
                                bId = Guid.Empty;
                            }

                            // Every kept link is put in the header's brain id, as thoughts are.
                            nextLink.Link.BrainId = javaBrain.BrainId;

                            // Strength 3 and 2 set Direction to 5 and 1; any other strength leaves
                            // the Direction the connector set.
                            if (nextLink.Strength == 3)
                            {
                                nextLink.Link.Direction = 5;
                            }
                            else if (nextLink.Strength == 2)
                            {
                                nextLink.Link.Direction = 1;
                            }

                            // Child links are stored the other way round: A and B are swapped and
                            // the relation becomes Parent. For strength 3 the Direction becomes 5
                            // + 2 = 7, for strength 2 it becomes 1 + 2 = 3, and strength 0 leaves
                            // it unchanged.
                            if (nextLink.Link.Relation == LinkRelation.Child)
                            {
                                nextLink.Link.ThoughtIdA = bId;
                                nextLink.Link.ThoughtIdB = aId;
                                nextLink.Link.Relation = LinkRelation.Parent;
                                if (nextLink.Strength > 0)
                                {
                                    nextLink.Link.Direction += 2;
                                }
                            }
                            else
                            {
                                // Non-child links keep the connector's relation and direction,
                                // with A and B as read.
                                nextLink.Link.ThoughtIdA = aId;
                                nextLink.Link.ThoughtIdB = bId;
                            }

                            // Ignore duplicate entries (some OS X brain files have them).
                            if (linkDictionary.ContainsKey(nextLink.JavaId))
                            {
                                logger.Warn(LogMessage.Create("Duplicate Java ID detected for Link " + nextLink.Link.Name + " : " + nextLink.JavaId + " - existing value: " + linkDictionary[nextLink.JavaId] + " new value: " + nextLink.Link.Id + ". Skipping."));
                                continue;
                            }

                            // Registered before the deleted and event checks, so a link's id can
                            // serve as a type target even when that link is tombstoned or absorbed
                            // into an event.
                            linkDictionary.Add(nextLink.JavaId, nextLink.Link.Id);

                            if (nextLink.DeletedDateTime != null)
                            {
                                if (nextLink.Link.Meaning != LinkMeaning.CalendarEvent) // these links should not become tombstoned
                                {
                                    var tombstone = Tombstone.CreateNew(nextLink.Link);
                                    tombstone.CreationDateTime = nextLink.DeletedDateTime.Value;
                                    tombstones.Add(tombstone);
                                }
                            }
                            else
                            {
                                if (nextLink.Link.Meaning == LinkMeaning.CalendarEvent) // change link to part of an event rather than saving link
                                {
                                    // here we assume the B is the event and A is the thought that is being linked TO the event
                                    if (calendarEventDictionary.ContainsKey(nextLink.IdB))
                                    {
                                        // Uses ThoughtIdA after any Child swap; if IdB is not a
                                        // live event thought the link is dropped without a
                                        // warning.
                                        calendarEventDictionary[nextLink.IdB].SourceId = nextLink.Link.ThoughtIdA;
                                        calendarEventDictionary[nextLink.IdB].SourceType = CalendarEvent.EntityType.Thought;
                                    }
                                }
                                else // normal path
                                {
                                    Guid typeIdLink = Guid.Empty;
                                    // A non-positive LinkTypeId means no type and leaves TypeId as
                                    // Guid.Empty; a positive one must name a link already seen in
                                    // this table, otherwise the link is deferred.
                                    if (nextLink.LinkTypeId <= 0 || linkDictionary.TryGetValue(nextLink.LinkTypeId, out typeIdLink))
                                    {
                                        nextLink.Link.TypeId = typeIdLink;
                                        conversionJob.AddEntity(nextLink.Link);
                                    }
                                    else
                                    {
                                        logger.Warn(LogMessage.Create("link linkTypeId({0}) has no associated linkGuid, record it and check it later", nextLink.LinkTypeId));
                                        // link type references link, it will be fixed later after all the links are created.
                                        shouldFixTypesLater.Add(nextLink);
                                    }
                                }
                            }
                        }
                    }

                    // Fix links with their types.
                    foreach (JavaLink linkObj in shouldFixTypesLater)
                    {
                        Guid typeIdLink;
                        // By now every link id in the table is known; a type still not found
                        // leaves TypeId as the connector set it, and the link is added either way.
                        if (!linkDictionary.TryGetValue(linkObj.LinkTypeId, out typeIdLink))
                        {
                            logger.Warn(LogMessage.Create("link linkTypeId({0}) has no associated linkGuid", linkObj.LinkTypeId));
                        }
                        else
                        {
                            linkObj.Link.TypeId = typeIdLink;
                        }

                        // Deferred links are added after every direct link, still within the same
                        // pass.
                        conversionJob.AddEntity(linkObj.Link);
                    }
                }

                // This maps the attachment to a thought or link (through the java attachmentToEntry table).
                Dictionary<int, List<int>> attachmentEntrySources = new Dictionary<int, List<int>>();
                // Runs after both dictionaries are complete, because it copies their GUIDs into
                // the entry records.
                dataConnector.ConnectToTable("ATTACHMENTTOENTRY"); // map attachments to thoughts or links

                for (int i = 0; i < dataConnector.GetRowsCount(); i++)
                {
                    var le = dataConnector.NextAttachmentToEntry();

                    // Rows with a negative attachment or entry id are ignored and give no source
                    // mapping.
                    if (le.attId > -1 && le.entId > -1)
                    {
                        // An entry id present in both maps is treated as a thought entry; the link
                        // map is consulted only otherwise.
                        if (entryToObjectMap.ThoughtSources.ContainsKey(le.entId)) // if we have notes
                        {
                            var o = entryToObjectMap.ThoughtSources[le.entId];
                            if (thoughtDictionary.ContainsKey(o.ObjectId))
                            {
                                o.Guid = thoughtDictionary[o.ObjectId]; // "Guid" is a temp guid at this stage used to link the attachment to the thought until we map it to the entry.OriginalGuid
                            }
                        }
                        else if (entryToObjectMap.LinkSources.ContainsKey(le.entId))
                        {
                            var o = entryToObjectMap.LinkSources[le.entId];
                            if (linkDictionary.ContainsKey(o.ObjectId))
                            {
                                o.Guid = linkDictionary[o.ObjectId]; // "Guid" is a temp guid at this stage used to link the attachment to the thought until we map it to the entry.OriginalGuid
                            }
                        }

                        // we can get multiple sources for the same attachemnt (e.g. icon files attached to both a link and thought)
                        if (!attachmentEntrySources.ContainsKey(le.attId))
                        {
                            // Example: rows (att 4, entry 10) and (att 4, entry 20) give {4: [10,
                            // 20]}, and the attachment is later emitted once per entry.
                            attachmentEntrySources[le.attId] = new List<int>() { le.entId };
                        }
                        else
                        {
                            attachmentEntrySources[le.attId].Add(le.entId);
                        }
                    }
                }

                //
                // Copy all thought icon files
                //

                List<string> iconPaths = new List<string>();

                // Icons are searched recursively in the Files folder of the data directory;
                // without that folder there are no icons.
                if (Directory.Exists(databaseSubdirectory))
                {
                    // Names must end in the exact suffix; the three lists are appended PNG first,
                    // then JPG, then GIF.
                    var iconPathAry = Directory.GetFiles(databaseSubdirectory, "*WelreLioIcon.png", SearchOption.AllDirectories);
                    var icon2PathAry = Directory.GetFiles(databaseSubdirectory, "*WelreLioIcon.jpg", SearchOption.AllDirectories);
                    var icon3PathAry = Directory.GetFiles(databaseSubdirectory, "*WelreLioIcon.gif", SearchOption.AllDirectories);
                    iconPaths.AddRange(iconPathAry);
                    iconPaths.AddRange(icon2PathAry);
                    iconPaths.AddRange(icon3PathAry);
                }

                // get rid of duplicates and prefer PNG
                var filteredPaths = new List<string>();
                // Holds the most recently kept path, the one the next path is compared with.
                string lastPath = null;
                for (int i = 0; i < iconPaths.Count; i++)
                {
                    string currentPath = iconPaths[i];
                    bool isDuplicate = false;

                    // Paths are compared without their last three characters, so
                    // "xWelreLioIcon.png" and "xWelreLioIcon.gif" count as one icon. This only
                    // catches pairs that are next to each other in the list.
                    if (lastPath != null && currentPath.Substring(0, currentPath.Length - 3).Equals(lastPath.Substring(0, lastPath.Length - 3))) // duplicate (PNGs come before GIFs and JPGs alphabetically)
                    {
                        isDuplicate = true;
                    }
                    if (!isDuplicate)
                    {
                        lastPath = currentPath;
                        filteredPaths.Add(currentPath);
                    }
                    else if (currentPath.ToLower().EndsWith("png")) // replace the earlier gif or jpg with the png
                    {
                        // A PNG that follows its GIF or JPG twin replaces the entry just added for
                        // the twin; a GIF or JPG following its PNG twin is dropped.
                        filteredPaths.RemoveAt(filteredPaths.Count - 1);
                        lastPath = currentPath; // don't add PNG again
                        filteredPaths.Add(currentPath);
                    }
                }
                iconPaths = filteredPaths;

                // put in dictionary
                if (iconPaths.Count > 0)
                {
                    for (int i = 0; i < iconPaths.Count(); i++)
                    {
                        string path = iconPaths[i];
                        // The second-to-last segment is the icon's parent folder; splitting on the
                        // platform separator matches the form GetFiles returned.
                        string[] pathsplit = path.Split(Path.DirectorySeparatorChar);

                        Guid originalGuid;

                        // get the folder name and THEN get the GUID (the original source's GUID)
                        Guid nextIconOrginalGuid;
                        // The icon's parent folder names its owner. A folder that parses as a GUID
                        // is hashed in upper case against welrelio id; any other folder name is
                        // hashed exactly as it appears.
                        if (Guid.TryParse(pathsplit[pathsplit.Length - 2], out originalGuid)) // asssume it's a thought
                        {
                            // Because the parsed GUID is re-formatted before hashing, "{abc...}"
                            // and "ABC..." folder spellings of the same GUID yield the same icon
                            // owner id.
                            nextIconOrginalGuid = GuidUtility.Create(javaBrain.BrainId, originalGuid.ToString().ToUpper());
                        }
                        else // assume it's a link
                        {
                            nextIconOrginalGuid = GuidUtility.Create(javaBrain.BrainId, pathsplit[pathsplit.Length - 2]);
                        }

                        // Paths come from a directory listing taken earlier, so the file can have
                        // disappeared since.
                        var fi = new FileInfo(path);
                        if (!fi.Exists)
                        {
                            logger.Warn(LogMessage.Create("skipping non-existent icon: {0}", path));
                            continue; // someone deleted the icon files?
                        }

                        string iconFilePath = conversionJob.OutputBrainFilePathResolver.ResolveThoughtIconFilePath(nextIconOrginalGuid);
                        // If two source icons map to the same owner, only the first is placed and
                        // registered; the second is skipped with a warning.
                        if (!File.Exists(iconFilePath))
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(iconFilePath)); // creates directory for icon if not already present

                            FileManager.MoveOrCopyFile(path, iconFilePath, moveFile);
                        }
                        else
                        {
                            logger.Warn(LogMessage.Create("skipping pre-existing icon: {0}", path));
                            continue;
                        }

                        // Registered as Icon.png with source type Thought for every icon,
                        // including JPG or GIF sources and folders treated as links.
                        var attachment = new Model.Attachment(javaBrain.BrainId, nextIconOrginalGuid, Model.Attachment.EntityType.Thought, "Icon.png", "Icon.png", fi.Length, fi.LastWriteTimeUtc, WelreLio.Core.Model.AttachmentType.Icon);
                        attachment.IsIcon = true;
                        conversionJob.AddEntity(attachment);
                    }
                }

                //
                // Process the attachment table (may contain entries for icons which we'll ignore).
                //

                dataConnector.ConnectToTable("ATTACHMENTS");

                // The output depends on attachmentEntrySources, so an attachment with no
                // ATTACHMENTTOENTRY row is not imported at all.
                for (int i = 0; i < dataConnector.GetRowsCount(); i++)
                {
                    JavaAttachment nextAttachment = dataConnector.NextAttachment(javaBrain.BrainId);
                    if (nextAttachment != null)
                    {
                        // A row with neither name nor location cannot be placed and is dropped
                        // with a warning.
                        if (nextAttachment.Attachment.Location == null && nextAttachment.Attachment.Name == null)
                        {
                            logger.Warn(LogMessage.Create("Ignoring an attachment with an empty name and location."));
                            continue;
                        }

                        // Only the location is defaulted to empty; a missing name with a present
                        // location passes through as is.
                        if (nextAttachment.Attachment.Location == null)
                        {
                            logger.Warn(LogMessage.Create("Attachment with empty location was found. Name: {0}", nextAttachment.Attachment.Name));

                            nextAttachment.Attachment.Location = "";
                        }

                        nextAttachment.Attachment.BrainId = javaBrain.BrainId;

                        if (attachmentEntrySources.ContainsKey(nextAttachment.JavaId))
                        {
                            var entrySources = attachmentEntrySources[nextAttachment.JavaId];


                            // The same attachment object is reused for every source; each
                            // iteration overwrites its source, and from the second iteration on
                            // its id and timestamps, before adding it.
                            for (int j = 0; j < entrySources.Count; j++)
                            {
                                var entrySource = entrySources[j];

                                JavaEntryToObject attachmentMap = null;
                                if (entryToObjectMap.ThoughtSources.ContainsKey(entrySource))
                                {
                                    attachmentMap = entryToObjectMap.ThoughtSources[entrySource];
                                }
                                // Thought sources take priority over link sources for the same
                                // entry id, as in the earlier mapping loop.
                                if (attachmentMap == null && entryToObjectMap.LinkSources.ContainsKey(entrySource))
                                {
                                    attachmentMap = entryToObjectMap.LinkSources[entrySource];
                                }
                                // A source entry without a mapping record sends a live attachment
                                // to the orphaned-attachments thought; a deleted one keeps
                                // whatever source it had and is tombstoned below.
                                if (attachmentMap == null) // if no source found
                                {
                                    if (!nextAttachment.DeletedDateTime.HasValue) // if there's no deleted marker
                                    {
                                        logger.Warn(LogMessage.Create("no thought/link source found for attachmentId: {0} ({1})", nextAttachment.Attachment.Id, nextAttachment.JavaId));

                                        nextAttachment.Attachment.SourceId = Model.Brain.GetOrphanedAttachmentsThoughtId(javaBrain.BrainId);
                                        nextAttachment.Attachment.SourceType = Model.Attachment.EntityType.Thought;

                                        // Counted once per unmatched source, so an attachment with
                                        // two unmatched entries counts twice; any count above zero
                                        // creates the orphan thought after this loop.
                                        orphanedAttachmentCount++;
                                    }
                                }
                                else
                                {
                                    nextAttachment.Attachment.SourceId = attachmentMap.Guid;
                                    nextAttachment.Attachment.SourceType = attachmentMap.ObjectType;
                                }

                                if (j > 0) // recreate GUID for attachments that span more than one source
                                {
                                    // The id for source j is derived from the id used for source
                                    // j-1 and the new source id, so each copy gets a distinct id
                                    // while the first source keeps the connector's id.
                                    nextAttachment.Attachment.Id = GuidUtility.Create(nextAttachment.Attachment.Id, nextAttachment.Attachment.SourceId.ToString());
                                    nextAttachment.Attachment.CreationDateTime = DateTime.UtcNow; // need to create these otherwise we're re-using the original attachment date stamps (icons are ok)
                                    nextAttachment.Attachment.ModificationDateTime = DateTime.UtcNow;
                                    nextAttachment.Attachment.SyncUpdateDateTime = null;
                                }

                                // Deleted attachments produce one tombstone per source, and no
                                // files are moved or copied for them.
                                if (nextAttachment.DeletedDateTime.HasValue)
                                {
                                    var tombstone = Tombstone.CreateNew(nextAttachment.Attachment);
                                    tombstone.CreationDateTime = nextAttachment.DeletedDateTime.Value;
                                    tombstones.Add(tombstone);
                                    continue;
                                }

                                // Only InternalFile and Directory attachments have data in the
                                // Files folder; these two blocks do the file work.
                                if (nextAttachment.Attachment.Type == Model.AttachmentType.InternalFile)
                                {
                                    // Renames are looked up by file name only, ignoring the
                                    // folders in the stored location.
                                    var originalFileName = Path.GetFileName(nextAttachment.OriginalLocationValue);

                                    // When the files are unzipped, there may be name collisions with the unzipped files.
                                    // In such cases, instead of the original file names, some random file names are used. "fileNameChanges" hold these temporary files.
                                    if (fileNameChanges.ContainsKey(originalFileName))
                                    {
                                        // The stored location uses '/' as separator: everything up
                                        // to the last '/' is kept and the extracted name appended,
                                        // while the public Location becomes just the new name.
                                        nextAttachment.OriginalLocationValue = Path.Combine(
                                            nextAttachment.OriginalLocationValue.Substring(0, nextAttachment.OriginalLocationValue.LastIndexOf('/')),
                                            fileNameChanges[originalFileName]);

                                        nextAttachment.Attachment.Location = fileNameChanges[originalFileName];
                                    }

                                    // Source location for the attachment.
                                    string fileToImport = Path.Combine(databaseSubdirectory, nextAttachment.OriginalLocationValue);

                                    // The combined path is normalized and has to stay under the
                                    // Files folder, so locations with ".." or rooted paths that
                                    // leave it are recorded as skipped instead of read.
                                    if (!IsPathInsideDirectory(fileToImport, databaseSubdirectory))
                                    {
                                        logger.Warn(LogMessage.Create("AttachmentId ({0}) location is outside welrelio data folder: {1}", nextAttachment.JavaId, fileToImport));
                                        conversionJob.SkippedAttachmentPaths.Add(new Tuple<string, string, Guid>(fileToImport, string.Format("File with JavaId: {0} is located outside welrelio data folder.", nextAttachment.JavaId), conversionJob.GetGuid(nextAttachment.Attachment.SourceId)));
                                        continue;
                                    }

                                    if (File.Exists(fileToImport))
                                    {
                                        // Added as soon as the source exists, before the
                                        // destination check, so a file already present at the
                                        // destination keeps its entity but is not moved or copied
                                        // again.
                                        conversionJob.AddEntity(nextAttachment.Attachment);

                                        string newFileLocation = conversionJob.OutputBrainFilePathResolver.ResolveFullAttachmentLocation(nextAttachment.Attachment);

                                        // sanity check assuming this is a new brain and not overwriting an existing one
                                        if (File.Exists(newFileLocation))
                                        {
                                            logger.Warn(LogMessage.Create("AttachmentId ({0}) file already exists at: {1}", nextAttachment.JavaId, newFileLocation));
                                            continue;
                                        }
                                        else
                                        {
                                            // copying internal attachment can take a while
                                            Directory.CreateDirectory(Path.GetDirectoryName(newFileLocation));
                                            FileManager.MoveOrCopyFile(fileToImport, newFileLocation, moveFile);
                                        }
                                    }
                                    else if (Directory.Exists(fileToImport)) // if it's a directory
                                    {
                                        // Retyping here lets the Directory block below import the
                                        // folder within this same iteration.
                                        nextAttachment.Attachment.Type = Model.AttachmentType.Directory;
                                        logger.Warn(LogMessage.Create("AttachmentId ({0}) located at: {1} was listed as a file, but in fact is a directory.", nextAttachment.JavaId, fileToImport));
                                    }
                                    else
                                    {
                                        // A missing internal file produces no entity, since
                                        // InternalFile is excluded from the generic add at the end
                                        // of the iteration.
                                        logger.Warn(LogMessage.Create("AttachmentId ({0}) file not found at: {1}", nextAttachment.JavaId, fileToImport));
                                    }
                                }

                                // indepentent if else check for directory because the above code can change the file to a directory
                                if (nextAttachment.Attachment.Type == Model.AttachmentType.Directory)
                                {
                                    // In Windows versions of Java app, the drag and drop import feature does not properly store the zip file paths. Fixing it here.
                                    if (fileNameChanges.ContainsKey(FileManager.GetFileOrDirectoryName(nextAttachment.OriginalLocationValue)))
                                    {
                                        // Both the source path and the stored Location go through
                                        // GetChangedPath with the rename map, keeping the two
                                        // consistent.
                                        nextAttachment.OriginalLocationValue = FileManager.GetChangedPath(nextAttachment.OriginalLocationValue, fileNameChanges);
                                        nextAttachment.Attachment.Location = FileManager.GetChangedPath(nextAttachment.Attachment.Location, fileNameChanges);
                                    }

                                    // Same containment rule as for files, applied after any
                                    // rename.
                                    string fileToImport = Path.Combine(databaseSubdirectory, nextAttachment.OriginalLocationValue);

                                    if (!IsPathInsideDirectory(fileToImport, databaseSubdirectory))
                                    {
                                        logger.Warn(LogMessage.Create("AttachmentId ({0}) location is outside welrelio data folder: {1}", nextAttachment.JavaId, fileToImport));
                                        conversionJob.SkippedAttachmentPaths.Add(new Tuple<string, string, Guid>(fileToImport, string.Format("Directory with JavaId: {0} is located outside welrelio data folder.", nextAttachment.JavaId), conversionJob.GetGuid(nextAttachment.Attachment.SourceId)));
                                        continue;
                                    }

                                    // ParseInternalDirectory also registers the directory
                                    // attachment itself, so Directory types are excluded from the
                                    // generic add below; its exceptions skip only this directory.
                                    try
                                    {
                                        // the internal attachment folder contains implicit attachments as well (Files and Directories that aren't in the LocalState file)
                                        ParseInternalDirectory(conversionJob, nextAttachment.Attachment, fileToImport, moveFile, nextAttachment.Attachment.SourceId); // add directory and all child directories and files
                                    }
                                    catch (Exception e)
                                    {
                                        logger.Warn(LogMessage.Create(string.Format("ParseInternalDirectory of {0} failed with exception {1}", nextAttachment.JavaId, e.Message)));
                                        conversionJob.SkippedAttachmentPaths.Add(new Tuple<string, string, Guid>(fileToImport, string.Format("Directory with JavaId: {0} could not be imported: {1}.", nextAttachment.JavaId, e.Message), conversionJob.GetGuid(nextAttachment.Attachment.SourceId)));
                                    }
                                }

                                // add any other common attachment types
                                if (nextAttachment.Attachment.Type != Model.AttachmentType.InternalFile && nextAttachment.Attachment.Type != Model.AttachmentType.Directory)
                                {
                                    // All remaining types are added as entities with no file work
                                    // here.
                                    conversionJob.AddEntity(nextAttachment.Attachment);
                                }
                            }
                        }
                    }
                }

                // Created after the attachment loop, once the count is known, and linked from the
                // home thought chosen earlier.
                if (orphanedAttachmentCount > 0)
                {
                    // If orphaned attachments exist, add an (undeletable) "Orphaned Attachments" thought to store them
                    Model.Thought orphanedAttachmentsThought = Model.Brain.CreateOrphanedAttachmentsThought(javaBrain.BrainId);
                    // Orphaned attachments above were pointed at GetOrphanedAttachmentsThoughtId
                    // for the same brain id from which this thought is created.
                    conversionJob.AddEntity(orphanedAttachmentsThought);
                    conversionJob.AddLink(javaBrain.BrainSettings.HomeThoughtId, orphanedAttachmentsThought.Id);
                }

                //
                // Process the entry table (notes).
                //

                var usedEntryIds = dataConnector.GetEntryIds(); // track which notes have been used
                // usedEntryIds is taken before switching to ENTRIES; each id is removed the first
                // time it is consumed, so a repeated entry row finds its id gone and writes
                // nothing.
                dataConnector.ConnectToTable("ENTRIES");
                for (int i = 0; i < dataConnector.GetRowsCount(); i++)
                {
                    JavaAttachment nextEntry = dataConnector.NextEntry(javaBrain.BrainId);
                    if (nextEntry != null)
                    {
                        nextEntry.Attachment.BrainId = javaBrain.BrainId;
                        nextEntry.Attachment.Type = AttachmentType.RichText; // We should always create new and proper notes.html and notes.rtf. Ignore the existing link in JavaBrain.
                        nextEntry.Attachment.Location = "notes.html";
                        int entryId = nextEntry.JavaId;

                        // Deleted notes become tombstones and consume their id.
                        if (nextEntry.DeletedDateTime.HasValue)
                        {
                            var tombstone = Tombstone.CreateNew(nextEntry.Attachment);
                            tombstone.CreationDateTime = nextEntry.DeletedDateTime.Value;
                            tombstones.Add(tombstone);
                            usedEntryIds.Remove(entryId); // remove item since we're not using it
                            continue;
                        }

                        JavaEntryToObject eto = null;
                        if (entryToObjectMap.ThoughtSources.ContainsKey(entryId))
                        {
                            eto = entryToObjectMap.ThoughtSources[entryId];
                            // For a live event thought the first note becomes the event's
                            // Description instead of a notes file.
                            if (calendarEventDictionary.ContainsKey(eto.ObjectId) && usedEntryIds.Contains(entryId))
                            {
                                usedEntryIds.Remove(entryId); // remove item since we're not using it
                                calendarEventDictionary[eto.ObjectId].Description = dataConnector.GetEntryText(entryId);
                                continue;
                            }
                        }
                        else if (eto == null && entryToObjectMap.LinkSources.ContainsKey(entryId))
                        {
                            eto = entryToObjectMap.LinkSources[entryId];
                        }
                        else
                        {
                            // Entries with no mapping record are dropped; unlike attachments, they
                            // are not sent to the orphan thought.
                            logger.Warn(LogMessage.Create("no thought/link source found for entryId: {0}", entryId));
                            continue;
                        }

                        // SourceId is the new GUID used for output paths; OriginalSourceId is kept
                        // to find the notes' embedded files on disk.
                        nextEntry.Attachment.SourceId = eto.Guid;
                        nextEntry.OriginalSourceId = eto.OriginalGuid;
                        nextEntry.Attachment.SourceType = eto.ObjectType;

                        // Remove reports whether the id was still unused; false skips the entry
                        // without a warning.
                        if (usedEntryIds.Remove(entryId))
                        {
                            try
                            {
                                // The notes path depends only on the source id, so a second note
                                // for the same thought or link resolves to the same file.
                                string entryLocation = conversionJob.OutputBrainFilePathResolver.ResolveNotesFilePath(nextEntry.Attachment.SourceId);

                                // some brain files have two entries per thought; only the first one is kept
                                if (File.Exists(entryLocation))
                                {
                                    logger.Warn(LogMessage.Create("Duplicate note entryId:{0} for item {1} is being ignored.", entryId, nextEntry.Attachment.SourceId));
                                    continue;
                                }

                                logger.Debug(LogMessage.Create("EntryId:{0} --> {1}", entryId, entryLocation));

                                Directory.CreateDirectory(Path.GetDirectoryName(entryLocation));
                                nextEntry.Attachment.BrainId = javaBrain.BrainId;

                                // CREATE the notes.html file

                                string notesText = dataConnector.GetEntryText(entryId);

                                Dictionary<string, string> newFileNamesDictionary = new Dictionary<string, string>();
                                // ConvertNotesText returns the HTML to write and fills
                                // newFileNamesDictionary with old embedded file name to new name;
                                // only files listed there are placed below.
                                notesText = ConvertNotesText(notesText, nextEntry.Attachment, newFileNamesDictionary); // do HTML conversion and mutate the notesText and newFileNamesDictionary as we go

                                // WriteAllText creates or overwrites, and the File.Exists check
                                // above keeps the first note for each source.
                                File.WriteAllText(entryLocation, notesText);

                                // DataLength is the size of the file just written, not of the Java
                                // entry.
                                nextEntry.Attachment.DataLength = new FileInfo(entryLocation).Length;
                                conversionJob.AddEntity(nextEntry.Attachment);

                                // move embedded files used by the notes to the attachments directory

                                string notesFolderPath = Path.Combine(databaseSubdirectory, nextEntry.OriginalSourceId.ToString().ToUpper(), "PersonalBrain Notes"); // note source is the ORIGINAL GUID which maps back to the Database SubDirectory path for attached files

                                // Embedded files are looked up in a folder named after the
                                // upper-cased original GUID, which is why OriginalSourceId was
                                // recorded.
                                if (Directory.Exists(notesFolderPath))
                                {
                                    var notesDirectory = Path.GetDirectoryName(entryLocation);
                                    var notesFileNames = Directory.GetFiles(notesFolderPath);

                                    foreach (var filePath in notesFileNames)
                                    {
                                        var fileInfo = new FileInfo(filePath);

                                        // Files in the notes folder that the converted HTML did
                                        // not reference are left where they are.
                                        if (newFileNamesDictionary.ContainsKey(fileInfo.Name))
                                        {
                                            var newFileName = newFileNamesDictionary[fileInfo.Name];
                                            // The new name's stem has to parse as a GUID and
                                            // becomes the attachment id; Guid.Parse throws
                                            // otherwise and the catch below logs it, with the
                                            // notes entity already added.
                                            var id = Guid.Parse(Path.GetFileNameWithoutExtension(newFileName));
                                            var notesObj = new Model.Attachment(javaBrain.BrainId, nextEntry.Attachment.SourceId, nextEntry.Attachment.SourceType, newFileName, newFileName, fileInfo.Length, fileInfo.LastWriteTimeUtc, WelreLio.Core.Model.AttachmentType.NotesInternalFile);

                                            notesObj.Id = id;

                                            if (nextEntry.DeletedDateTime.HasValue)
                                            {
                                                var tombstone = Tombstone.CreateNew(notesObj);
                                                tombstone.CreationDateTime = nextEntry.DeletedDateTime.Value;
                                                tombstones.Add(tombstone);
                                            }
                                            else
                                            {
                                                var location = Path.Combine(notesDirectory, newFileName);

                                                Directory.CreateDirectory(notesDirectory);
                                                // notesDirectory is the folder of notes.html, so
                                                // embedded files end up next to the notes that use
                                                // them.
                                                FileManager.MoveOrCopyFile(fileInfo.FullName, location, moveFile);

                                                conversionJob.AddEntity(notesObj);
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                // A failure in one note is logged and the loop continues; under an
                                // attached debugger it is rethrown, which makes the outer catch
                                // fail the whole pass.
                                logger.Error(LogMessage.Create("{0}", e));
                                if (Debugger.IsAttached)
                                {
                                    throw;
                                }
                            }
                        }
                    }
                }

                // newBrainId is true when the job's destination id differs from the brain's own
                // id; then sync points, tombstones and brain settings, including the colors read
                // from the preferences, are all left out.
                if (!newBrainId)
                {
                    //
                    // SyncPoints (not importable). Needed for cloud sync (ignore SyncPoints if we're exporting as a new brain).
                    //

                    dataConnector.ConnectToTable("SYNCPOINTS");
                    // Sync points are added only when the brain keeps its id.
                    for (int i = 0; i < dataConnector.GetRowsCount(); i++)
                    {
                        SyncPoint nextSyncPoint = dataConnector.NextSyncPoint(javaBrain.BrainId);
                        if (nextSyncPoint != null) // null check BEFORE we reach end of file
                        {
                            nextSyncPoint.BrainId = javaBrain.BrainId;
                            conversionJob.AddEntity(nextSyncPoint);
                        }
                    }

                    foreach (var tombstone in tombstones) // must be last for dependency ordering
                    {
                        conversionJob.AddEntity(tombstone);
                    }

                    //
                    // Convert welreLio Settings.
                    //

                    var brainSettingsList = new List<BrainSetting>();
                    // BrainSettings.Update fills the list from javaBrain.BrainSettings, which by
                    // now also holds the HomeThoughtId chosen during the thought phase.
                    BrainSettings.Update(brainSettingsList, javaBrain.BrainSettings, javaBrain.BrainId);

                    foreach (var brainSetting in brainSettingsList)
                    {
                        conversionJob.AddEntity(brainSetting);
                    }
                }

                // If there's a wallpaper , add it as an attachment.
                string backgroundWallpaperPath = Path.Combine(brainDataDirectory, "wallpaper.png");
                // The wallpaper sits at the top of the data directory, not under Files, and is
                // attached to the brain itself.
                if (File.Exists(backgroundWallpaperPath))
                {
                    // Source location for the attachment.
                    string newWallpaperfilePath = Path.Combine(conversionJob.OutputBrainFilePathResolver.ResolveAttachmentsDirectory(javaBrain.BrainId), "wallpaper.png");
                    Directory.CreateDirectory(Path.GetDirectoryName(newWallpaperfilePath));
                    // Moved from an unpacked archive, copied otherwise; FileInfo then reads the
                    // size and time of the placed file.
                    FileManager.MoveOrCopyFile(backgroundWallpaperPath, newWallpaperfilePath, moveFile);

                    FileInfo fileInfo = new FileInfo(newWallpaperfilePath);
                    Model.Attachment wallpaperAttachment = new Model.Attachment(javaBrain.BrainId, javaBrain.BrainId, Model.Attachment.EntityType.Brain,
                                                                    "wallpaper.png", "wallpaper.png", fileInfo.Length, fileInfo.LastWriteTimeUtc,
                                                                    WelreLio.Core.Model.AttachmentType.InternalFile);

                    conversionJob.AddEntity(wallpaperAttachment);
                }

                //
                // If we have calender events we switch to the tblfile connector as our attribute tables will be populated.
                // It's faster to migrate this and import it in case of TblFiles dataConnector. And Existing H2 imports will also have their attribute tables populated.
                //

                if (calendarEventDictionary.Count > 0)
                {
                    // Only an H2 pass switches: the H2 connector is disconnected and a TblFile
                    // connector opened on the same directory, and a failure to open it ends the
                    // pass without retry.
                    if (dataConnector is H2Connector)
                    {
                        logger.Debug(LogMessage.Create("This brain has events. We are switching to TblFileConnector."));
                        dataConnector.Disconnect();
                        // Reassigning the parameter means the finally block disconnects this new
                        // connector, the H2 one having been disconnected just above.
                        dataConnector = new TblFileConnector();
                        if (!dataConnector.InitConnector(brainDataDirectory))
                        {
                            conversionWasSuccessful = false;
                            shouldTryOtherConnector = false;
                            errorMessage = Localization.GetText("Import.UnexpectedFailure");
                            return;
                        }
                    }

                    logger.Debug(LogMessage.Create("Reading attribute tables for events."));

                    // The three attribute tables are read in turn by the same connector; rows for
                    // thoughts that are not live events are ignored.
                    dataConnector.ConnectToTable("ATTRIBUTEDOUBLEDATA");
                    for (int i = 0; i < dataConnector.GetRowsCount(); i++)
                    {
                        var JavaAttributeFloat = (JavaAttributeDoubleData)dataConnector.NextAttribute(new JavaAttributeDoubleData());
                        if (calendarEventDictionary.ContainsKey(JavaAttributeFloat.JavaThoughtId))
                        {
                            // Attribute ids with an empty case, and any unlisted ones, are read
                            // but ignored; only 4 is used from this table.
                            switch (JavaAttributeFloat.AttributeId)
                            {
                                case 3:
                                case 5:
                                case 6:
                                case 7:
                                case 8:
                                case 13:
                                    break;
                                case 4: // recurrence frequency
                                    // The double is truncated to int before the enum cast, e.g.
                                    // 2.0 gives frequency value 2.
                                    recurrenceModelDictionary[JavaAttributeFloat.JavaThoughtId].Frequency = (CalendarEventFrequency)(int)JavaAttributeFloat.DataValue;
                                    break;
                            }
                        }
                    }

                    dataConnector.ConnectToTable("ATTRIBUTETIMESTAMPDATA");
                    for (int i = 0; i < dataConnector.GetRowsCount(); i++)
                    {
                        var JavaAttributeTimeStamp = (JavaAttributeTimeStampData)dataConnector.NextAttribute(new JavaAttributeTimeStampData());

                        if (calendarEventDictionary.ContainsKey(JavaAttributeTimeStamp.JavaThoughtId))
                        {
                            // A null value is skipped with a warning; a null end (1) or start (7)
                            // removes the event from both dictionaries, so its later attribute
                            // rows and the final add pass it by.
                            if (JavaAttributeTimeStamp.DataValue == null)
                            {
                                logger.Warn(LogMessage.Create(string.Format("Event {0} has NULL attribute in attribute number {1}. It might not be imported as expected.", calendarEventDictionary[JavaAttributeTimeStamp.JavaThoughtId].Summary, JavaAttributeTimeStamp.AttributeId)));
                                if (JavaAttributeTimeStamp.AttributeId == 1 || JavaAttributeTimeStamp.AttributeId == 7) // No start and no end time. This is problematic.
                                {
                                    calendarEventDictionary.Remove(JavaAttributeTimeStamp.JavaThoughtId);
                                    recurrenceModelDictionary.Remove(JavaAttributeTimeStamp.JavaThoughtId);
                                }
                                continue;
                            }

                            switch (JavaAttributeTimeStamp.AttributeId)
                            {
                                case 3:
                                case 4:
                                case 5:
                                case 11:
                                    break;
                                case 1: // 1 - set end attr
                                    // The casts rely on a non-null value being a DateTime, null
                                    // having been ruled out above.
                                    calendarEventDictionary[JavaAttributeTimeStamp.JavaThoughtId].EndDateTime = (DateTime)JavaAttributeTimeStamp.DataValue;
                                    break;
                                case 2: // 2 - set recurrencemodel endAfter date, which has a different name (not "end" like above case 1)
                                    recurrenceModelDictionary[JavaAttributeTimeStamp.JavaThoughtId].Until = ((DateTime)JavaAttributeTimeStamp.DataValue);
                                    recurrenceModelDictionary[JavaAttributeTimeStamp.JavaThoughtId].EndType = CalendarEventRecurrenceEndType.OnSpecificDate;
                                    break;
                                case 6: // 6 - calendar reminder time
                                    // Reminder minutes are start minus reminder time. Example:
                                    // start 10:00 and reminder 09:45 give 15, and a reminder equal
                                    // to the start gives 0, stored as null. The start used is
                                    // whatever StartDateTime holds when this row is read, so it
                                    // depends on the attribute 7 row coming earlier.
                                    TimeSpan reminderDifference = calendarEventDictionary[JavaAttributeTimeStamp.JavaThoughtId].StartDateTime - ((DateTime)JavaAttributeTimeStamp.DataValue);
                                    int reminderMinutes = (int)Math.Round(reminderDifference.TotalMinutes);
                                    calendarEventDictionary[JavaAttributeTimeStamp.JavaThoughtId].ReminderMinutes = (reminderMinutes != 0) ? (int?)reminderMinutes : null;
                                    break;
                                case 7: // 7 - set start
                                    // The start is written to both the event and its recurrence
                                    // model.
                                    calendarEventDictionary[JavaAttributeTimeStamp.JavaThoughtId].StartDateTime = (DateTime)JavaAttributeTimeStamp.DataValue;
                                    recurrenceModelDictionary[JavaAttributeTimeStamp.JavaThoughtId].StartsOn = ((DateTime)JavaAttributeTimeStamp.DataValue);
                                    break;
                            }

                        }
                    }

                    dataConnector.ConnectToTable("ATTRIBUTESTRINGDATA");
                    for (int i = 0; i < dataConnector.GetRowsCount(); i++)
                    {
                        var JavaAttributeString = (JavaAttributeStringData)dataConnector.NextAttribute(new JavaAttributeStringData());

                        if (calendarEventDictionary.ContainsKey(JavaAttributeString.JavaThoughtId))
                        {
                            switch (JavaAttributeString.AttributeId)
                            {
                                case 9: // recurrence
                                    // The recurrence text is parsed by the model itself; frequency
                                    // from the double table and Until from the timestamp table
                                    // land on the same object.
                                    recurrenceModelDictionary[JavaAttributeString.JavaThoughtId].ConvertFromBrain8(JavaAttributeString.DataValue);
                                    break;
                                case 10: // location
                                    // A null location is stored as an empty string.
                                    calendarEventDictionary[JavaAttributeString.JavaThoughtId].Location = JavaAttributeString.DataValue ?? "";
                                    break;
                                case 12: // is full day event
                                    // Exact "true" marks an all-day event; any other value, null
                                    // included, clears it.
                                    calendarEventDictionary[JavaAttributeString.JavaThoughtId].IsAllDay = JavaAttributeString.DataValue == "true";
                                    break;
                            }
                        }
                    }

                    // Every recurrence model is serialized, even one that received no attributes;
                    // both dictionaries share their keys, so the lookup cannot miss.
                    foreach (var k in recurrenceModelDictionary)
                    {
                        calendarEventDictionary[k.Key].RecurrenceData = k.Value.Serialize();
                    }

                    // Events are added only now, after all three attribute tables, and regardless
                    // of newBrainId.
                    foreach (var k in calendarEventDictionary.Values)
                    {

                        conversionJob.AddEntity(k); // put all the values back in
                    }
                }

                // Success outputs, read by ConvertJavaBrain and ConvertJavaBrainZip to build the
                // result.
                conversionWasSuccessful = true;
                shouldTryOtherConnector = false;
                errorMessage = "";
            }
            catch (Exception ex)
            {
                // Any exception, including ones from file operations midway, fails the whole pass
                // and allows a retry with another connector; ConvertJavaBrain resets the job
                // before that retry.
                this.conversionException = ex;

                logger.Error(LogMessage.Create(string.Format("Failed to convert using connector : {0}. Reason: {1}.\n{2}",
                                                                dataConnector.GetType().Name, ex.Message, ex)));

                conversionWasSuccessful = false;
                shouldTryOtherConnector = true;
                errorMessage = Localization.GetText("Import.UnexpectedFailure");
            }
            finally
            {
                // Also runs after the early returns that follow an InitConnector failure.
                if (dataConnector != null)
                {
                    dataConnector.Disconnect();
                }
            }
        }

        /// <summary>
        /// Reports whether path lies strictly inside baseDirectory after both are made absolute, so
        /// ".." segments are resolved before the comparison.
        /// </summary>
        private static bool IsPathInsideDirectory(string path, string baseDirectory)
        {
            try
            {
                // A single trailing separator is forced onto the base so /d/Files2/a is not
                // treated as inside /d/Files; the base directory itself therefore does not count
                // as inside.
                string fullBase = Path.GetFullPath(baseDirectory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                string fullPath = Path.GetFullPath(path);
                // Case is ignored on Windows only.
                return fullPath.StartsWith(fullBase, Utils.IsWindows ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
            }
            catch (PathTooLongException)
            {
                // An over-long path counts as outside and the caller records it as skipped; other
                // exceptions from GetFullPath propagate to the caller.
                return false;
            }
        }

        /// <summary>
        /// Builds an event from an event thought, keyed by the thought's id and brain id with the
        /// thought name as summary; every other field is filled later from event links, notes and
        /// the attribute tables.
        /// </summary>
        private CalendarEvent TransformThoughtToEvent(Model.Thought thought)
        {
            CalendarEvent calendarEvent = CalendarEvent.CreateNew(thought.Id, thought.BrainId);
            calendarEvent.Summary = thought.Name;
            return calendarEvent;
        }
    }
}
