/*
 * Streams entries for one brain into a fixed set of per-type export files and records the
 * attachment files that go with them. The constructor builds a source and a target path resolver,
 * then opens one StreamWriter per concrete entry type in the export folder. Every entry goes
 * through Write, which stamps the brain id, serializes to the writer for its runtime type, and
 * tracks which File-kind thoughts are targeted by a MustHave link. CreateLink, AddNote,
 * AddExternalAttachment and AddFileAttachment build entries, and the last two kinds place files
 * under the target resolver's paths before calling Write. Reset wipes the folder and the counters
 * and reopens the writers, and Dispose closes them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Sys._xxx__x__xx_xx_xx__xx_x;
namespace WelreLio._xxxxx_xxxx__x_xx____x._xxx_x_xx___xxx__x______.___xx___xx_x___x_x___x_
{
    /// <summary>
    /// Holds open StreamWriters from construction onward, so callers must Dispose it to flush and
    /// release the export files.
    /// </summary>
    public sealed class BrainDiskUtil : IDisposable
    {
        /// <summary>
        /// Initialised with the type, so Unscramble runs before any instance exists.
        /// </summary>
        private static readonly WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__.ILogger Logger = WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xxxx__x____x____xxx_x_.____xxxxx_x__x_x_xx__xx(Unscramble("©miQh@AA\u0018~+97w$\u0006\u001A\u00149ûéùùñÁÈ\u009Aø\u00AD§¦²¬\u0091\u0089\u0081\u0089,J\u007Fyh@^@S.&\u00059?", "õ\u0018\râ\u00A0"));
        /// <summary>
        /// Root for both the per-type files and TargetPathResolver; Reset deletes it recursively
        /// and recreates it empty.
        /// </summary>
        private readonly string _exportFolder;
        /// <summary>
        /// Called directly on every hundredth entry, so a null callback throws there.
        /// </summary>
        private readonly Action<string> _progress;
        /// <summary>
        /// Counts Write calls since construction or the last Reset; it drives the progress and log
        /// intervals.
        /// </summary>
        private int _entryCount;
        public string SourceBrainFolder { get; }
        public Guid BrainId { get; }
        public string BrainName { get; }
        public WelreLio._xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_._x__x_xx__x___xx_xx_x__x TargetPathResolver { get; }
        public WelreLio._xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_._x__x_xx__x___xx_xx_x__x SourcePathResolver { get; }
        /// <summary>
        /// Within this class it is only cleared, by Reset.
        /// </summary>
        public List<Tuple<string, string, Guid>> Mappings { get; }
        /// <summary>
        /// Ids of thoughts written with Kind File; compared against _linkedThoughtIds by
        /// GetUnlinkedFileEntryIds.
        /// </summary>
        public HashSet<Guid> FileEntryIds { get; }
        /// <summary>
        /// Keyed by exact runtime type, so Write throws KeyNotFoundException for any entry type not
        /// registered in OpenWriters, including subclasses of a registered type.
        /// </summary>
        private readonly Dictionary<Type, StreamWriter> _writers = new Dictionary<Type, StreamWriter>();
        /// <summary>
        /// ThoughtIdB values of every MustHave link written; ThoughtIdA is not recorded.
        /// </summary>
        private readonly HashSet<Guid> _linkedThoughtIds = new HashSet<Guid>();
        /// <summary>
        /// Opens all writers immediately, so the export folder must already exist, and any existing
        /// export files there are truncated.
        /// </summary>
        public BrainDiskUtil
        (
            string brainName,
            Guid brainId,
            string exportFolder,
            WelreLio._xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_.IBrainFilePathResolverFactory resolverFactory,
            string sourceBrainFolder,
            Action<string> progress
        )
        {
            this.BrainName = brainName;
            this.BrainId = brainId;
            this.SourceBrainFolder = sourceBrainFolder;
            this._exportFolder = exportFolder;
            this._progress = progress;
            // Both resolvers come from the same factory method; only the root folder differs.
            this.SourcePathResolver = resolverFactory.__x_xx_x___xxxxx_(sourceBrainFolder);
            this.TargetPathResolver = resolverFactory.__x_xx_x___xxxxx_(exportFolder);
            this.Mappings = new List<Tuple<string, string, Guid>>();
            this.FileEntryIds = new HashSet<Guid>();
            this.OpenWriters();
        }
        /// <summary>
        /// Each file is opened with append false, so it starts empty. Dictionary.Add throws on a
        /// duplicate type, so a second call needs _writers cleared first, as Reset does.
        /// </summary>
        private void OpenWriters()
        {
            this._writers.Add(typeof(WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x), new StreamWriter(Path.Combine(this._exportFolder, __xx_x__x_xx_x__xx__xx._xxxx_x_______xxxxx__xx), false, __xx_x__x_xx_x__xx__xx.__x_xx_x_x_xx__xx____x__));
            this._writers.Add(typeof(WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__xxxx__xxx__xx_xxx_xx_x), new StreamWriter(Path.Combine(this._exportFolder, __xx_x__x_xx_x__xx__xx.__xx__x_x_x_x__x__xxxx), false, __xx_x__x_xx_x__xx__xx.__x_xx_x_x_xx__xx____x__));
            this._writers.Add(typeof(WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x), new StreamWriter(Path.Combine(this._exportFolder, __xx_x__x_xx_x__xx__xx._xxx__xx_x__x_xxxxx_xxx_), false, __xx_x__x_xx_x__xx__xx.__x_xx_x_x_xx__xx____x__));
            this._writers.Add(typeof(WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__x_xx__x__xx__xxxx_x_xx), new StreamWriter(Path.Combine(this._exportFolder, __xx_x__x_xx_x__xx__xx._____xxxx__xx_xx__x____x), false, __xx_x__x_xx_x__xx__xx.__x_xx_x_x_xx__xx____x__));
            this._writers.Add(typeof(WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._____x____xx__xxxxxx_), new StreamWriter(Path.Combine(this._exportFolder, __xx_x__x_xx_x__xx__xx._xxxx_xx_xx_xxxx__x_x_x_), false, __xx_x__x_xx_x__xx__xx.__x_xx_x_x_xx__xx____x__));
            this._writers.Add(typeof(WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__xxx__x____xxxx_xxx__), new StreamWriter(Path.Combine(this._exportFolder, __xx_x__x_xx_x__xx__xx._x_xx___x_x_x__xx__xx__), false, __xx_x__x_xx_x__xx__xx.__x_xx_x_x_xx__xx____x__));
            this._writers.Add(typeof(WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__x___x____xx__xxxx_), new StreamWriter(Path.Combine(this._exportFolder, __xx_x__x_xx_x__xx__xx._________xxx__x_xx____x_), false, __xx_x__x_xx_x__xx__xx.__x_xx_x_x_xx__xx____x__));
            this._writers.Add(typeof(WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__x__xxx_xx_x_x_xxxxxxxx), new StreamWriter(Path.Combine(this._exportFolder, __xx_x__x_xx_x__xx__xx.___xx___xxxxx___x___xxx_), false, __xx_x__x_xx_x__xx__xx.__x_xx_x_x_xx__xx____x__));
            this._writers.Add(typeof(WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__x___xx_xxxxxx__xx___x_), new StreamWriter(Path.Combine(this._exportFolder, __xx_x__x_xx_x__xx__xx.__x_x___xx_x_x__xxxxx__), false, __xx_x__x_xx_x__xx__xx.__x_xx_x_x_xx__xx____x__));
            this._writers.Add(typeof(WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xxxxx_x____x_x_x__xxxx), new StreamWriter(Path.Combine(this._exportFolder, __xx_x__x_xx_x__xx__xx.__x__xx__x_x_xxxx__x_x_), false, __xx_x__x_xx_x__xx__xx.__x_xx_x_x_xx__xx____x__));
            this._writers.Add(typeof(WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x___x__x_xxxx_x__x___), new StreamWriter(Path.Combine(this._exportFolder, __xx_x__x_xx_x__xx__xx.__xxx_x____x_x_xxx______), false, __xx_x__x_xx_x__xx__xx.__x_xx_x_x_xx__xx____x__));
        }
        /// <summary>
        /// Computed at query time, so the order in which thoughts and links were written does not
        /// matter. Example: file ids {A, B} and one MustHave link with ThoughtIdB = A gives [B].
        /// The result is a snapshot list and later writes do not change it.
        /// </summary>
        public IReadOnlyCollection<Guid> GetUnlinkedFileEntryIds()
        {
            return (from id in this.FileEntryIds
                    where !this._linkedThoughtIds.Contains(id)
                    select id).ToList().AsReadOnly();
        }
        public void Write<T>(T entry) where T : WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xx___x_x_x_x__xx_xx____
        {
            // Overwrites any BrainId the caller set, so every serialized line carries this
            // instance's brain id.
            entry.BrainId = this.BrainId;
            _xxx____x__x__xxxxxxxxxx._x__x_xx____x_xxxx_x_x(entry, this._writers[entry.GetType()]);
            if (entry is WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x thought)
            {
                // Only File-kind thoughts are tracked; other kinds are written but not recorded.
                if (thought.Kind == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_x____xxxxx__x_x_x_x.File)
                {
                    // The Id is read through a cast to another entry type, which throws
                    // InvalidCastException if the thought is not that type.
                    this.FileEntryIds.Add(((WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___xx___x___x_x_x___x_)thought).Id);
                }
            }
            else if (entry is WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__xxxx__xxx__xx_xxx_xx_x link)
            {
                // Only MustHave links count as linking their B side; other relations are written
                // without tracking.
                if (link.Relation == WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__x_x___x_x_xxxx_.MustHave)
                {
                    this._linkedThoughtIds.Add(link.ThoughtIdB);
                }
            }
            this._entryCount++;
            // Example: at entry 100, 200 and so on progress is reported; at 1000, 2000 and so on
            // the log entry below is written as well.
            if (this._entryCount % 100 == 0)
            {
                this._progress(Unscramble("ößÛØ§º£²ºÅ", "") + this._entryCount.ToString("N0") + Unscramble("X\u0010äçñøÖÚ", "ÖÁ\u0005Úr"));
            }
            if (this._entryCount % 1000 == 0)
            {
                Logger._x_____xx______xx_x__x_x(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(entry.GetType().Name + Unscramble("KX", "v\u000CE©å") + this._entryCount.ToString("#,#"), Array.Empty<object>()), 102);
            }
        }
        /// <summary>
        /// Writers are closed before the folder is deleted because open file handles can block
        /// deletion on Windows. The dictionary is cleared before OpenWriters because Add would
        /// throw on the existing keys, and the folder is recreated because StreamWriter needs the
        /// directory to exist.
        /// </summary>
        public void Reset()
        {
            this._entryCount = 0;
            this.FileEntryIds.Clear();
            this._linkedThoughtIds.Clear();
            this.Mappings.Clear();
            this.CloseWriters();
            this._writers.Clear();
            Directory.Delete(this._exportFolder, true);
            Directory.CreateDirectory(this._exportFolder);
            this.OpenWriters();
        }
        /// <summary>
        /// XORs each character with a mask built from the sum of the first four key characters plus
        /// seven per position, so it reads key[0] to key[3] unconditionally.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // XOR binds looser than %, so the mask is (seed + i * 7) % 255. Example: a seed of
                // 300 gives mask 45 at i = 0 and 52 at i = 1.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// Defaults to an IsIt, MustHave, Thought-kind link. Because the entry goes through Write,
        /// a MustHave link also marks thoughtIdB as linked for GetUnlinkedFileEntryIds. Returns the
        /// Id actually written.
        /// </summary>
        public Guid CreateLink(Guid thoughtIdA, Guid thoughtIdB, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_xxxxx__x_x_x_x_x_x meaning = WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_xxxxx__x_x_x_x_x_x.IsIt, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__x_x___x_x_xxxx_ relation = WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__x_x___x_x_xxxx_.MustHave, string name = null, WelreLio._x_____xx_x___x_x_xx_._____x____xx_xxxxxxxxx_? color = null, Guid? typeId = null, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.____xxx__xx_x_xxxxxx_xx kind = WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.____xxx__xx_x_xxxxxx_xx.Thought)
        {
            WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__xxxx__xxx__xx_xxx_xx_x link = WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__xxxx__xxx__xx_xxx_xx_x._x_x_x__x____x____x();
            // When both ids are empty the Id keeps whatever the factory method assigned.
            if (thoughtIdA != Guid.Empty || thoughtIdB != Guid.Empty)
            {
                // The two Guids are joined in their default string form, so the same ordered pair
                // always gives the same MapId input, while swapping A and B gives a different one.
                link.Id = this.MapId(thoughtIdA.ToString() + thoughtIdB);
            }
            link.BrainId = this.BrainId;
            link.Meaning = meaning;
            link.Relation = relation;
            link.ThoughtIdA = thoughtIdA;
            link.ThoughtIdB = thoughtIdB;
            link.Kind = kind;
            // Optional values overwrite the link's fields only when supplied; an empty name counts
            // as not supplied.
            if (typeId.HasValue)
            {
                link.TypeId = typeId.Value;
            }
            if (color.HasValue)
            {
                link.__x_______x_x__x__xxxxx = color.Value;
            }
            if (!string.IsNullOrEmpty(name))
            {
                link.Name = name;
            }
            this.Write(link);
            return link.Id;
        }
        public void AddNote(string text, Guid thoughtId)
        {
            // Size is text.Length in characters, not the byte length of the file written. The time
            // is the current UTC time.
            WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x attachment = new WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x(this.BrainId, thoughtId, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______.NoteDisk, WelreLio._xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_.__xxx___x_xxxxxxx_x_x__.__x___x_xxxx___xxx_x_x__(WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.______x__x_x_x_x__xx___.Text), WelreLio._xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_.__xxx___x_xxxxxxx_x_x__.__x___x_xxxx___xxx_x_x__(WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.______x__x_x_x_x__xx___.Text), text.Length, new DateTime?(DateTime.UtcNow), WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x.Public, 0.0);
            attachment.NoteType = WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.______x__x_x_x_x__xx___.Text;
            // The file is written before the entry, so if writing throws, no attachment entry is
            // serialized.
            string path = this.TargetPathResolver.___xxxxxx_xxxxx_x_x_x_(attachment);
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Overwrites any file already at the resolved path.
            File.WriteAllText(path, text);
            this.Write(attachment);
        }
        public Guid MapId(string source)
        {
            return WelreLio._x_x_xxx__x____x_xx_xx._x__x_xx_x_x_xx____xxxxx._x_xx_x_x_x__x_x_x_xx_x(this.BrainId, source);
        }
        /// <summary>
        /// An empty Guid stays empty instead of being mapped, so absent references stay absent.
        /// </summary>
        public Guid MapId(Guid source)
        {
            if (source.Equals(Guid.Empty))
            {
                return Guid.Empty;
            }
            return WelreLio._x_x_xxx__x____x_xx_xx._x__x_xx_x_x_xx____xxxxx._x_xx_x_x_x__x_x_x_xx_x(this.BrainId, source.ToString());
        }
        /// <summary>
        /// No file is copied; only the location is stored. The size field receives name.Length and
        /// no timestamp is set. Visibility is Shared or Private depending on isShared.
        /// </summary>
        public void AddExternalAttachment(string location, string name, Guid thoughtId, bool isShared)
        {
            // Locations over 1024 characters throw before anything is written; a null location
            // throws NullReferenceException here.
            if (location.Length > 1024)
            {
                throw new Exception(Unscramble("", "UøF\u0096ð'"));
            }
            WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x attachment = new WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x(this.BrainId, thoughtId, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______.NoteDisk, location, name, name.Length, null, isShared ? WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x.Shared : WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x.Private, 0.0);
            this.Write(attachment);
        }
        /// <summary>
        /// Copies a local file into the target layout and records it. Both the location and the
        /// name fields receive name, and icons get Hidden visibility. A missing source or an
        /// existing target is logged and skipped without writing an entry.
        /// </summary>
        public void AddFileAttachment(string sourcePath, string name, long size, Guid thoughtId, bool isIcon)
        {
            if (!File.Exists(sourcePath))
            {
                Logger.___x__xx___xxxxxxx_x____(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(Unscramble("", "") + thoughtId.ToString() + Unscramble("Øwnz}<EC]]\u001F", "ÅX\u0089Q¬ãpwx9") + sourcePath + Unscramble("", ""), Array.Empty<object>()), 192);
                return;
            }
            // The timestamp is the source file's last write time in UTC, not the time of the copy.
            WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x attachment = new WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x(this.BrainId, thoughtId, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______.NoteDisk, name, name, size, new DateTime?(new FileInfo(sourcePath).LastWriteTimeUtc), isIcon ? WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x.Hidden : WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x.Public, 0.0);
            attachment.IsIcon = isIcon;
            string path = this.TargetPathResolver.___xxxxxx_xxxxx_x_x_x_(attachment);
            // An existing file is left untouched, and skipping here also keeps File.Copy below
            // from throwing on an existing destination.
            if (File.Exists(path))
            {
                Logger.___x__xx___xxxxxxx_x____(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(Unscramble("", "üÏÝ,Ì¬\u000Bö") + thoughtId.ToString() + Unscramble("", "") + sourcePath + Unscramble("GR\u001Bõó®ô¼ÅÃÝÝ\u009F±¤\u00A0³Â\u009D\u0098\u0092Þuly~\u0002GQZ[e$2)A\t\u0003\u0004\u0018åïë¹ÂÂËÛ\u009C¢®µ½»ÈÍµ\u008FwkrprCC@\u001B5 <;~\u000B\u0003\u0007Zãí¯õïÁÊÆÜ¤é", ""), Array.Empty<object>()), 204);
                return;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.Copy(sourcePath, path);
            this.Write(attachment);
        }
        /// <summary>
        /// Only closes the writers, which flushes them; counters, id sets and mappings are left as
        /// they are.
        /// </summary>
        public void Dispose()
        {
            this.CloseWriters();
        }
        /// <summary>
        /// Each writer is disposed inside its own try block, so one failure does not keep the rest
        /// open. Failures are logged and rethrown only while a debugger is attached. The dictionary
        /// is not cleared here; Reset does that itself.
        /// </summary>
        private void CloseWriters()
        {
            foreach (KeyValuePair<Type, StreamWriter> writer in this._writers)
            {
                try
                {
                    writer.Value.Dispose();
                }
                catch (Exception ex)
                {
                    Logger.___x__xx___xxxxxxx_x____(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(Unscramble("áÓÑÜ°³§º²Ã\u0089\u0090\u008Dgoz5kKC]]\u001F2?-2\u000C\u000EP\u0003\u0011¥èúéÑÇÜÓ\u009D\u0097¿\u00A0¼\u0081\u008A¹\u0087\u0095pn`9FH\\\u0015H::4x", "<tX\u009BaMé") + writer.Key + Unscramble("gD", "") + ex, Array.Empty<object>()), 229);
                    if (System.Diagnostics.Debugger.IsAttached)
                    {
                        throw;
                    }
                }
            }
        }
    }
}
