/*
 * Writes an exported brain as one file per entity type in an output folder, plus copied attachment
 * and note files. The constructor opens a StreamWriter for each entity type. Write routes each
 * entity to the writer for its runtime type and stamps it with the brain id. It also records
 * normal thought ids and child-link targets, so GetThoughtsWithoutParent can later report which
 * thoughts have no parent. The Add helpers build links and attachments, create or copy their files
 * through the target path resolver, and then pass the entity to Write. Reset wipes the output
 * folder and reopens the writers, and Dispose closes them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Core.Entities;
using WelreLio.Core.Storage;
using WelreLio.Graphics;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Core.DataExchange.Converters
{
    public sealed class BrainExportWriter : IDisposable
    {
        public BrainExportWriter(string brainName,
                                 Guid brainId,
                                 string outputFolder,
                                 IBrainFilePathResolverFactory filePathResolverFactory,
                                 string sourceBrainFolder,
                                 Action<string> progress)

        {
            BrainName = brainName;
            BrainId = brainId;
            SourceBrainFolder = sourceBrainFolder;
            _outputFolder = outputFolder;
            _progress = progress;

            // The source resolver points into the brain being exported and the target resolver
            // into the output folder, where attachment files are placed.
            SourceFilePathResolver = filePathResolverFactory.Create(sourceBrainFolder);
            TargetFilePathResolver = filePathResolverFactory.Create(outputFolder);

            // Within this class PendingItems is only created here and cleared by Reset.
            PendingItems = new List<Tuple<string, string, Guid>>();
            NormalThoughtIds = new HashSet<Guid>();
            // Opening the writers here creates every export file as soon as the object is built.
            OpenWriters();
        }

        private readonly string _outputFolder;
        private readonly Action<string> _progress;

        public string SourceBrainFolder { get; }
        public Guid BrainId { get; }
        public string BrainName { get; }
        public IBrainFilePathResolver TargetFilePathResolver { get; }
        public IBrainFilePathResolver SourceFilePathResolver { get; }
        public List<Tuple<string, string, Guid>> PendingItems { get; }
        public HashSet<Guid> NormalThoughtIds { get; }

        /// <summary>
        /// Keyed by exact runtime type, because Write looks writers up with entity.GetType(). An
        /// entity of a type not listed in OpenWriters makes the lookup throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<Type, StreamWriter> _writers = new Dictionary<Type, StreamWriter>();
        /// <summary>
        /// Thought ids that are the child end of a Child link, meaning thoughts known to have a
        /// parent.
        /// </summary>
        private readonly HashSet<Guid> _childThoughtIds = new HashSet<Guid>();

        /// <summary>
        /// Counts entities of all types written since construction or the last Reset, and sets the
        /// progress and log cadence.
        /// </summary>
        private int _writtenCount;

        private void OpenWriters()
        {

            // The false argument truncates any existing file instead of appending. All files share
            // the encoding from ExportFileNames.
            _writers.Add(typeof(Thought), new StreamWriter(Path.Combine(_outputFolder,
                ExportFileNames.Thoughts),
                false, ExportFileNames.Encoding));

            _writers.Add(typeof(Link), new StreamWriter(Path.Combine(_outputFolder,
                ExportFileNames.Links),
                false, ExportFileNames.Encoding));

            _writers.Add(typeof(Attachment), new StreamWriter(Path.Combine(_outputFolder,
                ExportFileNames.Attachments),
                false, ExportFileNames.Encoding));

            _writers.Add(typeof(CalendarEvent), new StreamWriter(Path.Combine(_outputFolder,
                ExportFileNames.CalendarEvents),
                false, ExportFileNames.Encoding));

            _writers.Add(typeof(Modification), new StreamWriter(Path.Combine(_outputFolder,
                ExportFileNames.Modifications),
                false, ExportFileNames.Encoding));

            _writers.Add(typeof(Pin), new StreamWriter(Path.Combine(_outputFolder,
                ExportFileNames.Pins),
                false, ExportFileNames.Encoding));

            _writers.Add(typeof(Tag), new StreamWriter(Path.Combine(_outputFolder,
                ExportFileNames.Tags),
                false, ExportFileNames.Encoding));

            _writers.Add(typeof(ThoughtLocation), new StreamWriter(Path.Combine(_outputFolder,
                ExportFileNames.ThoughtLocations),
                false, ExportFileNames.Encoding));

            _writers.Add(typeof(Setting), new StreamWriter(Path.Combine(_outputFolder,
                ExportFileNames.Settings),
                false, ExportFileNames.Encoding));

            _writers.Add(typeof(AccessGrant), new StreamWriter(Path.Combine(_outputFolder,
                ExportFileNames.AccessGrants),
                false, ExportFileNames.Encoding));

            _writers.Add(typeof(Annotation), new StreamWriter(Path.Combine(_outputFolder,
                ExportFileNames.Annotations),
                false, ExportFileNames.Encoding));


        }

        /// <summary>
        /// Set difference of normal thoughts minus child targets. For example, {A,B,C} minus {B}
        /// gives [A,C]. The result is a copy whose order follows HashSet enumeration, and it is
        /// only complete once every thought and link has been written.
        /// </summary>
        public IReadOnlyCollection<Guid> GetThoughtsWithoutParent()
        {
            return new List<Guid>(NormalThoughtIds.Where(thoughtId => !_childThoughtIds.Contains(thoughtId))).AsReadOnly();
        }


        public void Write<T>(T entity) where T : BrainEntity
        {
            // Overwrites any BrainId the caller set, so every exported row belongs to this brain.
            entity.BrainId = BrainId;
            EntityWriter.Write(entity, _writers[entity.GetType()]);

            if (entity is Thought)
            {
                Thought thought = entity as Thought;
                // Only Normal-kind thoughts are tracked, so thoughts of other kinds never appear
                // in GetThoughtsWithoutParent.
                if (thought.Kind == ThoughtKind.Normal)
                {
                    NormalThoughtIds.Add(thought.Id);
                }
            }
            else if (entity is Link)
            {
                Link link = entity as Link;
                // Only Child relations mark a parent, and ThoughtIdB is the child end.
                if (link.Relation == LinkRelation.Child)
                {
                    _childThoughtIds.Add(link.ThoughtIdB);
                }
            }

            _writtenCount = _writtenCount + 1;
            // The progress callback fires at 100, 200 and so on, and the log line at 1000, 2000
            // and so on, so 1000 triggers both.
            if (_writtenCount % 100 == 0)
            {
                _progress(Decode("àÅÑ¦©\u00A0©\u0084\u008CÏ", "50Å\u0085\u0014WØM") + string.Format("{0:N0}", _writtenCount) + Decode("²öÂÍËÖÈ°", " !;\u0016¢{Ú"));
            }

            if (_writtenCount % 1000 == 0)
            {
                Log.Info(LogMessage.Format(entity.GetType().Name + Decode("A¢", "") + string.Format("{0:#,#}", _writtenCount)), 102);
            }
        }

        /// <summary>
        /// XORs each character with (seed + 7*i) % 255, where seed is the sum of the key's first
        /// four characters cast to char. Applying the same key again restores the input, and key
        /// characters after the fourth have no effect.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] buffer = value.ToCharArray();

            for (int i = 0; i < buffer.Length; i++)
            {
                buffer[i] = (char)(buffer[i] ^ ((seed + (i * 7)) % 255));
            }

            return new string(buffer);
        }

        /// <summary>
        /// Writers are closed before the folder is deleted, because open file handles could block
        /// the deletion. The folder is then recreated and the writers reopened, so the object can
        /// be used again.
        /// </summary>
        public void Reset()
        {
            _writtenCount = 0;
            NormalThoughtIds.Clear();
            _childThoughtIds.Clear();
            PendingItems.Clear();
            CloseWriters();
            _writers.Clear();

            // The recursive delete also removes attachment and note files already copied into the
            // output folder.
            Directory.Delete(_outputFolder, true);
            Directory.CreateDirectory(_outputFolder);

            OpenWriters();
        }

        public Guid AddLink(Guid thoughtIdA,
                            Guid thoughtIdB,
                            LinkMeaning meaning = LinkMeaning.Normal,
                            LinkRelation relation = LinkRelation.Child,
                            string name = null,
                            BrainColor? color = null,
                            Guid? typeId = null,
                            LinkKind kind = LinkKind.Normal)

        {
            // When both thought ids are empty the link keeps the id from Link.Create. Otherwise
            // the id comes from the concatenated pair, so the same A,B pair always gives the same
            // id, swapping A and B gives another, and relation and meaning play no part.
            var _ = Link.Create();
            if (thoughtIdA != Guid.Empty || thoughtIdB != Guid.Empty)
            {
                _.Id = CreateId(thoughtIdA.ToString() + thoughtIdB.ToString());
            }
            _.BrainId = BrainId;
            _.Meaning = meaning;
            _.Relation = relation;
            _.ThoughtIdA = thoughtIdA;
            _.ThoughtIdB = thoughtIdB;
            _.Kind = kind;

            // Optional values are applied only when given, so the values from Link.Create stay
            // otherwise.
            if (typeId.HasValue)
            {
                _.TypeId = typeId.Value;
            }
            if (color.HasValue)
            {
                _.Color = color.Value;
            }
            if (!string.IsNullOrEmpty(name))
            {
                _.Name = name;
            }

            Write(_);
            return _.Id;
        }

        public void AddNote(string content, Guid thoughtId)
        {
            // The markdown note file name serves as both location and name. The length is
            // content.Length, which counts characters, not encoded bytes.
            var _ = new Attachment(BrainId, thoughtId,
                Attachment.SourceType.Thought, NoteFiles.GetFileName(NoteType.Markdown), NoteFiles.GetFileName(NoteType.Markdown),
                content.Length, DateTime.UtcNow, AttachmentType.InternalFile, 0d);

            _.NoteType = NoteType.Markdown;

            // The directory is created first because File.WriteAllText does not create missing
            // folders. The note file is written before the Attachment row.
            var _file = TargetFilePathResolver.GetAttachmentPath(_);
            Directory.CreateDirectory(Path.GetDirectoryName(_file));
            File.WriteAllText(_file, content);

            Write(_);
        }

        public Guid CreateId(string value)
        {
            // The id is derived from BrainId and the given text through GuidUtility.Create.
            return GuidUtility.Create(BrainId, value);
        }

        public Guid CreateId(Guid value)
        {
            // An empty id maps to empty, so an unset reference stays unset instead of becoming a
            // derived id.
            if (value.Equals(Guid.Empty))
            {
                return Guid.Empty;
            }

            return GuidUtility.Create(BrainId, value.ToString());
        }

        public void AddExternalAttachment(string location, string name, Guid thoughtId, bool isUrl)
        {
            // Locations over 1024 characters throw before anything is written.
            if (location.Length > 1024)
            {
                throw new Exception(Decode("\u000C$4x0\0M\0\u0013ç©õïêÀÞÝÛ\u00ADè\u009A\u0084\u0091\u0097Ë\u009B\u008A!|`y=HD\\^n", "£Ã¯,D?\u008Fû"));
            }

            // External attachments store name.Length as their length and no timestamp. The type is
            // a URL or a file depending on isUrl.
            var _ = new Attachment(BrainId, thoughtId,
                Attachment.SourceType.Thought, location, name, name.Length, null, isUrl ? AttachmentType.ExternalUrl : AttachmentType.ExternalFile, 0d);

            Write(_);
        }

        public void AddFileAttachment(string filePath, string name, long length, Guid thoughtId, bool isIcon)
        {
            // A missing source file is logged and skipped. No exception is thrown and no row is
            // written.
            if (!File.Exists(filePath))
            {
                Log.Error(LogMessage.Format(Decode("", "w½\u0082ñ\u000CMÙË·\u00826") + string.Format("{0}", thoughtId) + Decode("", ",àOS±\u00986") + filePath + Decode("¨«ðìÔ\u0087ÚÝÙã¬¸´ºÆ\u0089\u009B\u009Ep*\u007Fwk\u0006HLR1=~w\u001F\u0011\u0018\u0012\u0019éåêøé\u0084ÜÛÕ¬ç\u00A0º¨Ã\u0088\u0094ØcukthFN\u001F", ";\\Å'yQù¢ê¨\u0014=")), 201);
                return;
            }

            var _ = new Attachment(BrainId, thoughtId, Attachment.SourceType.Thought, name, name,
                    length, new FileInfo(filePath).LastWriteTimeUtc, isIcon ? AttachmentType.InternalIcon : AttachmentType.InternalFile, 0d);

            _.IsIcon = isIcon;

            var _file = TargetFilePathResolver.GetAttachmentPath(_);
            // An existing target file is logged and skipped, so nothing is overwritten. File.Copy
            // without overwrite would otherwise throw here.
            if (File.Exists(_file))
            {
                Log.Error(LogMessage.Format(Decode("EjfOCS\u001B6&p4,\0\r\u0007\u001F¡ÉûâüÇÃßÜ®³î³³\u0091Ê", "Ú<S¦¼ë\u0090à^\u000C¦\u0006") + string.Format("{0}", thoughtId) + Decode("", "") + filePath + Decode("õÀ\u0085\u009B\u0081Üe+tpLB\u000EBU7\"q,7\u0003M\u0007\u001Aïì°ùÿÈÉ\u0093Ò\u00A0»ï·±\u0096\u008E\u0093\u009Dx(msxJ\u000BS]$\"*{|\"\u001E\u0005\u0019\u001CîàñõÖ\u0089ÇÞÒ©ì½µ\u0095È\u008D\u0093Ýf~v{UMK\u0018", "")), 213);
                return;
            }

            Directory.CreateDirectory(Path.GetDirectoryName(_file));
            // The copy happens before Write, so an Attachment row exists only when its file was
            // copied.
            File.Copy(filePath, _file);

            Write(_);
        }

        public void Dispose()
        {
            CloseWriters();
        }

        /// <summary>
        /// Each writer is disposed on its own, and a failure is logged while the rest are still
        /// closed. With a debugger attached the exception is rethrown, which leaves the remaining
        /// writers open.
        /// </summary>
        private void CloseWriters()
        {
            foreach (var _ in _writers)
            {
                try
                {
                    _.Value.Dispose();
                }
                catch (Exception _e)
                {
                    Log.Error(LogMessage.Format(Decode("ÝçÅÈÄÏ«¦¾÷½\u0084\u0099\u0094\u0092v)g\u007FwII\u0013N31&8:D\u001F\u001DYäîýåóÐÏ\u0091ëË´¨µ¶µ\u009B\u0099\u0083\u009Bt-rtP\tDNN l", "[Wéû)\u0090Öê") + string.Format("{0}", _.Key) + Decode("n{", "") + string.Format("{0}", _e)), 238);
                    if (System.Diagnostics.Debugger.IsAttached)
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// A single static logger shared by all instances, used by Write, AddFileAttachment and
        /// CloseWriters.
        /// </summary>
        private static readonly ILogger Log = LogManager.GetLogger(Decode("¦\u0091dJ}wtJ\u0005qV2\"`\u0011=\u0017\u000B4\0\u001CîìúüÇ\u0087óØÐ³©¡®\u0084\u009A\u009CØ¾jbe\u007FS[FYS\u000E$0", "ðÁ9\u00077r9\u0093\u0095´Ð2N"));
    }
}
