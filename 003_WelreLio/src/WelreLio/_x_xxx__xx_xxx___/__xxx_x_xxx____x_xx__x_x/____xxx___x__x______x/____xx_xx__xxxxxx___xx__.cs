/*
 * Exports the records of one brain into a directory as a set of per-type files. A StreamWriter is
 * opened for each of eleven record types, and every record passed to the generic write method is
 * stamped with the brain id and serialized into the writer for its runtime type. Helper methods
 * build link and attachment records, give links ids derived from their endpoint ids, and place
 * note text or copied files under paths from the output directory's resolver before writing the
 * record. While writing, thought ids and the child ids of parent-child links are collected, so the
 * thoughts that have no parent can be listed afterwards. The reset method closes the writers,
 * wipes and recreates the directory, and reopens them; Dispose closes them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using WelreLio._x__x_xxxxx__xxx_xx;
using WelreLio._x_x_xxx__xx__x_xxx_x___;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._x_xxx__xx_xxx___.__x_xxxxx_xx_xxx____xxx_;

namespace WelreLio._x_xxx__xx_xxx___.__xxx_x_xxx____x_xx__x_x.____xxx___x__x______x
{
    /// <summary>
    /// Owns the open writers, so it must be disposed (or reset) to flush and release the output
    /// files.
    /// </summary>
    public sealed class ____xx_xx__xxxxxx___xx__ : IDisposable
    {
        /// <summary>
        /// Output directory that receives the per-type files; it is deleted and recreated on reset.
        /// </summary>
        readonly string __xx_xx___x_xxxxx_x__xx_;
        readonly Action<string> ____x__xx_xx__xxx___xx_x;
        /// <summary>
        /// Count of records written since construction or the last reset, used only for progress
        /// reporting.
        /// </summary>
        int _xx_x_x_x_xx_x_________x = 0;

        public string __xxx_xx_xxxx_xxxxx_x__x { get; }
        public Guid _x_x_____xx_xx_x___x____ { get; }
        public string ____xxx___x_x_xxx____xxx { get; }

        public __x__xxx_xxxxxxxx_xxx_xx __x_xx___xx_x_x_xxxxxxx { get; }
        public __x__xxx_xxxxxxxx_xxx_xx _____x__x_xxxx_x__xxxx_x { get; }

        /// <summary>
        /// Transforms a string by XORing each character with a mask built from the key. The seed is
        /// the sum of the key's first four characters, truncated to a char. Because % binds tighter
        /// than ^, character i is XORed with (seed + i * 7) % 255; for example, with seed 300 and i
        /// = 2 the mask is 314 % 255 = 59. Applying the method twice with the same key gives back
        /// the input.
        /// </summary>
        static string _x_xx_____x_x__x___x_xx_(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public List<Tuple<string, string, Guid>> _x__x_x____xx__xx_xxx_ { get; }
        /// <summary>
        /// Ids of every written thought whose Kind is Thought; compared against the child set to
        /// find thoughts with no parent.
        /// </summary>
        public HashSet<Guid> __xx_x__xxxxx___xxxx { get; }

        /// <summary>
        /// One writer per record type; the write method looks records up here by exact runtime
        /// type.
        /// </summary>
        readonly Dictionary<Type, StreamWriter> _x__xxx_xxx___x__xxx_x__ = new Dictionary<Type, StreamWriter>();
        /// <summary>
        /// ThoughtIdB of every ParentChild link written, meaning every thought that has a parent.
        /// </summary>
        readonly HashSet<Guid> _x_xx_xx________x_x___xx = new HashSet<Guid>();

        public ____xx_xx__xxxxxx___xx__(string __xx___x__x____x_xxxx___, Guid __x_x___xxxxx__xxxx_xxxx, string _xx___xxx____xx_x_x_xx__, IBrainFilePathResolverFactory _x__x___xxxx_xx__xx__xx, string _xxx__x_x_xx_x_xx_x_x___, Action<string> _x_xxx_xx_xx_x_x_x____x)
        {
            ____xxx___x_x_xxx____xxx = __xx___x__x____x_xxxx___;
            _x_x_____xx_xx_x___x____ = __x_x___xxxxx__xxxx_xxxx;
            __xxx_xx_xxxx_xxxxx_x__x = _xxx__x_x_xx_x_xx_x_x___;
            __xx_xx___x_xxxxx_x__xx_ = _xx___xxx____xx_x_x_xx__;
            ____x__xx_xx__xxx___xx_x = _x_xxx_xx_xx_x_x_x____x;
            // Two resolvers are built from the same factory: this one for the directory in the
            // fifth argument, and the next one for the output directory, which the note and file
            // methods use to place content.
            _____x__x_xxxx_x__xxxx_x = _x__x___xxxx_xx__xx__xx._x__x__xx_______x_xx__x(_xxx__x_x_xx_x_xx_x_x___);
            __x_xx___xx_x_x_xxxxxxx = _x__x___xxxx_xx__xx__xx._x__x__xx_______x_xx__x(_xx___xxx____xx_x_x_xx__);
            _x__x_x____xx__xx_xxx_ = new List<Tuple<string, string, Guid>>();
            __xx_x__xxxxx___xxxx = new HashSet<Guid>();
            // Writers are opened last, after the output directory field is set, because their
            // paths are combined from it.
            _xxx____xx_x__xx_xxxxx_();
        }

        /// <summary>
        /// Opens the eleven per-type files with append set to false, so any existing files with
        /// those names are truncated. Calling this twice without clearing the dictionary throws,
        /// because Add rejects duplicate keys.
        /// </summary>
        void _xxx____xx_x__xx_xxxxx_()
        {
            _x__xxx_xxx___x__xxx_x__.Add(typeof(___xxxxx_x_xx___xx__xx_), new StreamWriter(Path.Combine(__xx_xx___x_xxxxx_x__xx_, __xxxx_x______xx_xx____x.____x__x_x___xx_x__x__), false, __xxxx_x______xx_xx____x._x_x_x_xx_x___x_xxx__xxx));
            _x__xxx_xxx___x__xxx_x__.Add(typeof(___xxx__xx_x_x_x_xxxx_x), new StreamWriter(Path.Combine(__xx_xx___x_xxxxx_x__xx_, __xxxx_x______xx_xx____x.__x_____x_xxx__x_x_xxx), false, __xxxx_x______xx_xx____x._x_x_x_xx_x___x_xxx__xxx));
            _x__xxx_xxx___x__xxx_x__.Add(typeof(_x___x___x_xxxx__xxxx__), new StreamWriter(Path.Combine(__xx_xx___x_xxxxx_x__xx_, __xxxx_x______xx_xx____x.__xx____xxxx_xx__xx_x___), false, __xxxx_x______xx_xx____x._x_x_x_xx_x___x_xxx__xxx));
            _x__xxx_xxx___x__xxx_x__.Add(typeof(_xxx______xxx_x__x__x__), new StreamWriter(Path.Combine(__xx_xx___x_xxxxx_x__xx_, __xxxx_x______xx_xx____x.____x_x_xx_x_xx_xx_x_xxx), false, __xxxx_x______xx_xx____x._x_x_x_xx_x___x_xxx__xxx));
            _x__xxx_xxx___x__xxx_x__.Add(typeof(_xxxx_x_xx___xxxxx_xxx), new StreamWriter(Path.Combine(__xx_xx___x_xxxxx_x__xx_, __xxxx_x______xx_xx____x._x__xx______xxx_x_x_xxxx), false, __xxxx_x______xx_xx____x._x_x_x_xx_x___x_xxx__xxx));
            _x__xxx_xxx___x__xxx_x__.Add(typeof(_x__xxx____xx________xx_), new StreamWriter(Path.Combine(__xx_xx___x_xxxxx_x__xx_, __xxxx_x______xx_xx____x._x_xxxx_x__xxx__xx___x_), false, __xxxx_x______xx_xx____x._x_x_x_xx_x___x_xxx__xxx));
            _x__xxx_xxx___x__xxx_x__.Add(typeof(_xxx_xx_xxxxx____x___x), new StreamWriter(Path.Combine(__xx_xx___x_xxxxx_x__xx_, __xxxx_x______xx_xx____x.___x__xxx__xx_xx_x__x_x), false, __xxxx_x______xx_xx____x._x_x_x_xx_x___x_xxx__xxx));
            _x__xxx_xxx___x__xxx_x__.Add(typeof(___x_____x__x___x_xx_x), new StreamWriter(Path.Combine(__xx_xx___x_xxxxx_x__xx_, __xxxx_x______xx_xx____x.__x_x_xxxx_xxx__xxx__xxx), false, __xxxx_x______xx_xx____x._x_x_x_xx_x___x_xxx__xxx));
            _x__xxx_xxx___x__xxx_x__.Add(typeof(_x___xx_x_xx_xx_x____x_x), new StreamWriter(Path.Combine(__xx_xx___x_xxxxx_x__xx_, __xxxx_x______xx_xx____x.____xx__x__x__x__x_xxx_), false, __xxxx_x______xx_xx____x._x_x_x_xx_x___x_xxx__xxx));
            _x__xxx_xxx___x__xxx_x__.Add(typeof(__x_____xx_xx_x__x_x_xx_), new StreamWriter(Path.Combine(__xx_xx___x_xxxxx_x__xx_, __xxxx_x______xx_xx____x._x__x_xx___x_xxx__xx___), false, __xxxx_x______xx_xx____x._x_x_x_xx_x___x_xxx__xxx));
            _x__xxx_xxx___x__xxx_x__.Add(typeof(__x_x_xxx_x__xxxxx_xx_xx), new StreamWriter(Path.Combine(__xx_xx___x_xxxxx_x__xx_, __xxxx_x______xx_xx____x._x_xx___x__xx__x____x_x), false, __xxxx_x______xx_xx____x._x_x_x_xx_x___x_xxx__xxx));
        }

        public IReadOnlyCollection<Guid> __x__x__x_xxxxx_xx___x__()
        {
            // Thoughts never seen as a child, such as roots. The result is copied into a new list,
            // so later writes do not change a collection that was already returned.
            return new List<Guid>(__xx_x__xxxxx___xxxx.Where(_x_x_xx_xx______xxx_x_x_ => !_x_xx_xx________x_x___xx.Contains(_x_x_xx_xx______xxx_x_x_))).AsReadOnly();
        }

        /// <summary>
        /// Writes one record. The lookup uses GetType(), not T, so a record whose runtime type is
        /// not one of the eleven registered types throws KeyNotFoundException even when it
        /// satisfies the constraint.
        /// </summary>
        public void __xxx_____xxxx_x_x_xxxx<T>(T _x_x__x__xxx_x_xx_____) where T : __xxx_xx________xx_x__xx
        {
            // The brain id is overwritten on every record before serializing, so callers need not
            // set it.
            _x_x__x__xxx_x_xx_____.BrainId = _x_x_____xx_xx_x___x____;
            ____xxx____xx__xx___x_x._xxx_x___xx______xx__x_(_x_x__x__xxx_x_xx_____, _x__xxx_xxx___x__xxx_x__[_x_x__x__xxx_x_xx_____.GetType()]);
            if (_x_x__x__xxx_x_xx_____ is ___xxxxx_x_xx___xx__xx_ _x_x_x__xx___x_xxxx_x)
            {
                if (_x_x_x__xx___x_xxxx_x.Kind == __x_xx_____x___xx_x____x.Thought)
                {
                    __xx_x__xxxxx___xxxx.Add(_x_x_x__xx___x_xxxx_x.Id);
                }
            }
            else if (_x_x__x__xxx_x_xx_____ is ___xxx__xx_x_x_x_xxxx_x _xx___x______xx_x_xx____x)
            {
                if (_xx___x______xx_x_xx____x.Relation == __x_xx____x_xx__x_xx_.ParentChild)
                {
                    _x_xx_xx________x_x___xx.Add(_xx___x______xx_x_xx____x.ThoughtIdB);
                }
            }

            // At multiples of 1000 both reports fire, because those counts are also multiples of
            // 100.
            _xx_x_x_x_xx_x_________x++;
            if (_xx_x_x_x_xx_x_________x % 100 == 0)
            {
                // Every 100 records the running count, formatted with group separators, goes to
                // the progress callback.
                ____x__xx_xx__xxx___xx_x(_x_xx_____x_x__x___x_xx_("Î×ÃÐß²»ª²ý", "E8¯qà\u0016\u001A{") + $"{_xx_x_x_x_xx_x_________x:N0}" + _x_xx_____x_x__x___x_xx_("Ükix|CS]", ""));
            }
            if (_xx_x_x_x_xx_x_________x % 1000 == 0)
            {
                // Every 1000 records the logger gets the record's type name and the count.
                __x__x__xxxxxx_xx__x__x_.__xxx___x_x_x_xxxxx__xxx(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(_x_x__x__xxx_x_xx_____.GetType().Name + _x_xx_____x_x__x___x_xx_("KX", "\t\u00A0²\u0015KýY\u0001è") + $"{_xx_x_x_x_xx_x_________x:#,#}", Array.Empty<object>()));
            }
        }

        /// <summary>
        /// Restarts the export from an empty directory. The writers are closed before the directory
        /// is deleted so their files are flushed and released. The dictionary is cleared before
        /// reopening because the open step uses Add. The thought and child sets are not cleared
        /// here.
        /// </summary>
        public void __x___xxx__xxx_xx_xx___x()
        {
            _xx_x_x_x_xx_x_________x = 0;

            ___xxx____xxx_x_x_x_xxxx();
            _x__xxx_xxx___x__xxx_x__.Clear();
            Directory.Delete(__xx_xx___x_xxxxx_x__xx_, true);
            Directory.CreateDirectory(__xx_xx___x_xxxxx_x__xx_);
            _xxx____xx_x__xx_xxxxx_();
        }
        /// <summary>
        /// Builds and writes a link between two thoughts. By default it is a Child/ParentChild link
        /// of kind Normal, so it also marks the second thought as having a parent. Optional values
        /// are applied only when given, and the name only when it is non-empty.
        /// </summary>
        public Guid ___xx___xx_xx___x_x_(Guid _x_xx___x_x_xxx__xxx_x_x, Guid _xxx___x____x____xxxx___, _xxx__xxx__x_____x__xx__ __xxxx_x__x__xx_x_xxxxx = _xxx__xxx__x_____x__xx__.Child, __x_xx____x_xx__x_xx_ _xxx_xx_xx_xxxx_xx_____ = __x_xx____x_xx__x_xx_.ParentChild, string _x___xxxx__x__x__xx__x = null, _xx__xxx__x___xx_xx___? _x__xx____x__xxxx__x___x = null, Guid? ____xxxxxxxxxx_x_xx__x = null, __xx_x_xx___xx___x ____x_xxxxxxx_xxxxx__xxx = __xx_x_xx___xx___x.Normal)
        {
            ___xxx__xx_x_x_x_xxxx_x link = ___xxx__xx_x_x_x_xxxx_x._xxxx_____xxx__xx__x_();
            // When at least one endpoint is set, the id is derived from the two endpoint strings
            // concatenated in order A then B. The same pair always gives the same id, while the
            // reversed pair gives a different one. With both endpoints empty, the id from the
            // factory method is kept.
            if (_x_xx___x_x_xxx__xxx_x_x != Guid.Empty || _xxx___x____x____xxxx___ != Guid.Empty)
            {
                link.Id = _xx___x___xx_x_x_____x_x(_x_xx___x_x_xxx__xxx_x_x.ToString() + _xxx___x____x____xxxx___.ToString());
            }
            link.BrainId = _x_x_____xx_xx_x___x____;
            link.Meaning = __xxxx_x__x__xx_x_xxxxx;
            link.Relation = _xxx_xx_xx_xxxx_xx_____;
            link.ThoughtIdA = _x_xx___x_x_xxx__xxx_x_x;
            link.ThoughtIdB = _xxx___x____x____xxxx___;
            link.Kind = ____x_xxxxxxx_xxxxx__xxx;
            if (____xxxxxxxxxx_x_xx__x.HasValue)
            {
                link.TypeId = ____xxxxxxxxxx_x_xx__x.Value;
            }
            if (_x__xx____x__xxxx__x___x.HasValue)
            {
                link._x___xxxx__xx_x_xx___x = _x__xx____x__xxxx__x___x.Value;
            }
            if (!string.IsNullOrEmpty(_x___xxxx__x__x__xx__x))
            {
                link.Name = _x___xxxx__x__x__xx__x;
            }

            __xxx_____xxxx_x_x_xxxx(link);

            return link.Id;
        }

        /// <summary>
        /// Saves note text as a Text note attachment on the given thought. The length recorded is
        /// the string's character count. The file is written before the record, so if the write
        /// fails, no record refers to missing content.
        /// </summary>
        public void _______xx____x_xxxxx_(string __x_x_xx__x_x____x__x_, Guid _xx___xx____xxx__x___x)
        {
            _x___x___x_xxxx__xxxx__ attachment = new _x___x___x_xxxx__xxxx__(_x_x_____xx_xx_x___x____, _xx___xx____xxx__x___x, _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.Note, ___x___xx_x_x__x_xx_x_x._xxxx__x_xxxxx_x_____xx(__xxx_____xxx_xxx_x_x___.Text), ___x___xx_x_x__x_xx_x_x._xxxx__x_xxxxx_x_____xx(__xxx_____xxx_xxx_x_x___.Text), __x_x_xx__x_x____x__x_.Length, DateTime.UtcNow, __x_xx_xxxx___x_x_____x_.UserEnvironmentChange, 0);
            attachment.NoteType = __xxx_____xxx_xxx_x_x___.Text;
            string _x______xxx___x__xx_x_ = __x_xx___xx_x_x_xxxxxxx._xx____x____x____xx_xx_x(attachment);
            // The resolved path may point into a subfolder that does not exist yet.
            Directory.CreateDirectory(Path.GetDirectoryName(_x______xxx___x__xx_x_));
            File.WriteAllText(_x______xxx___x__xx_x_, __x_x_xx__x_x____x__x_);
            __xxx_____xxxx_x_x_xxxx(attachment);
        }

        /// <summary>
        /// Derives an id from the brain id and a string, so the same input always gives the same id
        /// within one brain.
        /// </summary>
        public Guid _xx___x___xx_x_x_____x_x(string _x_xxx_x___xx_x_xx_x__x) => _x_x_x_x_xxxxxxx__xxx___._xxxx_x_x_xx__x_xxx_xx__(_x_x_____xx_xx_x___x____, _x_xxx_x___xx_x_xx_x__x);
        /// <summary>
        /// Guid.Empty maps to itself instead of being hashed, so an unset reference stays unset.
        /// </summary>
        public Guid _xx___x___xx_x_x_____x_x(Guid _x_xxx_x___xx_x_xx_x__x) => _x_xxx_x___xx_x_xx_x__x.Equals(Guid.Empty) ? Guid.Empty : _x_x_x_x_xxxxxxx__xxx___._xxxx_x_x_xx__x_xxx_xx__(_x_x_____xx_xx_x___x____, _x_xxx_x___xx_x_xx_x__x.ToString());

        /// <summary>
        /// Writes a note attachment record without writing any content. The first string is capped
        /// at 1024 characters, the length recorded is that of the second string, and the timestamp
        /// is left at default. The flag chooses between the delete and plain user change kinds.
        /// </summary>
        public void ___xxxxxxx__xxx_xx__xx_x(string _xxxx____x__x_x______, string _xxxxx_xx_xxx_xxx_x__x, Guid _x_xxx_xx__x__x__xx_x_x_, bool _____xxxx_xx_____xx_xx__)
        {
            if (_xxxx____x__x_x______.Length > 1024)
            {
                throw new Exception(_x_xx_____x_x__x___x_xx_("YsA\u000B]_`3&0|\u0006\u0012\u0005\u001D\rèìø»÷ûüÄ\u009E¬¿ó®\u008E\u0087Ï\u009A\u0092kk=", "´ºOW$²pÏ3\u008F¡ÇÛ\u0086A"));
            }
            _x___x___x_xxxx__xxxx__ attachment = new _x___x___x_xxxx__xxxx__(_x_x_____xx_xx_x___x____, _x_xxx_xx__x__x__xx_x_x_, _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.Note, _xxxx____x__x_x______, _xxxxx_xx_xxx_xxx_x__x, _xxxxx_xx_xxx_xxx_x__x.Length, default, _____xxxx_xx_____xx_xx__ ? __x_xx_xxxx___x_x_____x_.UserDeleteChange : __x_xx_xxxx___x_x_____x_.UserChange, 0);
            __xxx_____xxxx_x_x_xxxx(attachment);
        }

        /// <summary>
        /// Copies an existing file into the output tree as a note attachment, optionally marked as
        /// an icon. The length comes from the caller and is not measured here, and the timestamp is
        /// the source file's last write time in UTC.
        /// </summary>
        public void _xx____xxx__x_xxxxx(string _xxx_xx_x_x_x_xxx___x__, string _xx___x_x__x__x___xx_x, long __xx_xxx_x_x_xx_xx__xx__, Guid __x____xxx_xxx_xx_xxxx_x, bool ___xxx_xxx___xx___x_xxxx)
        {
            // A missing source file is logged and skipped, and no record is written.
            if (!File.Exists(_xxx_xx_x_x_x_xxx___x__))
            {
                __x__x__xxxxxx_xx__x__x_.__xxx__xxxxxxx_x___x____(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(_x_xx_____x_x__x___x_xx_("", "") + $"{__x____xxx_xxx_xx_xxxx_x}" + _x_xx_____x_x__x___x_xx_("", "") + _xxx_xx_x_x_x_xxx___x__ + _x_xx_____x_x__x___x_xx_("\u0093æ¯¡¯Â\u009D\u0098\u0092Þ`dx~\u0002M_RMe\"<.A\r\u0017\u001F\u000Eð¥²ØÔÓÏÖÔ®¯¿¬ÿ\u0091\u0084\u0098\u0097#d~l?DH\u0014X0,1#;\u0001B", "BVu±®\u0081"), Array.Empty<object>()));
                return;
            }

            _x___x___x_xxxx__xxxx__ attachment = new _x___x___x_xxxx__xxxx__(_x_x_____xx_xx_x___x____, __x____xxx_xxx_xx_xxxx_x, _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.Note, _xx___x_x__x__x___xx_x, _xx___x_x__x__x___xx_x, __xx_xxx_x_x_xx_xx__xx__, new FileInfo(_xxx_xx_x_x_x_xxx___x__).LastWriteTimeUtc, ___xxx_xxx___xx___x_xxxx ? __x_xx_xxxx___x_x_____x_.IconChange : __x_xx_xxxx___x_x_____x_.UserEnvironmentChange, 0);
            attachment.IsIcon = ___xxx_xxx___xx___x_xxxx;
            string _x______xxx___x__xx_x_ = __x_xx___xx_x_x_xxxxxxx._xx____x____x____xx_xx_x(attachment);
            // An existing destination is logged and skipped, since File.Copy without overwrite
            // would throw on it; the first file copied to a given path wins.
            if (File.Exists(_x______xxx___x__xx_x_))
            {
                __x__x__xxxxxx_xx__x__x_.__xxx__xxxxxxx_x___x____(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(_x_xx_____x_x__x___x_xx_("", "") + $"{__x____xxx_xxx_xx_xxxx_x}" + _x_xx_____x_x__x___x_xx_("", "\u008BÉã³K\u0008Mê") + _xxx_xx_x_x_x_xxx___x__ + _x_xx_____x_x__x___x_xx_("\u007Fz\u0003\u001D\u001BV\u001C¤íûõÅ\u0087ÙÜÈ«ê¥°ºÆ\u009E\u0095\u0096f*\u007FyrC\r\\Z1i1;,\0\r\u0017\u0003¡êêóó\u0084ÊÖÝ¥£àõ\u009D\u0097\u009E\u0090\u009Bhjk{h\u0003]XTSf#;/B\u000B\u0015W\u001D÷éòîÄÌ\u0081", "Ùæî£Ü"), Array.Empty<object>()));
                return;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(_x______xxx___x__xx_x_));
            File.Copy(_xxx_xx_x_x_x_xxx___x__, _x______xxx___x__xx_x_);
            // The record is written only after the copy succeeds.
            __xxx_____xxxx_x_x_xxxx(attachment);
        }

        /// <summary>
        /// Shared by all instances; its name is built by the string transform above.
        /// </summary>
        private static readonly ILogger __x__x__xxxxxx_xx__x__x_ = _x___x_xx___x____x_xxx__.__x_x____xxxx____xx__xx_(_x_xx_____x_x__x___x_xx_("k.(\u0016)\u0003\0\u001EY=êþö´åÉÛ×ø¼¨º¸\u008E\u0080\u008BÛ¿ked|RSKGOm\t>6)\u0003\u001F\u0007\u0012íçÚøü", "\u001DóGæm¤à"));

        public void Dispose() => ___xxx____xxx_x_x_x_xxxx();

        /// <summary>
        /// Each writer is disposed in its own try, so a failure on one is logged and the loop goes
        /// on to the next. With a debugger attached, the exception is rethrown instead, so the
        /// failure shows up there.
        /// </summary>
        void ___xxx____xxx_x_x_x_xxxx()
        {
            foreach (var _x__xxx_xxx___x__xxx_x__Item in _x__xxx_xxx___x__xxx_x__)
            {
                try { _x__xxx_xxx___x__xxx_x__Item.Value.Dispose(); }
                catch (Exception _x_x__x__xxx_x_xx_____)
                {
                    __x__x__xxxxxx_xx__x__x_.__xxx__xxxxxxx_x___x____(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(_x_xx_____x_x__x___x_xx_("", "") + $"{_x__xxx_xxx___x__xxx_x__Item.Key}" + _x_xx_____x_x__x___x_xx_("\u008B\u0098", "") + $"{_x_x__x__xxx_x_xx_____}", Array.Empty<object>()));
                    if (Debugger.IsAttached) throw;
                }
            }
        }
    }
}
