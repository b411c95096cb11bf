/*
 * Reads records from a binary table file whose header lists typed columns, and turns one record at
 * a time into model, attachment, entry or attribute objects. Calling the table-opening method
 * closes any previous reader, opens the table file, parses the column header and works out how
 * many fixed-size records follow. Each public read method then consumes exactly one record from
 * the shared reader position. It walks every column in header order, reads the columns it
 * recognises and skips the rest, so callers must open a table first and then call read methods
 * once per record. All numbers, strings and timestamps are stored big-endian, and field names are
 * compared against strings produced by a small XOR routine.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;
using static WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__;
namespace WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_.__x__xxx____xx_____x__x_
{
	/// <summary>
	/// Keeps one open reader, the column list and the record count as shared state, so only one
	/// table can be read at a time per instance.
	/// </summary>
	public class _x_x__x_x___x_x__xxxx__ : _x__xxxxx__x_x_x_____
    {
        const char NullChar = '\0';

        /// <summary>
        /// Positioned at the next unread record after the table-opening method runs; every read
        /// method advances it by one record.
        /// </summary>
        BinaryReader reader;
        /// <summary>
        /// Set by the folder-setting method and used for both table files and attachment files, so
        /// that method must run before any table is opened.
        /// </summary>
        string dataFolder;
        /// <summary>
        /// Column definitions in the file's order; the read loops depend on this order to stay
        /// aligned with the record bytes.
        /// </summary>
        List<Field> fields;
        /// <summary>
        /// Derived from the file length when a table is opened; stays at its previous value until
        /// another table is opened.
        /// </summary>
        int recordCount;

        /// <summary>
        /// Decides which member of the attachment object receives the converted value of the
        /// condition column in the attachment read method.
        /// </summary>
        bool conditionInForm;

        public void _xxxx_xxxxx_x_x_x_x___(bool value) { conditionInForm = value; }

        public int __xxxxx_x_x_x__xx_x_xxxx() { return recordCount; }

        /// <summary>
        /// Doesn't Load Or Save Anything
        /// </summary>
        public bool _x___x_xxx_xxxxx__x___x(string baseFolder)
        {
            // Only combines paths and never touches the disk, so a wrong folder shows up later,
            // when a table is opened or attachment files are listed.
            dataFolder = Path.Combine(baseFolder, Decode("yh~pv?l=qv\u0011\u007f~\u0011ep}.9B", "îôôYò"));
            return true;
        }

        public void __xx______x___xx_____xxx(string tableName)
        {
            // Closes any reader left open by an earlier table before the field is replaced, so the
            // old file handle is released.
            _____xxxx_____xx_xxx___();

            // The table name gets a fixed suffix; the helper logs and throws when the file does
            // not exist, so nothing after this line runs for a missing table.
            FileInfo info = GetExistingFile(dataFolder, tableName + Decode("d%:3", "B\rØ\"LhýG"));
            
            // FileShare.Read lets other readers open the file at the same time but blocks writers
            // while it is open. The helpers below read raw bytes with ReadBytes, so the encoding
            // affects only the reader's own char and string methods.
            reader = new BinaryReader(File.Open(info.FullName, FileMode.Open, FileAccess.Read, FileShare.Read), FileEncoding);

            fields = ReadFields(reader);

            // After the header has been parsed the stream sits on the first record, so this offset
            // marks where the data starts.
            long datapos = reader.BaseStream.Position;
            int blockSize = GetBlockSize(fields);

            // Integer division drops any trailing partial record. For example, a 10,000-byte file
            // with a 1,000-byte header and 58-byte blocks gives 9,000 / 58 = 155 records, and the
            // last 10 bytes are ignored.
            recordCount = (int)((info.Length - datapos) / blockSize);
        }

        public _x___xxxx_xxx______xxx_ _x_xxxxxx__x___xxx___xx_()
        {
            // Both numeric members start at -1, and that value stays when the column is missing
            // from the header or is null in this record.
            _x___xxxx_xxx______xxx_ modelData = new _x___xxxx_xxx______xxx_();
            modelData._xxx_xxx__x_xxx_x__xx_x_ = -1;
            modelData.__xxx_____xx____xxx_x__ = -1;
            
            // Reads exactly one record: every column is either read or skipped, so the reader ends
            // on the next record's first byte.
            foreach(var field in fields)
            {
                // Every column value is preceded by a 2-byte indicator. Zero means null, but the
                // value bytes are still present in the block, so they must be skipped rather than
                // left unread.
                if (BigEndian.ReadInt16(reader) == 0) {
                    SkipField(field, reader);
                } else if(field.Name.ToUpper() == Decode("/%$0?×ÞÈÈÚ", "\nü¥³èZ\u00A0ø")) {
                    // The stored integer goes through a conversion helper before it is assigned,
                    // unlike the other two columns, which are kept raw.
                    modelData.___xx______x___x__x_x___ = ____________x_x_xx__xx__(BigEndian.ReadInt32(reader));
                } else if(field.Name.ToUpper() == Decode("s(e-|t|a", "ª&Z\u0082\u0085\u001Bèæ")) {
                    modelData.__xxx_____xx____xxx_x__ = BigEndian.ReadInt32(reader);
                } else if(field.Name.ToUpper() == Decode("\u009B«¸¡£KM", "ÞM;wÀÞørÅú\u0095")) {
                    modelData._xxx_xxx__x_xxx_x__xx_x_ = BigEndian.ReadInt32(reader);
                } else {
                    SkipField(field, reader);
                }
            }
            return modelData;
        }
        /// <summary>
        /// Only the first four key characters matter: their sum, truncated to a char, forms the
        /// mask. Character i is XORed with (mask + 7i) mod 255, because % binds tighter than ^. For
        /// a mask of 300, character 0 is XORed with 45 and character 1 with 52. Applying the
        /// routine twice with the same key gives back the input.
        /// </summary>
        static string Decode(string text, string key) {
            char mask = (char)(key[0] + key[1] + key[2] + key[3]);
            var ca = text.ToCharArray();
            for (int i = 0; i < ca.Length; i++) {
                ca[i] = (char)(ca[i] ^ (mask + i * 7) % 255);
            }
            return new string(ca);
        }

        /// <summary>
        /// Returns null if the guid indicates a missing attachment.
        /// </summary>
        public _xx____x__xx_x_____x__x_ _x_x__xxx_xxxxxx__xx_x_(Guid mapId)
        {
            // The inner object is created up front so that every column branch can assign to it
            // without null checks.
            _xx____x__xx_x_____x__x_ fi = new _xx____x__xx_x_____x__x_();
            fi._xx__x_xx___x_xxx_x_x = new __x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___();

            // Stays at the default unless the matching string column holds a non-empty value in
            // this record.
            __x_xxxxx____xxxx_x_xx_._xx_____x_x__xx___xx__x selection = __x_xxxxx____xxxx_x_xx_._xx_____x_x__xx___xx__x.Default;

            // As with the other readers, the loop walks every column so that exactly one record is
            // consumed.
            foreach (var field in fields)
            {
                if (BigEndian.ReadInt16(reader) == 0) {
                    SkipField(field, reader);
                } else if(field.Name.ToUpper() == Decode("êî", "ºÇï1ä÷QUd")) {
                    fi.__x_xx_x__x_x____x___xxx = BigEndian.ReadInt32(reader);
                } else if(field.Name.ToUpper() == Decode("ÉÀÕç", "ÅØì\u0003Â¶ü\u0098¶")) {
                    // The trimmed text becomes the inner Id through a helper that also takes the
                    // map id. It is separately stored as a Guid only when Guid.TryParse accepts
                    // it, so the two values can differ.
                    string vals = BigEndian.ReadString(reader, field.Length).Trim();
                    ((__x_xxxxx____xxxx_x_xx_.__xxxx___xxx_xx_xxx_xx__)fi._xx__x_xx___x_xxx_x_x).Id = WelreLio.__xxx_xxxxx_xxxx__xxx_.______xxx____x__xxxx_x_x._x_xx__xxx_xx_____x__xx(mapId, vals);

                    Guid guid;
                    if (Guid.TryParse(vals, out guid)) {
                        fi._x_xxxxx_x_x__x_xx___x = guid;
                    }
                } else if(field.Name.ToUpper() == Decode("_ST\\", "ì_¾0\u0011TNoKu\u0083Ae\u00905©")) {
                    fi._xx__x_xx___x_xxx_x_x.Name = BigEndian.ReadString(reader, field.Length);
                } else if(field.Name.ToUpper() == Decode("\u009D·©²®KF^S_qigs\u000C\r", "")) {
                    ((__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)fi._xx__x_xx___x_xxx_x_x).CreationDateTime = BigEndian.ReadDateTime(reader);
                } else if(field.Name.ToUpper() == Decode("ÐÌÑÛÓêèúü\u0088\u008B\u008E\u0082\u0094«¥¶¸UM[_Pa", "0\u0011yÇ")) {
                    ((__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)fi._xx__x_xx___x_xxx_x_x).ModificationDateTime = BigEndian.ReadDateTime(reader);
                } else if(field.Name.ToUpper() == Decode("¨ZDRMObl`~\u0006\u0008\u0004\u0012\n,!6", "\u008D$ÑxÓþøoB")) {
                    ((__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)fi._xx__x_xx___x_xxx_x_x).SyncUpdateDateTime = BigEndian.ReadDateTime(reader);
                } else if(field.Name.ToUpper() == Decode("$&\"01ÑØÖÔåéûóé\u008D\u0086\u0097", "(\u0089\u0082.+/ºW#¦")) {
                    fi._xx__x_xx___x_xxx_x_x.ForgottenDateTime = BigEndian.ReadDateTime(reader);
                } else if(field.Name.ToUpper() == Decode("3u\u007f\"~n|\"vxp{Ptzs$", "")) {
                    fi._x__xxxx___x_xxxx__x_xx = BigEndian.ReadDateTime(reader);
                } else if(field.Name.ToUpper() == Decode("ysrwpa!ra}&}sr", "ÎQ`'\\\u0088V¢õW")) {
                    fi._xx__x_xx___x_xxx_x_x.ActivationDateTime = BigEndian.ReadDateTime(reader);
                } else if(field.Name.ToUpper() == Decode("\u0082\u009C\u0092¨¹¼·DNH\\_b~xwq\u0002\u000C\0\u001E6 =2", "")) {
                    fi._xx__x_xx___x_xxx_x_x.LinksModificationDateTime = BigEndian.ReadDateTime(reader);
                } else if(field.Name.ToUpper() == Decode("ÙÜòôäþ", "·½bÀ\u0092æ\u0086ï")) {
                    fi._xx__x_xx___x_xxx_x_x.ACType = BigEndian.ReadInt32(reader);
                } else if(field.Name.ToUpper() == Decode("XKK\u007F}q", "1è\u0093còLX=m\u0004\u0098#Ö")) {
                    fi._xx__x_xx___x_xxx_x_x.Kind = ___x__xxx_xxxxx_____xx(BigEndian.ReadInt32(reader));
                } else if(field.Name.ToUpper() == Decode("%05ÏØÎÂÕ", "")) {
                    // The string is always read, which consumes the column's bytes, even though
                    // only its emptiness is used.
                    if (!string.IsNullOrEmpty(BigEndian.ReadString(reader, field.Length))) selection = __x_xxxxx____xxxx_x_xx_._xx_____x_x__xx___xx__x.SelectThatNode;
                } else if(field.Name.ToUpper() == Decode("A52p797'", "\u0089&EÖ\u000F4")) {
                    fi._xx__x_xx___x_xxx_x_x.Label = BigEndian.ReadString(reader, field.Length);
                } else if(field.Name.ToUpper() == Decode("\u0017\u0014.&\"", "")) {
                    // The same stored integer is converted by the same helper; the flag only
                    // chooses which member keeps it.
                    if (conditionInForm) {
                        fi._xx__x_xx___x_xxx_x_x.__x___xxx_x____xx___xxxx = ___xx___x_x___x_xx_x__xx(BigEndian.ReadInt32(reader));
                    } else {
                        fi._xx__x_xx___x_xxx_x_x._x____x_xxx__x_x_xx_xx_ = ___xx___x_x___x_xx_x__xx(BigEndian.ReadInt32(reader));
                    }
                } else if(field.Name.ToUpper() == Decode("\u0013\u0016\u001D-)74ÎÜÊÅÞëþüí", "]gv\u0015?éÒr^")) {
                    // Any positive value counts as true; zero and negative values give false.
                    fi.__xxx_x_x____xx_x___xx_x = BigEndian.ReadInt32(reader) > 0;
                } else if(field.Name.ToUpper() == Decode("\u0002\t\u000C\u001E\u0018 \"16Î×ÏÁÔ", "")) {
                    // These named columns are skipped explicitly, with the same effect as the
                    // final else, so they are consumed without being used.
                    SkipField(field, reader);
                } else if(field.Name.ToUpper() == Decode("\u0018#*82:ÉÍÑßí", "")) {
                    SkipField(field, reader);
                } else if(field.Name.ToUpper() == Decode("d\u007fv~(", "8ÎiSêñ6¾&")) {
                    SkipField(field, reader);
                } else {
                    SkipField(field, reader);
                }
            }

            //no id -> it's a missing attachment
            if (((__x_xxxxx____xxxx_x_xx_.__xxxx___xxx_xx_xxx_xx__)fi._xx__x_xx___x_xxx_x_x).Id == default(Guid)) return null;

            // A modification time of DateTime.MinValue means the column was absent, null or
            // unreadable; the creation time is used instead, so later comparisons have a real
            // date.
            if (((__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)fi._xx__x_xx___x_xxx_x_x).ModificationDateTime == DateTime.MinValue) {
                ((__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)fi._xx__x_xx___x_xxx_x_x).ModificationDateTime = ((__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)fi._xx__x_xx___x_xxx_x_x).CreationDateTime;
            }

            // The settings object gets the selection chosen above and the flag read from the
            // record; the other arguments are fixed for every attachment.
            fi._xx__x_xx___x_xxx_x_x._x_xx_____x__xxxxxx_x_x = new __x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x.____x__x_x_xxx_xx__xxx(selection, "", 0, fi.__xxx_x_x____xx_x___xx_x, false, 0, null);

            // Reached only when an Id was read, so callers get null only for records without an
            // Id.
            return fi;
        }

        public __xxx__xxx__xxxxx__x____ _x_x_xx_xx__x__x_xx_x___(Guid mapId)
        {
            // Like the attachment reader, this allocates the inner object first and later returns
            // null when no Id was found.
            __xxx__xxx__xxxxx__x____ fmi = new __xxx__xxx__xxxxx__x____();
            fmi._xx__x_____xxx_x__x_____ = new __x_xxxxx____xxxx_x_xx_.__x_xx_xx__xx__x_x_xxx();

            foreach (var field in fields)
            {
                if (BigEndian.ReadInt16(reader) == 0) {
                    SkipField(field, reader);
                } else if(field.Name.ToUpper() == Decode("¡«", "\u0008ö¦C:\u0085ORvM\\\r§Gä")) {
                    // This and the next few integer columns are stored on the outer object, not
                    // the inner one.
                    fmi.___xxx_xxx__x___x____x_x = BigEndian.ReadInt32(reader);
                } else if(field.Name.ToUpper() == Decode(".%>:", "R5e|\u00060a")) {
                    ((__x_xxxxx____xxxx_x_xx_.__xxxx___xxx_xx_xxx_xx__)fmi._xx__x_____xxx_x__x_____).Id = BigEndian.ReadGuid(mapId, reader, field.Length);
                } else if(field.Name.ToUpper() == Decode("ëíñ", "\u0097HåÜ)Ðnyè\u009C")) {
                    // The raw integers are kept as stored; only the kind, relation, meaning and
                    // one other column go through conversion helpers.
                    fmi._x_xxx_xxxx_x_xxx___xxxx = BigEndian.ReadInt32(reader);
                } else if(field.Name.ToUpper() == Decode("mop", "R¨ÑW¿\u0086\rß(ã\u008Bfc\u0018")) {
                    fmi._xxx_xxx_xx_x___xxxx__x = BigEndian.ReadInt32(reader);
                } else if(field.Name.ToUpper() == Decode("Cd", "")) {
                    ((__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)fmi._xx__x_____xxx_x__x_____).CreationDateTime = BigEndian.ReadDateTime(reader);
                } else if(field.Name.ToUpper() == Decode("zt", "")) {
                    ((__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)fmi._xx__x_____xxx_x__x_____).ModificationDateTime = BigEndian.ReadDateTime(reader);
                } else if(field.Name.ToUpper() == Decode("ëæ\u0088\u008E\u0081\u008B¦¨¤²ºGYQOkdu", "?p\nþu¯³ÏfrÆiµ")) {
                    ((__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)fmi._xx__x_____xxx_x__x_____).SyncUpdateDateTime = BigEndian.ReadDateTime(reader);
                } else if(field.Name.ToUpper() == Decode("wkc/\u007f^", "")) {
                    // Stored on the outer object without the MinValue fallback applied to the
                    // inner modification time.
                    fmi.____x_xx_x_x__x____xx_x_ = BigEndian.ReadDateTime(reader);
                } else if(field.Name.ToUpper() == Decode("ÙÔÑëüòî\u0089", "µ\u0010#§úù\u009E")) {
                    // Skipped columns still move the reader by their full size, which keeps the
                    // next column aligned.
                    SkipField(field, reader);
                } else if(field.Name.ToUpper() == Decode("bam\u0019\u0017\u000B", "´\u0086k\u0084É+M$<É÷")) {
                    // Each of these conversion helpers maps a stored integer to a value on the
                    // inner object.
                    fmi._xx__x_____xxx_x__x_____.Kind = _x__x_x__xxx__xxx_x___x_(BigEndian.ReadInt32(reader));
                } else if(field.Name.ToUpper() == Decode("=ÉÕ", "®6ÀÓò©þéOÕq")) {
                    fmi._xx__x_____xxx_x__x_____.Relation = ___x_x_xxxxxx_x_xxxx___x(BigEndian.ReadInt32(reader));
                } else if(field.Name.ToUpper() == Decode("A\\T\\g`ex\u0012\u0003", "Ø.{\u0085*")) {
                    fmi._______x______xxx__xx = BigEndian.ReadInt32(reader);
                } else if(field.Name.ToUpper() == Decode("®¯°¶III", "3°D»\u008BÂ¾6\u000Eñ")) {
                    fmi._xx__x_____xxx_x__x_____.Meaning = _xxx__x_x___xx_x___x___x(BigEndian.ReadInt32(reader));
                } else if(field.Name.ToUpper() == Decode("ÄÆØÖðòâü", "î\u00AD$ÇÚe¯")) {
                    fmi._x_x_xx__x___x__xx__xx_ = BigEndian.ReadInt32(reader);
                } else if(field.Name.ToUpper() == Decode("nfcp", "")) {
                    fmi._xx__x_____xxx_x__x_____.Name = BigEndian.ReadString(reader, field.Length);
                } else if(field.Name.ToUpper() == Decode("\u007fxp~* ,5*#", "\tB×ªÖ")) {
                    fmi._xx__x_____xxx_x__x_____.__xx___xx__xxxx_x____x = ___xx___x_x___x_xx_x__xx(BigEndian.ReadInt32(reader));
                } else if(field.Name.ToUpper() == Decode("\0\u0013+*;9;Öß", "¸ñ^Kb}\u0018\u001Eô")) {
                    // The thickness is stored as the raw integer.
                    fmi._xx__x_____xxx_x__x_____.Thickness = BigEndian.ReadInt32(reader);
                } else if(field.Name.ToUpper() == Decode("]ANfdvlw", "øÄ\u0094»Ö\u0010ß§è")) {
                    fmi.____xx_xxx____x_xx_x_x_ = BigEndian.ReadInt32(reader);
                } else if(field.Name.ToUpper() == Decode("NUXjlt~}\n\u0002\u0003\u001B5 ", "\u009C\\Ô?QáhýNÒ|\u0019\u0002")) {
                    // This group of columns is consumed but not used.
                    SkipField(field, reader);
                } else if(field.Name.ToUpper() == Decode("ª±´¶CIZZol", "w\u009C¾\u0017ÀgJZ")) {
                    SkipField(field, reader);
                } else if(field.Name.ToUpper() == Decode("?ÂÉÙÝÛåâøô\u0090", "7ÏE04\u0082")) {
                    SkipField(field, reader);
                } else if(field.Name.ToUpper() == Decode("Y`kgsy\u0010\u0003\u001B\u001A+)+&/", "1\u0016ûÖ»|")) {
                    SkipField(field, reader);
                } else {
                    SkipField(field, reader);
                }
            }

            //no id -> it's a missing attachment
            if (((__x_xxxxx____xxxx_x_xx_.__xxxx___xxx_xx_xxx_xx__)fmi._xx__x_____xxx_x__x_____).Id == default(Guid)) return null;

            //modification time not always saved. oops. if the map has been changed, but no text, we set the modification
            //date to the creation date. This will cause it to be saved even if the attachment is empty
            if (((__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)fmi._xx__x_____xxx_x__x_____).ModificationDateTime == DateTime.MinValue) {
                ((__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)fmi._xx__x_____xxx_x__x_____).ModificationDateTime = ((__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)fmi._xx__x_____xxx_x__x_____).CreationDateTime;
            }

            // Returned only after the Id check and the modification-time fallback above.
            return fmi;
        }

        public ___xxxxx_x_xxxxxx__xx_x_ _xx__x_x_xx_xx__x_x__x_x()
        {
            // Both members default to -1, which survives when a column is missing or null, so
            // callers can tell "not stored" from a stored zero or a positive value.
            ___xxxxx_x_xxxxxx__xx_x_ dpfai = new ___xxxxx_x_xxxxxx__xx_x_();
            dpfai.__xx__x__x_xx_x_x___xxx = -1;
            dpfai.______xx___x_xxx_xxxx_ = -1;

            // Reads two integer columns and skips everything else, but still walks every column to
            // consume a whole record.
            foreach (var field in fields)
            {
                if (BigEndian.ReadInt16(reader) == 0) {
                    SkipField(field, reader);
                } else if(field.Name.ToUpper() == Decode("Ùíþãáö\u0082", "")) {
                    dpfai.______xx___x_xxx_xxxx_ = BigEndian.ReadInt32(reader);
                } else if(field.Name.ToUpper() == Decode("\u0011\u0003\n$/;7ÄÆÛßÙ", "âIÁb/S¿")) {
                    dpfai.__xx__x__x_xx_x_x___xxx = BigEndian.ReadInt32(reader);
                } else {
                    SkipField(field, reader);
                }
            }
            return dpfai;
        }

        /// <summary>
        /// Safe to call when no table was opened, since a null reader is ignored; the open method
        /// relies on this before opening a new file.
        /// </summary>
        public void _____xxxx_____xx_xxx___()
        {
            if (reader != null) reader.Close();//could already been disposed
        }

        public _xx_xx_xx____x_x__x_x__ __xx_x_x_xx_x__x_x_x_x_(Guid mapId)
        {
            _xx_xx_xx____x_x__x_x__ fei = new _xx_xx_xx____x_x__x_x__();
            // The inner object is filled column by column; after the loop the Id check decides
            // whether it is returned.
            fei._xxxxx_xxx_xx_____x__x__ = new __x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx();

            foreach (var field in fields)
            {
                if (BigEndian.ReadInt16(reader) == 0) {
                    SkipField(field, reader);
                } else if(field.Name.ToUpper() == Decode("\u008D\u008F", "Õ\\/c\u0098Dö\rè¸gìónß\u0099\u008D")) {
                    fei.__x_xx_xxxx__xxxxx___xx = BigEndian.ReadInt32(reader);
                } else if(field.Name.ToUpper() == Decode("¹SDP", "")) {
                    ((__x_xxxxx____xxxx_x_xx_.__xxxx___xxx_xx_xxx_xx__)fei._xxxxx_xxx_xx_____x__x__).Id = BigEndian.ReadGuid(mapId, reader, field.Length);
                } else if(field.Name.ToUpper() == Decode("¼¸LM", "ý£®¢¿;\u00A0")) {
                    fei._xxxxx_xxx_xx_____x__x__.Name = BigEndian.ReadString(reader, field.Length);
                } else if(field.Name.ToUpper() == Decode("+=3<ÐÂÝ×äæúðè\u008A\u0087\u0094", "õ´'\u0096")) {
                    ((__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)fei._xxxxx_xxx_xx_____x__x__).CreationDateTime = BigEndian.ReadDateTime(reader);
                } else if(field.Name.ToUpper() == Decode("\r\u0008\n\u001C\u001A*)0,6ÉÃÐÚöìäþó\u0080", ":úb¨o\u009A§y")) {
                    ((__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)fei._xxxxx_xxx_xx_____x__x__).ModificationDateTime = BigEndian.ReadDateTime(reader);
                } else if(field.Name.ToUpper() == Decode("]keuzq\u0001\u0005\u0015\u0013\");?2ÊÏÓÍåóçøù", "Ó^E£[gæ¦+\u0017")) {
                    fei._xxxxx_xxx_xx_____x__x__.FileModificationDateTime = BigEndian.ReadDateTime(reader);
                } else if(field.Name.ToUpper() == Decode("", "")) {
                    // This date goes on the outer object, while the other timestamps go on the
                    // inner one.
                    fei._xx___x_x_x___x___xxx_x_ = BigEndian.ReadDateTime(reader);
                } else if(field.Name.ToUpper() == Decode("äç\u008B\u008F\u0086\u008A¥©»³¹DXVNhej", "\u0003\u0017è´¿C&")) {
                    ((__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)fei._xxxxx_xxx_xx_____x__x__).SyncUpdateDateTime = BigEndian.ReadDateTime(reader);
                } else if(field.Name.ToUpper() == Decode("%?&8ÃÏÃÐÒ÷þèèú", "ãh_¸CQÙ")) {
                    fei._xxxxx_xxx_xx_____x__x__.Type = __x____xx_xx__x___x_x_x(BigEndian.ReadInt32(reader));
                } else if(field.Name.ToUpper() == Decode("\r\u0007\u000C\u0017\t-$<", "µAÎ{j")) {
                    // The raw path text is kept on the outer object with backslashes turned into
                    // forward slashes, and the normalised text is what the location helper
                    // receives.
                    fei._xxxx___x_x_x__x__x_xxx = BigEndian.ReadString(reader, field.Length);
                    fei._xxxx___x_x_x__x__x_xxx = fei._xxxx___x_x_x__x__x_xxx.Replace('\\', '/');
                    fei._xxxxx_xxx_xx_____x__x__.Location = _x_x_x_xx_xx____x__xx_x_(fei._xxxx___x_x_x__x__x_xxx, null);
                } else if(field.Name.ToUpper() == Decode("ÁÍÇÛííáñé\u008C", "Ö\u0003¾ìÞµÖ¢ºØÃ¹_t\u001CH\u0005")) {
                    // Stored as a 4-byte integer and widened to long, so lengths are limited to
                    // the Int32 range.
                    fei._xxxxx_xxx_xx_____x__x__.DataLength = (long)BigEndian.ReadInt32(reader);
                } else if(field.Name.ToUpper() == Decode("\u0095\u0095³¥®¢", "\u0014ÈZ\u009C")) {
                    fei._xxxxx_xxx_xx_____x__x__.Format = BigEndian.ReadString(reader, field.Length);
                } else {
                    SkipField(field, reader);
                }
            }

            //no id -> it's a missing attachment
            if (((__x_xxxxx____xxxx_x_xx_.__xxxx___xxx_xx_xxx_xx__)fei._xxxxx_xxx_xx_____x__x__).Id == default(Guid)) return null;

            // Only file-type attachments with a location are reduced to a bare file name; other
            // types keep the full location.
            if (fei._xxxxx_xxx_xx_____x__x__.Type == __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.File && fei._xxxxx_xxx_xx_____x__x__.Location != null)
            {//in export/import, use relative paths --> remove directory and keep filename only, e.g. "c:\my folder\MyFile.txt" --> "MyFile.txt"
                // When there is no separator, LastIndexOfAny returns -1 and the +1 gives 0, so the
                // whole name is kept. For "docs/a.txt" the index is 4, and the +1 makes the
                // substring start at 5, giving "a.txt".
                int indexOfLastSep = fei._xxxxx_xxx_xx_____x__x__.Location.LastIndexOfAny(new char[] { '/', '\\' }) + 1;
                string fn = fei._xxxxx_xxx_xx_____x__x__.Location.Substring(indexOfLastSep);
                fei._xxxxx_xxx_xx_____x__x__.Location = fn;
            }
            // The remapping runs only when Format equals the empty string; a Format with any other
            // value leaves the type unchanged.
            if (fei._xxxxx_xxx_xx_____x__x__.Format == "") {//legacy support for missing format (bytetable files and such)
                if (fei._xxxxx_xxx_xx_____x__x__.Type == __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.File) {
                    fei._xxxxx_xxx_xx_____x__x__.Type = __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.Text;
                } else if (fei._xxxxx_xxx_xx_____x__x__.Type == __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.FileCompressed) {
                    fei._xxxxx_xxx_xx_____x__x__.Type = __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.TextClear;
                }
            }
            // Applied after the type fix-up, using the same MinValue-to-creation-time rule as the
            // other readers.
            if (((__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)fei._xxxxx_xxx_xx_____x__x__).ModificationDateTime == DateTime.MinValue) {
                ((__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)fei._xxxxx_xxx_xx_____x__x__).ModificationDateTime = ((__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)fei._xxxxx_xxx_xx_____x__x__).CreationDateTime;
            }

            return fei;
        }

        public HashSet<int> _x_x____x___xxxxx_xxxxxx()
        {
            // Lists only the top level of the data folder with a fixed search pattern; subfolders
            // are not searched.
            string[] IdPattern = Directory.GetFiles(dataFolder, Decode("Øêÿàð\u0085\u0094ã\u0097\u0093§³ÜÒ.dbw", "¨<ºýë¸v®2«"), SearchOption.TopDirectoryOnly);
            HashSet<int> Ids = new HashSet<int>();
            foreach (string dataline in IdPattern)
            {
                // The number is taken from the text that starts 13 characters after a marker and
                // ends at a second marker. File names whose middle part does not parse as an Int32
                // are skipped, and duplicates collapse in the set.
                string idline = dataline.Substring(dataline.IndexOf(Decode("", "")) + 13);
                idline = idline.Substring(0, idline.IndexOf(Decode("\u0001UQ&", "!\u0086¹Í¼A")));
                int id;
                if (Int32.TryParse(idline, out id)) {
                    Ids.Add(id);
                }
            }
            return Ids;
        }

        /// <summary>
        /// Another attachment-style reader; it shares the outer and inner types with the file
        /// attachment reader but reads only ids and timestamps.
        /// </summary>
        public _xx_xx_xx____x_x__x_x__ _x_x____x__x___xxxx_xx_x(Guid mapId)
        {
            _xx_xx_xx____x_x__x_x__ fi = new _xx_xx_xx____x_x__x_x__();
            fi._xxxxx_xxx_xx_____x__x__ = new __x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx();

            foreach (var field in fields)
            {
                if (BigEndian.ReadInt16(reader) == 0) {
                    SkipField(field, reader);
                } else if(field.Name.ToUpper() == Decode("\u0006\u0012", "")) {
                    fi.__x_xx_xxxx__xxxxx___xx = BigEndian.ReadInt32(reader);
                } else if(field.Name.ToUpper() == Decode("6-6Â", "ãkBßÇ<\u009CV")) {
                    ((__x_xxxxx____xxxx_x_xx_.__xxxx___xxx_xx_xxx_xx__)fi._xxxxx_xxx_xx_____x__x__).Id = BigEndian.ReadGuid(mapId, reader, field.Length);
                } else if(field.Name.ToUpper() == Decode("ix", "\t\u00AD2\u009D\u0001îÓ{jüîÁ\u001AQ\u001EBZ")) {
                    ((__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)fi._xxxxx_xxx_xx_____x__x__).CreationDateTime = BigEndian.ReadDateTime(reader);
                } else if(field.Name.ToUpper() == Decode("±KO[_idoau\u000C\u0004\u0015\u0019\u000B#9=6Ç", "øÔtºC¤8Xoõ")) {
                    ((__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)fi._xxxxx_xxx_xx_____x__x__).ModificationDateTime = BigEndian.ReadDateTime(reader);
                } else if(field.Name.ToUpper() == Decode(".6!2'Zx?Hvnytv", "'Þ0C;ìÙ")) {
                    // Wrapped in a Nullable, so the member stays null when the column is missing
                    // or null and holds a date, possibly MinValue, when it was read.
                    fi._xx___x_x_x___x___xxx_x_ = new Nullable<DateTime>(BigEndian.ReadDateTime(reader));
                } else if(field.Name.ToUpper() == Decode("Ô×Ûßöúõùë\u0083\u0089\u0095\u008F§½¹º»", "")) {
                    ((__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)fi._xxxxx_xxx_xx_____x__x__).SyncUpdateDateTime = BigEndian.ReadDateTime(reader);
                } else {
                    SkipField(field, reader);
                }
            }

            //no id -> it's a missing attachment
            if (((__x_xxxxx____xxxx_x_xx_.__xxxx___xxx_xx_xxx_xx__)fi._xxxxx_xxx_xx_____x__x__).Id == default(Guid)) return null;

            if (((__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)fi._xxxxx_xxx_xx_____x__x__).ModificationDateTime == DateTime.MinValue) {
                ((__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)fi._xxxxx_xxx_xx_____x__x__).ModificationDateTime = ((__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)fi._xxxxx_xxx_xx_____x__x__).CreationDateTime;
            }

            // Null was already returned for records without an Id, so any object returned here
            // carries an Id.
            return fi;
        }

        /// <summary>
        /// fetches the contents of an attachment
        /// </summary>
        public string __x_x_xxx_______x__xxxxx(int id)
        {
            // The file name is a fixed prefix, the decimal id and a fixed suffix inside the data
            // folder. File.ReadAllText reads the whole file at once and throws when it does not
            // exist.
            return File.ReadAllText(Path.Combine(dataFolder, Decode("äæûäô\u0081\u0098ÿ\u009B¯£·Ø", "£\\/rN\u000C\u009A¼ð3$(\u0016e|h") + id.ToString() + Decode("\u0085ÑÕ¢", "b\u000B3\u000B\u00898\u0016l")));
        }

        public __x_xxxxx____xxxx_x_xx_._xx_xx__xxx_xx_____xx_ __x_x_xx____x_xxxxxxxx_x(Guid mapId)
        {
            // Nullable locals record whether each column was actually seen in this record.
            Guid? entryId = null;
            DateTime? entryDate = null;

            foreach (var field in fields)
            {
                if (BigEndian.ReadInt16(reader) == 0) {
                    SkipField(field, reader);
                } else if(field.Name.ToUpper() == Decode("JN", "ç{\u00A0þ")) {
                    SkipField(field, reader);
                } else if(field.Name.ToUpper() == Decode("\t\0\u0018))'1", "+\u0091ÅÈ4s\u009F")) {
                    SkipField(field, reader);
                } else if(field.Name.ToUpper() == Decode("ÈÃÔà", "")) {
                    // The Id goes through the same map-id conversion as the other readers before
                    // it is kept.
                    entryId = new Nullable<Guid>(BigEndian.ReadGuid(mapId, reader, field.Length));
                } else if(field.Name.ToUpper() == Decode("8>qzps`w%p`#` ", "_.b9*þ#")) {
                    entryDate = new Nullable<DateTime>(BigEndian.ReadDateTime(reader));
                } else {
                    SkipField(field, reader);
                }
            }
            // An object is built only when both the Id and the date were present and non-null;
            // otherwise the caller gets null.
            if (entryId != null && entryDate != null) {
                __x_xxxxx____xxxx_x_xx_._xx_xx__xxx_xx_____xx_ ud = new __x_xxxxx____xxxx_x_xx_._xx_xx__xxx_xx_____xx_();
                ((__x_xxxxx____xxxx_x_xx_.__xxxx___xxx_xx_xxx_xx__)ud).Id = entryId.Value;
                ((__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)ud).CreationDateTime = entryDate.Value;
                ((__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)ud).ModificationDateTime = entryDate.Value;
                // The single stored date fills both creation and modification times, so they are
                // always equal on this object.
                return ud;
            } else {
                return null;
            }
        }

        /// <summary>
        /// Fills the attribute the caller passes in and returns the same instance, reading one
        /// record from the current position.
        /// </summary>
        public JavaAttribute _x_x_xxxx_xxxxx__xx___xAttribute(JavaAttribute attribute)
        {
            foreach (var field in fields)
            {
                if (BigEndian.ReadInt16(reader) == 0) {
                    SkipField(field, reader);
                } else if(field.Name.ToUpper() == Decode("?:6ÕÀÆÁÕç", "\u0082Ñò$k|g\\J")) {
                    attribute._x_x__x_xx_x_x__x_x_xx = BigEndian.ReadInt32(reader);
                } else if(field.Name.ToUpper() == Decode("@\\[DTf~f|\t\u0003", "RÁ\u000BáöÃ\u0092¯íÂz¥")) {
                    attribute.__x_xx_xxx___x__xxx_x_x_ = BigEndian.ReadInt32(reader);
                } else if(field.Name.ToUpper() == Decode("ÂÌÀÚôèüâû", "\u0098õ³DËÂ\u0008À")) {
                    // The value column is read according to the attribute's runtime subtype: a
                    // timestamp, a string of the column's byte length or an 8-byte double.
                    if (attribute is _xxxxx__x_x_x___x___xxx) {
                        (attribute as _xxxxx__x_x_x___x___xxx)._xx_x___xx_x_xxx___xx_ = BigEndian.ReadDateTime(reader);
                    } else if (attribute is _xxxxx________x___x_x_x_) {
                        (attribute as _xxxxx________x___x_x_x_)._____x_x___xxx_x__x_xx__ = BigEndian.ReadString(reader, field.Length);
                    } else if (attribute is _x__x____xx__xxxx_x_x___) {
                        (attribute as _x__x____xx__xxxx_x_x___).______xxxxx__xx_x__xxx_ = BigEndian.ReadDouble(reader);
                    }
                } else {
                    SkipField(field, reader);
                }
            }
            return attribute;
        }
        #region helper methods
        private FileInfo GetExistingFile(string folder, string fileName)
        {
            // The full path is built first so that it can be both checked and included in the log
            // message.
            string brainDBname = Path.Combine(folder, fileName);
            FileInfo fiBrainDB = new FileInfo(brainDBname);
            if (!fiBrainDB.Exists)
            {
                // Logs the missing path with the number 490 before throwing, so the failure is
                // recorded even if a caller catches the exception.
                _xxxxx_x_xxxxx_xxxxx_xx_.__xx_xx_xxxxxx_x_____xxx(__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.___xxx__xxx_xx__xxxx__x(Decode("h\"(==\u007F\0\u0004\u0018\u001E¢çÿã¾ÃÃÆÔ¥è®¢çÄ\u0090Â\u0084", "\u0015u\u008C%cù@ç"), brainDBname), 490);
                // Throws a general Exception whose message text comes from a helper, not from the
                // path.
                throw new Exception(_xxx__x__x__x_x_xx_x_x__.__x_x_xx__x_x_xx___xx_xx(Decode("354\u0013", "µàîÝBWï0"), 0, false));
            }
            return fiBrainDB;
        }

        private List<Field> ReadFields(BinaryReader source)
        {
            List<Field> fields = new List<Field>();
            try
            {
                // The header starts with a big-endian column count, followed by that many
                // fixed-layout column entries.
                int num_fields = BigEndian.ReadInt32(source);
                for (int i = 0; i < num_fields; i++) fields.Add(Field.Read(source));
            }
            catch (Exception e)
            {
                // Any read failure is logged with the exception and the number 506.
                _xxxxx_x_xxxxx_xxxxx_xx_.__xx_xx_xxxxxx_x_____xxx(__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.___xxx__xxx_xx__xxxx__x(Decode(")i\u001D", "\u0018>C¸"), e), 506);
                // With a debugger attached, the bare throw rethrows and keeps the original stack;
                // otherwise the method returns null instead of a partial list.
                if (Debugger.IsAttached) throw;
                else return null;
            }
            return fields;
        }

        /// <summary>
        /// Sizes must match SkipField and the reads in the record loops exactly, or every record
        /// after the first would be read from the wrong offset.
        /// </summary>
        private int GetBlockSize(List<Field> fieldList)
        {
            // For example, an Integer, a VarChar of length 40 and a Timestamp give (2+4) + (2+40)
            // + (2+8) = 58 bytes.
            int blockSize = 0;
            foreach (Field fld in fieldList)
            {
                // Every column, including ones with no inline value, adds 2 bytes for its null
                // indicator.
                blockSize += 2;
                switch (fld.Type)
                {
                    case (int)Field.FieldType.Integer:
                    case (int)Field.FieldType.BigInt:
                    {
                        // BigInt takes 4 bytes here, which matches the 4-byte ReadInt32 calls used
                        // for integer columns.
                        blockSize += 4;
                        break;
                    }
                    case (int)Field.FieldType.Char:
                    case (int)Field.FieldType.VarChar:
                    {
                        // Length is a byte count, the same value that ReadString consumes.
                        blockSize += fld.Length;
                        break;
                    }
                    case (int)Field.FieldType.Double:
                    case (int)Field.FieldType.Timestamp:
                    {
                        blockSize += 8;
                        break;
                    }
                    // These types add only their indicator, because no value bytes are counted
                    // inside the block.
                    case (int)Field.FieldType.Clob:
                    case (int)Field.FieldType.LongVarChar:
                        break;
                    default:
                    {
                        // An unknown type is logged with its column name and type code.
                        _xxxxx_x_xxxxx_xxxxx_xx_._xxx_xx_x_xx_xxx_xxxx_x_(__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.___xxx__xxx_xx__xxxx__x(Decode("¾j`fwO\u0008T\u0006@d\"!y\u0001\tN\0\u0012ðÿáèðÔÙÑßâ½©§»ßÌ\u0088Ë\u007F", ""), fld.Name.ToUpper(), fld.Type), 545);
                        // Returns -1 for the whole table rather than a partial size.
                        return -1;
                    }
                }
            }
            return blockSize;
        }

        private void SkipField(Field field, BinaryReader source)
        {
            // The byte counts mirror GetBlockSize, so skipping a column always moves the stream
            // exactly as far as reading it would.
            switch (field.Type)
            {
                case (int)Field.FieldType.Integer:
                case (int)Field.FieldType.BigInt:
                    source.BaseStream.Position += 4;
                    break;
                case (int)Field.FieldType.Char:
                case (int)Field.FieldType.VarChar:
                    source.BaseStream.Position += field.Length;
                    break;
                case (int)Field.FieldType.Double:
                case (int)Field.FieldType.Timestamp:
                    source.BaseStream.Position += 8;
                    break;
                case (int)Field.FieldType.Clob:
                case (int)Field.FieldType.LongVarChar:
                    break;
                // An unknown type is logged and nothing is skipped, which leaves the reader where
                // it was.
                default:
                    _xxxxx_x_xxxxx_xxxxx_xx_._xxx_xx_x_xx_xxx_xxxx_x_(__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.___xxx__xxx_xx__xxxx__x(Decode("UrH^_W`<~(|\n\u0019Q\u0019\u0011¦øúè×ÙÀØÌ±©·ú\u0095\u0091\u009F\u0093Ç%w\"g", ""), field.Name.ToUpper(), field.Type), 576);
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Big-endian UTF-16, the same byte order that BigEndian.ReadString decodes by hand.
        /// </summary>
        static readonly System.Text.Encoding FileEncoding = Encoding.BigEndianUnicode;

        /// <summary>
        /// One column definition from the table header; Type holds a raw code compared against
        /// FieldType, and Length is in bytes.
        /// </summary>
        private class Field {
            public string Name { get; set; }
            public int Type { get; set; }
            public int Length { get; set; }
            /// <summary>
            /// These numbers equal the JDBC java.sql.Types codes for the same type names.
            /// </summary>
            public enum FieldType : int {
                Integer = 4,
                BigInt = -5,
                Timestamp = 93,
                Double = 8,
                Char = 1,
                VarChar = 12,
                Clob = 2005,
                LongVarChar = -1,
            }
            /// <summary>
            /// Each header entry is 136 bytes: a 64-byte name, 64 further bytes that are skipped,
            /// then a 4-byte type and a 4-byte length, all big-endian.
            /// </summary>
            public static Field Read(BinaryReader source) {
                // A 64-byte name holds up to 32 UTF-16 characters, and ReadString drops the null
                // padding.
                Field fi = new Field() {
                    Name = BigEndian.ReadString(source, 64),
                };
                // These 64 bytes are not used; moving Position past them keeps the type and length
                // reads aligned.
                source.BaseStream.Position += 64;
                fi.Type = BigEndian.ReadInt32(source);
                fi.Length = BigEndian.ReadInt32(source);
                return fi;
            }
        }

        /// <summary>
        /// Each helper reads raw bytes and reverses them before calling BitConverter. That gives
        /// the right value on little-endian hosts, where BitConverter treats the first byte as
        /// least significant.
        /// </summary>
        private static class BigEndian {
            public static int ReadInt16(BinaryReader source) {
                // The 2-byte indicator read here is widened to int by the return type.
                byte[] retval = source.ReadBytes(2);
                Array.Reverse(retval);
                return BitConverter.ToInt16(retval, 0);
            }

            public static int ReadInt32(BinaryReader source) {
                byte[] retval = source.ReadBytes(4);
                Array.Reverse(retval);
                return BitConverter.ToInt32(retval, 0);
            }

            public static long ReadInt64(BinaryReader source) {
                byte[] retval = source.ReadBytes(8);
                Array.Reverse(retval);
                return BitConverter.ToInt64(retval, 0);
            }

            public static double ReadDouble(BinaryReader source) {
                byte[] retval = source.ReadBytes(8);
                Array.Reverse(retval);
                return BitConverter.ToDouble(retval, 0);
            }

            /// <summary>
            /// Reads 2 bytes per step while the counter is below byteLength, decoding each pair as
            /// a big-endian UTF-16 character. Every '\0' is dropped wherever it occurs, not only at
            /// the end, so a fixed-width column comes back without its padding.
            /// </summary>
            public static string ReadString(BinaryReader source, int byteLength) {
                StringBuilder sb = new StringBuilder();
                for (int ct = 0; ct < byteLength; ct+=2) {
                    byte[] a = source.ReadBytes(2);
                    Array.Reverse(a);
                    char c = BitConverter.ToChar(a, 0);
                    if (c != '\0') sb.Append(c);
                }
                return sb.ToString();
            }

            /// <summary>
            /// The stored value is milliseconds added to the base class's reference DateTime. If
            /// anything in the try block throws, the exception is swallowed and DateTime.MinValue
            /// is returned, which is the value the modification-time fallbacks check for.
            /// </summary>
            public static DateTime ReadDateTime(BinaryReader source) {
                DateTime retval = DateTime.MinValue;
                long t = 0;
                try {
                    t = ReadInt64(source);
                    retval = _x__xxxxx__x_x_x_____.___x_xx__xx_xxxxxxx_xx_.AddMilliseconds(t);
                } catch (Exception) { ; }
                return retval;
            }

            /// <summary>
            /// Reads the column as trimmed text and hands it with the map id to the same conversion
            /// helper that the attachment reader uses inline.
            /// </summary>
            public static Guid ReadGuid(Guid mapId, BinaryReader source, int byteLength) {
                string val = ReadString(source, byteLength).Trim();
                return WelreLio.__xxx_xxxxx_xxxx__xxx_.______xxx____x__xxxx_x_x._x_xx__xxx_xx_____x__xx(mapId, val);
            }
        }
    }
}
