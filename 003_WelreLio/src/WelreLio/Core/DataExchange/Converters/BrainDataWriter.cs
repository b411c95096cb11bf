/*
 * Writes a brain's entities into a set of export files in an output folder, with one StreamWriter
 * per entity type opened at construction. Write stamps each entity with this brain's id and
 * serializes it to the writer for its runtime type. It also records normal thoughts and child-link
 * targets, so GetRootThoughtIds can return the normal thoughts that no child link points to.
 * Helper methods build links, notes and attachments, placing note text or copied files under the
 * target path resolver before writing their records. Reset discards everything written and reopens
 * empty files, and Dispose closes the writers so buffered output reaches disk.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Calendar;
using WelreLio.Core.Model;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Core.DataExchange.Converters
{
    public sealed class BrainDataWriter : IDisposable
    {
        /// <summary>
        /// Folder holding the export files; Reset deletes it recursively and recreates it.
        /// </summary>
        private readonly string _outputFolder;
        /// <summary>
        /// Receives a progress message each time the entity count reaches a multiple of 100.
        /// </summary>
        private readonly Action<string> _reportProgress;

        /// <summary>
        /// Entities passed to Write since construction or the last Reset.
        /// </summary>
        private int _entityCount;
        public string SourceFolder { get; }
        public Guid BrainId { get; }

        /// <summary>
        /// The seed is the sum of the key's first four characters, so the key needs at least four
        /// characters. Each character is XORed with a mask that shifts by position, and applying
        /// the method twice with the same key restores the input.
        /// </summary>
        private static string Decrypt(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // For position 3 the mask is (seed + 21) % 255, so equal input characters at
                // different positions come out different.
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }
            return new string(chars);
        }
        public string BrainName { get; }
        public Files.BrainFilePathResolver TargetPathResolver { get; }
        public Files.BrainFilePathResolver SourcePathResolver { get; }

        /// <summary>
        /// Tuples held for a later pass; this class only clears them, in Reset.
        /// </summary>
        public List<Tuple<string, string, Guid>> DeferredEntries { get; }
        /// <summary>
        /// Ids of every Thought of kind Normal passed to Write.
        /// </summary>
        public HashSet<Guid> NormalThoughtIds { get; }

        /// <summary>
        /// Keyed by exact runtime type, so only the eleven types registered in OpenWriters can be
        /// written; any other type makes Write's lookup throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<Type, System.IO.StreamWriter> _writers = new Dictionary<Type, System.IO.StreamWriter>();

        /// <summary>
        /// ThoughtIdB of every link written with relation Child.
        /// </summary>
        private readonly HashSet<Guid> _childThoughtIds = new HashSet<Guid>();

        /// <summary>
        /// Opens every export file immediately, so the output folder must already exist, or
        /// StreamWriter throws DirectoryNotFoundException.
        /// </summary>
        public BrainDataWriter(string brainName, Guid brainId, string outputFolder, Files.IBrainFilePathResolverFactory pathResolverFactory, string sourceFolder, Action<string> reportProgress)
        {
            BrainName = brainName;
            BrainId = brainId;
            SourceFolder = sourceFolder;
            _outputFolder = outputFolder;
            _reportProgress = reportProgress;

            SourcePathResolver = pathResolverFactory.Create(sourceFolder);
            TargetPathResolver = pathResolverFactory.Create(outputFolder);

            DeferredEntries = new List<Tuple<string, string, Guid>>();
            NormalThoughtIds = new HashSet<Guid>();

            OpenWriters();
        }

        /// <summary>
        /// Append is false, so any existing export file is truncated. Dictionary.Add throws on a
        /// repeated type, so _writers must be empty before this runs.
        /// </summary>
        private void OpenWriters()
        {
            _writers.Add(typeof(Thought), new System.IO.StreamWriter(System.IO.Path.Combine(_outputFolder, ExportFiles.ThoughtsFileName), false, ExportFiles.FileEncoding));
            _writers.Add(typeof(Link), new System.IO.StreamWriter(System.IO.Path.Combine(_outputFolder, ExportFiles.LinksFileName), false, ExportFiles.FileEncoding));
            _writers.Add(typeof(Attachment), new System.IO.StreamWriter(System.IO.Path.Combine(_outputFolder, ExportFiles.AttachmentsFileName), false, ExportFiles.FileEncoding));
            _writers.Add(typeof(Pin), new System.IO.StreamWriter(System.IO.Path.Combine(_outputFolder, ExportFiles.PinsFileName), false, ExportFiles.FileEncoding));
            _writers.Add(typeof(BrainSetting), new System.IO.StreamWriter(System.IO.Path.Combine(_outputFolder, ExportFiles.SettingsFileName), false, ExportFiles.FileEncoding));
            _writers.Add(typeof(CalendarEvent), new System.IO.StreamWriter(System.IO.Path.Combine(_outputFolder, ExportFiles.EventsFileName), false, ExportFiles.FileEncoding));
            _writers.Add(typeof(Modification), new System.IO.StreamWriter(System.IO.Path.Combine(_outputFolder, ExportFiles.ModificationsFileName), false, ExportFiles.FileEncoding));
            _writers.Add(typeof(ThoughtAccess), new System.IO.StreamWriter(System.IO.Path.Combine(_outputFolder, ExportFiles.AccessFileName), false, ExportFiles.FileEncoding));
            _writers.Add(typeof(Bookmark), new System.IO.StreamWriter(System.IO.Path.Combine(_outputFolder, ExportFiles.BookmarksFileName), false, ExportFiles.FileEncoding));
            _writers.Add(typeof(Location), new System.IO.StreamWriter(System.IO.Path.Combine(_outputFolder, ExportFiles.LocationsFileName), false, ExportFiles.FileEncoding));
            _writers.Add(typeof(UserSetting), new System.IO.StreamWriter(System.IO.Path.Combine(_outputFolder, ExportFiles.UserSettingsFileName), false, ExportFiles.FileEncoding));
        }

        /// <summary>
        /// Only reflects entities written so far, so call it after all links are written. If normal
        /// thoughts A and B are written along with a child link A→B, only A is returned. Order
        /// follows HashSet enumeration.
        /// </summary>
        public IReadOnlyCollection<Guid> GetRootThoughtIds()
        {
            return NormalThoughtIds.Where(thoughtId => !_childThoughtIds.Contains(thoughtId)).ToList().AsReadOnly();
        }

        public void Write<T>(T entity) where T : BrainEntity
        {
            // Overwrites any brain id the caller set, so every record belongs to this writer's
            // brain.
            entity.BrainId = BrainId;
            EntitySerializer.Serialize(entity, _writers[entity.GetType()]);
            // Tracking runs after serialization, so an entity whose serialization throws is
            // neither tracked nor counted.
            if (entity is Thought thought)
            {
                if (thought.Kind == ThoughtKind.Normal) NormalThoughtIds.Add(thought.Id);
            }
            else if (entity is Link link)
            {
                // Only side B of a child link is marked; side A stays eligible as a root.
                if (link.Relation == LinkRelation.Child) _childThoughtIds.Add(link.ThoughtIdB);
            }
            _entityCount = _entityCount + 1;
            // At 100, 200 and so on a progress message is sent; at multiples of 1000 this and the
            // log line below both fire.
            if ((_entityCount % 100) == 0) _reportProgress(Decrypt("", "RÌM}\u0015\u0002²ñ}") + string.Format("{0:N0}", _entityCount) + Decrypt("\u0002FR][&8 ", ""));
            if ((_entityCount % 1000) == 0) Log.Info(LogMessage.Format(entity.GetType().Name + Decrypt("\"?", "") + String.Format("{0:#,#}", _entityCount)));
        }

        /// <summary>
        /// Discards all output, including copied notes and attachments, by deleting the folder.
        /// Writers are closed first so their file handles are released before the delete.
        /// </summary>
        public void Reset()
        {
            _entityCount = 0;
            NormalThoughtIds.Clear();
            _childThoughtIds.Clear();
            DeferredEntries.Clear();
            CloseWriters();
            // Must be emptied before OpenWriters, whose Add calls throw on existing keys.
            _writers.Clear();
            System.IO.Directory.Delete(_outputFolder, true);
            System.IO.Directory.CreateDirectory(_outputFolder);
            OpenWriters();
        }
        /// <summary>
        /// Builds a link, fills only the optional fields that were supplied, writes it and returns
        /// its id.
        /// </summary>
        public Guid AddLink(Guid thoughtIdA, Guid thoughtIdB,
          LinkMeaning meaning = LinkMeaning.Normal,
          LinkRelation relation = LinkRelation.Child,
          string name = null, CalendarDate? date = null, Guid? typeId = null,
          LinkKind kind = LinkKind.Normal)
        {
            Link link = Link.Create();
            // If either end is non-empty, the id comes from A's text followed by B's. The same
            // pair therefore yields the same input whatever the meaning or relation, while
            // swapping A and B changes it. If both ends are empty, the id from Link.Create is
            // kept.
            if ((thoughtIdA != Guid.Empty) || (thoughtIdB != Guid.Empty)) link.Id = MakeId(thoughtIdA.ToString() + thoughtIdB.ToString());
            link.BrainId = BrainId;
            link.Meaning = meaning;
            link.Relation = relation;
            link.ThoughtIdA = thoughtIdA;
            link.ThoughtIdB = thoughtIdB;
            link.Kind = kind;
            if (typeId.HasValue) link.TypeId = typeId.Value;
            if (date.HasValue) link.Date = date.Value;
            if (!string.IsNullOrEmpty(name)) link.Name = name;
            Write(link);
            return link.Id;
        }

        /// <summary>
        /// Saves the text as a Markdown file at the path the target resolver picks, then writes its
        /// attachment record. The recorded size is the character count, not the byte count, and
        /// null text throws at Length.
        /// </summary>
        public void AddNote(string noteText, Guid thoughtId)
        {
            Attachment note = new Attachment(BrainId, thoughtId, Attachment.SourceKind.Thought, Files.NoteFiles.GetFileName(NoteType.Markdown), Files.NoteFiles.GetFileName(NoteType.Markdown), noteText.Length, DateTime.UtcNow, AttachmentType.InternalFile);
            note.NoteType = NoteType.Markdown;
            string path = TargetPathResolver.GetFilePath(note);
            // Ensures the parent folder exists; WriteAllText replaces any file already at that
            // path.
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            System.IO.File.WriteAllText(path, noteText);
            Write(note);
        }

        /// <summary>
        /// Id derived through GuidHelper from this brain's id and the given text.
        /// </summary>
        public Guid MakeId(string text)
        {
            return GuidHelper.Create(BrainId, text);
        }

        /// <summary>
        /// Guid.Empty stays empty, so a missing reference stays missing; any other id is re-derived
        /// from its string form.
        /// </summary>
        public Guid MakeId(Guid id)
        {
            if (id.Equals(Guid.Empty)) return Guid.Empty;
            return GuidHelper.Create(BrainId, id.ToString());
        }

        /// <summary>
        /// Writes only a record, without copying any file. Locations longer than 1024 characters
        /// throw before anything is written, and the size field receives name.Length.
        /// </summary>
        public void AddExternalAttachment(string location, string name, Guid sourceId, bool isUrl)
        {
            if (location.Length > 1024) throw new Exception(Decrypt("\u00180\0L\u001C\u001C¡üçó½ÁÓÆÜ²¦\u00A0´°Ã¿£´s'gf<WE^\u0018S)#3u", "2\u0095LCÎôâî"));
            Attachment attachment = new Attachment(BrainId, sourceId, Attachment.SourceKind.Thought, location, name, name.Length, null, isUrl ? AttachmentType.Url : AttachmentType.ExternalFile);
            Write(attachment);
        }

        /// <summary>
        /// Copies the file into the export, then writes its record. If the source is missing or the
        /// target already exists, it logs an error and returns without telling the caller.
        /// </summary>
        public void AddFileAttachment(string sourcePath, string fileName, long size, Guid sourceId, bool isIcon)
        {
            if (!System.IO.File.Exists(sourcePath))
            {
                Log.Error(LogMessage.Format(Decrypt("", "õM\u000B÷3Å7´CR") + string.Format("{0}", sourceId) + Decrypt("", "a²-\u0098vñ(X·úË") + sourcePath + Decrypt("èë°¬\u0094Ç\u009A\u009D\u0099$m{uE\u0007JZY0j?7+F\u0008\u000C\u0012ñý¾·ßÑØÒÙ©¥ª¸©Ä\u009C\u009B\u0095m(ayi\u0004IW\u0019#5+4(\u0006\u000E_", "ªG\u0081Q:»\u009B")));
                return;
            }
            // The timestamp is the source file's last write time in UTC.
            Attachment attachment = new Attachment(BrainId, sourceId, Attachment.SourceKind.Thought, fileName, fileName, size, new System.IO.FileInfo(sourcePath).LastWriteTimeUtc, isIcon ? AttachmentType.Icon : AttachmentType.InternalFile);
            attachment.IsIcon = isIcon;
            string path = TargetPathResolver.GetFilePath(attachment);
            // File.Copy is called without overwrite, so this check turns a name collision into a
            // logged skip instead of an exception.
            if (System.IO.File.Exists(path))
            {
                Log.Error(LogMessage.Format(Decrypt("h13868F\u0019\u001B[áûõöêÀ\u008CòÎµ©¬¾°\u0081\u0085\u0086Ùgg}6", "") + string.Format("{0}", sourceId) + Decrypt("", "ÕX\u008D\u007Fº±Ã") + sourcePath + Decrypt("\t\u000CQO5h.v;\r\u0007\u0017Y÷îúý¼×ÂÔ\u0098Ì§\u00A0±û\u008C\u0088\u009D\u0092Þnlg;CEBR_!5s8\u0004\r\u0001V\u001Càï÷ý\u008E\u0087ïÁÈ¢©¹µº\u0088\u0099Ô\u008Cjf}8qIY\u0014Y'i3%;\u0004\u0018\u0016\u001E¯", "")));
                return;
            }
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            // Copying before Write means a record is written only for a file that was copied.
            System.IO.File.Copy(sourcePath, path);
            Write(attachment);
        }

        /// <summary>
        /// Closes and flushes the writers but leaves _writers filled.
        /// </summary>
        public void Dispose()
        {
            CloseWriters();
        }

        /// <summary>
        /// Each writer is disposed in its own try block, so one failure does not stop the rest from
        /// closing. With a debugger attached the exception is rethrown, which ends the loop.
        /// </summary>
        private void CloseWriters()
        {
            foreach (var writer in _writers)
            {
                try
                {
                    writer.Value.Dispose();
                }
                catch (Exception e)
                {
                    Log.Error(LogMessage.Format(Decrypt("ßÙËÊÆÉ\u00AD¤¼ù\u0083\u0086\u009B\u0092\u0094p+eqIKK\u0015H13868F\u0019\u001B[æàãçñÖÉ\u0093éµºª·°³\u0099\u009B\u008Ddz/prV\u000BF@0\"n", "Õ·}\u008FÊ\u0089@") + writer.Key + Decrypt("\u0094\u0095", "") + e));
                    if (System.Diagnostics.Debugger.IsAttached) throw;
                }
            }
        }

        /// <summary>
        /// Shared by Write for periodic counts and by the attachment and close paths for errors.
        /// </summary>
        private static readonly ILogger Log = LogManager.GetLogger(Decrypt("", ""));
    }
}
