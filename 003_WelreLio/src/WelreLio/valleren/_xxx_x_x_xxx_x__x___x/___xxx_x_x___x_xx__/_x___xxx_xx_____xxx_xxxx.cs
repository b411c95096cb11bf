/*
 * Reads fixed-width records from a big-endian binary table file. Opening a file reads a header
 * that lists the columns, each with a name, an integer type code and a byte extent, and derives
 * the record count from the bytes left after the header divided by the computed record size. Each
 * record-reading method walks the header columns in the same order, reads a two-byte flag before
 * each column, and then either stores the value in a result object or skips the column's bytes, so
 * the single shared stream lands on the next record. Column names are compared against strings
 * produced at runtime by the private Decode routine. The folder method has to run before a file is
 * opened, record reads follow the open one record per call, and the close method releases the
 * file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace WelreLio.valleren._xxx_x_x_xxx_x__x___x.___xxx_x_x___x_xx__
{
    /// <summary>
    /// Holds one open BinaryReader and the column list that every record method shares; the
    /// reader's stream position is the only record cursor, so each record method call advances
    /// through one record's columns in header order.
    /// </summary>
    public class _x___xxx_xx_____xxx_xxxx : _xxxx_xxx____xxx___x
    {
        private const char NullCharacter = '\0';

        /// <summary>
        /// Encoding handed to the BinaryReader; the strings in this class are instead built two
        /// bytes at a time by BigEndianReader.ReadString, which reverses each byte pair itself.
        /// </summary>
        private static readonly Encoding TextEncoding = Encoding.BigEndianUnicode;

        /// <summary>
        /// Created by the open method and closed by the close method; every record method reads
        /// from its current position, so calls must not be interleaved with other reads of the same
        /// stream.
        /// </summary>
        private BinaryReader _reader;
        /// <summary>
        /// Set by the folder method and combined with file names by the open method, the
        /// numbered-file listing and the text table reader.
        /// </summary>
        private string _folderPath;
        /// <summary>
        /// Column descriptors read from the file header; every record method iterates them in this
        /// stored order, which has to match the on-disk column order for the values to line up.
        /// </summary>
        private List<HeaderEntry> _headerEntries;
        /// <summary>
        /// Number of whole records after the header, computed by the open method; it stays 0 until
        /// a file has been opened.
        /// </summary>
        private int _entryCount;
        /// <summary>
        /// Decides which of two color properties the color column fills in the method that takes a
        /// brainId and builds a linkStyle.
        /// </summary>
        private bool _readAlternateColor;

        /// <summary>
        /// Only affects records read after it is called, because the flag is checked each time a
        /// color column is read.
        /// </summary>
        public void __x_xxx_x__xx_xx___x__(bool value)
        {
            _readAlternateColor = value;
        }
        #region Open/Close
        /// <summary>
        /// Returns the count stored by the last open; callers can use it to know how many times to
        /// call a record method.
        /// </summary>
        public int _x_xx_xxx_xx___xxx_____()
        {
            return _entryCount;
        }
        /// <summary>
        /// Builds the folder path with Path.Combine from the given folder and a Decode result; it
        /// does not check that the folder exists, and it returns true.
        /// </summary>
        public bool ___xxxxx_x_______x_x(string folder)
        {
            _folderPath = Path.Combine(folder, Decode(@"", @""));
            return true;
        }
        /// <summary>
        /// Opens a table file for reading and positions the stream at the first record; any earlier
        /// reader is closed first so reopening does not leave the previous file handle open.
        /// </summary>
        public void _x_x_x____x__xxxx___xxx(string fileName)
        {
            __xx_x_xxx__xx__x__xx_();

            // The file name is extended with a Decode result; GetExistingFile throws when that
            // file is missing, so no reader is created in that case.
            FileInfo file = GetExistingFile(_folderPath, fileName + Decode("¾ãüÉ", @""));
            // FileShare.Read lets other readers open the same file while this reader holds it.
            _reader = new BinaryReader(File.Open(file.FullName, FileMode.Open, FileAccess.Read, FileShare.Read), TextEncoding);

            // Header ----------------------------------------------
            _headerEntries = ReadHeaderEntries(_reader);

            // The first record starts right after the header, and no further seek is made, so the
            // first record call reads from exactly this position.
            long headerEnd = _reader.BaseStream.Position;

            // Compute entry size
            int entrySize = ComputeEntrySize(_headerEntries);

            // Integer division keeps only whole records. Example: a 10,000-byte file whose header
            // ends at byte 412, with 58-byte records, gives 9,588 / 58 = 165 records, and the 18
            // leftover bytes are ignored. An entry size of 0 makes this long division throw
            // DivideByZeroException.
            _entryCount = (int)((file.Length - headerEnd) / entrySize);
        }
        /// <summary>
        /// Reads one record into a new result whose two int fields start at -1; only three column
        /// names are stored and every other column is skipped by width.
        /// </summary>
        public __x_x_x__xx______x_x_xx ________x__xx__x__x_x()
        {
            __x_x_x__xx______x_x_xx result = new __x_x_x__xx______x_x_xx();
            // -1 stays in place when the column is absent from the header or its flag is zero,
            // which lets callers tell a missing value from a stored one.
            result._x___x__x_x_xxx_x_xxx_ = -1;
            result._xx__xx_x_xx___xxx = -1;

            foreach (HeaderEntry entry in _headerEntries)
            {
                // Every column is preceded by a two-byte flag; zero means no value, but the value
                // bytes are still present and must be skipped to keep the stream aligned with the
                // next column.
                if (BigEndianReader.ReadInt16(_reader) == 0)
                {
                    SkipEntry(entry, _reader);
                }
                else if (entry.Name.ToUpper() == Decode("¤°³DK[BDtn", ""))
                {
                    // The raw Int32 is passed through a conversion helper before it is stored.
                    result._x___xx__xx_xx____xx___x = _xxx_xxx___x__x_xxxxxxxx(BigEndianReader.ReadInt32(_reader));
                }
                else if (entry.Name.ToUpper() == Decode(@"BHZBihk", "\u0080K¨?Ø\u0082OÕ"))
                {
                    result._x___x__x_x_xxx_x_xxx_ = BigEndianReader.ReadInt32(_reader);
                }
                else if (entry.Name.ToUpper() == Decode("«»¨VR[]", "\nÓ\u001Aö ¢c\rqU\u008F"))
                {
                    result._xx__xx_x_xx___xxx = BigEndianReader.ReadInt32(_reader);
                }
                else
                {
                    // Unmatched columns are skipped by their type width so the following columns
                    // are still read from the right offset.
                    SkipEntry(entry, _reader);
                }
            }
            return result;
        }
        /// <summary>
        /// Reads one record into a result that wraps a newly created inner item; brainId is handed
        /// to an external helper that turns the id text into a Guid. It returns null when no usable
        /// id was found, but the record has been consumed either way.
        /// </summary>
        public __x_x__xxxxxxxxx__x____x __x_x_xxxx_xxxxx___xx___(Guid brainId)
        {
            __x_x__xxxxxxxxx__x____x result = new __x_x__xxxxxxxxx__x____x();
            result._x__xx____x_xxx____x_xx = new WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx();
            // linkStyle starts as To1 and changes only when one particular string column is
            // non-empty; it is used after the loop, when the inner item's composite value is
            // built.
            WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.___x_x_xx___xxx__x___ linkStyle = WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.___x_x_xx___xxx__x___.To1;

            foreach (HeaderEntry entry in _headerEntries)
            {
                if (BigEndianReader.ReadInt16(_reader) == 0)
                {
                    SkipEntry(entry, _reader);
                }
                else if (entry.Name.ToUpper() == Decode("ÆÒ", "õ£\u0016ß"))
                {
                    // Int32 column stored directly on the result rather than on the inner item.
                    result.__xx__xxx_x_xxxx__x_x_ = BigEndianReader.ReadInt32(_reader);
                }
                else if (entry.Name.ToUpper() == Decode("¼VCU", "\u0095`\u000Cùk8`}lÍT"))
                {
                    // The id text is trimmed before conversion so padding spaces do not reach the
                    // helper; the same text is also tried as a plain Guid below.
                    string idText = BigEndianReader.ReadString(_reader, entry.Extent).Trim();
                    ((WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)result._x__xx____x_xxx____x_xx).Id = WelreLio.___x_xxx_x__x_x_____xxx._xx_x__xx__xxx_x__x_x_x_._xx_xxx_x_x___xx___x_xx_(brainId, idText);
                    Guid parsedId;
                    // TryParse succeeds only for standard Guid text; otherwise the second Guid
                    // field keeps its default value.
                    if (Guid.TryParse(idText, out parsedId))
                    {
                        result._x_x______x__xxx_xx_xxx = parsedId;
                    }
                }
                else if (entry.Name.ToUpper() == Decode(@"BHE", ""))
                {
                    // String columns use the header extent as their byte length, so the text is at
                    // most extent / 2 characters.
                    result._x__xx____x_xxx____x_xx.Name = BigEndianReader.ReadString(_reader, entry.Extent);
                }
                else if (entry.Name.ToUpper() == Decode(@"ex", ""))
                {
                    ((WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)result._x__xx____x_xxx____x_xx).CreationDateTime = BigEndianReader.ReadDateTime(_reader);
                }
                else if (entry.Name.ToUpper() == Decode("¥»GAYTf`v~}\u0004\u0018\u001A\u0015/,.\"8ÐÂßÜ", "3IM.»ìO\u0088"))
                {
                    ((WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)result._x__xx____x_xxx____x_xx).ModificationDateTime = BigEndianReader.ReadDateTime(_reader);
                }
                else if (entry.Name.ToUpper() == Decode("Ixflcm\0\n\u0006\u001C$&:0(ÊÇÔ", "\u0003H>\u0090÷¨FìÄCB"))
                {
                    ((WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)result._x__xx____x_xxx____x_xx).SyncUpdateDateTime = BigEndianReader.ReadDateTime(_reader);
                }
                else if (entry.Name.ToUpper() == Decode("«»©DEELZhiuo\u0007\u001D\u0019\u001A\u001B", "\\Å\u0015¶6=Nn"))
                {
                    // Timestamp columns are read by ReadDateTime, which returns DateTime.MinValue
                    // when the value cannot be converted.
                    result._x__xx____x_xxx____x_xx.ForgottenDateTime = BigEndianReader.ReadDateTime(_reader);
                }
                else if (entry.Name.ToUpper() == Decode("\u001E$$*\"8ÀÏÓÍåóçøù", ",|\u0017\u009AKUÌ²"))
                {
                    result._x_xxx________xx__x__xx_ = BigEndianReader.ReadDateTime(_reader);
                }
                else if (entry.Name.ToUpper() == Decode("\u0013\u001A4.84(ÊÅßÜÞòèàò\u008F\u008C", ""))
                {
                    result._x__xx____x_xxx____x_xx.ActivationDateTime = BigEndianReader.ReadDateTime(_reader);
                }
                else if (entry.Name.ToUpper() == Decode("ÂÜÒèùü÷û\u008F\u008B\u009D\u0098£½¹¸°BL@^v`}r", "#\u001FÚq s¢\u001F"))
                {
                    result._x__xx____x_xxx____x_xx.LinksModificationDateTime = BigEndianReader.ReadDateTime(_reader);
                }
                else if (entry.Name.ToUpper() == Decode("ÖÝñõãÿ", "QÌ\u0090èßÌ"))
                {
                    result._x__xx____x_xxx____x_xx.ACType = BigEndianReader.ReadInt32(_reader);
                }
                else if (entry.Name.ToUpper() == Decode("Tw\u007Fki\u0005", "\u0012¡\u0088à{¼-z"))
                {
                    // The raw Int32 is mapped to the Kind value by a helper.
                    result._x__xx____x_xxx____x_xx.Kind = _xxx_x____xx___x__x____(BigEndianReader.ReadInt32(_reader));
                }
                else if (entry.Name.ToUpper() == Decode(@"BUR", ""))
                {
                    // The string's content is not kept; only whether it is empty matters, and
                    // because ReadString drops NUL characters, an all-zero column counts as empty.
                    if (!string.IsNullOrEmpty(BigEndianReader.ReadString(_reader, entry.Extent)))
                    {
                        linkStyle = WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.___x_x_xx___xxx__x___.__x_x_x_x_xx_xx_xx_xx_x_x;
                    }
                }
                else if (entry.Name.ToUpper() == Decode("¿»@L\\", ""))
                {
                    result._x__xx____x_xxx____x_xx.Label = BigEndianReader.ReadString(_reader, entry.Extent);
                }
                else if (entry.Name.ToUpper() == Decode("h}u\u000F\u0015", "\u001B\u009FJ&¿1\u0097\ng["))
                {
                    // Exactly one of the two color properties receives the converted value on each
                    // record; the other keeps whatever the new inner item started with.
                    if (_readAlternateColor)
                    {
                        result._x__xx____x_xxx____x_xx._xx___x___x____xxx___x_x = _x__x__xxx_x______x__x_(BigEndianReader.ReadInt32(_reader));
                    }
                    else
                    {
                        result._x__xx____x_xxx____x_xx._x__xx__xxxxx_x_xx = _x__x__xxx_x______x__x_(BigEndianReader.ReadInt32(_reader));
                    }
                }
                else if (entry.Name.ToUpper() == Decode(@"OB", ""))
                {
                    // Any positive value counts as true; zero and negative values count as false.
                    result.___xxx__x_xx__xx___x = BigEndianReader.ReadInt32(_reader) > 0;
                }
                else if (entry.Name.ToUpper() == Decode("\u0013\u0016\u001D-)73ÂÇÁÆÜðã", "\u001E[§/Gæ\u000E"))
                {
                    // Recognized columns whose values this method does not keep are skipped the
                    // same way as unknown ones.
                    SkipEntry(entry, _reader);
                }
                else if (entry.Name.ToUpper() == Decode("\u009D¤¯»¿FEQU[i", ""))
                {
                    SkipEntry(entry, _reader);
                }
                else if (entry.Name.ToUpper() == Decode(@"GUR", "Í*¶ß§-¾{úñë"))
                {
                    SkipEntry(entry, _reader);
                }
                else
                {
                    SkipEntry(entry, _reader);
                }
            }
            // A record whose Id is still default(Guid) is dropped. This happens when the id column
            // is absent, its flag was zero, or the helper produced Guid.Empty. The stream has
            // still moved past the record, so the next call reads the next one.
            if (((WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)result._x__xx____x_xxx____x_xx).Id == default(Guid))
            {
                return null;
            }
            // A missing modification time, left as DateTime.MinValue, falls back to the creation
            // time.
            if (((WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)result._x__xx____x_xxx____x_xx).ModificationDateTime == DateTime.MinValue)
            {
                ((WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)result._x__xx____x_xxx____x_xx).ModificationDateTime = ((WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)result._x__xx____x_xxx____x_xx).CreationDateTime;
            }
            // The composite value is built only after the loop because it needs both linkStyle and
            // the boolean read from a later column; the other constructor arguments are fixed.
            result._x__xx____x_xxx____x_xx.__x_xxx_x_____x_xx__xx = new WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx._____xxxx___xx_xxxx_x(linkStyle, "", 0, result.___xxx__x_xx__xx___x, false, 0, null);
            return result;
        }
        /// <summary>
        /// Reads one record of a second item kind into a new result and inner item, storing some
        /// Int32 columns on the result and descriptive columns on the inner item; it returns null
        /// when no Id was resolved.
        /// </summary>
        public _x_x___xx_x__x_x_x_xx___ __xxx__xxx__x___xxx__xx_(Guid brainId)
        {
            _x_x___xx_x__x_x_x_xx___ result = new _x_x___xx_x__x_x_x_xx___();
            result._xxxx___x_x__xx________ = new WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x();

            // Same walk as the other record methods: a flag for each column, then either a typed
            // read or a skip by width.
            foreach (HeaderEntry entry in _headerEntries)
            {
                if (BigEndianReader.ReadInt16(_reader) == 0)
                {
                    SkipEntry(entry, _reader);
                }
                else if (entry.Name.ToUpper() == Decode("\u0019\u0013", "\u009CO\\\u0008¾£[»¯"))
                {
                    result.___xxxxx_x__xxx_____xxx = BigEndianReader.ReadInt32(_reader);
                }
                else if (entry.Name.ToUpper() == Decode("¶\u00ADIC", ""))
                {
                    ((WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)result._xxxx___x_x__xx________).Id = BigEndianReader.ReadGuid(brainId, _reader, entry.Extent);
                }
                else if (entry.Name.ToUpper() == Decode("\u0094\u00A0ª", "_\u0081E·1R"))
                {
                    result._______x_x____xxxx__x = BigEndianReader.ReadInt32(_reader);
                }
                else if (entry.Name.ToUpper() == Decode("ìèñ", "üK<!"))
                {
                    result._xx__x__x_x__xx__x_xx__ = BigEndianReader.ReadInt32(_reader);
                }
                else if (entry.Name.ToUpper() == Decode(@"ex", "Ï(û\u0008<"))
                {
                    ((WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)result._xxxx___x_x__xx________).CreationDateTime = BigEndianReader.ReadDateTime(_reader);
                }
                else if (entry.Name.ToUpper() == Decode(@"mu", ""))
                {
                    ((WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)result._xxxx___x_x__xx________).ModificationDateTime = BigEndianReader.ReadDateTime(_reader);
                }
                else if (entry.Name.ToUpper() == Decode("XKWcr~q}\u0017\u000F\u0015\u0019\u000B#9=6Ç", "¼VG°\u00A0ÐýT6"))
                {
                    ((WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)result._xxxx___x_x__xx________).SyncUpdateDateTime = BigEndianReader.ReadDateTime(_reader);
                }
                else if (entry.Name.ToUpper() == Decode("\u009B£¡±¯FNUYKcy}v\u0007", ""))
                {
                    result._____x__x___xxx___x____ = BigEndianReader.ReadDateTime(_reader);
                }
                else if (entry.Name.ToUpper() == Decode("Ðãèàåý\u0097\u0082", "Bé3:Qû^Ò¡\u0085"))
                {
                    SkipEntry(entry, _reader);
                }
                else if (entry.Name.ToUpper() == Decode("\u00147?+)Å", "Ò0\u0004V"))
                {
                    // Kind, Relation and Meaning are each converted from a raw Int32 by a separate
                    // helper.
                    result._xxxx___x_x__xx________.Kind = _xxxx_x_xx_x__x_xxx_x_x(BigEndianReader.ReadInt32(_reader));
                }
                else if (entry.Name.ToUpper() == Decode(@"Rel", "Öa¸à`¢!Ó}Ù,"))
                {
                    result._xxxx___x_x__xx________.Relation = _xxxxx_x____x_xxxx_xx___(BigEndianReader.ReadInt32(_reader));
                }
                else if (entry.Name.ToUpper() == Decode(@"VNum", "à^C½5LY\u0095"))
                {
                    result.__x__xx__xx_x_xx_xxx____ = BigEndianReader.ReadInt32(_reader);
                }
                else if (entry.Name.ToUpper() == Decode("JKTRjdv", "LxöK%3²"))
                {
                    result._xxxx___x_x__xx________.Meaning = _xx___x_xx__xxxxx__x___(BigEndianReader.ReadInt32(_reader));
                }
                else if (entry.Name.ToUpper() == Decode(";7ËÇÇÃñí", "9\u0089\u0007\u00ADâ]x/íÈ"))
                {
                    result._xxxxx___xxx___x__xx_ = BigEndianReader.ReadInt32(_reader);
                }
                else if (entry.Name.ToUpper() == Decode("ººNO", "EÝ\u0088I{!w\u008Drjª"))
                {
                    result._xxxx___x_x__xx________.Name = BigEndianReader.ReadString(_reader, entry.Extent);
                }
                else if (entry.Name.ToUpper() == Decode("¶³HD@", "¿Ðé{"))
                {
                    // Color values go through the same conversion helper the link-reading method
                    // uses.
                    result._xxxx___x_x__xx________._x_xx_x___x_xxxx_xx_xxx_ = _x__x__xxx_x______x__x_(BigEndianReader.ReadInt32(_reader));
                }
                else if (entry.Name.ToUpper() == Decode("#6ÌÏØÔäûü", "Å.\nykt"))
                {
                    result._xxxx___x_x__xx________.Thickness = BigEndianReader.ReadInt32(_reader);
                }
                else if (entry.Name.ToUpper() == Decode(@"SrcC", "ì\u0098½\tÕ°"))
                {
                    result.__x_xxx___xxx________x_x = BigEndianReader.ReadInt32(_reader);
                }
                else if (entry.Name.ToUpper() == Decode("7:ÁÁÕÓ×æãýê\u0080\u009C\u0087", ""))
                {
                    SkipEntry(entry, _reader);
                }
                else if (entry.Name.ToUpper() == Decode(":ÁÄÆÐØíëüý", "\\\u0003ÃV\u001BJ"))
                {
                    SkipEntry(entry, _reader);
                }
                else if (entry.Name.ToUpper() == Decode("(3:ÈÂÊÖÓïåã", ""))
                {
                    SkipEntry(entry, _reader);
                }
                else if (entry.Name.ToUpper() == Decode(@"Src", "Xg»¨L\u0005w×"))
                {
                    SkipEntry(entry, _reader);
                }
                else
                {
                    SkipEntry(entry, _reader);
                }
            }

            // Cleanup
            if (((WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)result._xxxx___x_x__xx________).Id == default(Guid))
            {
                return null;  // Doesn't have an uniqueID
            }
            // The same fallback as the other record methods: with no modification time, the
            // creation time is used.
            if (((WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)result._xxxx___x_x__xx________).ModificationDateTime == DateTime.MinValue)
            {
                ((WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)result._xxxx___x_x__xx________).ModificationDateTime = ((WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)result._xxxx___x_x__xx________).CreationDateTime;
            }
            return result;
        }
        /// <summary>
        /// Reads a record holding two Int32 values, both preset to -1 so an absent or flagged-empty
        /// column can be told apart from a stored value.
        /// </summary>
        public __x___x__x_x__x_x_xx_xx __xxxx_x_x_xxx____x_x__()
        {
            __x___x__x_x__x_x_xx_xx result = new __x___x__x_x__x_x_xx_xx();
            result._x_xx__x_x_xx_x_x____x = -1;
            result.__x_xxxx_____x__x_x_xxx_ = -1;

            foreach (HeaderEntry entry in _headerEntries)
            {
                // Flag handling matches the other record methods, so this method can be called
                // once per record like them.
                if (BigEndianReader.ReadInt16(_reader) == 0)
                {
                    SkipEntry(entry, _reader);
                }
                else if (entry.Name.ToUpper() == Decode("", ""))
                {
                    result.__x_xxxx_____x__x_x_xxx_ = BigEndianReader.ReadInt32(_reader);
                }
                else if (entry.Name.ToUpper() == Decode("", "_Ü\u0086åúnÀÔ¬"))
                {
                    result._x_xx__x_x_xx_x_x____x = BigEndianReader.ReadInt32(_reader);
                }
                else
                {
                    SkipEntry(entry, _reader);
                }
            }
            return result;
        }
        /// <summary>
        /// Does nothing when no file has been opened; the field keeps its reference after closing.
        /// </summary>
        public void __xx_x_xxx__xx__x__xx_()
        {
            if (_reader != null)
            {
                _reader.Close();
            }
        }
        #endregion

        #region Thoughts
        /// <summary>
        /// Reads one record of a third item kind into a result and a new inner item, then
        /// normalizes the item's location and type after the loop; it returns null when no Id was
        /// resolved.
        /// </summary>
        public _______x_x____xxxx_xx___ _xx_x___xx_x__x____x_x_x(Guid brainId)
        {
            _______x_x____xxxx_xx___ result = new _______x_x____xxxx_xx___();
            result._x_x_x_x____x_xxxx__xx_ = new WelreLio.valleren.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______();

            foreach (HeaderEntry entry in _headerEntries)
            {
                if (BigEndianReader.ReadInt16(_reader) == 0)
                {
                    SkipEntry(entry, _reader);
                }
                else if (entry.Name.ToUpper() == Decode("93", ";®Ñ´ðÑ¯¢<"))
                {
                    // Int32 column stored on the result rather than on the inner item.
                    result._x____x_x_xx__xxx__xxxx = BigEndianReader.ReadInt32(_reader);
                }
                else if (entry.Name.ToUpper() == Decode("¼VCU", "ÂAõ\u00024ÈGÕ"))
                {
                    ((WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)result._x_x_x_x____x_xxxx__xx_).Id = BigEndianReader.ReadGuid(brainId, _reader, entry.Extent);
                }
                else if (entry.Name.ToUpper() == Decode("ÍËÜÝ", "FÖöoÖ7"))
                {
                    result._x_x_x_x____x_xxxx__xx_.Name = BigEndianReader.ReadString(_reader, entry.Extent);
                }
                else if (entry.Name.ToUpper() == Decode("\u0016\u000E&+%10ÈÉÕÏçýùúû", "\u0011£(xÝcÞÈh"))
                {
                    ((WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)result._x_x_x_x____x_xxxx__xx_).CreationDateTime = BigEndianReader.ReadDateTime(_reader);
                }
                else if (entry.Name.ToUpper() == Decode(@"mu", ""))
                {
                    ((WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)result._x_x_x_x____x_xxxx__xx_).ModificationDateTime = BigEndianReader.ReadDateTime(_reader);
                }
                else if (entry.Name.ToUpper() == Decode("\u009B\u00AD§·´NLFPTgjfp\u000F\t\n\u0014\u0008&>85:", ""))
                {
                    // A separate timestamp kept on the inner item next to the creation,
                    // modification and sync timestamps.
                    result._x_x_x_x____x_xxxx__xx_.FileModificationDateTime = BigEndianReader.ReadDateTime(_reader);
                }
                else if (entry.Name.ToUpper() == Decode(@"ZECA", ""))
                {
                    // This timestamp is kept on the result, not on the inner item.
                    result.__xx_x_x_xxx_xx_xxxxxx = BigEndianReader.ReadDateTime(_reader);
                }
                else if (entry.Name.ToUpper() == Decode("\u0080\u0083¯«º¦¹DXV^`|jbt\t\u000E", ""))
                {
                    ((WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)result._x_x_x_x____x_xxxx__xx_).SyncUpdateDateTime = BigEndianReader.ReadDateTime(_reader);
                }
                else if (entry.Name.ToUpper() == Decode(@"ZTyp", "\u0086(.«ùa\u0004¥w\u0081\u000CCz"))
                {
                    // The raw Int32 is mapped to the item Type by a helper; the type is checked
                    // again after the loop.
                    result._x_x_x_x____x_xxxx__xx_.Type = _x_x______x________x___x(BigEndianReader.ReadInt32(_reader));
                }
                else if (entry.Name.ToUpper() == Decode("ÈÄÑØôîáû", "-_Å2\u0007[t2´lÄ"))
                {
                    // The raw location text is kept on the result with its backslashes turned into
                    // forward slashes, and the inner item's Location is then derived from that
                    // normalized text by a helper called with a null second argument.
                    result._x_x_xx_x__x___x_xx__x_ = BigEndianReader.ReadString(_reader, entry.Extent);
                    result._x_x_xx_x__x___x_xx__x_ = result._x_x_xx_x__x___x_xx__x_.Replace('\\', '/');
                    result._x_x_x_x____x_xxxx__xx_.Location = _x___xx_x_x_x___xxxxxx(result._x_x_xx_x__x___x_xx__x_, null);
                }
                else if (entry.Name.ToUpper() == Decode("\u009A¤¸²¶GGWCV", "£ü\u001D!\nn\u0081í>æ"))
                {
                    result._x_x_x_x____x_xxxx__xx_.DataLength = BigEndianReader.ReadInt32(_reader);
                }
                else if (entry.Name.ToUpper() == Decode("\u0094\u0096²ª¯¡", "+CkøSªxe"))
                {
                    result._x_x_x_x____x_xxxx__xx_.Format = BigEndianReader.ReadString(_reader, entry.Extent);
                }
                else
                {
                    SkipEntry(entry, _reader);
                }
            }

            // Cleanup
            if (((WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)result._x_x_x_x____x_xxxx__xx_).Id == default(Guid))
            {
                return null;  // Doesn't have an uniqueID
            }
            // For file items only the text after the first separator is kept. Example:
            // "docs/a/b.txt" has its first '/' at index 4, so the substring starts at 5 and gives
            // "a/b.txt". With no separator, IndexOfAny returns -1, the start becomes 0 and the
            // whole text is kept.
            if (result._x_x_x_x____x_xxxx__xx_.Type == WelreLio.valleren.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.C1_File)
            {
                if (result._x_x_x_x____x_xxxx__xx_.Location != null)
                {
                    int nameStart = result._x_x_x_x____x_xxxx__xx_.Location.IndexOfAny(new char[] { '/', '\\' }) + 1;
                    string fileName = result._x_x_x_x____x_xxxx__xx_.Location.Substring(nameStart);
                    result._x_x_x_x____x_xxxx__xx_.Location = fileName;
                }
            }
            // Convert the deprecated Zipped Folder
            if (result._x_x_x_x____x_xxxx__xx_.Format == Decode(@"WinZip", "Lýwûo"))
            {
                if (result._x_x_x_x____x_xxxx__xx_.Type == WelreLio.valleren.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.C1_File)
                {
                    result._x_x_x_x____x_xxxx__xx_.Type = WelreLio.valleren.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.C7_ZippedFile;
                }
                else if (result._x_x_x_x____x_xxxx__xx_.Type == WelreLio.valleren.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.C2_FolderLocation)
                {
                    result._x_x_x_x____x_xxxx__xx_.Type = WelreLio.valleren.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.C8_ZippedFolder;
                }
            }
            // Modification time falls back to creation time here too.
            if (((WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)result._x_x_x_x____x_xxxx__xx_).ModificationDateTime == DateTime.MinValue)
            {
                ((WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)result._x_x_x_x____x_xxxx__xx_).ModificationDateTime = ((WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)result._x_x_x_x____x_xxxx__xx_).CreationDateTime;
            }
            return result;
        }
        /// <summary>
        /// Collects the numbers embedded in the names of matching files in the folder, using a
        /// Decode result as the search pattern; duplicates collapse because a HashSet is used.
        /// </summary>
        public HashSet<int> __xx__x_xxxx__x__xx_xx()
        {
            string[] files = Directory.GetFiles(_folderPath, Decode("eizgu\u0006\u0019|\u001A\u0010\"4YQ¬êüõ", ""), SearchOption.TopDirectoryOnly);
            HashSet<int> fileNumbers = new HashSet<int>();
            foreach (string file in files)
            {
                // GetFiles returns full paths, so the marker search runs over the whole path. The
                // offset 13 equals the marker's length, because Decode keeps the input length and
                // the encoded marker has 13 characters. If the marker is missing, IndexOf gives -1
                // and the cut starts at index 12.
                string numberText = file.Substring(file.IndexOf(Decode("x\n\u001F\0\u0010%4C73ÇÓ¼", "")) + 13);
                // Keeps the text before the terminator; if the terminator is not found, IndexOf
                // returns -1 and Substring throws ArgumentOutOfRangeException.
                numberText = numberText.Substring(0, numberText.IndexOf(Decode("À\u0096\u0090f", "")));
                int fileNumber;
                // Text that is not an integer is skipped silently. Example: text "42" adds 42, and
                // text "x1" adds nothing.
                if (int.TryParse(numberText, out fileNumber))
                {
                    fileNumbers.Add(fileNumber);
                }
            }
            return fileNumbers;
        }
        /// <summary>
        /// Shorter variant of the third record reader that keeps the ids, timestamps and one extra
        /// timestamp; it does no location or type normalization.
        /// </summary>
        public _______x_x____xxxx_xx___ ___x__x_xxx__xxx__x___x(Guid brainId)
        {
            _______x_x____xxxx_xx___ result = new _______x_x____xxxx_xx___();
            result._x_x_x_x____x_xxxx__xx_ = new WelreLio.valleren.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______();

            foreach (HeaderEntry entry in _headerEntries)
            {
                if (BigEndianReader.ReadInt16(_reader) == 0)
                {
                    SkipEntry(entry, _reader);
                }
                else if (entry.Name.ToUpper() == Decode("ª®", ""))
                {
                    result._x____x_x_xx__xxx__xxxx = BigEndianReader.ReadInt32(_reader);
                }
                else if (entry.Name.ToUpper() == Decode("JARf", ""))
                {
                    ((WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)result._x_x_x_x____x_xxxx__xx_).Id = BigEndianReader.ReadGuid(brainId, _reader, entry.Extent);
                }
                else if (entry.Name.ToUpper() == Decode("\u001D7)2.ÈÇÁÒÜðîæð\u008D\u0082", "ÍSËq,0\u0015"))
                {
                    ((WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)result._x_x_x_x____x_xxxx__xx_).CreationDateTime = BigEndianReader.ReadDateTime(_reader);
                }
                else if (entry.Name.ToUpper() == Decode("", "«x\u007Fµ"))
                {
                    ((WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)result._x_x_x_x____x_xxxx__xx_).ModificationDateTime = BigEndianReader.ReadDateTime(_reader);
                }
                else if (entry.Name.ToUpper() == Decode("\u008B\u0093\u0091¡¿·½EI[SImfw", "Ó\u008E!LèB\u008E¯Ñ$Nâü\\\u001E3"))
                {
                    // Stored on the result next to the inner item, as in the longer variant.
                    result.__xx_x_x_xxx_xx_xxxxxx = BigEndianReader.ReadDateTime(_reader);
                }
                else if (entry.Name.ToUpper() == Decode("l\u001F\u0003\u0017\u000E2-1#;ÁÍÇßõáâó", "öJ\u001Aã±õÐø\u0084I"))
                {
                    ((WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)result._x_x_x_x____x_xxxx__xx_).SyncUpdateDateTime = BigEndianReader.ReadDateTime(_reader);
                }
                else
                {
                    SkipEntry(entry, _reader);
                }
            }

            // Cleanup
            if (((WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)result._x_x_x_x____x_xxxx__xx_).Id == default(Guid))
            {
                return null;  // Doesn't have an uniqueID
            }
            if (((WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)result._x_x_x_x____x_xxxx__xx_).ModificationDateTime == DateTime.MinValue)
            {
                ((WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)result._x_x_x_x____x_xxxx__xx_).ModificationDateTime = ((WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)result._x_x_x_x____x_xxxx__xx_).CreationDateTime;
            }
            return result;
        }
        #endregion

        #region Header
        /// <summary>
        /// Returns the whole text of a file whose name is a Decode prefix, then the table number in
        /// decimal, then a Decode suffix. Example: number 7 becomes prefix + "7" + suffix.
        /// File.ReadAllText throws if that file is missing.
        /// </summary>
        public string _x______x_____x____xx__x(int tableNumber)
        {
            return File.ReadAllText(Path.Combine(_folderPath, Decode("©½®P@UD3gcwcl", "$EÎ´\u0093") + tableNumber.ToString() + Decode("\u0098Þ¨©", "?¾qGMó\u0017\u000Fb")));
        }
        /// <summary>
        /// Reads one record and builds a header item only when both the id and the creation time
        /// are present; the modification time is set equal to the creation time.
        /// </summary>
        public WelreLio.valleren.__xx_xxxxx___xxxx_x__x_._x_xxx_xxxx_______x__xxx _____xxx_x__xx_x_xxx___x(Guid brainId)
        {
            Nullable<Guid> headerId = null;
            Nullable<DateTime> creationTime = null;
            foreach (HeaderEntry entry in _headerEntries)
            {
                if (BigEndianReader.ReadInt16(_reader) == 0)
                {
                    SkipEntry(entry, _reader);
                }
                else if (entry.Name.ToUpper() == Decode("+-", ""))
                {
                    SkipEntry(entry, _reader);
                }
                else if (entry.Name.ToUpper() == Decode("\r\u0004\u001C-%;=", "ÝØü\u009B¬[¹¢ý\u0004Ñ°"))
                {
                    SkipEntry(entry, _reader);
                }
                else if (entry.Name.ToUpper() == Decode("\0\u001B\u001C\u0018", ""))
                {
                    // Nullable locals record whether each column was actually read in this record,
                    // which default values could not show.
                    headerId = BigEndianReader.ReadGuid(brainId, _reader, entry.Extent);
                }
                else if (entry.Name.ToUpper() == Decode(@"ex", "(VÒö^c\u0016åmôñ"))
                {
                    creationTime = BigEndianReader.ReadDateTime(_reader);
                }
                else
                {
                    SkipEntry(entry, _reader);
                }
            }
            // Both values are required; if either is missing the method returns null after the
            // whole record has been consumed.
            if (headerId.HasValue && creationTime.HasValue)
            {
                WelreLio.valleren.__xx_xxxxx___xxxx_x__x_._x_xxx_xxxx_______x__xxx header = new WelreLio.valleren.__xx_xxxxx___xxxx_x__x_._x_xxx_xxxx_______x__xxx();
                ((WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__xxx__xx_xxxxxxxxx_____)header).Id = headerId.Value;
                ((WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)header).CreationDateTime = creationTime.Value;
                ((WelreLio.valleren.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)header).ModificationDateTime = creationTime.Value;
                return header;
            }
            return null;
        }
        #endregion

        #region Attributes

        /// <summary>
        /// Handle decoding of Java style attribute
        /// </summary>
        /// <param name="attribute">The attribute object to complete</param>
        public JavaAttribute _x____x_____x_x__xxx_xAttribute(JavaAttribute attribute)
        {
            // The attribute passed in is filled in place and the same instance is returned; the
            // value column is read according to the attribute's runtime type.
            foreach (HeaderEntry entry in _headerEntries)
            {
                if (BigEndianReader.ReadInt16(_reader) == 0)
                {
                    SkipEntry(entry, _reader);
                }
                    // TargetName 
                else if (entry.Name.ToUpper() == Decode("\\GYHccfp\u0004", ""))
                {
                    attribute.__xxx___x_xxxxx_x_xx___ = BigEndianReader.ReadInt32(_reader);
                }
                    // TargetId
                else if (entry.Name.ToUpper() == Decode(@"FAi", ""))
                {
                    attribute.___xxxx__xxxxxxx_x___ = BigEndianReader.ReadInt32(_reader);
                }
                else if (entry.Name.ToUpper() == Decode("\u0091\u009D·«§¹LRK", "\u0092ÀØ©\u0017Üá"))
                {
                    // The value column is read as a date, a string or a double, depending on which
                    // of the three attribute types the object is.
                    if (attribute is __x__x_xxxxxx___xx_x_xxx)
                    {
                        (attribute as __x__x_xxxxxx___xx_x_xxx).__xxx_x_xx____xx_xx_x = BigEndianReader.ReadDateTime(_reader);
                    }
                    else if (attribute is _xx_xx__xx_x______x__)
                    {
                        (attribute as _xx_xx__xx_x______x__)._x_xxx_x_xxxxxx__x__x_x_ = BigEndianReader.ReadString(_reader, entry.Extent);
                    }
                    else if (attribute is ___x_x__xx____x___xx____)
                    {
                        (attribute as ___x_x__xx____x___xx____)._xxxx___x___x_x_x_xx__x_ = BigEndianReader.ReadDouble(_reader);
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

        #region private methods

        /// <summary>
        /// Decodes an encoded string with the given key.
        /// </summary>
        /// <param name="encoded">Encoded string to decode.</param>
        /// <param name="key">Key to decode the string with.</param>
        /// <returns>Decoded text.</returns>
        private static string Decode(string encoded, string key)
        {
            // Only the key's first four characters matter; their sum, truncated to 16 bits by the
            // char cast, seeds the mask.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] characters = encoded.ToCharArray();

            for (int index = 0; index < characters.Length; index++)
            {
                // The mask for position i is (seed + 7i) % 255, so it ranges from 0 to 254 and
                // changes only the low byte of each character. Example: seed 300 gives masks 45,
                // 52 and 59 for positions 0, 1 and 2. XOR is its own inverse, so applying the same
                // key twice returns the input, and the length never changes.
                characters[index] = (char)(characters[index] ^ ((seed + (index) * 7) % 255));
            }
            return new string(characters);
        }
        // ----------------------------------------------------------------
        private FileInfo GetExistingFile(string folder, string fileName)
        {
            // Build the filename
            string path = Path.Combine(folder, fileName);
            // Create FileInfo
            FileInfo file = new FileInfo(path);
            // Check that it exists
            if (!file.Exists)
            {
                // The full path is put into a formatted message and passed to an external helper
                // before the exception is thrown, so callers never receive a FileInfo for a
                // missing file.
                ____x_x_xx___x_x__x_x._____xx___xx_x_x_xx_x_x_(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Decode("\u000C>\u0004\u0001\u0011[äàüò¾ËÃÇ\u009A§§º¸¹Ä\u008A\u0086Ã!s?k", ">ãdÑÂÝ¶4üé"), new object[] { path }), 490);
                throw new Exception(WelreLio.valleren._x___xx__x_____x__xxxxxx.__xxx_x______x__x_x_x_x(Decode("ËäàøìÑ\u0082öÈ³§½\u0094¯\u0085\u0082\u009C°on`[tWX[W'", "#\u0005õd¦½ñ"), 0, false));
            }
            return file;
        }
        /// <summary>
        /// The header is a big-endian Int32 column count followed by that many 136-byte column
        /// entries. Example: 3 columns take 4 + 3 × 136 = 412 bytes, so records start at byte 412.
        /// </summary>
        private List<HeaderEntry> ReadHeaderEntries(BinaryReader reader)
        {
            List<HeaderEntry> entries = new List<HeaderEntry>();
            try
            {
                for (int count = BigEndianReader.ReadInt32(reader), index = 0; index < count; index++)
                {
                    entries.Add(HeaderEntry.Read(reader));
                }
            }
            catch (Exception exception)
            {
                // Any read failure is reported through the helper. Under an attached debugger the
                // exception is rethrown with its stack intact; otherwise the method returns null
                // instead of a partial list.
                ____x_x_xx___x_x__x_x._____xx___xx_x_x_xx_x_x_(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Decode("`\u0012T", "Y¡\u0092\u008D+\u00A0"), new object[] { exception }), 506);
                if (Debugger.IsAttached)
                {
                    throw;
                }
                return null;
            }
            return entries;
        }
        /// <summary>
        /// The record size is the sum, over all columns, of 2 flag bytes plus the column's value
        /// width. Example: an Int32, a Timestamp and a 40-byte UnicodeString give 6 + 10 + 42 = 58.
        /// An unrecognized type code reports and returns -1 at once. The widths have to match
        /// SkipEntry's.
        /// </summary>
        private int ComputeEntrySize(List<HeaderEntry> entries)
        {
            int size = 0;
            foreach (HeaderEntry entry in entries)
            {
                // The flag is counted for every column, including those with no value bytes.
                size += 2;
                switch ((HeaderEntry.EntryType)entry.Type)
                {
                    case HeaderEntry.EntryType.Blob:
                    case HeaderEntry.EntryType.Int32:
                        size += 4;
                        break;
                    case HeaderEntry.EntryType.Int64:
                    case HeaderEntry.EntryType.Timestamp:
                        size += 8;
                        break;
                    case HeaderEntry.EntryType.Utf8String:
                    case HeaderEntry.EntryType.UnicodeString:
                        size += entry.Extent;
                        break;
                    // These two type codes add only their flag bytes to the record size.
                    case HeaderEntry.EntryType.ExtendedUtf8String:
                    case HeaderEntry.EntryType.Unknown:
                        break;
                    default:
                        ____x_x_xx___x_x__x_x.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Decode("aF\\BS+l(j\u001CH\u0006\u0005]åå²ìÎÔÛÅÌ¬¸¥½»Æ\u0099\u008D\u008Bf01c.[", "mÝx^\u00141hc¥ç>"), new object[] { entry.Name.ToUpper(), entry.Type }), 545);
                        return -1;
                }
            }
            return size;
        }
        /// <summary>
        /// Advances the stream past one column's value bytes using the same widths as
        /// ComputeEntrySize; an unrecognized type code is reported and the stream does not move.
        /// </summary>
        private void SkipEntry(HeaderEntry entry, BinaryReader reader)
        {
            switch ((HeaderEntry.EntryType)entry.Type)
            {
                case HeaderEntry.EntryType.Blob:
                case HeaderEntry.EntryType.Int32:
                    // Blob columns take the same 4 bytes as Int32 columns.
                    reader.BaseStream.Position += 4L;
                    break;
                case HeaderEntry.EntryType.Int64:
                case HeaderEntry.EntryType.Timestamp:
                    reader.BaseStream.Position += 8L;
                    break;
                case HeaderEntry.EntryType.Utf8String:
                case HeaderEntry.EntryType.UnicodeString:
                    // Variable-width string columns move forward by exactly their header extent.
                    reader.BaseStream.Position += entry.Extent;
                    break;
                case HeaderEntry.EntryType.ExtendedUtf8String:
                case HeaderEntry.EntryType.Unknown:
                    break;
                default:
                    ____x_x_xx___x_x__x_x.__x_xx____xx__xx____x_xx(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Decode("", "\u0091¥KÓå4"), new object[] { entry.Name.ToUpper(), entry.Type }), 576);
                    break;
            }
        }

        #endregion

        #region Private classes

        /// <summary>
        /// One column descriptor from the file header, holding the name, the integer type code and
        /// the byte extent that string reads and skips use.
        /// </summary>
        private class HeaderEntry
        {
            #region Public accessors

            public string Name { get; set; }

            /// <summary>
            /// The numeric values are the type codes stored on disk; the code compares them by
            /// casting the int Type to this enum.
            /// </summary>
            public enum EntryType
            {
                Blob = -5,
                UnicodeString = 12,
                Int32 = 4,
                Int64 = 8,
                Timestamp = 93,
                Utf8String = 1,
                ExtendedUtf8String = 2005,
                Unknown = -1,
            }

            public int Type { get; set; }

            /// <summary>
            /// Byte length for string columns; the fixed-width types ignore it in SkipEntry and
            /// ComputeEntrySize.
            /// </summary>
            public int Extent { get; set; }

            #endregion
            #region Serialization

            /// <summary>
            /// Reads one 136-byte descriptor: a 64-byte name read as 32 big-endian UTF-16 units
            /// with NULs dropped, a 64-byte block that is skipped, then the Type and the Extent as
            /// big-endian Int32 values.
            /// </summary>
            public static HeaderEntry Read(BinaryReader reader)
            {
                // Entry Header ----------------------------------------------
                HeaderEntry entry = new HeaderEntry
                    {
                        Name = BigEndianReader.ReadString(reader, 64)
                    };

                // The second 64-byte block is passed over without being read.
                reader.BaseStream.Position += 64;

                entry.Type = BigEndianReader.ReadInt32(reader); // Type

                entry.Extent = BigEndianReader.ReadInt32(reader); // Extent

                return entry;
            }
            #endregion
        }
        #endregion

        #region Datatypes readers

        /// <summary>
        /// Values are stored most-significant byte first; each reader reverses the bytes before
        /// calling BitConverter, which uses the host's byte order, so the result is correct on
        /// little-endian hosts.
        /// </summary>
        private static class BigEndianReader
        {
            /// <summary>
            /// Used for the per-column flag. Example: bytes 00 01 give 1 and bytes FF FF give -1,
            /// and both count as present because only 0 is treated as empty.
            /// </summary>
            public static int ReadInt16(BinaryReader reader)
            {
                byte[] bytes = reader.ReadBytes(2);
                Array.Reverse(bytes);
                // If fewer than 2 bytes remain, ReadBytes returns a shorter array and BitConverter
                // throws.
                return BitConverter.ToInt16(bytes, 0);
            }


            public static int ReadInt32(BinaryReader reader)
            {
                byte[] bytes = reader.ReadBytes(4);
                Array.Reverse(bytes);
                // Example: bytes 00 00 01 2C are reversed to 2C 01 00 00 and read as 300.
                return BitConverter.ToInt32(bytes, 0);
            }


            public static long ReadInt64(BinaryReader reader)
            {
                byte[] bytes = reader.ReadBytes(8);
                Array.Reverse(bytes);
                return BitConverter.ToInt64(bytes, 0);
            }


            public static double ReadDouble(BinaryReader reader)
            {
                // An 8-byte IEEE 754 double stored big-endian; it is reversed like the integers.
                byte[] bytes = reader.ReadBytes(8);
                Array.Reverse(bytes);
                return BitConverter.ToDouble(bytes, 0);
            }


            /// <summary>
            /// Reads length bytes as big-endian UTF-16 pairs and drops every NUL character wherever
            /// it appears, so padded text is shortened. Example: A, NUL, B gives "AB", and an
            /// extent of 40 gives at most 20 characters.
            /// </summary>
            public static string ReadString(BinaryReader reader, int length)
            {
                StringBuilder builder = new StringBuilder();
                for (int index = 0; index < length; index += 2)
                {
                    byte[] bytes = reader.ReadBytes(2);
                    Array.Reverse(bytes);
                    char character = BitConverter.ToChar(bytes, 0);
                    if (character != 0)
                    {
                        builder.Append(character);
                    }
                }
                return builder.ToString();
            }


            public static DateTime ReadDateTime(BinaryReader reader)
            {
                // Any failure, whether a short read or a millisecond count outside
                // AddMilliseconds' range, yields DateTime.MinValue; the record methods treat that
                // value as missing.
                DateTime result = DateTime.MinValue;
                long milliseconds = 0L;
                try
                {
                    milliseconds = ReadInt64(reader);
                    // The stored value is a millisecond offset added to a base DateTime taken from
                    // the base type.
                    result = _xxxx_xxx____xxx___x.__x__xxx___xxx_____xx___.AddMilliseconds(milliseconds);
                }
                catch (Exception)
                {
                }
                return result;
            }


            /// <summary>
            /// The text is trimmed before being resolved with brainId by the external helper, so
            /// padding spaces never reach it.
            /// </summary>
            public static Guid ReadGuid(Guid brainId, BinaryReader reader, int length)
            {
                string text = ReadString(reader, length).Trim();
                return WelreLio.___x_xxx_x__x_x_____xxx._xx_x__xx__xxx_x__x_x_x_._xx_xxx_x_x___xx___x_xx_(brainId, text);
            }
        }
        #endregion
    }
}
