/*
 * Reads fixed-width records from binary table files in a data subfolder and maps their columns
 * onto thought, link, attachment, note, settings, stamp and attribute objects. OpenTable parses
 * the header of column descriptors into _columns, works out the record width from their type codes
 * and derives the record count. The caller then calls one Read method per record. Each of those
 * walks _columns in order over the shared _reader, reading or skipping each value in turn.
 * Multi-byte values are big-endian, and strings are two-byte characters. Column names are matched
 * against strings that DecodeString rebuilds at run time.
 */
namespace WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__xx__xxxxxx_x_xx_xxx__x._____x_x___x_x_x_____x_x
{
    /// <summary>
    /// Holds one open table at a time, and every Read method uses the same stream position. They
    /// must therefore be called only after OpenTable, and only while the stream sits at the start
    /// of a record.
    /// </summary>
    public class LegacyTableReader : _xxx_xx__x_xx___xxxx__xx
    {
        private const char NullChar = '\0';

        /// <summary>
        /// Passed to the BinaryReader, but the reads shown here go through BigEndianReader, which
        /// takes raw bytes and does its own byte reversal.
        /// </summary>
        private static readonly System.Text.Encoding FileEncoding = System.Text.Encoding.BigEndianUnicode;

        /// <summary>
        /// Single cursor over the open table file. Each Read method moves it forward column by
        /// column through the current record.
        /// </summary>
        private System.IO.BinaryReader _reader;
        /// <summary>
        /// Subfolder of the brain folder, set by Initialize. OpenTable, GetAttachmentFileIds and
        /// ReadAttachmentFile all resolve names against it, so Initialize must run before them.
        /// </summary>
        private string _dataFolder;
        /// <summary>
        /// Column descriptors in header order, filled by OpenTable. The Read methods depend on this
        /// order to know which value comes next in the stream.
        /// </summary>
        private System.Collections.Generic.List<ColumnInfo> _columns;
        /// <summary>
        /// Number of whole records after the header, as computed by OpenTable. A trailing partial
        /// record is not counted.
        /// </summary>
        private int _recordCount;

        /// <summary>
        /// Decides which of two color properties ReadThought fills from the color column. It only
        /// affects thoughts read after it is set.
        /// </summary>
        private bool _useAlternateColor;

        public void SetUseAlternateColor(bool value)
        {
            _useAlternateColor = value;
        }

        /// <summary>
        /// Meaningful only after OpenTable has run for the current table.
        /// </summary>
        public int GetRecordCount()
        {
            return _recordCount;
        }
        /// <summary>
        /// Only stores the data folder path under brainFolder and returns true without checking
        /// that the folder exists. A missing table file is reported later, by GetExistingFile.
        /// </summary>
        public bool Initialize(string brainFolder)
        {
            _dataFolder = System.IO.Path.Combine(brainFolder, DecodeString(",'=\n\u0004.\u001B\u001Bäï", ""));
            return true;
        }

        /// <summary>
        /// Prepares a table for record reads. The header is an int32 column count followed by one
        /// 136-byte descriptor per column (see ColumnInfo.Read), and the records follow directly
        /// after it.
        /// </summary>
        public void OpenTable(string tableName)
        {
            // Releases the previous table's reader so that opening a new table does not leave the
            // old file open.
            Close();

            // The file name is the table name plus a decoded extension. If the file is missing,
            // GetExistingFile throws before any stream is opened.
            var file = GetExistingFile(_dataFolder, tableName + DecodeString("", "àHú5¥m¬{\u00ADX"));

            // Read access with FileShare.Read lets other readers open the file at the same time
            // but refuses writers while it is open.
            _reader = new System.IO.BinaryReader(System.IO.File.Open(file.FullName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read), FileEncoding);

            // Parses the descriptors and leaves the stream at the first record.
            _columns = ReadColumns(_reader);

            // The position after the descriptors is the header size, 4 + 136 × column count. For
            // three columns that is 412 bytes.
            var headerSize = _reader.BaseStream.Position;
            var recordSize = GetRecordSize(_columns);
            // Integer division drops trailing bytes. Take three columns of total widths 6, 22 and
            // 10, so a record is 38 bytes, and a 1144-byte file: (1144 − 412) / 38 = 19 records,
            // with the 10 leftover bytes ignored.
            _recordCount = (int) ((file.Length - headerSize)/recordSize);
        }
        /// <summary>
        /// Reads one record as brain settings. Only three column names are read into the result,
        /// and every other column is passed over.
        /// </summary>
        public ___xxxxxxx_xxxx_x__x_x_ ReadBrainSettings()
        {
            var result = new ___xxxxxxx_xxxx_x__x_x_();
            // Both numeric settings start at -1. This way a record that lacks those columns, or
            // flags them as empty, can be told apart from one that stores zero.
            result.__x_xx_x____xx__xx_x__x_ = -1;
            result.____xxxx_xxxx_xx_xxx__x_ = -1;

            foreach (var column in _columns)
            {
                // Each value is preceded by a two-byte flag. When the flag is zero the value is
                // not read, but SkipColumn still moves past its width so the next column lines up.
                // Every Read method repeats this pattern.
                if (BigEndianReader.ReadInt16(_reader) == 0)
                {
                    SkipColumn(column, _reader);
                    continue;
                }

                // Header names are upper-cased before comparison, so case in the file does not
                // matter. The decoded names are rebuilt on every comparison for every record.
                if (column.Name.ToUpper() == DecodeString("", "ºãÙV\u0003T³¢m:|\u0008"))
                {
                    result._x_xxxxx_xxx__xx_xx___xx = _x_x__x____x___xxx___xx_(BigEndianReader.ReadInt32(_reader));
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("", "q`ì\u0013äÆ|\u0093ô?Ý*"))
                {
                    result.__x_xx_x____xx__xx_x__x_ = BigEndianReader.ReadInt32(_reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("<ÎÓÜÌÕç", "ÁzÑköÛ["))
                {
                    result.____xxxx_xxxx_xx_xxx__x_ = BigEndianReader.ReadInt32(_reader);
                    continue;
                }

                // Columns with no matching name are stepped over by their width, so extra columns
                // in the file do not disturb the record layout.
                SkipColumn(column, _reader);
            }
            return result;
        }
        /// <summary>
        /// Reads one record as a thought and returns null when the record yields an empty id. The
        /// Id comes from brainId and the id text through an external conversion. The same text is
        /// also parsed directly as a Guid into a separate field.
        /// </summary>
        public ____xx__x_x__x__xx ReadThought(System.Guid brainId)
        {
            var result = new ____xx__x_x__x__xx();
            result.____xxx_x_x___x____xxx_ = new WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____();
            // Starts as Normal and switches to Link only when a certain string column holds text.
            // The final value feeds the object built after the loop.
            var thoughtType = WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_xx_xxxx_x__xxxxxxxx.Normal;

            foreach (var column in _columns)
            {
                if (BigEndianReader.ReadInt16(_reader) == 0)
                {
                    SkipColumn(column, _reader);
                    continue;
                }

                if (column.Name.ToUpper() == DecodeString("¼¸", ""))
                {
                    result._____xx_x_x__xx_xxxx_x_ = BigEndianReader.ReadInt32(_reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("", "-°1¼B\u009Eâ"))
                {
                    // Trim removes padding spaces. ReadString has already dropped any NUL
                    // characters.
                    var idText = BigEndianReader.ReadString(_reader, column.Length).Trim();
                    result.____xxx_x_x___x____xxx_.Id = WelreLio._xxx______xxxxx_xx__xxx_.__xxx_____x_xxx___x__x._____xx___xxx_xxxx_x__xx(brainId, idText);
                    System.Guid parsedId;
                    // This second field is filled only when the text is itself a valid Guid;
                    // otherwise it keeps its default.
                    if (System.Guid.TryParse(idText, out parsedId))
                        result._xxxx____xx_x_x_xx__x__ = parsedId;
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("ïéâó", ""))
                {
                    result.____xxx_x_x___x____xxx_.Name = BigEndianReader.ReadString(_reader, column.Length);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("", ""))
                {
                    result.____xxx_x_x___x____xxx_.CreationDateTime = BigEndianReader.ReadDateTime(_reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("\u008D£¬¸¶LNX^Vel`r\r\u0007\u0014\u0016\n 8:7Ä", ""))
                {
                    result.____xxx_x_x___x____xxx_.ModificationDateTime = BigEndianReader.ReadDateTime(_reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("\u0098\u008B\u0097£²¾±½PNVXtbz|q\u0006", "·\tì\u001E\u0094%FB"))
                {
                    result.____xxx_x_x___x____xxx_.SyncUpdateDateTime = BigEndianReader.ReadDateTime(_reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("", ""))
                {
                    result.____xxx_x_x___x____xxx_.ForgottenDateTime = BigEndianReader.ReadDateTime(_reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("", "\u0095Þ©qJ©\u000B¼"))
                {
                    result.__x_xxx_xxx___x_x_xx__x = BigEndianReader.ReadDateTime(_reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("\u0002\t\u0005\u0011\t'9=4ÌÍÑÃÛñåþÿ", "ÈB\u008C«ò÷+\u009E"))
                {
                    result.____xxx_x_x___x____xxx_.ActivationDateTime = BigEndianReader.ReadDateTime(_reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("", "urA/¨ø"))
                {
                    result.____xxx_x_x___x____xxx_.LinksModificationDateTime = BigEndianReader.ReadDateTime(_reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("", ""))
                {
                    result.____xxx_x_x___x____xxx_.ACType = BigEndianReader.ReadInt32(_reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("(;;/-Á", "²\u00AD-ÓÉ2!/"))
                {
                    result.____xxx_x_x___x____xxx_.Kind = _x___x_x____xxx_xxx_xxxx(BigEndianReader.ReadInt32(_reader));
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString(":9ÎÆß×Éì", "07/Ü\u0018P¾ê["))
                {
                    // The string is read in full even when it is empty, which keeps the stream
                    // aligned. Only whether it is empty matters here.
                    if (!string.IsNullOrEmpty(BigEndianReader.ReadString(_reader, column.Length)))
                        thoughtType = WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x_xx_xxxx_x__xxxxxxxx.Link;
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("£·¿@@", "Ð´wò< C}x\u0013V8ºÇ"))
                {
                    result.____xxx_x_x___x____xxx_.Label = BigEndianReader.ReadString(_reader, column.Length);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("", " P¬±Øe7u"))
                {
                    // The same int32 is converted and routed to one of two color properties
                    // according to SetUseAlternateColor. The other property is left untouched.
                    if (_useAlternateColor)
                        result.____xxx_x_x___x____xxx_._xxx_xxxxx_xxx__xxx_x__ = ____xxx____xxxx_xx_x_x(BigEndianReader.ReadInt32(_reader));
                    else
                        result.____xxx_x_x___x____xxx_.__xxx__xxxx_xx___xx_x_ = ____xxx____xxxx_xx_x_x(BigEndianReader.ReadInt32(_reader));
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("", "øÞï0à_¶9]"))
                {
                    // Any positive value becomes true; zero and negative values become false.
                    result._xx_x_xx_x_xxxx____xx__x = BigEndianReader.ReadInt32(_reader) > 0;
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("\u0090\u009B¢\u00A0ª²´FC]J`|g", "µÃ\u0001Yª\u0019ñ"))
                {
                    // These three named columns are passed over by width, just like unmatched
                    // ones.
                    SkipColumn(column, _reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("", "°/ûðC£\u0084x\u0098/"))
                {
                    SkipColumn(column, _reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("29<ÎÈÐØíåÿå", "ì\u0015f\tÔ-"))
                {
                    SkipColumn(column, _reader);
                    continue;
                }

                SkipColumn(column, _reader);
            }

            // Ignore ones without id...
            if (result.____xxx_x_x___x____xxx_.Id == default(System.Guid)) return null;

            // Fall back to the creation date when no modification date was stored
            if (result.____xxx_x_x___x____xxx_.ModificationDateTime == System.DateTime.MinValue)
                result.____xxx_x_x___x____xxx_.ModificationDateTime = result.____xxx_x_x___x____xxx_.CreationDateTime;

            // Built after the column loop because it needs both thoughtType and the boolean read
            // from their columns, whatever order those columns have in the file.
            result.____xxx_x_x___x____xxx_._xxx__x______xx_x__xxx_ = new WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x___xxx______xx_xx._x__x_____xxx_xxx___xxx(
                thoughtType, "", 0, result._xx_x_xx_x_xxxx____xx__x, false, 0, null);
            return result;
        }
        /// <summary>
        /// XORs each character of text with a value derived from the first four characters of key.
        /// num is their sum cut to a char, and position i uses (num + 7i) mod 255, which lies
        /// between 0 and 254. For a key whose four characters sum to 100, index 2 is XORed with
        /// (100 + 14) % 255 = 114. Because XOR undoes itself, the same call both encodes and
        /// decodes, and characters of key past the fourth play no part.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            // Decrypt
            var num = (char) (key[0] + key[1] + key[2] + key[3]);
            var array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                // The modulo is applied before the XOR, because % binds tighter than ^ in C#.
                array[i] = (char) (array[i] ^ (num + i*7)%255);
            }
            return new string(array);
        }
        /// <summary>
        /// Reads one record as a link, with ids taken through ReadGuid. A record whose id column is
        /// absent, flagged empty or converts to an empty Guid returns null. A missing modification
        /// date falls back to the creation date, as for thoughts.
        /// </summary>
        public __x_xxxx_xxxx_x_x_xx__xx ReadLink(System.Guid brainId)
        {
            var result = new __x_xxxx_xxxx_x_x_xx__xx();
            result.___x_____x__x_xxx__xx_ = new WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._______x____xxxx___x___();

            foreach (var column in _columns)
            {
                if (BigEndianReader.ReadInt16(_reader) == 0)
                {
                    SkipColumn(column, _reader);
                    continue;
                }

                if (column.Name.ToUpper() == DecodeString("©£", ""))
                {
                    result.__x__x_xx____xxx____xx_x = BigEndianReader.ReadInt32(_reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("\u00190%7", "B£\u001B]j/YÞ8Ý<s\u001A²"))
                {
                    result.___x_____x__x_xxx__xx_.Id = BigEndianReader.ReadGuid(brainId, _reader, column.Length);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("s\u0005\t", "ïeÇ\u001D"))
                {
                    result.___x_xx_xxx_x___xxx_x_x = BigEndianReader.ReadInt32(_reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("icl", "\"\u009E4+&Ç"))
                {
                    result._xx_xx____x__xxxxx__x_xx = BigEndianReader.ReadInt32(_reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("\u008D\u0087\u0099¢¾¸·NCOAYwc|}", ""))
                {
                    result.___x_____x__x_xxx__xx_.CreationDateTime = BigEndianReader.ReadDateTime(_reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("", ""))
                {
                    result.___x_____x__x_xxx__xx_.ModificationDateTime = BigEndianReader.ReadDateTime(_reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("\u009C\u008F\u0093§¾¢½@\\JR\\pnfp\r\u0002", ""))
                {
                    result.___x_____x__x_xxx__xx_.SyncUpdateDateTime = BigEndianReader.ReadDateTime(_reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("", ""))
                {
                    result.___x_x___xxxx__xx__xx___ = BigEndianReader.ReadDateTime(_reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("»ºNF_WIl", ""))
                {
                    SkipColumn(column, _reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("[Jt~~p", "ï@\u0086[(¿Ë\n÷_\u0018´Z\u0014"))
                {
                    result.___x_____x__x_xxx__xx_.Kind = __x__xxxx_x__x_xxxx(BigEndianReader.ReadInt32(_reader));
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("rt\u0016", "\\Ë¹TÉ2Ù"))
                {
                    result.___x_____x__x_xxx__xx_.Relation = __x_x__xxxxx__x__x___xx_(BigEndianReader.ReadInt32(_reader));
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("", ""))
                {
                    result.__xxxx__x___x__xx__xxx_ = BigEndianReader.ReadInt32(_reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("jktr\n\u0004\u0016", "ð4Ï2ðii\u0093f"))
                {
                    result.___x_____x__x_xxx__xx_.Meaning = ___xx___x_x__xx___xx_xx(BigEndianReader.ReadInt32(_reader));
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("°MEYMywk", ""))
                {
                    result._xx__xx_x____x_xxx_x__ = BigEndianReader.ReadInt32(_reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("¨¬¹¾", ""))
                {
                    result.___x_____x__x_xxx__xx_.Name = BigEndianReader.ReadString(_reader, column.Length);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("RWSi\u007F", "S\u00A0\u0081\u009B¿q"))
                {
                    result.___x_____x__x_xxx__xx_.__x_______x___x__x_x____ = ____xxx____xxxx_xx_x_x(BigEndianReader.ReadInt32(_reader));
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("", "\u001BB/!\u009DD\u0010^!¨+1"))
                {
                    result.___x_____x__x_xxx__xx_.Thickness = BigEndianReader.ReadInt32(_reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString(")ÕÚÊØÚðã", "\u0011,Tèço!"))
                {
                    result._xxx___xxxx_xx__xxx_ = BigEndianReader.ReadInt32(_reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("®µ¸KOUQ\\icdz\u0016\u0001", ""))
                {
                    SkipColumn(column, _reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("", "újÃ\u0016q@lá"))
                {
                    SkipColumn(column, _reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("", "yÎ*ª\u0017LÄ\u0098"))
                {
                    SkipColumn(column, _reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("", "\u000F\u0082ÁÃTÙR\u001Aàp-ç21"))
                {
                    SkipColumn(column, _reader);
                    continue;
                }

                SkipColumn(column, _reader);
            }

            // Ignore ones without id...
            if (result.___x_____x__x_xxx__xx_.Id == default(System.Guid)) return null;

            // Fall back to the creation date when no modification date was stored
            if (result.___x_____x__x_xxx__xx_.ModificationDateTime == System.DateTime.MinValue)
                result.___x_____x__x_xxx__xx_.ModificationDateTime = result.___x_____x__x_xxx__xx_.CreationDateTime;
            return result;
        }

        /// <summary>
        /// Reads one record for note info. Unlike the other record readers it never returns null,
        /// and the caller sees -1 for any value that was not read.
        /// </summary>
        public _xxx_x_______x_x_x____ ReadNoteInfo()
        {
            var result = new _xxx_x_______x_x_x____();
            // Both values start at -1 so that an absent or flagged-empty column stays
            // distinguishable from a stored zero.
            result._x_x_x__x_x_x___x_x_x_x_ = -1;
            result._x__x___xxxxx_x_x__xxx = -1;
            foreach (var column in _columns)
            {
                if (BigEndianReader.ReadInt16(_reader) == 0)
                {
                    SkipColumn(column, _reader);
                    continue;
                }

                if (column.Name.ToUpper() == DecodeString("", "ðlãiÎ¸é"))
                {
                    result._x__x___xxxxx_x_x__xxx = BigEndianReader.ReadInt32(_reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("\u0014\u00087+202ÃÃÀÒæ", "RÈOê$@ß\u009B"))
                {
                    result._x_x_x__x_x_x___x_x_x_x_ = BigEndianReader.ReadInt32(_reader);
                    continue;
                }

                SkipColumn(column, _reader);
            }
            return result;
        }
        /// <summary>
        /// Closes the current reader and the file stream it wraps. Nothing happens if no table was
        /// ever opened.
        /// </summary>
        public void Close()
        {
            if (_reader != null)
            {
                _reader.Close();
            }
        }

        /// <summary>
        /// Reads one full attachment record and then normalises it. Records with an empty id return
        /// null, and Detached attachments lose the first segment of their location. A certain
        /// format turns Detached into Link and Internal into Note. A missing modification date
        /// falls back to the creation date.
        /// </summary>
        public _x____x_xxx_xxxx_x_x__x ReadAttachment(System.Guid brainId)
        {
            var result = new _x____x_xxx_xxxx_x_x__x();
            result._x_x_x_xxxx____x_xxx__x = new WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx();
            foreach (var column in _columns)
            {
                if (BigEndianReader.ReadInt16(_reader) == 0)
                {
                    SkipColumn(column, _reader);
                    continue;
                }

                if (column.Name.ToUpper() == DecodeString("ÃÕ", "A\u0007Óng"))
                {
                    result._x____xx__xxxxx____xxx_ = BigEndianReader.ReadInt32(_reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("2)ÊÎ", ""))
                {
                    result._x_x_x_xxxx____x_xxx__x.Id = BigEndianReader.ReadGuid(brainId, _reader, column.Length);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("ÈÌÙÞ", "PxTinÅ/"))
                {
                    result._x_x_x_xxxx____x_xxx__x.Name = BigEndianReader.ReadString(_reader, column.Length);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("\u0001\u001B\u0015\u0016\n,#=>ÀÜÊÂÔéî", ""))
                {
                    result._x_x_x_xxxx____x_xxx__x.CreationDateTime = BigEndianReader.ReadDateTime(_reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("", "°4ÕñÕÖ\u0091\u0096"))
                {
                    result._x_x_x_xxxx____x_xxx__x.ModificationDateTime = BigEndianReader.ReadDateTime(_reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("", "æ\t\u0088_ØïÙ"))
                {
                    result._x_x_x_xxxx____x_xxx__x.FileModificationDateTime = BigEndianReader.ReadDateTime(_reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("", "\u0086^¶\u0008éB;|0"))
                {
                    result._x_xxx__xx_x_xx___xxxxx_ = BigEndianReader.ReadDateTime(_reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("", "ù\x0097\x009d£©\x00a0®²´¹pnfp\x000d\x0002"))
                {
                    result._x_x_x_xxxx____x_xxx__x.SyncUpdateDateTime = BigEndianReader.ReadDateTime(_reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("", "°\u0095¢©Ûþ"))
                {
                    result._x_x_x_xxxx____x_xxx__x.Type = _xxx_xxxx__xxxxxxx____x(BigEndianReader.ReadInt32(_reader));
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("", "C*(\u0090ýì¨)â"))
                {
                    result._x__x__x_xxxxxxxx__xxx = BigEndianReader.ReadString(_reader, column.Length);
                    // Backslashes become forward slashes before the path is turned into a
                    // Location, so both separators end up treated alike.
                    result._x__x__x_xxxxxxxx__xxx = result._x__x__x_xxxxxxxx__xxx.Replace('\\', '/');
                    result._x_x_x_xxxx____x_xxx__x.Location = __x__xx_xxx_xxxx_xxxxx(result._x__x__x_xxxxxxxx__xxx, null);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString(@"K)=?\x000c\x0007\xa0Î", "K)7%\u000Cê\u0007\u00A0"))
                {
                    result._x_x_x_xxxx____x_xxx__x.DataLength = BigEndianReader.ReadInt32(_reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("ÍÝËíæú", "ßÖjjÊ«&"))
                {
                    result._x_x_x_xxxx____x_xxx__x.Format = BigEndianReader.ReadString(_reader, column.Length);
                    continue;
                }

                SkipColumn(column, _reader);
            }

            // Ignore ones without id...
            if (result._x_x_x_xxxx____x_xxx__x.Id == default(System.Guid)) return null;

            // Detect files
            if (result._x_x_x_xxxx____x_xxx__x.Type == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.Detached && result._x_x_x_xxxx____x_xxx__x.Location != null)
            {
                // IndexOfAny finds the first separator, and +1 starts just after it. When there is
                // no separator, -1 + 1 = 0 keeps the whole string. For example, "abc/def/x.txt"
                // becomes "def/x.txt".
                var sep = result._x_x_x_xxxx____x_xxx__x.Location.IndexOfAny(new[] {'/', '\\'}) + 1;
                var location = result._x_x_x_xxxx____x_xxx__x.Location.Substring(sep);
                result._x_x_x_xxxx____x_xxx__x.Location = location;
            }

            // Guess the types
            if (result._x_x_x_xxxx____x_xxx__x.Format == DecodeString("\u009D©µ«¶¨KYK", ""))
            {
                // Only Detached and Internal are reclassified; other types keep their value even
                // with this format. This step runs after the location trimming, so that trimming
                // still saw the type as Detached.
                if (result._x_x_x_xxxx____x_xxx__x.Type == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.Detached)
                {
                    result._x_x_x_xxxx____x_xxx__x.Type = WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.Link;
                }
                else if (result._x_x_x_xxxx____x_xxx__x.Type == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.Internal)
                {
                    result._x_x_x_xxxx____x_xxx__x.Type = WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.Note;
                }
            }

            // Fall back to the creation date when no modification date was stored
            if (result._x_x_x_xxxx____x_xxx__x.ModificationDateTime == System.DateTime.MinValue)
                result._x_x_x_xxxx____x_xxx__x.ModificationDateTime = result._x_x_x_xxxx____x_xxx__x.CreationDateTime;
            return result;
        }
        /// <summary>
        /// Collects numeric ids embedded in the names of attachment files found directly in the
        /// data folder, not in subfolders. Each full path is cut after a first marker and before a
        /// second one. Only pieces that parse as an int are kept, and the HashSet drops duplicates.
        /// </summary>
        public System.Collections.Generic.HashSet<int> GetAttachmentFileIds()
        {
            // Only the top directory is searched, for names matching a decoded pattern.
            var files = System.IO.Directory.GetFiles(_dataFolder, DecodeString("", "\u001E1§\u0084^%Í"), System.IO.SearchOption.TopDirectoryOnly);
            var result = new System.Collections.Generic.HashSet<int>();
            foreach (var file in files)
            {
                // The start index is 13 characters past the position where the first decoded
                // marker begins in the full path.
                var fileNameUnique = file.Substring(file.IndexOf(DecodeString("\u0012\u00101>:?Ò¥ÍÙÙý\u0086", "\u008F°\u00A0vzu(Ä§")) + 13);
                fileNameUnique = fileNameUnique.Substring(0, fileNameUnique.IndexOf(DecodeString("", "")));
                int fileID;
                // Names whose middle part is not an integer are left out without any error.
                if (int.TryParse(fileNameUnique, out fileID))
                    result.Add(fileID);
            }
            return result;
        }
        /// <summary>
        /// Lighter version of ReadAttachment that reads only the id, the dates and one int32. It
        /// keeps the same null-on-empty-id rule and date fallback, but does none of the location or
        /// type handling.
        /// </summary>
        public _x____x_xxx_xxxx_x_x__x ReadAttachmentSummary(System.Guid brainId)
        {
            var result = new _x____x_xxx_xxxx_x_x__x();
            result._x_x_x_xxxx____x_xxx__x = new WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx();
            foreach (var column in _columns)
            {
                if (BigEndianReader.ReadInt16(_reader) == 0)
                {
                    SkipColumn(column, _reader);
                    continue;
                }

                if (column.Name.ToUpper() == DecodeString("àô", "R\u0087`o\u001B'7!"))
                {
                    result._x____xx__xxxxx____xxx_ = BigEndianReader.ReadInt32(_reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("\u0011\u0008-/", "ÞÒ:j\u009Báër4\u0003âG\u009F"))
                {
                    result._x_x_x_xxxx____x_xxx__x.Id = BigEndianReader.ReadGuid(brainId, _reader, column.Length);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("", "È&ü\u0094`âÈVÔó\u0083yQ"))
                {
                    result._x_x_x_xxxx____x_xxx__x.CreationDateTime = BigEndianReader.ReadDateTime(_reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString(")$60ÆÎÍÔÈêåÿüþ\u0092\u0088\u0080\u0092¯¬", "\u001E©ç´F0Õ\u0001×'"))
                {
                    result._x_x_x_xxxx____x_xxx__x.ModificationDateTime = BigEndianReader.ReadDateTime(_reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("", "×¦Q±12¬§8?"))
                {
                    result._x_xxx__xx_x_xx___xxxxx_ = BigEndianReader.ReadDateTime(_reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("äç\u008B\u008F\u0086\u008A¥©»³¹DXVNhej", ""))
                {
                    result._x_x_x_xxxx____x_xxx__x.SyncUpdateDateTime = BigEndianReader.ReadDateTime(_reader);
                    continue;
                }

                SkipColumn(column, _reader);
            }

            // Ignore ones without id...
            if (result._x_x_x_xxxx____x_xxx__x.Id == default(System.Guid)) return null;

            // Fall back to the creation date when no modification date was stored
            if (result._x_x_x_xxxx____x_xxx__x.ModificationDateTime == System.DateTime.MinValue)
                result._x_x_x_xxxx____x_xxx__x.ModificationDateTime = result._x_x_x_xxxx____x_xxx__x.CreationDateTime;
            return result;
        }
        /// <summary>
        /// Returns the whole text of one attachment file in the data folder. Its name is a decoded
        /// prefix, the id in default ToString form and a decoded suffix. File errors propagate from
        /// File.ReadAllText.
        /// </summary>
        public string ReadAttachmentFile(int fileId)
        {
            return System.IO.File.ReadAllText(System.IO.Path.Combine(_dataFolder, DecodeString(")=.ÓÁÊÅ°æäöàí", "B4N§f") + fileId.ToString() + DecodeString("j(>;", "¯D\u00AD¢\u009DÌ-\u009CÔ©Ã^\u0008>Jµ")));
        }

        /// <summary>
        /// Reads one record and returns a stamp only when both a Guid column and a date column were
        /// actually read; otherwise it returns null. The nullable locals tell a column that was
        /// never read from one that was.
        /// </summary>
        public WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xx__xxxx___xxxxx_____x ReadRecordStamp(System.Guid brainId)
        {
            System.Guid? relationID = null;
            System.DateTime? relationDateTime = null;

            foreach (var column in _columns)
            {
                if (BigEndianReader.ReadInt16(_reader) == 0)
                {
                    SkipColumn(column, _reader);
                    continue;
                }

                if (column.Name.ToUpper() == DecodeString("\u0082\u0096", "\u0090\u000C\"\rS"))
                {
                    SkipColumn(column, _reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("®¡»KGYS", "\u0094<BÙ96"))
                {
                    SkipColumn(column, _reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("\u009D´¡«", "²<)Â8Ms>*"))
                {
                    relationID = BigEndianReader.ReadGuid(brainId, _reader, column.Length);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("", "+ws\u007F"))
                {
                    relationDateTime = BigEndianReader.ReadDateTime(_reader);
                    continue;
                }
                SkipColumn(column, _reader);
            }

            if (relationID != null && relationDateTime != null)
            {
                var result = new WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xx__xxxx___xxxxx_____x();
                result.Id = relationID.Value;
                result.CreationDateTime = relationDateTime.Value;
                // The single date serves as both creation and modification time.
                result.ModificationDateTime = relationDateTime.Value;
                return result;
            }
            return null;
        }
        /// <summary>
        /// Fills the given attribute in place and returns the same instance. Two int32 columns are
        /// stored directly. The value column is read according to the attribute's runtime type: a
        /// date, a string of the column's length, or an eight-byte double.
        /// </summary>
        public JavaAttribute ReadAttribute(JavaAttribute attribute)
        {
            foreach (var column in _columns)
            {
                if (BigEndianReader.ReadInt16(_reader) == 0)
                {
                    SkipColumn(column, _reader);
                    continue;
                }

                if (column.Name.ToUpper() == DecodeString("\x00c0", "\nÎ/¯\u001C\u009E"))
                {
                    attribute._x_x_xxxxxxx_xxxx_xxxx_ = BigEndianReader.ReadInt32(_reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("\u0017\t09;;ÕÓËÜØ", "Ö«ìæ"))
                {
                    attribute.___x_xxx_x_x_xxxxx___x_ = BigEndianReader.ReadInt32(_reader);
                    continue;
                }
                if (column.Name.ToUpper() == DecodeString("ÂÌÀÚôèüâû", "1|´$«ET\u009BoTÑ\u0006"))
                {
                    if (attribute is _xxx__xx___xxx_________x)
                        (attribute as _xxx__xx___xxx_________x)._xxxx__xx____xx_x_x = BigEndianReader.ReadDateTime(_reader);
                    else if (attribute is _x_xx_xxx_xx_xx_x_xx)
                        (attribute as _x_xx_xxx_xx_xx_x_xx).___xx_xx_x_x__xx____x_x = BigEndianReader.ReadString(_reader, column.Length);
                    else if (attribute is _x_____xx____xx__x___xxx)
                        (attribute as _x_____xx____xx__x___xxx)._x_x___x_xx___x__xx_xx_ = BigEndianReader.ReadDouble(_reader);
                    continue;
                }

                SkipColumn(column, _reader);
            }

            return attribute;
        }

        /// <summary>
        /// Returns a FileInfo for folder/fileName. When the file does not exist, it logs with code
        /// 490 and then throws a plain Exception, so OpenTable never opens a missing file.
        /// </summary>
        private System.IO.FileInfo GetExistingFile(string folder, string fileName)
        {
            var filePath = System.IO.Path.Combine(folder, fileName);
            var file = new System.IO.FileInfo(filePath);
            if (!file.Exists)
            {
                _xx___x____xx__xxxx_xxx_._x_______x_xx__x_xxx____(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeString("", ""), filePath), 490);
                throw new System.Exception(WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_xx_xxxx_x_x_xx___x_x.______x____xx_x_x__xx_xx(DecodeString("", "Vc¿]\"Ó@x/®úÍ"), 0, false));
            }
            return file;
        }
        /// <summary>
        /// Reads the header: an int32 count followed by that many descriptors. Any failure is
        /// logged with code 506. With a debugger attached the exception is rethrown; otherwise the
        /// method returns null.
        /// </summary>
        private System.Collections.Generic.List<ColumnInfo> ReadColumns(System.IO.BinaryReader reader)
        {
            var result = new System.Collections.Generic.List<ColumnInfo>();
            try
            {
                var columnCount = BigEndianReader.ReadInt32(reader);
                for (var j = 0; j < columnCount; j++)
                {
                    result.Add(ColumnInfo.Read(reader));
                }
            }
            catch (System.Exception ex)
            {
                _xx___x____xx__xxxx_xxx_._x_______x_xx__x_xxx____(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeString("u%a", "?E<d+`F"), ex), 506);
                // A bare throw keeps the original stack trace for the debugging session.
                if (System.Diagnostics.Debugger.IsAttached) throw;
                return null;
            }
            return result;
        }

        /// <summary>
        /// Sums the bytes one record occupies: 2 for each presence flag plus the inline width of
        /// each value by type code. For example, an int (2+4), a char column of length 20 (2+20)
        /// and a timestamp (2+8) give 38. An unknown code is logged with code 545 and makes the
        /// result -1.
        /// </summary>
        private int GetRecordSize(System.Collections.Generic.List<ColumnInfo> columns)
        {
            var result = 0;
            foreach (var column in columns)
            {
                result += 2;
                // These widths must equal what SkipColumn advances and what the Read methods
                // consume. Any mismatch makes every later column be read at the wrong offset.
                switch (column.Type)
                {
                    case -5:
                    case 4:
                        result += 4;
                        break;
                    // Codes -1 and 2005 take no inline bytes beyond the flag.
                    case -1:
                        break;
                    case 1:
                        result += column.Length;
                        break;
                    case 12:
                        result += column.Length;
                        break;
                    case 8:
                    case 93:
                        result += 8;
                        break;
                    case 2005:
                        break;
                    default:
                        _xx___x____xx__xxxx_xxx_.__x_xxxx__xxx___x__x____(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeString("õÒ¨¾¿·À\u009CÞ\u0088Ümx2xN\u0007[[O6:!7-\u0012\u0008\u0010[öðàò¤\u0085×\u0082Ç", "tl\u0084QÌ\u0086"), column.Name.ToUpper(), column.Type), 545);
                        return -1;
                }
            }
            return result;
        }

        /// <summary>
        /// Moves the stream past one column's value without reading it, using the same widths as
        /// GetRecordSize. An unknown type code is logged with code 576, and the stream is left
        /// where it is.
        /// </summary>
        private void SkipColumn(ColumnInfo column, System.IO.BinaryReader reader)
        {
            switch (column.Type)
            {
                case -5:
                case 4:
                    reader.BaseStream.Position += 4;
                    return;
                case -1:
                    return;
                case 1:
                    reader.BaseStream.Position += column.Length;
                    return;
                case 12:
                    reader.BaseStream.Position += column.Length;
                    return;
                case 8:
                case 93:
                    reader.BaseStream.Position += 8;
                    return;
                case 2005:
                    return;
                default:
                    _xx___x____xx__xxxx_xxx_.__x_xxxx__xxx___x__x____(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeString("\t>4*\u000B\u0003T\u0000²ô°þí\u0085ÍÝ\u009A´¦¼£\u00AD\u0094\u0084\u0080\u008Ddl/bdTN\u0008\u0019;v3", "º¬pr\r¶\u008C"), column.Name.ToUpper(), column.Type), 576);
                    return;
            }
        }

        /// <summary>
        /// Describes one column as stored in the table header.
        /// </summary>
        private class ColumnInfo
        {
            public string Name { get; set; }
            public int Type { get; set; }
            public int Length { get; set; }

            /// <summary>
            /// Reads one 136-byte descriptor. The name comes from the first 64 bytes, 64 more bytes
            /// are skipped, and then come the int32 type code and the int32 length.
            /// </summary>
            public static ColumnInfo Read(System.IO.BinaryReader reader)
            {
                // ReadString consumes exactly 64 bytes here, giving at most 32 characters with
                // NULs dropped.
                var result = new ColumnInfo
                {
                    Name = BigEndianReader.ReadString(reader, 64)
                };

                // Advance
                reader.BaseStream.Position += 64;
                result.Type = BigEndianReader.ReadInt32(reader);
                result.Length = BigEndianReader.ReadInt32(reader);

                return result;
            }

            /// <summary>
            /// Names for the raw type codes. The switches in GetRecordSize and SkipColumn test the
            /// same numbers directly.
            /// </summary>
            public enum ColumnType
            {
                Integer = 4,
                BigInt = -5,
                Timestamp = 93,
                Double = 8,
                Char = 1,
                VarChar = 12,
                Clob = 2005,
                LongVarChar = -1
            }
        }

        /// <summary>
        /// Big-endian helpers. Each reads the raw bytes, reverses them and passes them to
        /// BitConverter, which uses the machine's byte order. The reversal therefore matches the
        /// file's order on little-endian machines.
        /// </summary>
        private static class BigEndianReader
        {
            /// <summary>
            /// Returns the 16-bit value sign-extended to int, so bytes FF FF give -1. Callers only
            /// compare it with zero.
            /// </summary>
            public static int ReadInt16(System.IO.BinaryReader reader)
            {
                byte[] array = reader.ReadBytes(2);
                System.Array.Reverse(array);
                return System.BitConverter.ToInt16(array, 0);
            }
            public static int ReadInt32(System.IO.BinaryReader reader)
            {
                byte[] array = reader.ReadBytes(4);
                System.Array.Reverse(array);
                return System.BitConverter.ToInt32(array, 0);
            }

            public static long ReadInt64(System.IO.BinaryReader reader)
            {
                byte[] array = reader.ReadBytes(8);
                System.Array.Reverse(array);
                return System.BitConverter.ToInt64(array, 0);
            }

            public static double ReadDouble(System.IO.BinaryReader reader)
            {
                byte[] array = reader.ReadBytes(8);
                System.Array.Reverse(array);
                return System.BitConverter.ToDouble(array, 0);
            }

            /// <summary>
            /// Reads length bytes as two-byte characters and appends every character that is not
            /// NUL, wherever it appears. A fixed-width field padded with NULs therefore comes back
            /// at its real length.
            /// </summary>
            public static string ReadString(System.IO.BinaryReader reader, int length)
            {
                System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
                for (int i = 0; i < length; i += 2)
                {
                    byte[] array = reader.ReadBytes(2);
                    System.Array.Reverse(array);
                    char c = System.BitConverter.ToChar(array, 0);
                    if (c != '\0')
                    {
                        stringBuilder.Append(c);
                    }
                }
                return stringBuilder.ToString();
            }

            /// <summary>
            /// Reads an int64 millisecond count and adds it to the base class's reference date. If
            /// the addition throws, for example because the result is out of DateTime range,
            /// MinValue is returned. All eight bytes have already been read in that case, so the
            /// next column stays aligned. Callers treat MinValue as no date.
            /// </summary>
            public static System.DateTime ReadDateTime(System.IO.BinaryReader reader)
            {
                var result = System.DateTime.MinValue;
                long milliseconds = 0L;
                try
                {
                    milliseconds = ReadInt64(reader);
                    result = _xxx_xx__x_xx___xxxx__xx.___xxx___xx____x_xx__.AddMilliseconds(milliseconds);
                }
                catch (System.Exception)
                {
                }
                return result;
            }

            /// <summary>
            /// Reads and trims the id text as ReadString does, then converts it with brainId
            /// through the same external method ReadThought uses.
            /// </summary>
            public static System.Guid ReadGuid(
                System.Guid brainId
                , System.IO.BinaryReader reader
                , int length
                )
            {
                var idText = ReadString(reader, length).Trim();
                return WelreLio._xxx______xxxxx_xx__xxx_.__xxx_____x_xxx___x__x._____xx___xxx_xxxx_x__xx(brainId, idText);
            }
        }
    }
}
