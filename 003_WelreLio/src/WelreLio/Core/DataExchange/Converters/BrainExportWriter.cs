/*
 * Writes a brain's entities as serialized records into one export file per entity type, and copies
 * or writes attachment files into the export folder. Construction opens every writer at once, and
 * Write routes each entity to the writer for its runtime type. Alongside writing, the class tracks
 * which normal thoughts were written and which thoughts are child targets of links, so
 * GetRootThoughtIds can be asked for once writing is done. Dispose or Reset must close the writers
 * so the files are flushed and released.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using WelreLio.Core.FilePaths;
using WelreLio.Core.Model;
using WelreLio.Drawing;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Core.DataExchange.Converters
{
    public sealed class BrainExportWriter : IDisposable
    {
        private readonly string _exportFolder;
        private readonly Action<string> _reportProgress;
        /// <summary>
        /// Counts every entity passed to Write, of any type, and drives the progress and log
        /// intervals.
        /// </summary>
        private int _writtenCount;

        public string SourceBrainFolder { get; }
        public Guid BrainId { get; }
        public string BrainName { get; }
        public IBrainFilePathResolver TargetPathResolver { get; }
        public IBrainFilePathResolver SourcePathResolver { get; }
        public List<Tuple<string, string, Guid>> UnresolvedLinks { get; }
        public HashSet<Guid> ThoughtIds { get; }

        /// <summary>
        /// Keyed by exact runtime type, so Write fails with KeyNotFoundException for any entity
        /// type not registered in OpenWriters, subclasses included.
        /// </summary>
        private readonly Dictionary<Type, StreamWriter> _writers = new Dictionary<Type, StreamWriter>();
        /// <summary>
        /// Holds the ThoughtIdB of every Child link written, which GetRootThoughtIds subtracts from
        /// ThoughtIds.
        /// </summary>
        private readonly HashSet<Guid> _childThoughtIds = new HashSet<Guid>();

        public BrainExportWriter(string brainName, Guid brainId, string exportFolder, IBrainFilePathResolverFactory pathResolverFactory, string sourceBrainFolder, Action<string> reportProgress)
        {
            BrainName = brainName;
            BrainId = brainId;
            SourceBrainFolder = sourceBrainFolder;
            _exportFolder = exportFolder;
            _reportProgress = reportProgress;
            // Both resolvers come from one factory, so source and target attachment paths follow
            // the same layout rooted at different folders.
            SourcePathResolver = pathResolverFactory.Create(sourceBrainFolder);
            TargetPathResolver = pathResolverFactory.Create(exportFolder);
            UnresolvedLinks = new List<Tuple<string, string, Guid>>();
            ThoughtIds = new HashSet<Guid>();
            // The export folder must already exist, or opening the first writer throws.
            OpenWriters();
        }

        private void OpenWriters()
        {
            // Passing false for append truncates any file left by an earlier export.
            _writers.Add(typeof(Thought), new StreamWriter(Path.Combine(_exportFolder, ExportFiles.Thoughts), false, ExportFiles.Encoding));
            _writers.Add(typeof(Link), new StreamWriter(Path.Combine(_exportFolder, ExportFiles.Links), false, ExportFiles.Encoding));
            _writers.Add(typeof(Attachment), new StreamWriter(Path.Combine(_exportFolder, ExportFiles.Attachments), false, ExportFiles.Encoding));
            _writers.Add(typeof(Modification), new StreamWriter(Path.Combine(_exportFolder, ExportFiles.Modifications), false, ExportFiles.Encoding));
            _writers.Add(typeof(CalendarEvent), new StreamWriter(Path.Combine(_exportFolder, ExportFiles.CalendarEvents), false, ExportFiles.Encoding));
            _writers.Add(typeof(NoteImage), new StreamWriter(Path.Combine(_exportFolder, ExportFiles.NoteImages), false, ExportFiles.Encoding));
            _writers.Add(typeof(Tag), new StreamWriter(Path.Combine(_exportFolder, ExportFiles.Tags), false, ExportFiles.Encoding));
            _writers.Add(typeof(Pin), new StreamWriter(Path.Combine(_exportFolder, ExportFiles.Pins), false, ExportFiles.Encoding));
            _writers.Add(typeof(Visit), new StreamWriter(Path.Combine(_exportFolder, ExportFiles.Visits), false, ExportFiles.Encoding));
            _writers.Add(typeof(BrainSetting), new StreamWriter(Path.Combine(_exportFolder, ExportFiles.BrainSettings), false, ExportFiles.Encoding));
            _writers.Add(typeof(ThoughtType), new StreamWriter(Path.Combine(_exportFolder, ExportFiles.ThoughtTypes), false, ExportFiles.Encoding));
        }

        public IReadOnlyCollection<Guid> GetRootThoughtIds()
        {
            // Roots are normal thoughts that no Child link points to: after writing thoughts A and
            // B and a Child link from A to B, only A is returned. The list is a snapshot, so later
            // writes don't change it.
            return new List<Guid>(ThoughtIds.Where(thoughtId => !_childThoughtIds.Contains(thoughtId))).AsReadOnly();
        }

        public void Write<T>(T entity) where T : BrainEntity
        {
            // Overwrites whatever brain id the entity carried, so every record ties to this
            // export's brain.
            entity.BrainId = BrainId;
            JsonExportSerializer.Serialize(entity, _writers[entity.GetType()]);
            if (entity is Thought thought)
            {
                // Only normal thoughts count toward roots, so other kinds are never reported by
                // GetRootThoughtIds.
                if (thought.Kind == ThoughtKind.Normal)
                {
                    ThoughtIds.Add(thought.Id);
                }
            }
            else if (entity is Link link)
            {
                if (link.Relation == LinkRelation.Child)
                {
                    _childThoughtIds.Add(link.ThoughtIdB);
                }
            }
            _writtenCount = _writtenCount + 1;
            // Progress is reported every 100 writes and logged every 1000, counted across all
            // entity types together.
            if (_writtenCount % 100 == 0)
            {
                _reportProgress(Decode("", "4°\u007FÊ\u001D»E\u0001'øYGÚÙ") + $"{_writtenCount:N0}" + Decode(".z~IORLL", "\u00ADdä\u0017<ìW¨Í"));
            }
            if (_writtenCount % 1000 == 0)
            {
                Log.Info(LogMessage.Create(entity.GetType().Name + Decode("\u0007d", "\\\u0004/\u00ADÍ") + $"{_writtenCount:#,#}", Array.Empty<object>()), 102);
            }
        }

        public void Reset()
        {
            _writtenCount = 0;
            // Writers must be closed before the folder is deleted, since they hold open handles on
            // the files inside it.
            CloseWriters();
            _writers.Clear();
            ThoughtIds.Clear();
            _childThoughtIds.Clear();
            UnresolvedLinks.Clear();
            // Deletes the whole folder recursively, including any attachment and note files
            // already copied or written, then recreates it empty.
            Directory.Delete(_exportFolder, true);
            Directory.CreateDirectory(_exportFolder);
            OpenWriters();
        }

        public Guid AddLink(Guid thoughtIdA, Guid thoughtIdB, LinkMeaning meaning = LinkMeaning.Normal, LinkRelation relation = LinkRelation.Child, string name = null, BrainColor? color = null, Guid? typeId = null, LinkKind kind = LinkKind.Normal)
        {
            Link link = Link.Create();
            // When either id is set, the link id is derived from both ids in order, so the same A
            // and B always give the same id, while B and A give a different one. When both are
            // empty, the id from Link.Create is kept.
            if (thoughtIdA != Guid.Empty || thoughtIdB != Guid.Empty)
            {
                link.Id = MapId(thoughtIdA.ToString() + thoughtIdB.ToString());
            }
            link.BrainId = BrainId;
            link.Meaning = meaning;
            link.Relation = relation;
            link.ThoughtIdA = thoughtIdA;
            link.ThoughtIdB = thoughtIdB;
            link.Kind = kind;
            if (typeId.HasValue)
            {
                link.TypeId = typeId.Value;
            }
            if (color.HasValue)
            {
                link.Color = color.Value;
            }
            if (!string.IsNullOrEmpty(name))
            {
                link.Name = name;
            }
            // Going through Write means a Child link here also marks thoughtIdB as a non-root.
            Write(link);
            return link.Id;
        }

        private static string Decode(string text, string key)
        {
            // The seed is the sum of the key's first four characters, so the key must have at
            // least four. Each character is then XORed with (seed + 7 × position) modulo 255; with
            // a seed of 300, position 0 uses 45 and position 2 uses 59.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public void AddNote(string noteText, Guid thoughtId)
        {
            // The recorded size is the note's character count, not its encoded byte length.
            Attachment attachment = new Attachment(BrainId, thoughtId, Attachment.ObjectType.Thought, AttachmentNames.GetNoteFileName(NoteType.Markdown), AttachmentNames.GetNoteFileName(NoteType.Markdown), (long)noteText.Length, DateTime.UtcNow, AttachmentType.InternalFile, 0);
            attachment.NoteType = NoteType.Markdown;
            string targetPath = TargetPathResolver.GetAttachmentFilePath(attachment);
            Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
            // WriteAllText overwrites an existing file at the target path.
            File.WriteAllText(targetPath, noteText);
            Write(attachment);
        }

        public Guid MapId(string key)
        {
            // Ids are derived from the brain id plus the key, so the same key in the same brain
            // maps to the same id on every export.
            return GuidUtil.CreateDeterministic(BrainId, key);
        }

        public Guid MapId(Guid id)
        {
            // An empty id stays empty, so an absent reference remains absent after mapping.
            if (id.Equals(Guid.Empty))
            {
                return Guid.Empty;
            }
            return GuidUtil.CreateDeterministic(BrainId, id.ToString());
        }

        public void AddExternalAttachment(string name, string location, Guid thoughtId, bool isUrl)
        {
            if (name.Length > 1024)
            {
                // Names over 1024 characters abort the call by throwing, rather than being
                // skipped.
                throw new Exception(Decode("kEW\u0019/!n!4\u0006J\u0014\0\u000BãÿúúÎ\u0089ååò¶ìº©Á\u009C\u0080\u0099Ýic}}\u000F", "·\u0082I\u00A0²Óý¬ "));
            }
            // No file is copied for external attachments. The size field holds the location's
            // length, and no modification time is recorded.
            Attachment attachment = new Attachment(BrainId, thoughtId, Attachment.ObjectType.Thought, name, location, location.Length, null, isUrl ? AttachmentType.ExternalUrl : AttachmentType.ExternalFile, 0);
            Write(attachment);
        }

        public void AddFileAttachment(string sourcePath, string name, long size, Guid thoughtId, bool isIcon)
        {
            // A missing source file is logged and skipped, and no attachment record is written for
            // it.
            if (!File.Exists(sourcePath))
            {
                Log.Error(LogMessage.Create(Decode("uZV_S#k&6@\u0004\u001C\u0010\u001D÷ï±ÙëÒÌ×Ó¯¬¾£þ\u0083\u0083\u0081Ú", "\u008Aqªz\u008DçÍZV") + $"{thoughtId}" + Decode("X\u0008ïùü»ÄÀÜÒ\u009E", "\u009Ca\u0002x;G¯\tT") + sourcePath + Decode("", "\u00994»ãØÃ\u001AÂ"), Array.Empty<object>()), 201);
                return;
            }
            Attachment attachment = new Attachment(BrainId, thoughtId, Attachment.ObjectType.Thought, name, name, size, new FileInfo(sourcePath).LastWriteTimeUtc, isIcon ? AttachmentType.Icon : AttachmentType.InternalFile, 0);
            attachment.IsIcon = isIcon;
            string targetPath = TargetPathResolver.GetAttachmentFilePath(attachment);
            // An existing target is logged and skipped instead of overwritten, so the first file
            // copied to a given path wins.
            if (File.Exists(targetPath))
            {
                Log.Error(LogMessage.Create(Decode("=12:\u008A\u00B2", "EVUWVU") + $"{thoughtId}" + Decode("\u0018ih}|wyWFHBK '(13893.=", "\u00A0ÆÑ¨§é¯Äv") + sourcePath + Decode("ÏÊ\u0093\u008Dt'o5zJFT\u0018H/9<{\u0016\u0001\u0015W\räáöºÏÉÂÓ\u009D¬ª¡ù\u0081\u008B\u009C\u0090\u009D`r2{EB@\u0015]'.4<qF,\0\u000FãêøúûËØ\u0093Í¨¤£ö³\u008B\u009FÒ\u009Bd(ldxE_W]n", "`bH\u008A-~\u0086\u0004F9ç\u00A0£¹ÅáïðcÜØðÓÚÐÓÊÎÉÒÙøø\u008DæùÛÑÞ³¼ÀÇ½Ã\u00AD±°/~12514,-4,3?*hfsxnir!b&VK\u001BA\u001C,.wøûÌÅß\u0087â\t\u001C\u0017µ¹\u0086¡ð¬\u0014\u0006J\u0014"), Array.Empty<object>()), 213);
                return;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
            // Copy is called without overwrite, which matches the existence check above.
            File.Copy(sourcePath, targetPath);
            Write(attachment);
        }

        public void Dispose()
        {
            CloseWriters();
        }

        private void CloseWriters()
        {
            foreach (var pair in _writers)
            {
                try
                {
                    // Disposing flushes any buffered records to disk.
                    pair.Value.Dispose();
                }
                catch (Exception ex)
                {
                    Log.Error(LogMessage.Create(Decode("", "Q\u0012¢I³ÝZ") + $"{pair.Key}" + Decode("\u0016\u0013", "ÏE\u0019ý") + $"{ex}", Array.Empty<object>()), 238);
                    if (Debugger.IsAttached)
                    {
                        // With a debugger attached, the error is rethrown and the remaining
                        // writers are left open; otherwise each failure is logged and closing
                        // continues.
                        throw;
                    }
                }
            }
        }

        private static readonly ILogger Log = LogManager.GetLogger(Decode("§\u0092gKbvwK\u0002pU3-a\u0012<\u0010\n7\u0001ãïïûûÆ\u0084ò×Ñ°¨¦¯\u0087\u009B\u0083Ù½icb~PZYXP\u000F#1", "Éà\u0007\n\b\u000F\u0003\f\u000F\u0003\r[¹²Å¶Ê\u00BE\u00AE¢Ö\u0012\u00EE"));
    }
}
