/*
 * Reads a fixed-layout big-endian table file: a header of column entries followed by equal-size
 * records. The directory must be set and a table opened first; opening fills _entries and derives
 * _recordCount from the bytes left after the header divided by GetRecordSize. Each record reader
 * walks _entries in header order, reads a two-byte presence flag and then either decodes the value
 * into the object it is building or steps past it with SkipEntry, so successive calls move through
 * the records in order on the shared _reader. Columns are recognised by comparing upper-cased
 * names against constants produced by Unscramble. Most item readers return null when no id was
 * read, and copy the creation time into a missing modification time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using WelreLio;
using ThoughtData = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_;
using LinkData = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x______x__x_x_xx_x_xxx_;
using AttachmentData = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x;
using AttachmentType = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x;
using StampedItem = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_x_xx___xxxx_x_x_x_x;
using IdentifiedItem = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___x___xxx__xx___x__xx_;
using TimestampedItem = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxx_____xxxx_xx_xx_____;
using ThoughtKind = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xxx_x__x_xx___xxx_x___;
using ThoughtTypeInfo = WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx._xx_x_x_x_x_x__xxx_x__x_.__xxxx_x__xx_x_x_x__x
{
    public partial class __x______x_x_xx_____xx : _xx_x_xx_x__x___x_xx__x_
    {
        /// <summary>
        /// ReadString drops this character, which strips the padding from fixed-width string
        /// fields.
        /// </summary>
        private const char NullChar = '\0';

        /// <summary>
        /// Opened by the table-open method and shared by every record reader, so the stream
        /// position is the only cursor into the records.
        /// </summary>
        private BinaryReader _reader;

        /// <summary>
        /// Set from the base path; used to open tables, to list numbered files and to read text
        /// files by index.
        /// </summary>
        private string _directory;

        /// <summary>
        /// The column layout in file order; the record readers depend on this order matching the
        /// byte layout of each record.
        /// </summary>
        private List<TableEntry> _entries;

        private int _recordCount;

        /// <summary>
        /// Decides which of two colour fields the thought reader fills from the same colour column.
        /// </summary>
        private bool _useMapColor;

        public void _____x_xxxx__xxxx__x_x_(bool value) { _useMapColor = value; }

        public int __xx_x____xx_xx_x_x__x_x() { return _recordCount; }

        /// <summary>
        /// Only stores the combined path; it does not check that the folder exists and always
        /// returns true.
        /// </summary>
        public bool _xx___xxx_x_x__x__x_____(string basePath)
        {
            _directory = Path.Combine(basePath, Unscramble("åüôõÍõÒÜÝ¤", "Aßëzi#\u0001óº7"));
            return true;
        }

        /// <summary>
        /// Closes any reader left from an earlier table before opening the next one, so the
        /// previous file handle is released. GetFile throws when the file is missing. After
        /// ReadEntries, the stream sits at the first record.
        /// </summary>
        public void ___xxxxx_x__x_x_____(string name)
        {
            _x__xxxx_xxx_xxx__xx_x_();

            FileInfo fileInfo = GetFile(_directory, name + Unscramble("û¨\u0081\u0086", "9;J\u0017t-ZÀ¿G"));

            _reader = new BinaryReader(
                File.Open(fileInfo.FullName,FileMode.Open, FileAccess.Read, FileShare.Read),
                FileEncoding);

            _entries = ReadEntries(_reader);

            long lHeaderEndPos = _reader.BaseStream.Position;

            int    iStringTableEntrySize = GetRecordSize(_entries);
            // Integer division drops any trailing partial record. For example, a 10,000-byte file
            // with three columns ends its header at 4 + 3 × 136 = 412; with a 38-byte record size,
            // (10000 − 412) / 38 = 252.
            _recordCount = (int)((fileInfo.Length - lHeaderEndPos) / iStringTableEntrySize);
        }

        /// <summary>
        /// Reads one record and keeps only three known columns. Two of them start at -1 so a caller
        /// can tell when the column was absent or flagged empty; the third is converted through a
        /// helper.
        /// </summary>
        public _xx__xx__xx_xxx_xx___x_ ____x_x_xxxxx__x__x____x()
        {
            _xx__xx__xx_xxx_xx___x_ metaData = new _xx__xx__xx_xxx_xx___x_();

            metaData._x_xxxx_____xx___x__xxxx = -1;
            metaData._x_x_xx__x__xxxxxx__ = -1;

            foreach (TableEntry entry in _entries)
            {
                // A zero flag marks an empty value, but its bytes are still present because every
                // record has the same size (GetRecordSize counts each value's width regardless of
                // the flag), so they must be skipped rather than left in the stream.
                if (BigEndian.ReadInt16(_reader) == 0)
                {
                    SkipEntry(entry, _reader);
                    continue;
                }

                // The file's column name is upper-cased before the comparison, so the case used in
                // the header does not matter.
                if (entry.Name.ToUpper() == Unscramble("+)8<ÃÓÚÌÌæ", "ChîÉsø¤<\u0008"))
                {
                    metaData.__xxxx__x____x___x____ = ___x________xx_x__x_xxxx(BigEndian.ReadInt32(_reader));
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("\u0094\u0093\u007E", "O\u0096ª\u0097X¤Ê:"))
                {
                    metaData._x_xxxx_____xx___x__xxxx = BigEndian.ReadInt32(_reader);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("¿L]BNWa", "Dï\u001CªÅ0¶y\u00AD\u0084"))
                {
                    metaData._x_x_xx__x__xxxxxx__ = BigEndian.ReadInt32(_reader);
                    continue;
                }
                else
                {
                    SkipEntry(entry, _reader);
                }
            }//for each
            return metaData;
        }


        /// <summary>
        /// Builds one thought from the current record. kind starts as Normal and becomes Relation
        /// only when a particular string column is non-empty. The type info is created after the
        /// loop because the kind and the flag it needs can come from any column position.
        /// </summary>
        public _xxxx_x_xx__x__xx_x___ ____x_x_____x__x__xx_x(Guid brainId)
        {
            _xxxx_x_xx__x__xx_x___ thought = new _xxxx_x_xx__x__xx_x___();

            thought.____x_xxxxxxx_____xx_x_ = new ThoughtData();

            ThoughtKind kind = ThoughtKind.Normal;

            foreach (TableEntry entry in _entries)
            {
                if (BigEndian.ReadInt16(_reader) == 0)
                {
                    SkipEntry(entry, _reader);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("\u008C\u0088", ""))
                {
                    thought._xx_x__x__xxxxx_xx_xx_x_ = BigEndian.ReadInt32(_reader);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("l\u0000l", "\u0008e\u0002o\u004F\u0011\u00B5<,"))
                {
                    // The trimmed text is converted together with brainId to form the Id. When the
                    // same text also parses as a Guid, it is stored in a second field as well;
                    // otherwise that field is left unchanged.
                    string			idText = BigEndian.ReadString(_reader, entry.Length).Trim();

                    ((IdentifiedItem)thought.____x_xxxxxxx_____xx_x_).Id =
                        __xxx__x_x_xxx__xx_xx_xx.__x___xxxx___xxx_x_x__x_.
                        _xx__x___xxxx____x__x_x_(brainId, idText);

                    Guid permanentId;
                    if (Guid.TryParse(idText, out permanentId))
                    {
                        thought._____x__x_xxx__x________ = permanentId;
                    }

                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("\u000D\u0011\u000A", "\u00EA\u00D2\u00D5\u00F2\u00DE\u00E5\u0003\u0218\u0237"))
                {
                    thought.____x_xxxxxxx_____xx_x_.Name = BigEndian.ReadString(_reader, entry.Length);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("\u0006\u001E\u0016\u001B5! 89Åß×Íéêë", "\u0091È!É\u00AD6·"))
                {
                    ((TimestampedItem)thought.____x_xxxxxxx_____xx_x_).CreationDateTime = BigEndian.ReadDateTime(_reader);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("×ÉÒÖìçëÿû\u008D\u0088\u0093\u008D©¨\u00A0±½PNFPmb", "L÷øH\u0085"))
                {
                    ((TimestampedItem)thought.____x_xxxxxxx_____xx_x_).ModificationDateTime = BigEndian.ReadDateTime(_reader);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("L\u007Fcwn\u0012\r\u0011\u0003\u001B!-'?ÕÁÂÓ", "VÖ\u009CUÐßàexV-"))
                {
                    ((TimestampedItem)thought.____x_xxxxxxx_____xx_x_).SyncUpdateDateTime = new Nullable<DateTime>(BigEndian.ReadDateTime(_reader));
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("¯¿¥¹IY@^lmqc{\u0011\u0005\u001E\u001F", "Ó¬\u0005d{Ied\u00014¦¼T\u0083Ë"))
                {
                    // The nullable date fields stay null when the column is absent or flagged
                    // empty, whereas a present but unreadable date becomes a non-null
                    // DateTime.MinValue.
                    thought.____x_xxxxxxx_____xx_x_.ForgottenDateTime = new Nullable<DateTime>(BigEndian.ReadDateTime(_reader));
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("", ""))
                {
                    thought._xxx_xxxx_____xxx____x_ = new Nullable<DateTime>(BigEndian.ReadDateTime(_reader));
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("", ""))
                {
                    thought.____x_xxxxxxx_____xx_x_.ActivationDateTime = new Nullable<DateTime>(BigEndian.ReadDateTime(_reader));
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("\u00C1\u00C1\u0153\u0160\u0166\u0166\u0132\u0149\u016C\u016E\u0165\u0170\u0156\u00EF\u00EA\u00E6\u0171\u0167\u0153\u015C\u0173\u0172\u014E\u016C\u016F\u015D\u0153\u014C", ""))
                {
                    thought.____x_xxxxxxx_____xx_x_.LinksModificationDateTime = new Nullable<DateTime>(BigEndian.ReadDateTime(_reader));
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("\0\u000B\u001B\u000F\r!", "\u0008ñsÓ®¥þ"))
                {
                    thought.____x_xxxxxxx_____xx_x_.ACType = BigEndian.ReadInt32(_reader);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("\u001D\u000860 2", "\u009B51R"))
                {
                    // The stored int is mapped to the kind through a helper rather than cast
                    // directly.
                    thought.____x_xxxxxxx_____xx_x_.Kind = _xx_xx_xx__x_x_x___x_xx_(BigEndian.ReadInt32(_reader));
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("]Xmg`vj\r", "U\u0090iÄ$ZØ6û!"))
                {
                    // Only whether the string is empty matters here; its content is discarded and
                    // only affects kind, which is used at the end.
                    string str=BigEndian.ReadString(_reader, entry.Length);
                    if (!string.IsNullOrEmpty(str))
                    {
                        kind = ThoughtKind.Relation;
                    }
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("èêðü\u008C", "|\u001C¼O\u009B\u00AD\"À!\u009B8Hb"))
                {
                    thought.____x_xxxxxxx_____xx_x_.Label = BigEndian.ReadString(_reader, entry.Length);
                    continue;
                }
                else 
                if (entry.Name.ToUpper() == Unscramble("AF\\XL", "§Â>YSe\u0012Ú_7#G."))
                {
                    // The same int is converted once and goes to only one of the two colour
                    // fields; the other keeps whatever it held before.
                    if (_useMapColor)
                    {
                        thought.____x_xxxxxxx_____xx_x_._xxxxx____xxxx_xxx_xxx_ = __x_x__xxxx_xxx_x_xx_xxx(BigEndian.ReadInt32(_reader));
                    }
                    else
                    {
                        thought.____x_xxxxxxx_____xx_x_.__xxxx__xx_x_______xxxx_ = __x_x__xxxx_xxx_x_xx_xxx(BigEndian.ReadInt32(_reader));
                    }
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("¾DO[_ef`bx\u0017\u0008\u001D\u000C.3", "èJ¡)Ó\u0081«\u0008mX"))
                {
                    // Any value above zero counts as true, so zero and negative values both give
                    // false.
                    thought._xx__x____x_xx__xx__x = BigEndian.ReadInt32(_reader) > 0;
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("\u0090\u00C1\u00B8\u00B1\u00AE\u00C6\u00BABbAMK", "\"\u0011\u0093×±ë"))
                {
                    // Named here but handled the same way as unknown columns: the bytes are passed
                    // over.
                    SkipEntry(entry, _reader);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("\u00EF\u0121\u00EC\u0118\u010A\u011B\u010F\u011E\u00A5\u0096\u0094\u009D\u0092\u0084\u0091\u0081NSTOQYXQTUhFHIQPFMKI", "PK\u007F\u0083Tà¥gê"))
                {
                    SkipEntry(entry, _reader);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("ÁÈÓßÛáïüö\u008E\u009A", "\u0018³\u000F§\nÑè¨±¹"))
                {
                    SkipEntry(entry, _reader);
                    continue;
                }
                else
                {
                    SkipEntry(entry, _reader);
                }
            }//for each

            // A null result covers a missing id column, a zero flag, and a conversion that yielded
            // Guid.Empty; in each case the rest of the record was still consumed, so the next call
            // starts on the next record.
            if (((IdentifiedItem)thought.____x_xxxxxxx_____xx_x_).Id == default(Guid)) { return null; }

            if (((TimestampedItem)thought.____x_xxxxxxx_____xx_x_).ModificationDateTime == DateTime.MinValue)
            { //Preventing huge wrong date
                ((TimestampedItem)thought.____x_xxxxxxx_____xx_x_)
                    .ModificationDateTime =
                    ((TimestampedItem)thought.____x_xxxxxxx_____xx_x_).CreationDateTime;
            }

            // Built here rather than inside the loop so that both kind and the flag read at the
            // matching column are final.
            thought.____x_xxxxxxx_____xx_x_._x__xxxxxxx_xx_xx_x_x_x =
                    new ThoughtTypeInfo._x_xx___xx__x___xxx_x__(kind, "", 0, thought._xx__x____x_xx__xx__x, false, 0, (string)null);

            return thought;
        }


        /// <summary>
        /// Builds one link from the current record in the same flag-then-value pattern. Several int
        /// columns are copied as they are, while kind, relation and meaning pass through conversion
        /// helpers. The result is null when no usable id was read.
        /// </summary>
        public ____xxxxx___x_xx_xxxx__x ___xxxx_x_____xx___xxx(Guid brainId)
        {
            ____xxxxx___x_xx_xxxx__x link = new ____xxxxx___x_xx_xxxx__x();
            link._xx___xx____xx_x_x__x__ = new LinkData();

            foreach (TableEntry entry in _entries)
            {
                if (BigEndian.ReadInt16(_reader) == 0)
                {
                    SkipEntry(entry, _reader);
                    continue;
                }

                else if (entry.Name.ToUpper() == Unscramble("}\u007F", "\u0010B¦;\u0008^"))
                {
                    link.___xx_x_xxx____x______ = BigEndian.ReadInt32(_reader);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("ÿê\u008F\u0089", "\u0008ÚB\u0093"))
                {
                    ((IdentifiedItem)link._xx___xx____xx_x_x__x__).Id =
                        BigEndian.ReadGuid(brainId, _reader, entry.Length);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("hln", ""))
                {
                    link.__x___xx_xx_xxx_xx_____x = BigEndian.ReadInt32(_reader);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("LHQ", "\u0080º¿\nC\u009C"))
                {
                    link.__xxx__x__x______xxx_x_ = BigEndian.ReadInt32(_reader);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("ª¢²¿RD[Ufhdrj\u000C\u0001\u0016", "\u00FB\u00B7\u00F7\u00C7\u0038\u002F\u00FA\u002F"))
                {
                    ((TimestampedItem)link._xx___xx____xx_x_x__x__).CreationDateTime = BigEndian.ReadDateTime(_reader);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("\u00FE\u00EE\u00FC\u00E2\u00F8\u00E7\u00F1\u00C8", "\u00ADdô&«\u0013þH÷Ç"))
                {
                    ((TimestampedItem)link._xx___xx____xx_x_x__x__).ModificationDateTime = BigEndian.ReadDateTime(_reader);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("qp~tk\u0015\u0008\u0012\u000E$,.\"8ÐÂßÜ", "<{&Dò"))
                {
                    ((TimestampedItem)link._xx___xx____xx_x_x__x__).SyncUpdateDateTime = new Nullable<DateTime>(BigEndian.ReadDateTime(_reader));
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("\u0093\u009B©©§¿FMQC[qe~\u007F", "qÀÊÚTåÆ"))
                {
                    link.__xxx_x_x______xxx__xx_x = new Nullable<DateTime>(BigEndian.ReadDateTime(_reader));
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("\u00C3\u00B8\u0093\u0089\u00A9\u009F\u0093\u0085\u008E\u00F7\u0080\u00CF\u00C7\u00C2\u00CE", ""))
                {
                    SkipEntry(entry, _reader);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("ÀÃÃÇõé", ""))
                {
                    link._xx___xx____xx_x_x__x__.Kind = __x_x__xx_xx_____x__xx_(BigEndian.ReadInt32(_reader));
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("Øêø", ""))
                {
                    link._xx___xx____xx_x_x__x__.Relation = _x_x____x__x_x_x_x___x__(BigEndian.ReadInt32(_reader));
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("\u0099\u0064\u0067\u006F\u0075\u007C\u0074", "+Ã»í.\u0091\u008BôU/í"))
                {
                    link.__x_x_x___x__x_xxxxxx = BigEndian.ReadInt32(_reader);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("EJWSmeu", "Gº\u0003\u0003lªdÔ"))
                	{
                		link._xx___xx____xx_x_x__x__.Meaning = _xx_xx____x_xxxxx_______(BigEndian.ReadInt32(_reader));
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("\u001A\u0014* & ÐÂ", "PÂuÍ\u00ADS"))
                {
                    link._xx__xxxxx_xx_xx____xx_ = BigEndian.ReadInt32(_reader);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("y\u007F\u0008\t", "ó\u000BíJè{"))
                {
                    link._xx___xx____xx_x_x__x__.Name =
                        BigEndian.ReadString(_reader, entry.Length);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("\u00D1\u009C\u00BF\u00D6\u00BB\u00B8\u00B6\u00B6\u00BA\u00B1\u009B\u00B8\u00B4\u00B9\u00B3\u00B8\u00B4\u00BB\u00B2\u00BC\u00B8\u00B6\u00BB\u00B1\u00BA\u00B1\u00BB\u00B1\u00AB\u00BE\u00B5\u00B3\u00B7\u00B8\u00B4\u00B9", ""))
                {
                    // Colour goes through the same conversion helper as thought colours, with no
                    // choice between two fields.
                    link._xx___xx____xx_x_x__x__._x_x__x_x_xxx_x_____x_x = __x_x__xxxx_xxx_x_xx_xxx(BigEndian.ReadInt32(_reader));
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("´¯§¶·JNAJ", "T\u001EM!8ô"))
                {
                    link._xx___xx____xx_x_x__x__.Thickness = BigEndian.ReadInt32(_reader);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("VXA_oo{~", "DÛ\u009BI&!\u0086OvÞH\u0085û"))
                {
                    link.________x_x_____x__x_xx = BigEndian.ReadInt32(_reader);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("\u01B4\u00F1\u01BF\u00CE\u00DF\u00ED\u00E1\u00E5\u00EA\u00F7\u00F5\u00EA\u00F1\u00B3\u00BB\u00A1\u00B9\u00A7\u00AF\u00C0\u00F8\u00C3\u00DF\u00CD\u00DE\u00D5\u00B0\u00BD\u0589\u0586\u0588\u0595\u058E\u05AE\u0595\u0187\u00B6\u00B1\u00B2\u00AB\u00BA\u00B0\u00F3\u00B4\u00B5\u00B2\u00BB\u00BB\u00B1\u00E3\u00BB\u00B9\u00BA\u00B7\u00B4\u00FB\u00B6\u00BE\u00C1\u00F3\u00CB\u00D4\u00C5\u00CA\u00B3\u00BF\u00AC\u00F9", "ÁR:½Ô:R:`I"))
                    		{
                    SkipEntry(entry, _reader);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("MT_kouv~\u000B\u0008", "ôs»é\u0081\u000E[\u0001öÎ\u0007á.*)$Ø5"))
                {
                    SkipEntry(entry, _reader);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("\u00BF\u0099\u00A2\u009A\u00A0\u009F\u00B5\u00A0\u00A1\u00BA\u0094\u0096", "/\u000FZr3Iz\"äáÚ"))
                {
                    SkipEntry(entry, _reader);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("µ¼FDV^u`fuv\n\u000E\u0001\n", "ØÏ\u0005IMÖ\u0081"))
                {
                    SkipEntry(entry, _reader);
                    continue;
                }
                else
                {
                    SkipEntry(entry, _reader);
                }
            }//for each

            // Checked after the loop, so the whole record is consumed even when the link is
            // discarded.
            if (((IdentifiedItem)link._xx___xx____xx_x_x__x__).Id == default(Guid)) { return null; }

            if (((TimestampedItem)link._xx___xx____xx_x_x__x__).ModificationDateTime == DateTime.MinValue)
            { //Preventing huge wrong date
                ((TimestampedItem)link._xx___xx____xx_x_x__x__)
                    .ModificationDateTime =
                    ((TimestampedItem)link._xx___xx____xx_x_x__x__).CreationDateTime;
            }

            return link;
        }


        /// <summary>
        /// Reads two counters from one record; each stays -1 when its column is missing or flagged
        /// empty.
        /// </summary>
        public ___xx_xxxx__x___xxxx__ _x_x___xx________xxxxx()
        {
            ___xx_xxxx__x___xxxx__ counts = new ___xx_xxxx__x___xxxx__();

            counts._x__x___xx_x___x_xxx_x_ = -1;
            counts._x___xx__xx__xxxxxxxxx__ = -1;

            foreach (TableEntry entry in _entries)
            {
                if (BigEndian.ReadInt16(_reader) == 0)
                {
                    SkipEntry(entry, _reader);
                    continue;
                }

                if (entry.Name.ToUpper() == Unscramble("¾M^CAVb", "ét]@bË"))
                {
                    counts._x___xx__xx__xxxxxxxxx__ = BigEndian.ReadInt32(_reader);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("4(×ËÒÐÒããàò\u0086", "{\u0092°¶FÂgÙÊ\u0082©Í"))
                {
                    counts._x__x___xx_x___x_xxx_x_ = BigEndian.ReadInt32(_reader);
                    continue;
                }

                else
                {
                    SkipEntry(entry, _reader);
                }
            }
            return counts;
        }

        /// <summary>
        /// Safe to call before any table is opened, because of the null check; _reader keeps its
        /// reference after closing.
        /// </summary>
        public void _x__xxxx_xxx_xxx__xx_x_()
        {
            if (_reader != null)
            {
                _reader.Close();
            }
        }
        /// <summary>
        /// Builds one attachment from the current record. After the loop it drops records without
        /// an id, trims internal file locations to the part after the first separator, turns file
        /// types into folder types when the format matches a constant, and falls back to the
        /// creation time for a missing modification time.
        /// </summary>
        public __x___xxxxxx_xx___x_ _x__xx__xx_x___xxx___x_(Guid brainId)
        {
            __x___xxxxxx_xx___x_ attachment = new __x___xxxxxx_xx___x_();
            attachment._xx___xxx_xxx____x__ = new AttachmentData();

            foreach (TableEntry entry in _entries)
            {
                if (BigEndian.ReadInt16(_reader) == 0)
                {
                    SkipEntry(entry, _reader);
                    continue;
                }
                if (entry.Name.ToUpper() == Unscramble(",(", "û\u0098Ñþ[W\u0005"))
                {
                    attachment._xxx___x_____x_xxx__xxx_ = BigEndian.ReadInt32(_reader);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("\u009B¶£µ", "zD:ã"))
                {
                    ((IdentifiedItem)attachment._xx___xxx_xxx____x__).Id = BigEndian.ReadGuid(brainId, _reader, entry.Length);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("\u0096\u009E«¨", "z\\\u0088ys&hý\u001F1"))
                {
                    attachment._xx___xxx_xxx____x__.Name = BigEndian.ReadString(_reader, entry.Length);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("\u00C8\u0089\u00C1\u00CF\u00DA\u00CA\u00DF\u00CD\u00FC\u00F0\u00F4\u00F2\u00FC\u00FD\u00FF", ""))
                {
                    ((TimestampedItem)attachment._xx___xxx_xxx____x__).CreationDateTime = BigEndian.ReadDateTime(_reader);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("\u00F3\u0087\u00F0\u00FF\u00E8\u00F2\u00EC\u00EA\u0096\u00AC\u00A8\u00A9\u0086\u00D6\u00D2\u00D0\u00D7\u0000", ""))
                {
                    ((TimestampedItem)attachment._xx___xxx_xxx____x__).ModificationDateTime = BigEndian.ReadDateTime(_reader);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("+=7ÇÄßÓ×ãåðû\u0095\u0081\u0080\u0098\u0099¥¿·\u00ADHEJ", "\u0097Ô\u009Cd±/@y-\u0015Â^d"))
                {
                    attachment._xx___xxx_xxx____x__.FileModificationDateTime = new Nullable<DateTime>(BigEndian.ReadDateTime(_reader));
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("µ½LBZPXgke}k\u000F\0\u0011", "ÔÊÔ}"))
                {
                    attachment._xx_x_xx__x__x_xxxxxxxx = new Nullable<DateTime>(BigEndian.ReadDateTime(_reader));
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("rqauh\u0014\u000F\u0013\r%#/!9×ÃÜÝ", "¦¯¢(jõñc"))
                {
                    ((TimestampedItem)attachment._xx___xxx_xxx____x__).SyncUpdateDateTime = new Nullable<DateTime>(BigEndian.ReadDateTime(_reader));
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("MGN`kg{x\n\u001F\u0006\00\"", ",\u0013|P)\u0090^F"))
                {
                    attachment._xx___xxx_xxx____x__.Type = ____xx_xxx_x_x_x_x__(BigEndian.ReadInt32(_reader));
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("2ÊÏÒÎèçá", "+Ò(Xwµ Ø¡v\u000F\u0096"))
                {
                    // The raw path keeps forward slashes only, and that normalised text is what
                    // the conversion helper turns into Location.
                    attachment._xx__xx____xxxxxx_xxxx_ = BigEndian.ReadString(_reader, entry.Length);
                    attachment._xx__xx____xxxxxx_xxxx_ = attachment._xx__xx____xxxxxx_xxxx_.Replace('\\', '/');
                    attachment._xx___xxx_xxx____x__.Location = ____xxxx____x__x__x____x(attachment._xx__xx____xxxxxx_xxxx_, null);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("", "G>ÃÓ\u009CrBy"))
                {
                    attachment._xx___xxx_xxx____x__.DataLength = BigEndian.ReadInt32(_reader);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("l~jr\u0007\u0019", "zhlÚ\u0016"))
                {
                    attachment._xx___xxx_xxx____x__.Format = BigEndian.ReadString(_reader, entry.Length);
                    continue;
                }
                else
                {
                    SkipEntry(entry, _reader);
                }
            }
            if (((IdentifiedItem)attachment._xx___xxx_xxx____x__).Id == default(Guid)) { return null; }

            // Everything up to and including the first slash is removed; for example,
            // "abc/def/x.txt" becomes "def/x.txt". With no slash, IndexOfAny returns -1, start
            // becomes 0 and the location is kept whole.
            if (attachment._xx___xxx_xxx____x__.Type == AttachmentType.InternalFile && attachment._xx___xxx_xxx____x__.Location != null)
            {
                int start = attachment._xx___xxx_xxx____x__.Location.IndexOfAny(new char[] { '/', '\\' }) + 1;
                string fileName = attachment._xx___xxx_xxx____x__.Location.Substring(start);
                attachment._xx___xxx_xxx____x__.Location = fileName;
            }

            // Only the two file types are remapped to their folder forms; any other type is left
            // unchanged.
            if (attachment._xx___xxx_xxx____x__.Format == Unscramble("", "kt©."))
            {
                if (attachment._xx___xxx_xxx____x__.Type == AttachmentType.InternalFile)
                {
                    attachment._xx___xxx_xxx____x__.Type = AttachmentType.InternalFolder;
                }
                else if (attachment._xx___xxx_xxx____x__.Type == AttachmentType.ExternalFile)
                {
                    attachment._xx___xxx_xxx____x__.Type = AttachmentType.ExternalFolder;
                }
            }

            if (((TimestampedItem)attachment._xx___xxx_xxx____x__).ModificationDateTime == DateTime.MinValue)
            {//Preventing huge wrong date
                ((TimestampedItem)attachment._xx___xxx_xxx____x__)
                    .ModificationDateTime =
                    ((TimestampedItem)attachment._xx___xxx_xxx____x__).CreationDateTime;
            }

            return attachment;
        }


        /// <summary>
        /// Lists matching files in the top level of _directory and collects the number embedded in
        /// each name. The number text starts 13 characters after the start of the first marker
        /// match; for example, a marker found at index 20 means the text begins at index 33. It
        /// ends just before the second marker. The search runs over the full path that
        /// Directory.GetFiles returns. Text that does not parse as an int is dropped, and the
        /// HashSet merges duplicate numbers.
        /// </summary>
        public HashSet<int> _x__x_________x__xx_x__x()
        {
            string[] files = Directory.GetFiles(_directory, Unscramble("b`an\n\u000F\u0002u\u001D))-V¨§óûü", ""), SearchOption.TopDirectoryOnly);
            HashSet<int> numbers = new HashSet<int>();
            foreach (string file in files)
            {
                string part = file.Substring(file.IndexOf(Unscramble("\u00A0¢§¨KLC:\\jhj\u0017", "")) + 13);
                part = part.Substring(0, part.IndexOf(Unscramble("A\u0015\u0011æ", "ûêS5\u0097Ê®¢ÏC")));
                int number;
                if (int.TryParse(part, out number))
                {
                    numbers.Add(number);
                }
            }
            return numbers;
        }


        /// <summary>
        /// A shorter attachment reader covering only the id, dates and one int column; unlike the
        /// reader above, it does no location, type or format post-processing.
        /// </summary>
        public __x___xxxxxx_xx___x_ ___x_x_x__xx__xxxxx__(Guid brainId)
        {
            __x___xxxxxx_xx___x_ attachment = new __x___xxxxxx_xx___x_();
            attachment._xx___xxx_xxx____x__ = new AttachmentData();

            foreach (TableEntry entry in _entries)
            {
                if (BigEndian.ReadInt16(_reader) == 0)
                {
                    SkipEntry(entry, _reader);
                    continue;
                }
                if (entry.Name.ToUpper() == Unscramble("EW", "\u001B[\u0013\u0082þ\u000B"))
                {
                    attachment._xxx___x_____x_xxx__xxx_ = BigEndian.ReadInt32(_reader);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("ÀÛÜØ", "ÊíK\u0083@ý¼W&«³I\u000C%å"))
                {
                    ((IdentifiedItem)attachment._xx___xxx_xxx____x__).Id = BigEndian.ReadGuid(brainId, _reader, entry.Length);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("TL`mgs\u000E\u0006\u000B\u0017\t!?;4Å", "pÃ½%½!*hßè\u0011¥=\u0082"))
                {
                    ((TimestampedItem)attachment._xx___xxx_xxx____x__).CreationDateTime = BigEndian.ReadDateTime(_reader);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("", "*\u009F¯Ñª\u0018g"))
                {
                    ((TimestampedItem)attachment._xx___xxx_xxx____x__).ModificationDateTime = BigEndian.ReadDateTime(_reader);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("", "¿ñ\u008Cxú¬ÒA8"))
                {
                    attachment._xx_x_xx__x__x_xxxxxxxx = new Nullable<DateTime>(BigEndian.ReadDateTime(_reader));
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("VU]Ytxkwi\u0001\u000F\u0013\r%3'89", "/tÓ\u008DÝæ\u0098"))
                {
                    ((TimestampedItem)attachment._xx___xxx_xxx____x__).SyncUpdateDateTime = new Nullable<DateTime>(BigEndian.ReadDateTime(_reader));
                    continue;
                }
                else
                {
                    SkipEntry(entry, _reader);
                }
            }
            if (((IdentifiedItem)attachment._xx___xxx_xxx____x__).Id == default(Guid)) { return null; }

            if (((TimestampedItem)attachment._xx___xxx_xxx____x__).ModificationDateTime == DateTime.MinValue)
            {//Preventing huge wrong date
                ((TimestampedItem)attachment._xx___xxx_xxx____x__)
                    .ModificationDateTime =
                    ((TimestampedItem)attachment._xx___xxx_xxx____x__).CreationDateTime;
            }

            return attachment;
        }


        /// <summary>
        /// Reads the whole file named prefix + index + suffix in _directory using
        /// File.ReadAllText's default encoding detection; a missing file surfaces as the exception
        /// File.ReadAllText throws.
        /// </summary>
        public string _x_x_xxxx_____xxxxx_x__(int index)
        {
            return System.IO.File.ReadAllText(
                System.IO.Path.Combine(
                    _directory, 
                    Unscramble("CC@Iklc\u001A|\n\u0008\nw", "\u00A1\u00F9\u00BD\u009C\u0020\u0020\u0003\u00F2\u00BB\u0036")
                    + index.ToString()
                    + Unscramble("\u0011%!6", "\u00D6\u0044\u0015\u0027^\u000F{\u0001\u003A\u0016")));
        }



#region Mindmapline mapping

        /// <summary>
        /// Reads one record and returns an item only when both the id and the creation time had
        /// values; the modification time is set equal to the creation time. Otherwise it returns
        /// null, after still consuming the whole record.
        /// </summary>
        public StampedItem ____xxxxxx_x__x_x___x___(Guid brainId)
        {
            System.Guid? id;
            id = default(System.Guid?);

            DateTime? creationDateTime = default(DateTime?);

            foreach (TableEntry entry in _entries)
            {
                if (BigEndian.ReadInt16(_reader) == 0)
                {
                    SkipEntry(entry, _reader);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("ûý", "\u0012W¡§qß,\u0094ëv"))
                {
                    SkipEntry(entry, _reader);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("4/ÅÂÜÐä", "Í]&%ÔZ\u0086\u0016(½"))
                {
                    SkipEntry(entry, _reader);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("°«OI", ""))
                {
                    id = BigEndian.ReadGuid(brainId, _reader, entry.Length);
                    continue;
                }
                else if (entry.Name.ToUpper() == Unscramble("RQAUYe\u007Fwm\t\n\u000B", ""))
                {
                    creationDateTime = BigEndian.ReadDateTime(_reader);
                    continue;
                }
                else
                {
                    SkipEntry(entry, _reader);
                }
            }

            if (id.HasValue && creationDateTime.HasValue)
            {
                var item = new StampedItem();
                ((IdentifiedItem)item).Id = id.Value;
                ((TimestampedItem)item).CreationDateTime = creationDateTime.Value;
                ((TimestampedItem)item).ModificationDateTime = creationDateTime.Value;
                return item;
            }
            return null;
        }



        /// <summary>
        /// Fills the attribute passed in and returns the same instance. How the third known column
        /// is decoded depends on the attribute's runtime type: a nullable date, a string of the
        /// column's length, or a double. The if/else chain means each column is handled once per
        /// entry without needing continue.
        /// </summary>
        public JavaAttribute __x_x__x_x_x______x_x__xAttribute(JavaAttribute attribute)
        {
            foreach (TableEntry entry in _entries)
            {
                if (BigEndian.ReadInt16(_reader) == 0)
                {
                    SkipEntry(entry, _reader);
                    continue;
                }

                if (entry.Name.ToUpper() == Unscramble("SFZIdbeq{", "\u0002\u0011¦MôÂT"))
                {
                    attribute._x__x_x_x_xx_xxxxxx___x = BigEndian.ReadInt32(_reader);
                }
                else if (entry.Name.ToUpper() == Unscramble("\u001C0? 0ÂÒÚÐÕç", "#\u0091\"\u0086Q\r£"))
                {
                    attribute.__xx_xxxx_xx_xx__xxxxx__ = BigEndian.ReadInt32(_reader);
                }
                else if (entry.Name.ToUpper() == Unscramble("\u00B6\u0090\u0091\u008D\u0083\u0093\u008A\u0094\u008C\u0082\u009C\u0093\u009F\u009C\u0090\u00D4\u00DB\u00DF\u00DA\u00DB\u00E2", ""))
                {
                    if (attribute is ____xx__x_____xxxx__xx_x)
                    {
                        (attribute as ____xx__x_____xxxx__xx_x).__xxxx_xxxxxx_xx_x_x____ =
                            new Nullable<DateTime>(BigEndian.ReadDateTime(_reader));
                    }
                    else if (attribute is ___x_x___x__xxxx__xx_x)
                    {
                        (attribute as ___x_x___x__xxxx__xx_x)._x_xxx___xxxxx__xx_x___x = BigEndian.ReadString(_reader, entry.Length);
                    }
                    else if (attribute is _x____xx_x_xx_x_xx_xxx)
                    {
                        (attribute as _x____xx_x_xx_x_xx_xxx).____xxx_x__xxx__xx__xx__ = BigEndian.ReadDouble(_reader);
                    }
                }
                else
                {
                    SkipEntry(entry, _reader);
                }
            }

            return attribute;
        }
#endregion

        #region Helper

        /// <summary>
        /// When the file is missing, a message containing the path is passed to a static helper
        /// with 480, and then an Exception is thrown, so callers never receive a FileInfo for a
        /// file that does not exist.
        /// </summary>
        private FileInfo GetFile(string directory, string fileName)
        {
            string path = Path.Combine(directory, fileName);
            FileInfo fileInfo = new FileInfo(path);
            if (!fileInfo.Exists)
            {
                __xx__x__x_xxxxxx_x_____.____xx____x____xx_______(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Unscramble("Û÷ÿÈÎ\u0092ß©««õ²\u008C\u009EÑ\u009Eor`q<B^\u000B\u0018Dv0", "©è6ÆÜZ\u0091beËB©\u001DÉµ¬}w"), new object[] { path }), 480);
                throw new Exception(WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.___xxx__xx____xx_xx_x(Unscramble("îÃÅÓ±¾ÿ\u009D\u00AD\u0094\u0082\u0086¹qkxvVHK[v+:#>0\u0002", ")Ê\u009E\u0015éñì"), 0, false));
            }
            return fileInfo;
        }

        /// <summary>
        /// Reads an int32 column count and then that many 136-byte header entries. On any failure,
        /// the message is passed to a static helper with 496; the exception is rethrown only while
        /// a debugger is attached, and otherwise the partial list is dropped and null is returned.
        /// </summary>
        private List<TableEntry> ReadEntries(BinaryReader reader)
        {
            List<TableEntry> entries = new List<TableEntry>();
            try
            {
                int count = BigEndian.ReadInt32(reader);
                for (int i = 0; i < count; i++)
                {
                    entries.Add(TableEntry.Read(reader));
                }
            }
            catch (Exception ex)
            {
                __xx__x__x_xxxxxx_x_____.____xx____x____xx_______(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Unscramble("Ã\u008F»", "¢XÀükèS¨·j\u0007\\ç\u0002"), new object[] { ex }), 496);
                if (Debugger.IsAttached)
                {
                    throw;
                }
                return null;
            }
            return entries;
        }

        /// <summary>
        /// The seed is the sum of the key's first four characters, wrapped to a char. Each
        /// character is then XORed with (seed + 7 × index) % 255, so the mask always lies between 0
        /// and 254. For example, with seed 300, index 0 uses mask 45 and index 1 uses mask 52.
        /// Because XOR undoes itself, the same call with the same key reverses the transform.
        /// </summary>
        private static string Unscramble(string scrambled, string key)
        {
            char seed =
                (char)(
                    key[0] +
                    key[1] +
                    key[2] +
                    key[3]);

            char[] chars = scrambled.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = System.Convert.ToChar(
                    chars[i] ^ ((seed + (i * 7)) % 255)
                    );
            }
            return new String(chars);
        }


        /// <summary>
        /// Each column costs two flag bytes plus its value width: 4 for Integer and Long, 0 for
        /// None and Marker, the header length for String and Binary, and 8 for Double and DateTime.
        /// For example, Integer + String(20) + DateTime gives 6 + 22 + 10 = 38. An unknown type
        /// code makes it return -1.
        /// </summary>
        private int GetRecordSize(List<TableEntry> entries)
        {
            int TitleOffset = 0;
            foreach (TableEntry entry in entries)
            {
                TitleOffset += 2;
                int itITPID = entry.Type;
                switch ((TableEntry.EntryType)itITPID)
                {
                    case TableEntry.EntryType.Integer:
                    case TableEntry.EntryType.Long:
                        TitleOffset += 4;
                        break;
                    case TableEntry.EntryType.None:
                    case TableEntry.EntryType.Marker:
                        break;
                    case TableEntry.EntryType.String:
                    case TableEntry.EntryType.Binary:
                        TitleOffset += entry.Length;
                        break;
                    case TableEntry.EntryType.Double:
                    case TableEntry.EntryType.DateTime:
                        TitleOffset += 8;
                        break;
                    default:
                        __xx__x__x_xxxxxx_x_____._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Unscramble("", "'jX\u008E:)Î«"), new object[] { entry.Name.ToUpper(), entry.Type }), 545);
                        return -1;
                }
            }
            return TitleOffset;
        }

        /// <summary>
        /// Must advance by exactly the widths GetRecordSize counts, or every later field in the
        /// record would be read from the wrong offset. For an unknown type code, it passes a
        /// message to a helper and does not move the stream.
        /// </summary>
        private void SkipEntry(TableEntry entry, BinaryReader reader)
        {
            switch ((TableEntry.EntryType)entry.Type)
            {
                case TableEntry.EntryType.Integer:
                case TableEntry.EntryType.Long:
                    reader.BaseStream.Position += 4;
                    break;
                case TableEntry.EntryType.None:
                case TableEntry.EntryType.Marker:
                    break;
                case TableEntry.EntryType.String:
                case TableEntry.EntryType.Binary:
                    reader.BaseStream.Position += entry.Length;
                    break;
                case TableEntry.EntryType.Double:
                case TableEntry.EntryType.DateTime:
                    reader.BaseStream.Position += 8;
                    break;
                default:
                    __xx__x__x_xxxxxx_x_____._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x("Type: {0} = {1} NOT IMPLEMENTED", new object[] { entry.Name.ToUpper(), entry.Type }), 576);
                    break;
            }
        }
        #endregion
        }
}
