/*
 * Reads fixed-length records from a binary table file. Each file starts with a field table
 * describing its layout, and every number, timestamp and UTF-16 character is stored
 * most-significant byte first. Initialize sets the data folder, and OpenTable opens one table,
 * loads its field table into fieldEntries and works out how many records follow. Each Read method
 * then consumes one record from the current stream position, walking fieldEntries in file order
 * and storing or skipping each field. The open reader, field list and record count are shared by
 * all Read methods, so callers open a table first and then call one Read method per record, up to
 * GetRecordCount times.
 */
namespace WelreLio._____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_._xxxx____x_x_x___x___ {
    using System;
    
    using System.Linq;
    using System.Text;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Generic;
    
    using System.IO;
    
    
    /// <summary>
    /// Reads records from binary table files with big-endian fields
    /// </summary>
    public class TableFileReader : _x_____xx_x_xxxx__xx_x_x {
        /// <summary>
        /// Character that BigEndianReader.ReadString drops wherever it appears, so padding inside
        /// fixed-width text fields never reaches the returned strings.
        /// </summary>
        private const char NullChar = '\0';
        /// <summary>
        /// Stream over the currently open table, created by OpenTable. Every Read method advances
        /// it, so each call starts exactly where the previous record ended.
        /// </summary>
        private BinaryReader reader;
        /// <summary>
        /// Folder holding the table files, set by Initialize. OpenTable, GetFileIds and
        /// ReadFileText all build their paths from it, so Initialize must run before any of them.
        /// </summary>
        private string dataDirectory = null;
        /// <summary>
        /// Column layout of the open table, in the order the fields appear inside each record. All
        /// Read methods and CalculateRecordLength walk this list in the same order, which is what
        /// keeps byte offsets aligned.
        /// </summary>
        private List<TableFileReader.FieldEntry> fieldEntries = null;
        /// <summary>
        /// Number of whole records found after the field table, recomputed by each OpenTable call.
        /// </summary>
        private int recordCount = 0;
        /// <summary>
        /// Decides which of two thought properties receives the converted integer in ReadThought;
        /// false unless SetAlternateMode changes it.
        /// </summary>
        private bool alternateMode = false;
        /// <summary>
        /// Encoding given to the BinaryReader. The reads in this class go through BigEndianReader
        /// on raw bytes rather than through the reader's own character methods.
        /// </summary>
        private static readonly Encoding FileEncoding = Encoding.BigEndianUnicode;
        
        /// <summary>
        /// Affects only ReadThought calls made afterwards; records already returned keep whichever
        /// property was filled when they were read.
        /// </summary>
        public void SetAlternateMode(bool value) {
            this.alternateMode = value;
        }
        
        /// <summary>
        /// Returns 0 until a table has been opened; after that it reflects the most recently opened
        /// table.
        /// </summary>
        public int GetRecordCount() {
            return this.recordCount;
        }
        
        /// <summary>
        /// Only stores a subfolder path beneath the given directory and reports true without
        /// checking that the folder exists. A missing folder shows up later, when GetFile, GetFiles
        /// or ReadAllText touches it.
        /// </summary>
        public bool Initialize(string directory) {
            this.dataDirectory = Path.Combine(directory, Decode("", "åáÖ\u000B¤\u00A0Þ\u0010"));
            return true;
        }
        
        /// <summary>
        /// Decode an obfuscated string
        /// </summary>
        /// <param name="input">encoded string</param>
        /// <param name="key">string whose first four characters give the offset</param>
        /// <returns>decoded string</returns>
        private static string Decode(string input, string key) {
            // The offset is the sum of the first four key characters, wrapped into a 16-bit char,
            // so the key needs at least four characters and any further characters play no part.
            // For key characters with codes 10, 20, 30 and 40 the offset is 100.
            char windOffset = ((char)(((key[0] + key[1]) 
                        + (key[2] + key[3]))));
            char[] chars = input.ToCharArray();
            for (int i = 0; (i < chars.Length); i++) {
                // Each character is XORed with (offset + 7 × position) mod 255, so the mask stays
                // within 0..254 and moves by 7 per position. With an offset of 100, positions 0,
                // 1, 22 and 23 use masks 100, 107, 254 and 6. Applying the same key to the result
                // gives back the input, since XOR with the same mask cancels out.
                chars[i] = ((char)((chars[i] ^ ((windOffset + (i * 7)) % 255))));
            }
            return new string(chars);
        }
        
        public void OpenTable(string tableName) {
            // Closing first releases the file handle of any table opened earlier before the reader
            // field is replaced.
            this.Close();
            // GetFile logs and throws when the file does not exist, so the reader below is created
            // only for a file that was found.
            FileInfo file = this.GetFile(this.dataDirectory, (tableName + Decode("e&;\u000C", "bd.V³åò")));
            // Opening with FileShare.Read lets other readers open the same file at the same time,
            // while writers are refused for as long as this reader stays open.
            this.reader = new BinaryReader(File.Open(file.FullName, FileMode.Open, FileAccess.Read, FileShare.Read), TableFileReader.FileEncoding);
            // Reading the field table leaves the stream just past it, which is where the first
            // record begins. Every Read method relies on starting from a record boundary.
            this.fieldEntries = this.ReadEntryTable(this.reader);
            // Captured right after the field table so that only the bytes that follow are divided
            // into records.
            long dataStart = this.reader.BaseStream.Position;
            int recordLength = this.CalculateRecordLength(this.fieldEntries);
            // Integer division drops any trailing partial record. For example, a 10,000-byte file
            // whose field table ends at byte 1,000, with 90-byte records, gives 9,000 / 90 = 100
            // records.
            this.recordCount = ((int)(((file.Length - dataStart) 
                            / recordLength)));
        }
        
        /// <summary>
        /// Reads the header record.
        /// </summary>
        /// <returns>Header object.</returns>
        public _x__x______x___x_x_x_x_x ReadHeader() {
            // The whole header record is consumed, even though only three of its fields are kept,
            // so the stream ends at the next record boundary.
            _x__x______x___x_x_x_x_x header = new _x__x______x___x_x_x_x_x();
            
            // -1 stands for "absent" in both numeric values when their fields are null in this
            // record or missing from the layout.
            header.__x_x_xx__x__xxxxxx_x_xx = -1;
            header._x__x____xxxx_______xxx_ = -1;
            
            foreach (FieldEntry entry in this.fieldEntries) {
                // A zero flag means the field holds no value in this record. Its bytes are still
                // present, so SkipField must step over them to keep the next field aligned.
                if ((TableFileReader.BigEndianReader.ReadInt16(this.reader) 
                            == 0)) {
                    this.SkipField(entry, this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("", "â" +
                                "s\nXò\u00A0ù÷"))) {
                    // The stored integer goes through a conversion method before it is assigned,
                    // rather than being stored raw like the other two values.
                    header.__xxx__xxxxxx___xxx__xx = this.__x__xx__xxx________xx(TableFileReader.BigEndianReader.ReadInt32(this.reader));
                }
                else if ((entry.Name.ToUpper() == Decode("", ""))) {
                    header.__x_x_xx__x__xxxxxx_x_xx = TableFileReader.BigEndianReader.ReadInt32(this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("ËÛÈñóøü", "Â¡7òwÄÙØK|ÂiÆÁ,¾"))) {
                    header._x__x____xxxx_______xxx_ = TableFileReader.BigEndianReader.ReadInt32(this.reader);
                }
                else {
                    this.SkipField(entry, this.reader);
                }
            }
            // Names that matched none of the branches were skipped, so extra columns in a table do
            // not disturb the header.
            return header;
        }
        
        /// <summary>
        /// Read a thought record from file
        /// </summary>
        /// <returns>The record, or null if it has no id</returns>
        public _____x_x_____xxx_xx_x___ ReadThought(Guid brainId) {
            _____x_x_____xxx_xx_x___ thought = new _____x_x_____xxx_xx_x___();
            // The inner object is created before the loop so that every field branch can assign
            // into it, whatever order the columns come in.
            thought.__x__x_xxx__x___xx__xx = new WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__();
            // Starts from a default status and changes only when one particular text field in the
            // record is non-empty.
            WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x____x_x___x___xxxxx_x_ status = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x____x_x___x___xxxxx_x_.__x_xxxx_x__x_;
            foreach (FieldEntry entry in this.fieldEntries) {
                if ((TableFileReader.BigEndianReader.ReadInt16(this.reader) 
                            == 0)) {
                    this.SkipField(entry, this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("\u0017!", "+i,\u009Då\u001DUå\u000C6"))) {
                    thought._x__x__xx___x__x_x_x___ = TableFileReader.BigEndianReader.ReadInt32(this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("ÀÛÜØ", "\u001EØ:V'ØA4"))) {
                    // The identifier text is trimmed and mapped together with brainId into the
                    // stored Id. The same inline mapping is used by BigEndianReader.ReadGuid in
                    // the other Read methods.
                    string idText = TableFileReader.BigEndianReader.ReadString(this.reader, entry.Length).Trim();
                    ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)(thought.__x__x_xxx__x___xx__xx)).Id = WelreLio._____x__x__x_xx___x_x_._____xxxx_xx___xxx____.__x_x_x_x_xxxx______xxx_(brainId, idText);
                    Guid parsedId;
                    // When the trimmed text is itself a valid Guid, it is also kept unchanged in a
                    // separate property. Otherwise that property keeps its default value.
                    if (Guid.TryParse(idText, out parsedId)) {
                        thought._____x____xxx___x_xxxxxx = parsedId;
                    }
                }
                else if ((entry.Name.ToUpper() == Decode("\u0017!*+", "\u0089>ì¤¥\u0082ÀE{ê\r"))) {
                    thought.__x__x_xxx__x___xx__xx.Name = TableFileReader.BigEndianReader.ReadString(this.reader, entry.Length);
                }
                else if ((entry.Name.ToUpper() == Decode("\u0016\u000E&+%10ÈÉÕÏçýùúû", ""))) {
                    ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)(thought.__x__x_xxx__x___xx__xx)).CreationDateTime = TableFileReader.BigEndianReader.ReadDateTime(this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("¥»GAYTf`v~}\u0004\u0018\u001A\u0015/,.\"8ÐÂßÜ", ""))) {
                    ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)(thought.__x__x_xxx__x___xx__xx)).ModificationDateTime = TableFileReader.BigEndianReader.ReadDateTime(this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("", "|CÖØ;Í"))) {
                    ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)(thought.__x__x_xxx__x___xx__xx)).SyncUpdateDateTime = new System.Nullable<System.DateTime>(TableFileReader.BigEndianReader.ReadDateTime(this.reader));
                }
                else if ((entry.Name.ToUpper() == Decode("¡¡§»K_F\\ncoay\u0017\u0003\u001C\u001D", "\u0099d\u0098QÎ"))) {
                    thought.__x__x_xxx__x___xx__xx.ForgottenDateTime = new System.Nullable<System.DateTime>(TableFileReader.BigEndianReader.ReadDateTime(this.reader));
                }
                else if ((entry.Name.ToUpper() == Decode("", "É\u0084\u000F;`t¤»ð¿ «"))) {
                    thought.____x__x__x___x__x__x__ = new System.Nullable<System.DateTime>(TableFileReader.BigEndianReader.ReadDateTime(this.reader));
                }
                else if ((entry.Name.ToUpper() == Decode("", ""))) {
                    thought.__x__x_xxx__x___xx__xx.ActivationDateTime = new System.Nullable<System.DateTime>(TableFileReader.BigEndianReader.ReadDateTime(this.reader));
                }
                else if ((entry.Name.ToUpper() == Decode("", "\nË\u0089ÇU"))) {
                    thought.__x__x_xxx__x___xx__xx.LinksModificationDateTime = new System.Nullable<System.DateTime>(TableFileReader.BigEndianReader.ReadDateTime(this.reader));
                }
                else if ((entry.Name.ToUpper() == Decode("\u000C\u0017\u000F;95", ""))) {
                    thought.__x__x_xxx__x___xx__xx.ACType = TableFileReader.BigEndianReader.ReadInt32(this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("", "k(|¯)½/"))) {
                    thought.__x__x_xxx__x___xx__xx.Kind = this.___x_x__x_xxx______x_x_(TableFileReader.BigEndianReader.ReadInt32(this.reader));
                }
                else if ((entry.Name.ToUpper() == Decode("%05ÏØÎÂÕ", "E8S\u009B\u0097«ßrôðñ"))) {
                    // Only whether the text is empty matters here. The string is read so that the
                    // stream advances past the field, and its content is then dropped.
                    if (!string.IsNullOrEmpty(TableFileReader.BigEndianReader.ReadString(this.reader, entry.Length))) {
                        status = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x____x_x___x___xxxxx_x_.__xxxxxx_x___x_;
                    }
                }
                else if ((entry.Name.ToUpper() == Decode("BT^ff", "6¹ZÃÄQ\u0097'F©±"))) {
                    thought.__x__x_xxx__x___xx__xx.Label = TableFileReader.BigEndianReader.ReadString(this.reader, entry.Length);
                }
                else if ((entry.Name.ToUpper() == Decode("", ""))) {
                    // The same converted integer goes into one of two properties depending on
                    // alternateMode. The property not chosen is left as constructed.
                    if (this.alternateMode) {
                        thought.__x__x_xxx__x___xx__xx.____xx__x_x___xx__x___x_ = this._x_x_xxxx_xxxxxxx____xx_(TableFileReader.BigEndianReader.ReadInt32(this.reader));
                    }
                    else {
                        thought.__x__x_xxx__x___xx__xx._x_x_x_x__xx_x_xxx = this._x_x_xxxx_xxxxxxx____xx_(TableFileReader.BigEndianReader.ReadInt32(this.reader));
                    }
                }
                else if ((entry.Name.ToUpper() == Decode("", "$\u001941=ZÄ\u0091m"))) {
                    // Any positive stored integer counts as true; zero and negative values give
                    // false.
                    thought._xx__x___xxxx_xx_x_xx_x = (TableFileReader.BigEndianReader.ReadInt32(this.reader) 
                                > 0);
                }
                else if ((entry.Name.ToUpper() == Decode("", ""))) {
                    // Known columns that this method does not use are still stepped over with
                    // SkipField, since every field's bytes must be consumed to reach the next one.
                    this.SkipField(entry, this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("\u001B\u001E%%1?ÎÈÒÒÒ", ""))) {
                    this.SkipField(entry, this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("ÆÍÐÒäììùñ\u008B\u0099", ""))) {
                    this.SkipField(entry, this.reader);
                }
                else {
                    this.SkipField(entry, this.reader);
                }
            }
            // A record whose Id was null, missing or mapped to the empty Guid is dropped. Its
            // bytes have already been consumed, so the next call still starts at the following
            // record.
            if ((((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)(thought.__x__x_xxx__x___xx__xx)).Id 
                        == default(System.Guid))) {
                return null;
            }
            // ReadDateTime returns DateTime.MinValue when the read fails, and the property also
            // keeps its initial value when the field was null, so a modification time still at
            // MinValue falls back to the creation time.
            if ((((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)(thought.__x__x_xxx__x___xx__xx)).ModificationDateTime 
                        == System.DateTime.MinValue)) {
                ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)(thought.__x__x_xxx__x___xx__xx)).ModificationDateTime = ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)(thought.__x__x_xxx__x___xx__xx)).CreationDateTime;
            }
            // The status and the boolean read above are passed, together with fixed arguments, to
            // a constructor whose result is attached to the inner object.
            thought.__x__x_xxx__x___xx__xx.___x__x__x_x_xxxxxxx__x = new WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx.__x_x_x__x___x_xx__x_x(status, "", 0, thought._xx__x___xxxx_xx_x_xx_x, false, 0, ((string)(null)));
            return thought;
        }
        
        /// <summary>
        /// Read a link record from file
        /// </summary>
        /// <returns>The record, or null if it has no id</returns>
        public __x_x_x_x_xxx__x__x_xx__ ReadLink(Guid brainId) {
            __x_x_x_x_xxx__x__x_xx__ link = new __x_x_x_x_xxx__x__x_xx__();
            // The inner object is created before the loop so any field branch can assign into it.
            link.__x_x_xx_x______x___ = new WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x_xx___x_x__xxxx_xxxx_();
            foreach (FieldEntry entry in this.fieldEntries) {
                if ((TableFileReader.BigEndianReader.ReadInt16(this.reader) 
                            == 0)) {
                    // A zero presence flag means no value, but the field's bytes still have to be
                    // skipped to stay aligned.
                    this.SkipField(entry, this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("\u0084\u0090", ""))) {
                    link._xx_xxx_x____x__x_x_xx__ = TableFileReader.BigEndianReader.ReadInt32(this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("°«OI", ""))) {
                    ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)(link.__x_x_xx_x______x___)).Id = TableFileReader.BigEndianReader.ReadGuid(brainId, this.reader, entry.Length);
                }
                else if ((entry.Name.ToUpper() == Decode("", ""))) {
                    // Plain integer columns are stored exactly as read, with no conversion.
                    link._x_xxx_x__x_xxxxxxxx_xx_ = TableFileReader.BigEndianReader.ReadInt32(this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("\u001A\u001E#", ""))) {
                    link._xxxxx_x___xx_x___x__xx_ = TableFileReader.BigEndianReader.ReadInt32(this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("", "(ÀOÇ¡\u0010I\u0005"))) {
                    ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)(link.__x_x_xx_x______x___)).CreationDateTime = TableFileReader.BigEndianReader.ReadDateTime(this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("NEUQYonuo\u000B\u0006\u001E\u0013\u001F1)'3ÌÍ", "\u0090.fÝëøf\u0092©å"))) {
                    ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)(link.__x_x_xx_x______x___)).ModificationDateTime = TableFileReader.BigEndianReader.ReadDateTime(this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("! ÎÄÛÅØâþôüþ\u0092\u0088\u0080\u0092¯¬", ""))) {
                    ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)(link.__x_x_xx_x______x___)).SyncUpdateDateTime = new System.Nullable<System.DateTime>(TableFileReader.BigEndianReader.ReadDateTime(this.reader));
                }
                else if ((entry.Name.ToUpper() == Decode("", "8ók²Ik¿\u0019"))) {
                    // Wrapped in a nullable so a field that was null in the record stays null
                    // rather than becoming MinValue.
                    link._x____x_xxxxx__xx = new System.Nullable<System.DateTime>(TableFileReader.BigEndianReader.ReadDateTime(this.reader));
                }
                else if ((entry.Name.ToUpper() == Decode("JI^VOgy|", ""))) {
                    // Known but unused columns are skipped explicitly, which has the same effect
                    // as the final else branch.
                    this.SkipField(entry, this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("Ðóó÷åù", "\u0094ÌâU-Á3"))) {
                    // Kind, Relation and Meaning are each turned from their stored integers into
                    // values by separate mapping methods.
                    link.__x_x_xx_x______x___.Kind = this.__xxx__xxx__x___xx____x(TableFileReader.BigEndianReader.ReadInt32(this.reader));
                }
                else if ((entry.Name.ToUpper() == Decode("¶°S", "\u00ADù\u0087Ã\u008C"))) {
                    link.__x_x_xx_x______x___.Relation = this.___x_x___xxx_xx_x_x_xxx_(TableFileReader.BigEndianReader.ReadInt32(this.reader));
                }
                else if ((entry.Name.ToUpper() == Decode("\u00147)3:ËÐÏÇØ", "÷ôªÅ\u0016'"))) {
                    link._x_xxx__xx_x__x_x_____ = TableFileReader.BigEndianReader.ReadInt32(this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("duvp\u000C\u0002\u0014", ""))) {
                    link.__x_x_xx_x______x___.Meaning = this.__xx_x____xxx_xx_x__xx_(TableFileReader.BigEndianReader.ReadInt32(this.reader));
                }
                else if ((entry.Name.ToUpper() == Decode("©¥½±VP@R", "&'d4Å\u0012î¨\u0093'K\u00A0[e9"))) {
                    link._x_xxx_xxx__x_xx_x__x = TableFileReader.BigEndianReader.ReadInt32(this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("åóô\u0085", "`\u0008\u0019*yÐc>ý"))) {
                    link.__x_x_xx_x______x___.Name = TableFileReader.BigEndianReader.ReadString(this.reader, entry.Length);
                }
                else if ((entry.Name.ToUpper() == Decode("&#?5Ó", ""))) {
                    // Uses the same conversion method as ReadThought, but always fills one
                    // property here because alternateMode is not consulted.
                    link.__x_x_xx_x______x___._x_x_x_x__xxxxxxxx___xxx = this._x_x_xxxx_xxxxxxx____xx_(TableFileReader.BigEndianReader.ReadInt32(this.reader));
                }
                else if ((entry.Name.ToUpper() == Decode("¿º°BCASNw", ""))) {
                    link.__x_x_xx_x______x___.Thickness = TableFileReader.BigEndianReader.ReadInt32(this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("[[DXjlfq", ""))) {
                    link.___xx_xxxx_x___xxx__xx_x = TableFileReader.BigEndianReader.ReadInt32(this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("", "ÅIõ:Û>Ð?\u0094¦¦ñd"))) {
                    this.SkipField(entry, this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("FMPRdlawp\u0001", ""))) {
                    this.SkipField(entry, this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("ÃÆÍÝÙçéþôð\u0094", "ãÅ\u0013ÃR&"))) {
                    this.SkipField(entry, this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("", "8e£VÍ\\"))) {
                    this.SkipField(entry, this.reader);
                }
                else {
                    this.SkipField(entry, this.reader);
                }
            }
            
            // As in ReadThought, a link without a usable Id yields null after its bytes have been
            // consumed.
            if ((((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)(link.__x_x_xx_x______x___)).Id == default(System.Guid))) {
                return null;
            }
            
            // Falls back to the creation time when the modification time is still MinValue, either
            // because the field was null or because the timestamp read failed.
            if ((((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)(link.__x_x_xx_x______x___)).ModificationDateTime == System.DateTime.MinValue)) {
                ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)(link.__x_x_xx_x______x___)).ModificationDateTime = ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)(link.__x_x_xx_x______x___)).CreationDateTime;
            }
            
            return link;
        }
        
        /// <summary>
        /// Read a record holding two ids from file
        /// </summary>
        /// <returns>The record; missing ids stay -1</returns>
        public __xxxxx_xxx__x___xx__xx ReadIdPair() {
            // Reads one record and keeps only two integer columns; every other column is skipped.
            __xxxxx_xxx__x___xx__xx pair = new __xxxxx_xxx__x___xx__xx();
            // Both values start at -1, so a caller can tell a null or absent column from a stored
            // 0.
            pair._____xx__xxxxx____xxxxxx = -1;
            pair._x__xx_x_xx_x_xxxx___x_x = -1;
            
            foreach (FieldEntry entry in this.fieldEntries) {
                if ((TableFileReader.BigEndianReader.ReadInt16(this.reader) 
                            == 0)) {
                    this.SkipField(entry, this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("FDEJFoi", ""))) {
                    pair._x__xx_x_xx_x_xxxx___x_x = TableFileReader.BigEndianReader.ReadInt32(this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("", "Ó\u000B\rAáð"))) {
                    pair._____xx__xxxxx____xxxxxx = TableFileReader.BigEndianReader.ReadInt32(this.reader);
                }
                else {
                    this.SkipField(entry, this.reader);
                }
            }
            // Returns a record even when neither column was present; in that case both values are
            // -1.
            return pair;
        }
        
        /// <summary>
        /// Close Reader
        /// </summary>
        public void Close() {
            // The null check lets Close run before any table has been opened. The field still
            // refers to the closed reader afterwards until OpenTable replaces it.
            if ((this.reader != null)) {
                this.reader.Close();
            }
        }
        
        /// <summary>
        /// Read an attachment record from file
        /// </summary>
        /// <returns>The record, or null if it has no id</returns>
        public _xx_____xx_xxx_xx___xx_ ReadAttachment(Guid brainId) {
            // The inner object is created up front so every branch can write into it.
            _xx_____xx_xxx_xx___xx_ attachment = new _xx_____xx_xxx_xx___xx_();
            attachment._xx____xx___x__x_xxx = new WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______();
            foreach (FieldEntry entry in this.fieldEntries) {
                if ((TableFileReader.BigEndianReader.ReadInt16(this.reader) 
                            == 0)) {
                    this.SkipField(entry, this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("£µ", "tÂäÎc4/"))) {
                    attachment._x_____x____x__x_x_ = TableFileReader.BigEndianReader.ReadInt32(this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("(#4À", ""))) {
                    ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)(attachment._xx____xx___x__x_xxx)).Id = TableFileReader.BigEndianReader.ReadGuid(brainId, this.reader, entry.Length);
                }
                else if ((entry.Name.ToUpper() == Decode("©¯¸¹", ""))) {
                    attachment._xx____xx___x__x_xxx.Name = TableFileReader.BigEndianReader.ReadString(this.reader, entry.Length);
                }
                else if ((entry.Name.ToUpper() == Decode("", "ô=\u0083ù\u0090Ê¸46"))) {
                    ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)(attachment._xx____xx___x__x_xxx)).CreationDateTime = TableFileReader.BigEndianReader.ReadDateTime(this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("\u0093ª¨º¼KJQCWjbw{\u0015\r\u001B\u001F\u0010!", ""))) {
                    ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)(attachment._xx____xx___x__x_xxx)).ModificationDateTime = TableFileReader.BigEndianReader.ReadDateTime(this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("\u001B-'74ÏÃÇÓÕàëåñð\u0088\u0089\u0095\u008F§½¹º»", ""))) {
                    attachment._xx____xx___x__x_xxx.FileModificationDateTime = new System.Nullable<System.DateTime>(TableFileReader.BigEndianReader.ReadDateTime(this.reader));
                }
                else if ((entry.Name.ToUpper() == Decode("", ""))) {
                    attachment.__xx_xx__x_xxxx_x__x_xxx = new System.Nullable<System.DateTime>(TableFileReader.BigEndianReader.ReadDateTime(this.reader));
                }
                else if ((entry.Name.ToUpper() == Decode("", "z5u+>\u0016¾Þ¹J®"))) {
                    ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)(attachment._xx____xx___x__x_xxx)).SyncUpdateDateTime = new System.Nullable<System.DateTime>(TableFileReader.BigEndianReader.ReadDateTime(this.reader));
                }
                else if ((entry.Name.ToUpper() == Decode("", ""))) {
                    attachment._xx____xx___x__x_xxx.Type = this.__xx_x_x_xx_x__xx____xx_(TableFileReader.BigEndianReader.ReadInt32(this.reader));
                }
                else if ((entry.Name.ToUpper() == Decode("ËÁÖÝ÷ãþö", "<¹ò\u009Eô)ûÞÛ"))) {
                    // Backslashes are replaced with forward slashes before the path is converted,
                    // so the conversion method sees only one separator style. The normalized text
                    // is also kept on the outer object.
                    attachment.__x________x_x_x_x_xx_xx = TableFileReader.BigEndianReader.ReadString(this.reader, entry.Length);
                    attachment.__x________x_x_x_x_xx_xx = attachment.__x________x_x_x_x_xx_xx.Replace('\\', '/');
                    attachment._xx____xx___x__x_xxx.Location = this.__xxx__xxxx__x_xx__x_x(attachment.__x________x_x_x_x_xx_xx, null);
                }
                else if ((entry.Name.ToUpper() == Decode("\u0096\u0098´¦¢°²C_Z", "\u00068X<©ô\u009B£D"))) {
                    // The length is stored as a 4-byte integer and widened to long, so this field
                    // never yields values outside the int range.
                    attachment._xx____xx___x__x_xxx.DataLength = ((long)(TableFileReader.BigEndianReader.ReadInt32(this.reader)));
                }
                else if ((entry.Name.ToUpper() == Decode(" \"&6ÃÝ", "R\u0008#è¡\u009AgªQ"))) {
                    attachment._xx____xx___x__x_xxx.Format = TableFileReader.BigEndianReader.ReadString(this.reader, entry.Length);
                }
                else {
                    this.SkipField(entry, this.reader);
                }
            }
            
            // An attachment with no usable Id yields null, after its bytes have been consumed.
            if ((((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)(attachment._xx____xx___x__x_xxx)).Id == default(System.Guid))) {
                return null;
            }
            
            // For this attachment type, Location is cut to the text after its first slash or
            // backslash. "docs/report.pdf" becomes "report.pdf" and "a/b/c.txt" becomes "b/c.txt".
            // A location without a separator stays whole, because IndexOfAny gives -1 and the
            // start becomes 0.
            if ((attachment._xx____xx___x__x_xxx.Type == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.__x_xx_xxx_xx_xx__xx)) {
                if ((attachment._xx____xx___x__x_xxx.Location != null)) {
                    int nameStart = (attachment._xx____xx___x__x_xxx.Location.IndexOfAny(new char[] {
                                    '/', 
                                    '\\'}) 
                                + 1);
                    string fileName = attachment._xx____xx___x__x_xxx.Location.Substring(nameStart);
                    attachment._xx____xx___x__x_xxx.Location = fileName;
                }
            }
            
            // When Format equals one particular string, two specific types are swapped to other
            // values and all other types stay as read. This runs after the Location trim, so the
            // trim above tests the type as it was read from the file.
            if ((attachment._xx____xx___x__x_xxx.Format == Decode("¬¦¤¸FX\\Hx", "\u009A\u009AnE="))) {
                if ((attachment._xx____xx___x__x_xxx.Type 
                            == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.__x_xx_xxx_xx_xx__xx)) {
                    attachment._xx____xx___x__x_xxx.Type = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.__x_xxxx_x_xxxxxxx;
                }
                else if ((attachment._xx____xx___x__x_xxx.Type 
                            == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.__x_x___xx_xx_xx__x___x)) {
                    attachment._xx____xx___x__x_xxx.Type = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.______x_x_x_xx_x__xxxx_;
                }
            }
            
            // Same fallback as in the other Read methods: a modification time still at MinValue
            // takes the creation time.
            if ((((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)(attachment._xx____xx___x__x_xxx)).ModificationDateTime == System.DateTime.MinValue)) {
                ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)(attachment._xx____xx___x__x_xxx)).ModificationDateTime = ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)(attachment._xx____xx___x__x_xxx)).CreationDateTime;
            }
            
            return attachment;
        }
        
        /// <summary>
        /// Get all file IDs (without subfolders)
        /// </summary>
        /// <returns>HashSet of all file IDs</returns>
        public HashSet<int> GetFileIds() {
            // Only files directly in the data folder that match the pattern are listed; subfolders
            // are not searched.
            string[] files = Directory.GetFiles(this.dataDirectory, Decode("ÐÒ÷øøýìë\u008F\u009B\u009F»ÄÚÙ\u009Djo", ""), System.IO.SearchOption.TopDirectoryOnly);
            HashSet<int> fileIds = new HashSet<int>();
            foreach (string file in files) {
                // The id text starts 13 characters after the position of one marker in the full
                // path and ends at a second marker. Text that does not parse as an int is silently
                // dropped.
                string idText = file.Substring((file.IndexOf(Decode(":ÈÙÆÒçú\u009Dõñ\u0081\u0095þ", "\u0010´\u00828]")) 
                            + 13));
                idText = idText.Substring(0, idText.IndexOf(Decode("\u0085ÑÕ¢", ")×?k\u0008")));
                int fileId = 0;
                if (int.TryParse(idText, out fileId)) {
                    // The HashSet collapses several files that yield the same id into one entry.
                    fileIds.Add(fileId);
                }
            }
            return fileIds;
        }
        
        /// <summary>
        /// Read an attachment record from file without its type, path and format fields
        /// </summary>
        /// <returns>The record, or null if it has no id</returns>
        public _xx_____xx_xxx_xx___xx_ ReadAttachmentHeader(Guid brainId) {
            // Same record shape as ReadAttachment. Only the identity and time columns are kept,
            // and everything else goes through SkipField.
            _xx_____xx_xxx_xx___xx_ attachment = new _xx_____xx_xxx_xx___xx_();
            attachment._xx____xx___x__x_xxx = new WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______();
            foreach (FieldEntry entry in this.fieldEntries) {
                if ((TableFileReader.BigEndianReader.ReadInt16(this.reader) 
                            == 0)) {
                    this.SkipField(entry, this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("\u0097¡", "/«YªÛ°\u00155J®"))) {
                    // Plain integer column stored unchanged.
                    attachment._x_____x____x__x_x_ = TableFileReader.BigEndianReader.ReadInt32(this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("grgq", "\u0007ÞpÉb"))) {
                    ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)(attachment._xx____xx___x__x_xxx)).Id = TableFileReader.BigEndianReader.ReadGuid(brainId, this.reader, entry.Length);
                }
                else if ((entry.Name.ToUpper() == Decode("", "íÕâ\u0014£ZËßè\u0090ö"))) {
                    ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)(attachment._xx____xx___x__x_xxx)).CreationDateTime = TableFileReader.BigEndianReader.ReadDateTime(this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("", "JæJ>À²\u0003©Íû\u0003"))) {
                    ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)(attachment._xx____xx___x__x_xxx)).ModificationDateTime = TableFileReader.BigEndianReader.ReadDateTime(this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("", "´Å/ïM\u0083\u000BÀñ"))) {
                    // Kept nullable so a field that was null in the record stays null.
                    attachment.__xx_xx__x_xxxx_x__x_xxx = new System.Nullable<System.DateTime>(TableFileReader.BigEndianReader.ReadDateTime(this.reader));
                }
                else if ((entry.Name.ToUpper() == Decode("a`\u000E\u0004\u001B\u0005\u0018\">4<>ÒÈÀÒïì", ""))) {
                    ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)(attachment._xx____xx___x__x_xxx)).SyncUpdateDateTime = new System.Nullable<System.DateTime>(TableFileReader.BigEndianReader.ReadDateTime(this.reader));
                }
                else {
                    this.SkipField(entry, this.reader);
                }
            }
            
            if ((((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)(attachment._xx____xx___x__x_xxx)).Id == default(System.Guid))) {
                // An attachment without a usable Id yields null, after its bytes have been
                // consumed.
                return null;
            }
            
            if ((((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)(attachment._xx____xx___x__x_xxx)).ModificationDateTime == System.DateTime.MinValue)) {
                ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)(attachment._xx____xx___x__x_xxx)).ModificationDateTime = ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)(attachment._xx____xx___x__x_xxx)).CreationDateTime;
            }
            
            // Type, Location, Format and DataLength stay at their constructed values, because
            // their columns were skipped.
            return attachment;
        }
        
        /// <summary>
        /// Read the text of the file with the given id in the data directory
        /// </summary>
        /// <param name="fileId">The file id</param>
        /// <returns>The file's text</returns>
        public string ReadFileText(int fileId) {
            // The file name is a fixed prefix, the decimal id and a fixed suffix. File.ReadAllText
            // detects a byte order mark and otherwise reads UTF-8, and it throws if the file does
            // not exist.
            return File.ReadAllText(Path.Combine(this.dataDirectory, (Decode("aefk\t\u0002\u001Dx\u001E,.(U", "\u0084ñçÅ") + (fileId.ToString() 
                                + Decode("¾ôòÇ", "\u009C±)\u0019lcúª")))));
        }
        
        /// <summary>
        /// Read an entity with id and creation time from file
        /// </summary>
        /// <param name="brainId">id used to map the stored id</param>
        /// <returns>The entity, or null if id or time is missing</returns>
        public WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x___xxxx_x_xxx_xx____ ReadEntity(Guid brainId) {
            // Nullable locals record whether each of the two fields was actually read, since a
            // zero flag or an absent column leaves them null.
            Guid? entityId = null;
            DateTime? creationDateTime = null;
            foreach (FieldEntry entry in this.fieldEntries) {
                if ((TableFileReader.BigEndianReader.ReadInt16(this.reader) 
                            == 0)) {
                    this.SkipField(entry, this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("]_", "sÙ×î\u009BÏ\u0013\u009F%·wÚÅ`"))) {
                    // These two known columns are skipped deliberately, the same way as unknown
                    // ones.
                    this.SkipField(entry, this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("\u0097\u008E¢£¿±D", ""))) {
                    this.SkipField(entry, this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("óî\u008B\u008D", "\u001D\u0093 ãL"))) {
                    // The id text goes through the same trim-and-map step used for the Id fields
                    // of the other record types.
                    entityId = new System.Nullable<System.Guid>(TableFileReader.BigEndianReader.ReadGuid(brainId, this.reader, entry.Length));
                }
                else if ((entry.Name.ToUpper() == Decode("", ""))) {
                    creationDateTime = new System.Nullable<System.DateTime>(TableFileReader.BigEndianReader.ReadDateTime(this.reader));
                }
                else {
                    this.SkipField(entry, this.reader);
                }
            }
            // The entity is built only when both the id and the creation time were present.
            // Otherwise null is returned, with the record's bytes still consumed.
            if ((entityId.HasValue && creationDateTime.HasValue)) {
                WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x___xxxx_x_xxx_xx____ entity = new WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x___xxxx_x_xxx_xx____();
                ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x_x___xxxx__xxx__xx__x)(entity)).Id = entityId.Value;
                ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)(entity)).CreationDateTime = creationDateTime.Value;
                ((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x)(entity)).ModificationDateTime = creationDateTime.Value;
                return entity;
            }
            return null;
        }
        
        /// <summary>
        /// Read a JavaAttribute from file
        /// </summary>
        /// <returns>JavaAttribute</returns>
        public JavaAttribute ReadAttribute(JavaAttribute attribute) {
            // Fills the attribute passed in and returns the same instance. Fields that are null or
            // absent in the record keep whatever values the caller had set.
            foreach (FieldEntry entry in this.fieldEntries) {
                if ((TableFileReader.BigEndianReader.ReadInt16(this.reader) 
                            == 0)) {
                    this.SkipField(entry, this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("¡´K^UQtnj", ""))) {
                    // Plain integer column stored unchanged.
                    attribute.__x_x__xxxxxx_xxx_____xx = TableFileReader.BigEndianReader.ReadInt32(this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("\u0010\u000C\u000B4$6.ÖÌÙÓ", "+ô7ùS·û\u0012\u0093Q\u009A^]"))) {
                    attribute._x____x_x_xxxx_xx______x = TableFileReader.BigEndianReader.ReadInt32(this.reader);
                }
                else if ((entry.Name.ToUpper() == Decode("", "6Q\u001Eþ\u000CêÉmwI\u0002P½RzÐ"))) {
                    // The value column is read according to the attribute's runtime type: a
                    // timestamp, then a text of entry.Length bytes, then a double. The type tests
                    // run in that order and the first match wins.
                    if ((((object)(attribute)) is _xxx_____x_xx__x_xxx____)) {
                        (((object)(attribute)) as _xxx_____x_xx__x_xxx____)._______x_x__xxx_x___x___ = new System.Nullable<System.DateTime>(TableFileReader.BigEndianReader.ReadDateTime(this.reader));
                    }
                    else {
                        if ((((object)(attribute)) is __xxx_x__x_xx____xxx_x_)) {
                            (((object)(attribute)) as __xxx_x__x_xx____xxx_x_).___x___xx____xxxxxxx__ = TableFileReader.BigEndianReader.ReadString(this.reader, entry.Length);
                        }
                        else {
                            if ((((object)(attribute)) is _x__xxxx__xxx_xx__x___)) {
                                (((object)(attribute)) as _x__xxxx__xxx_xx__x___).____x_x_xxx__x__x_xx__x = TableFileReader.BigEndianReader.ReadDouble(this.reader);
                            }
                        }
                    }
                }
                else {
                    this.SkipField(entry, this.reader);
                }
            }
            return attribute;
        }
        
        /// <summary>
        /// Resolves a table file inside the given directory and requires that it exists.
        /// </summary>
        private FileInfo GetFile(string directory, string fileName) {
            string fullPath = Path.Combine(directory, fileName);
            FileInfo file = new FileInfo(fullPath);
            // A missing file is logged with its full path and then raised as a general Exception,
            // whose message comes from a lookup rather than from the path.
            if ((file.Exists == false)) {
                _xx_x_xx_xx__xx_xxxxxx__.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("fX\"++u:\n\u0006\u0014X\u0011éù´ýÍÜÞÓ\u009E¤¸éú\u009AØ\u0092", "\u0081Á\u0091]1¬´"), new object[] {
                                        fullPath}), 490);
                throw new Exception(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.__x____x_x___xx___x_x_xx(Decode("", ":{æ*\u0015ó"), 0, false));
            }
            return file;
        }
        
        /// <summary>
        /// Read the table of field entries at the start of the file
        /// </summary>
        private List<TableFileReader.FieldEntry> ReadEntryTable(BinaryReader binaryReader) {
            // Parses the field table at the start of the file into FieldEntry objects, in the
            // order they are stored.
            List<TableFileReader.FieldEntry> entries = new List<TableFileReader.FieldEntry>();
            try {
                // The count is a 4-byte big-endian integer, followed by that many 136-byte
                // entries. Five fields, for example, take 4 + 5 × 136 = 684 bytes, so the first
                // record starts at byte 684.
                int count = TableFileReader.BigEndianReader.ReadInt32(binaryReader);
                for (int i = 0; (i < count); i = (i + 1)) {
                    entries.Add(FieldEntry.Read(binaryReader));
                }
            }
            catch (Exception ex) {
                _xx_x_xx_xx__xx_xxxxxx__.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("\u001AX\u0012", "L²\u008DÔ"), new object[] {
                                        ex}), 506);
                // With a debugger attached the error is rethrown. Otherwise it is logged, and null
                // is returned instead of the entries read so far.
                if ((System.Diagnostics.Debugger.IsAttached == true)) {
                    throw;
                }
                return null;
            }
            return entries;
        }
        
        /// <summary>
        /// Calculates the needed record length in bytes
        /// </summary>
        private int CalculateRecordLength(List<TableFileReader.FieldEntry> entries) {
            // Adds up the bytes of one record. Columns of types Integer, Timestamp and a 72-byte
            // VarChar give (2+4) + (2+8) + (2+72) = 90 bytes.
            int result = 0;
            foreach (FieldEntry entry in entries) {
                // Every field carries a 2-byte presence flag before its value, whether or not the
                // value is null.
                result = (result + 2);
                switch (((FieldEntry.SqlType)(entry.DataType))) {
                    case FieldEntry.SqlType.BigInt:
                    case FieldEntry.SqlType.Integer:
                        // BigInt counts as 4 bytes, the same as Integer. This matches SkipField
                        // and the 4-byte reads used for integer columns.
                        result = (result + 4);
                        break;
                    case FieldEntry.SqlType.Double:
                    case FieldEntry.SqlType.Timestamp:
                        result = (result + 8);
                        break;
                    case FieldEntry.SqlType.Char:
                    case FieldEntry.SqlType.VarChar:
                        // Text columns occupy their declared byte length, two bytes per character.
                        result = (result + entry.Length);
                        break;
                    case FieldEntry.SqlType.LongVarChar:
                    case FieldEntry.SqlType.Clob:
                        // LongVarChar and Clob contribute only their flag bytes to the
                        // fixed-length record.
                        break;
                    default:
                        _xx_x_xx_xx__xx_xxxxxx__.__xx_xx_xx_x__xxxx__x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("$\u0001\u0019\tîä±ã¯Û\u008DÝÈâ¨¾÷«\u008B\u009F\u0086\u008Arfbc{A\u000CGC1-uv&U\u0016", "\u007FçÆ9Èj&;@\\"), new object[] {
                                        entry.Name.ToUpper(), 
                                        entry.DataType}), 545);
                        // An unknown type code is logged, and -1 is returned as the record length,
                        // which OpenTable then uses as its divisor.
                        return -1;
                }
            }
            return result;
        }
        
        /// <summary>
        /// Skip a field in the file.
        /// </summary>
        private void SkipField(FieldEntry entry, BinaryReader binaryReader) {
            // Moves the stream forward by the same value sizes that CalculateRecordLength counts.
            // The caller has already consumed the 2-byte flag.
            switch (((FieldEntry.SqlType)(entry.DataType))) {
                case FieldEntry.SqlType.BigInt:
                case FieldEntry.SqlType.Integer:
                    binaryReader.BaseStream.Position = (binaryReader.BaseStream.Position + 4);
                    break;
                case FieldEntry.SqlType.Double:
                case FieldEntry.SqlType.Timestamp:
                    binaryReader.BaseStream.Position = (binaryReader.BaseStream.Position + 8);
                    break;
                case FieldEntry.SqlType.Char:
                case FieldEntry.SqlType.VarChar:
                    binaryReader.BaseStream.Position = (binaryReader.BaseStream.Position + entry.Length);
                    break;
                case FieldEntry.SqlType.LongVarChar:
                case FieldEntry.SqlType.Clob:
                    // These types occupy no bytes inside the record, so nothing is skipped.
                    break;
                default:
                    _xx_x_xx_xx__xx_xxxxxx__.__xx_xx_xx_x__xxxx__x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(Decode("Chb`qM\nJ\u0008Bf$\'{\u0003\u0007P\u0002\u0010öùãêÎÚÛÓÙä¿«©\u0085ÝÎ\u008EÍy", "\u0087qP¶Ñ\u0001\u0004êäY@¤="), new object[] {
                                        entry.Name.ToUpper(), 
                                        entry.DataType}), 576);
                    // An unknown type code is logged and the stream is left where it is.
                    return;
            }
            return;
        }
        
        /// <summary>
        /// Describes one column of a table, as read from the field table at the start of the file.
        /// </summary>
        private class FieldEntry {
            
            /// <summary>
            /// The numeric values are the type codes of the java.sql.Types constants, so casting
            /// the stored integer maps it directly onto a member.
            /// </summary>
            public enum SqlType : int {
                
                Double = 8,
                
                Integer = 4,
                
                BigInt = -5,
                
                Timestamp = 93,
                
                Char = 1,
                
                Clob = 2005,
                
                VarChar = 12,
                
                LongVarChar = -1,
            }
            
            /// <summary>
            /// Holds the stored name as read. The Read methods compare its upper-case form, so
            /// matching does not depend on the stored case.
            /// </summary>
            public string Name {
                get;
                set;
            }
            
            /// <summary>
            /// Raw type code from the file. It is cast to SqlType where it is used, and codes not
            /// in the enum reach the default branches.
            /// </summary>
            public int DataType {
                get;
                set;
            }
            
            /// <summary>
            /// Byte length of a text value inside a record. Number and timestamp sizes come from
            /// the type code instead.
            /// </summary>
            public int Length {
                get;
                set;
            }
            
            /// <summary>
            /// Each entry is 136 bytes: a 64-byte name, 64 further bytes, then the type code and
            /// the length as big-endian 4-byte integers.
            /// </summary>
            public static TableFileReader.FieldEntry Read(BinaryReader binaryReader) {
                TableFileReader.FieldEntry result = new TableFileReader.FieldEntry();
                // 64 bytes give up to 32 UTF-16 characters, with NUL characters removed.
                result.Name = TableFileReader.BigEndianReader.ReadString(binaryReader, 64);
                // The 64 bytes after the name are stepped over and not used by this reader.
                binaryReader.BaseStream.Position = (binaryReader.BaseStream.Position + 64);
                result.DataType = TableFileReader.BigEndianReader.ReadInt32(binaryReader);
                result.Length = TableFileReader.BigEndianReader.ReadInt32(binaryReader);
                return result;
            }
        }
        
        /// <summary>
        /// Class holding static methods to read big-endian values from a stream
        /// </summary>
        private static class BigEndianReader {
            
            /// <summary>
            /// Reversing the bytes turns the file's most-significant-first order into the order
            /// BitConverter uses on little-endian machines. The result is sign-extended, so bytes
            /// FF FF give -1. If fewer than 2 bytes remain, BitConverter throws.
            /// </summary>
            public static int ReadInt16(BinaryReader binaryReader) {
                byte[] result = binaryReader.ReadBytes(2);
                Array.Reverse(result);
                return BitConverter.ToInt16(result, 0);
            }
            
            /// <summary>
            /// Bytes 00 00 01 2C are reversed to 2C 01 00 00 and read as 300.
            /// </summary>
            public static int ReadInt32(BinaryReader binaryReader) {
                byte[] result = binaryReader.ReadBytes(4);
                Array.Reverse(result);
                return BitConverter.ToInt32(result, 0);
            }
            
            /// <summary>
            /// Same reversal over 8 bytes. It is used only for the millisecond count inside
            /// ReadDateTime.
            /// </summary>
            public static long ReadInt64(BinaryReader binaryReader) {
                byte[] result = binaryReader.ReadBytes(8);
                Array.Reverse(result);
                return BitConverter.ToInt64(result, 0);
            }
            
            /// <summary>
            /// The 8 reversed bytes are interpreted as an IEEE 754 double.
            /// </summary>
            public static double ReadDouble(BinaryReader binaryReader) {
                byte[] result = binaryReader.ReadBytes(8);
                Array.Reverse(result);
                return BitConverter.ToDouble(result, 0);
            }
            
            /// <summary>
            /// The length is in bytes and each character takes two, so a length of 8 reads 4
            /// characters. NUL characters are removed wherever they occur, and the rest keep their
            /// order.
            /// </summary>
            public static string ReadString(BinaryReader binaryReader, int length) {
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                for (int i = 0; (i < length); i = (i + 2)) {
                    byte[] bytes = binaryReader.ReadBytes(2);
                    Array.Reverse(bytes);
                    char character = BitConverter.ToChar(bytes, 0);
                    if ((character != TableFileReader.NullChar)) {
                        builder.Append(character);
                    }
                }
                return builder.ToString();
            }
            
            /// <summary>
            /// A big-endian 64-bit millisecond count is added to a base date taken from the base
            /// class. Any failure, such as too few bytes or a result out of range, yields
            /// DateTime.MinValue, which the Read methods treat as no time set.
            /// </summary>
            public static System.DateTime ReadDateTime(BinaryReader binaryReader) {
                System.DateTime result = System.DateTime.MinValue;
                long milliseconds = 0;
                try {
                    milliseconds = BigEndianReader.ReadInt64(binaryReader);
                    result = _x_____xx_x_xxxx__xx_x_x.________xx__xx_xxx_xxxxx.AddMilliseconds(((double)(milliseconds)));
                }
                catch (System.Exception) {
                }
                return result;
            }
            
            /// <summary>
            /// Reads the id text, trims it and maps it together with brainId through the same
            /// method that ReadThought calls inline.
            /// </summary>
            public static Guid ReadGuid(Guid brainId, BinaryReader binaryReader, int length) {
                string idText = BigEndianReader.ReadString(binaryReader, length).Trim();
                return WelreLio._____x__x__x_xx___x_x_._____xxxx_xx___xxx____.__x_x_x_x_xxxx______xxx_(brainId, idText);
            }
        }
    }
}
