/*
 * Reads rows from fixed-width binary table files under the "brain_cdbb" subfolder of a brain data
 * directory and turns them into transient import objects. The caller calls InitConnector first,
 * then ConnectToTable, which opens the file, reads the column header and works out the row count.
 * Each Next* method then reads one row at the reader's current position. Every row is a run of
 * per-column cells, each a 2-byte null flag followed by a value whose width depends on the column
 * type. Every Next* method and AdvancePosition share the single reader and must consume exactly
 * one row per call, or all later rows are read at the wrong offset.
 */
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;

namespace WelreLio.Core.DataExchange.Converters
{
    /// <summary>
    /// All Next* methods depend on state set by ConnectToTable (br, cols), so calling one before a
    /// table is connected has no columns or reader to work with.
    /// </summary>
    public class TblFileConnector : Brain8DataConnectorBase, IBrain8DataConnector
    {
        /// <summary>
        /// Describes one column from a table header: its name, a numeric type code and a byte
        /// length that matters only for character columns.
        /// </summary>
        class JavaColumn
        {
            public string Name { get; set; }

            public int Type { get; set; }

            public int Length { get; set; }

            /// <summary>
            /// A column descriptor takes 136 bytes: a 64-byte name (32 big-endian UTF-16 units), 64
            /// skipped bytes, then a 4-byte type and a 4-byte length.
            /// </summary>
            public static JavaColumn FromBinaryReader(BinaryReader r)
            {
                var jc = new JavaColumn { Name = BReader.CharData(r, 64) };
                // The second 64-byte block is skipped unread, because only the name, type and
                // length are used.
                r.BaseStream.Position += 64;
                jc.Type = BReader.Int32(r);
                jc.Length = BReader.Int32(r);

                return jc;
            }

            /// <summary>
            /// The type codes match the java.sql.Types constants; only these codes get a known
            /// width in CalculateRowLength and AdvancePosition.
            /// </summary>
            public enum DataType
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
        /// Passed to the BinaryReader, but BReader reads raw bytes and decodes them itself,
        /// swapping each big-endian unit.
        /// </summary>
        private static readonly Encoding INPUT_ENCODING = System.Text.Encoding.BigEndianUnicode;
        private const char CHAR_ZERO = '\0';

        /// <summary>
        /// The one open reader for the connected table; every row read advances its position.
        /// </summary>
        private BinaryReader br;

        private string baseTablePath;
        /// <summary>
        /// The column layout from the header, in file order; every row is read by walking this list
        /// in the same order.
        /// </summary>
        private List<JavaColumn> cols;
        /// <summary>
        /// Whole rows that fit after the header, as computed by ConnectToTable.
        /// </summary>
        private int maxRows;

        /// <summary>
        /// Picks whether a thought's COLOR value becomes its background color or its foreground
        /// color.
        /// </summary>
        private bool applyThoughtBackgroundColor;

        public void SetApplyThoughtBackgroundColor(bool value)
        {
            applyThoughtBackgroundColor = value;
        }

        public int GetRowsCount() { return maxRows; }

        /// <summary>
        /// Only builds the table folder path; nothing is opened or checked until ConnectToTable.
        /// </summary>
        public bool InitConnector(string brainDataDirectory)
        {
            baseTablePath = Path.Combine(brainDataDirectory, "brain_cdbb");
            return true;
        }

        /// <summary>
        /// After this returns, the reader sits at the first row, so the first Next* call reads row
        /// 0.
        /// </summary>
        public void ConnectToTable(string tableName)
        {
            // Closes any reader left from an earlier table before a new file is opened.
            Disconnect();

            var fileInfo = VerifyTable(baseTablePath, tableName + ".tbl");
            br = new BinaryReader(File.Open(fileInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.Read), INPUT_ENCODING);

            // Reading the header moves the reader past it, so the position after this call is
            // where row data starts.
            cols = ReadColumnsFromHeader(br);

            var colDataStart = br.BaseStream.Position;
            var rowLength = CalculateRowLength(cols);
            // Integer division drops any trailing partial row. For example, three columns give a
            // header of 4 + 3 × 136 = 412 bytes; with a row length of 58 and a file of 3312 bytes,
            // this yields (3312 − 412) / 58 = 50 rows.
            maxRows = (int)((fileInfo.Length - colDataStart) / rowLength);
        }

        /// <summary>
        /// ObjectId and EntryId start at -1 and stay at -1 when their column is null or missing, so
        /// the caller can tell "no value" from a real id.
        /// </summary>
        public JavaEntryToObject NextEntryToObject()
        {
            var eto = new JavaEntryToObject
            {
                ObjectId = -1,
                EntryId = -1
            };

            // Each column is handled by exactly one branch, and each branch consumes exactly that
            // column's bytes, which keeps the reader aligned for the next row.
            foreach (var col in cols)
            {
                var nullFlag = BReader.Int16(br);
                // A zero flag marks a null cell, but its value bytes are still in the file, so
                // they are skipped rather than read.
                if (nullFlag == 0)
                {
                    AdvancePosition(col, br);
                    continue;
                }

                // Column names are compared in upper case, so the header's casing does not matter.
                if (col.Name.ToUpper() == "OBJECTTYPE") eto.ObjectType = TranslateObjectType(BReader.Int32(br));
                else if (col.Name.ToUpper() == "OBJECTID") eto.ObjectId = BReader.Int32(br);
                else if (col.Name.ToUpper() == "ENTRYID") eto.EntryId = BReader.Int32(br);
                else { AdvancePosition(col, br); }
            }
            return eto;
        }

        /// <summary>
        /// Returns null when no GUID value was read. Otherwise the ModificationDateTime falls back
        /// to the CreationDateTime, and icon info reflects the icon path and the notes count.
        /// </summary>
        public JavaThought NextThought(Guid brainId)
        {
            var jt = new JavaThought
            {
                Thought = new Thought(),
            };

            // Stays None unless a non-empty ICONPATH is seen further on in the row.
            var thoughtIconType = ThoughtIconType.None;

            foreach (var col in cols)
            {
                var nullFlag = BReader.Int16(br);
                if (nullFlag == 0)
                {
                    AdvancePosition(col, br);
                    continue;
                }

                if (col.Name.ToUpper() == "ID") jt.JavaId = BReader.Int32(br);
                else if (col.Name.ToUpper() == "GUID")
                {
                    // The thought id is derived from the brain id and the trimmed text, so it is
                    // set even when the text is not a parsable GUID.
                    var strGuid = BReader.CharData(br, col.Length).Trim();
                    jt.Thought.Id = GuidUtility.Create(brainId, strGuid);
                    Guid jtGuid;
                    // OriginalGuid is kept only when the stored text parses as a GUID; otherwise
                    // it keeps its default.
                    if (Guid.TryParse(strGuid, out jtGuid))
                    {
                        jt.OriginalGuid = jtGuid;
                    }
                }
                else if (col.Name.ToUpper() == "NAME") jt.Thought.Name = BReader.CharData(br, col.Length);
                else if (col.Name.ToUpper() == "CREATIONDATETIME") jt.Thought.CreationDateTime = BReader.DateTimeData(br);
                else if (col.Name.ToUpper() == "REALMODIFICATIONDATETIME") jt.Thought.ModificationDateTime = BReader.DateTimeData(br);
                else if (col.Name.ToUpper() == "SYNCUPDATEDATETIME") jt.Thought.SyncUpdateDateTime = BReader.DateTimeData(br);
                else if (col.Name.ToUpper() == "FORGOTTENDATETIME") jt.Thought.ForgottenDateTime = BReader.DateTimeData(br);
                else if (col.Name.ToUpper() == "DELETEDDATETIME") jt.DeletedDateTime = BReader.DateTimeData(br);
                else if (col.Name.ToUpper() == "ACTIVATIONDATETIME") jt.Thought.ActivationDateTime = BReader.DateTimeData(br);
                else if (col.Name.ToUpper() == "LINKSMODIFICATIONDATETIME") jt.Thought.LinksModificationDateTime = BReader.DateTimeData(br);
                else if (col.Name.ToUpper() == "ACTYPE") jt.Thought.ACType = BReader.Int32(br);
                else if (col.Name.ToUpper() == "ISTYPE") jt.Thought.Kind = TranslateThoughtType(BReader.Int32(br));
                else if (col.Name.ToUpper() == "ICONPATH")
                {
                    // Only the presence of an icon path matters here; its text is read to consume
                    // the cell and then dropped.
                    if (!string.IsNullOrEmpty(BReader.CharData(br, col.Length)))
                    {
                        thoughtIconType = ThoughtIconType.Custom;
                    }
                }
                else if (col.Name.ToUpper() == "LABEL") jt.Thought.Label = BReader.CharData(br, col.Length);
                else if (col.Name.ToUpper() == "COLOR")
                {
                    // The same stored color goes to only one of the two properties, chosen by
                    // SetApplyThoughtBackgroundColor.
                    if (applyThoughtBackgroundColor)
                    {
                        jt.Thought.BackgroundColor = TranslateColor(BReader.Int32(br));
                    }
                    else
                    {
                        jt.Thought.ForegroundColor = TranslateColor(BReader.Int32(br));
                    }
                }
                else if (col.Name.ToUpper() == "CACHEDNOTESCOUNT") jt.HasNotes = BReader.Int32(br) > 0;
                else if (col.Name.ToUpper() == "CACHEDICONPATH") { AdvancePosition(col, br); }
                else if (col.Name.ToUpper() == "CACHEDLABEL") { AdvancePosition(col, br); }
                else if (col.Name.ToUpper() == "CACHEDCOLOR") { AdvancePosition(col, br); }
                else { AdvancePosition(col, br); }
            }

            //bare minimum validation - if no guid - something is off
            if (jt.Thought.Id == Guid.Empty) return null;
            // DateTimeData gives MinValue for unreadable timestamps, and a null column leaves the
            // default MinValue, so both cases fall back to the creation time.
            if (jt.Thought.ModificationDateTime == DateTime.MinValue) jt.Thought.ModificationDateTime = jt.Thought.CreationDateTime;
            // Storage location, file length and version are fixed at empty or zero; only the icon
            // type and notes flag come from the row.
            jt.Thought.ThoughtIconInfo = new ThoughtIconInfo(thoughtIconType, storageLocation: "", fileLength: 0, hasNote: jt.HasNotes, crossBrainLink: false, version: 0);
            return jt;
        }

        /// <summary>
        /// Carries the raw row ids IdA and IdB and the link type id so the caller can resolve them.
        /// Returns null when no GUID value was read.
        /// </summary>
        public JavaLink NextLink(Guid brainId)
        {
            var jl = new JavaLink { Link = new Link() };

            foreach (var col in cols)
            {
                var nullFlag = BReader.Int16(br);
                if (nullFlag == 0)
                {
                    AdvancePosition(col, br);
                    continue;
                }

                if (col.Name.ToUpper() == "ID") jl.JavaId = BReader.Int32(br);
                else if (col.Name.ToUpper() == "GUID") jl.Link.Id = BReader.GetGuid(brainId, br, col.Length);
                else if (col.Name.ToUpper() == "IDA") jl.IdA = BReader.Int32(br);
                else if (col.Name.ToUpper() == "IDB") jl.IdB = BReader.Int32(br);
                else if (col.Name.ToUpper() == "CREATIONDATETIME") jl.Link.CreationDateTime = BReader.DateTimeData(br);
                else if (col.Name.ToUpper() == "MODIFICATIONDATETIME") jl.Link.ModificationDateTime = BReader.DateTimeData(br);
                else if (col.Name.ToUpper() == "SYNCUPDATEDATETIME") jl.Link.SyncUpdateDateTime = BReader.DateTimeData(br);
                else if (col.Name.ToUpper() == "DELETEDDATETIME") jl.DeletedDateTime = BReader.DateTimeData(br);
                else if (col.Name.ToUpper() == "ICONPATH") { AdvancePosition(col, br); }
                else if (col.Name.ToUpper() == "ISTYPE") jl.Link.Kind = TranslateLinkType(BReader.Int32(br));
                else if (col.Name.ToUpper() == "DIR") jl.Link.Relation = TranslateLinkDirection(BReader.Int32(br));
                else if (col.Name.ToUpper() == "ISBACKWARD") jl.IsBackward = BReader.Int32(br);
                else if (col.Name.ToUpper() == "MEANING") jl.Link.Meaning = TranslateLinkMeaning(BReader.Int32(br));
                else if (col.Name.ToUpper() == "LINKTYPE") jl.LinkTypeId = BReader.Int32(br);
                else if (col.Name.ToUpper() == "NAME") jl.Link.Name = BReader.CharData(br, col.Length);
                else if (col.Name.ToUpper() == "COLOR") jl.Link.Color = TranslateColor(BReader.Int32(br));
                else if (col.Name.ToUpper() == "THICKNESS") jl.Link.Thickness = BReader.Int32(br);
                else if (col.Name.ToUpper() == "STRENGTH") jl.Strength = BReader.Int32(br);
                else if (col.Name.ToUpper() == "CACHEDICONPATH") { AdvancePosition(col, br); }
                else if (col.Name.ToUpper() == "CACHEDNAME") { AdvancePosition(col, br); }
                else if (col.Name.ToUpper() == "CACHEDCOLOR") { AdvancePosition(col, br); }
                else if (col.Name.ToUpper() == "CACHEDTHICKNESS") { AdvancePosition(col, br); }
                else { AdvancePosition(col, br); }
            }

            // A null return skips the row, while the reader has still moved past it.
            if (jl.Link.Id == Guid.Empty) return null;
            if (jl.Link.ModificationDateTime == DateTime.MinValue) jl.Link.ModificationDateTime = jl.Link.CreationDateTime;
            return jl;
        }

        /// <summary>
        /// Maps one attachment-to-entry row. Either id stays -1 when its column is null or missing.
        /// </summary>
        public JavaAttachmentToEntry NextAttachmentToEntry()
        {
            var ate = new JavaAttachmentToEntry
            {
                attId = -1,
                entId = -1
            };

            foreach (var col in cols)
            {
                var nullFlag = BReader.Int16(br);
                if (nullFlag == 0)
                {
                    AdvancePosition(col, br);
                    continue;
                }

                if (col.Name.ToUpper() == "ENTRYID") ate.entId = BReader.Int32(br);
                else if (col.Name.ToUpper() == "ATTACHMENTID") ate.attId = BReader.Int32(br);
                else { AdvancePosition(col, br); }
            }
            return ate;
        }

        /// <summary>
        /// Closes the reader but leaves the field set, so calling this twice calls Close twice on
        /// the same reader.
        /// </summary>
        public void Disconnect()
        {
            if (br != null)
            {
                br.Close();
            }
        }

        /// <summary>
        /// Reads one attachment row, normalizes its location and refines its type. Returns null
        /// when no GUID value was read.
        /// </summary>
        public JavaAttachment NextAttachment(Guid brainId)
        {
            var ja = new JavaAttachment
            {
                Attachment = new Attachment()
            };

            foreach (var col in cols)
            {
                var nullFlag = BReader.Int16(br);

                if (nullFlag == 0)
                {
                    AdvancePosition(col, br);
                    continue;
                }

                if (col.Name.ToUpper() == "ID") ja.JavaId = BReader.Int32(br);
                else if (col.Name.ToUpper() == "GUID") ja.Attachment.Id = BReader.GetGuid(brainId, br, col.Length);
                else if (col.Name.ToUpper() == "NAME") ja.Attachment.Name = BReader.CharData(br, col.Length);
                else if (col.Name.ToUpper() == "CREATIONDATETIME") ja.Attachment.CreationDateTime = BReader.DateTimeData(br);
                else if (col.Name.ToUpper() == "MODIFICATIONDATETIME") ja.Attachment.ModificationDateTime = BReader.DateTimeData(br);
                else if (col.Name.ToUpper() == "FILEMODIFICATIONDATETIME") ja.Attachment.FileModificationDateTime = BReader.DateTimeData(br);
                else if (col.Name.ToUpper() == "DELETEDDATETIME") ja.DeletedDateTime = BReader.DateTimeData(br);
                else if (col.Name.ToUpper() == "SYNCUPDATEDATETIME") ja.Attachment.SyncUpdateDateTime = BReader.DateTimeData(br);
                else if (col.Name.ToUpper() == "ATTACHMENTTYPE") ja.Attachment.Type = TranslateAttachmentType(BReader.Int32(br));
                else if (col.Name.ToUpper() == "LOCATION")
                {
                    // The raw location is kept with backslashes turned into forward slashes before
                    // it is translated, so the translation always sees '/' separators.
                    ja.OriginalLocationValue = BReader.CharData(br, col.Length);
                    ja.OriginalLocationValue = ja.OriginalLocationValue.Replace('\\', '/');
                    ja.Attachment.Location = TranslateAttachmentLocation(ja.OriginalLocationValue, null);
                }
                else if (col.Name.ToUpper() == "DATALENGTH") ja.Attachment.DataLength = BReader.Int32(br);
                else if (col.Name.ToUpper() == "FORMAT") ja.Attachment.Format = BReader.CharData(br, col.Length);
                else { AdvancePosition(col, br); }
            }
            if (ja.Attachment.Id == Guid.Empty) return null;
            if (ja.Attachment.Type == AttachmentType.LocalFile)
            {
                // The cut falls after the first separator, not the last. With "files/sub/a.txt"
                // the first '/' is at index 5, so the location becomes "sub/a.txt". With no
                // separator, IndexOfAny gives -1, idx becomes 0 and the whole string is kept.
                var idx = ja.Attachment.Location.IndexOfAny(new[] { '/', '\\' }) + 1;
                var shortFileName = ja.Attachment.Location.Substring(idx);
                ja.Attachment.Location = shortFileName;
            }
            // This runs after the local-file trimming, which tests for LocalFile before the type
            // can be changed to LocalFolder, so directory entries are trimmed too.
            if (ja.Attachment.Format == "DIRECTORY")
            {
                if (ja.Attachment.Type == AttachmentType.LocalFile) ja.Attachment.Type = AttachmentType.LocalFolder;
                else if (ja.Attachment.Type == AttachmentType.RemoteFile) ja.Attachment.Type = AttachmentType.RemoteFolder;
            }
            if (ja.Attachment.ModificationDateTime == DateTime.MinValue) ja.Attachment.ModificationDateTime = ja.Attachment.CreationDateTime;
            return ja;
        }

        /// <summary>
        /// Entry ids come from the body file names in the table folder, not from a table, so no
        /// connection is needed; the HashSet drops duplicates.
        /// </summary>
        public HashSet<int> GetEntryIds()
        {
            var files = Directory.GetFiles(baseTablePath, "ENTRIES-BODY-*.clb", SearchOption.TopDirectoryOnly);

            var result = new HashSet<int>();

            foreach (var filename in files)
            {
                // "ENTRIES-BODY-" is 13 characters. For a path ending "ENTRIES-BODY-42.clb" this
                // leaves "42.clb", then "42", then the id 42. Names whose middle part is not an
                // integer are skipped.
                var strEntryId = filename.Substring(filename.IndexOf("ENTRIES-BODY-") + 13);
                strEntryId = strEntryId.Substring(0, strEntryId.IndexOf(".clb"));
                int entryId;
                if (int.TryParse(strEntryId, out entryId))
                {
                    result.Add(entryId);
                }
            }
            return result;
        }

        /// <summary>
        /// Reads the entry metadata into an attachment object; the entry text is not in the row and
        /// is read separately by GetEntryText. Returns null when no GUID value was read.
        /// </summary>
        public JavaAttachment NextEntry(Guid brainId)
        {
            var ja = new JavaAttachment
            {
                Attachment = new Attachment()
            };

            foreach (var col in cols)
            {
                var nullFlag = BReader.Int16(br);

                if (nullFlag == 0)
                {
                    AdvancePosition(col, br);
                    continue;
                }

                if (col.Name.ToUpper() == "ID") ja.JavaId = BReader.Int32(br);
                else if (col.Name.ToUpper() == "GUID") ja.Attachment.Id = BReader.GetGuid(brainId, br, col.Length);
                else if (col.Name.ToUpper() == "CREATIONDATETIME") ja.Attachment.CreationDateTime = BReader.DateTimeData(br);
                else if (col.Name.ToUpper() == "MODIFICATIONDATETIME") ja.Attachment.ModificationDateTime = BReader.DateTimeData(br);
                else if (col.Name.ToUpper() == "DELETEDDATETIME") ja.DeletedDateTime = BReader.DateTimeData(br);
                else if (col.Name.ToUpper() == "SYNCUPDATEDATETIME") ja.Attachment.SyncUpdateDateTime = BReader.DateTimeData(br);
                else { AdvancePosition(col, br); }
            }
            if (ja.Attachment.Id == Guid.Empty) return null;
            if (ja.Attachment.ModificationDateTime == DateTime.MinValue) ja.Attachment.ModificationDateTime = ja.Attachment.CreationDateTime;

            return ja;
        }

        /// <summary>
        /// Reads the body file with File.ReadAllText's default encoding detection; a missing file
        /// throws from that call.
        /// </summary>
        public string GetEntryText(int entryId)
        {
            string entryTextFile = Path.Combine(baseTablePath, "ENTRIES-BODY-" + entryId + ".clb");
            return File.ReadAllText(entryTextFile);
        }

        /// <summary>
        /// Decodes big-endian values. Each read reverses the bytes so that BitConverter, on a
        /// little-endian machine, gets the order it expects.
        /// </summary>
        private static class BReader
        {
            /// <summary>
            /// For example, bytes 00 01 are reversed to 01 00 and read as 1. The 16-bit value is
            /// widened to int.
            /// </summary>
            public static int Int16(BinaryReader r)
            {
                var b = r.ReadBytes(2);
                Array.Reverse(b);
                return BitConverter.ToInt16(b, 0);
            }

            public static int Int32(BinaryReader r)
            {
                var b = r.ReadBytes(4);
                Array.Reverse(b);
                return BitConverter.ToInt32(b, 0);
            }

            public static Int64 Int64(BinaryReader r)
            {
                var b = r.ReadBytes(8);
                Array.Reverse(b);
                return BitConverter.ToInt64(b, 0);
            }

            public static double Double(BinaryReader r)
            {
                var b = r.ReadBytes(8);
                Array.Reverse(b);
                return BitConverter.ToDouble(b, 0);
            }

            /// <summary>
            /// The length is in bytes, and each character takes two, so a 40-byte column gives up
            /// to 20 characters. NUL characters are dropped, so the padding of "AB" stored in 8
            /// bytes (00 41 00 42 00 00 00 00) is removed and "AB" comes back.
            /// </summary>
            public static string CharData(BinaryReader r, int length)
            {
                var sb = new StringBuilder();
                for (var x = 0; x < length; x += 2)
                {
                    var b = r.ReadBytes(2);
                    Array.Reverse(b);
                    var c = BitConverter.ToChar(b, 0);
                    if (c != CHAR_ZERO) sb.Append(c);
                }
                return sb.ToString();
            }

            /// <summary>
            /// Reads an 8-byte millisecond count and adds it to EPOCH. If reading or adding throws,
            /// DateTime.MinValue is returned instead, which callers treat as "not set".
            /// </summary>
            public static DateTime DateTimeData(BinaryReader r)
            {
                var s = DateTime.MinValue;
                Int64 n = 0;
                try
                {
                    n = Int64(r);
                    s = EPOCH.AddMilliseconds(n);
                }
                catch (Exception)
                {
                }

                return s;
            }

            /// <summary>
            /// Reads a character column and derives the id from the brain id and the trimmed text.
            /// </summary>
            public static Guid GetGuid(Guid brainId, BinaryReader reader, int columnLength)
            {
                var strGuid = CharData(reader, columnLength).Trim();
                return GuidUtility.Create(brainId, strGuid);
            }
        }

        /// <summary>
        /// Logs the full missing path and throws a localized error, so ConnectToTable never opens a
        /// missing file.
        /// </summary>
        private FileInfo VerifyTable(string baseTablePath, string filename)
        {
            var path = Path.Combine(baseTablePath, filename);
            var fileInfo = new FileInfo(path);
            if (!fileInfo.Exists)
            {
                l.Error(LogMessage.Create("Table file not found at: {0}", path));
                throw new Exception(Localization.GetText("Import.ErrorBrainInfoMissing"));
            }
            return fileInfo;
        }

        /// <summary>
        /// The header is a 4-byte column count followed by one 136-byte descriptor per column.
        /// </summary>
        private List<JavaColumn> ReadColumnsFromHeader(BinaryReader binaryReader)
        {
            var columns = new List<JavaColumn>();
            try
            {
                var columnCount = BReader.Int32(binaryReader);
                for (var i = 0; i < columnCount; i++)
                {
                    columns.Add(JavaColumn.FromBinaryReader(binaryReader));
                }
            }
            catch (Exception e)
            {
                l.Error(LogMessage.Create("{0}", e));
                // With a debugger attached the exception is rethrown for inspection; otherwise it
                // is logged and null is returned.
                if (System.Diagnostics.Debugger.IsAttached) throw;
                return null;
            }
            return columns;
        }

        /// <summary>
        /// Each column adds its 2-byte null flag plus its value width. For example, Integer,
        /// Timestamp and a 40-byte VarChar give (2+4) + (2+8) + (2+40) = 58 bytes.
        /// </summary>
        private int CalculateRowLength(List<JavaColumn> columns)
        {
            var rowLength = 0;
            foreach (var c in columns)
            {
                // Clob and LongVarChar columns add only this flag, because their data is not
                // stored in the row.
                rowLength += 2; //skip null flag;
                switch (c.Type)
                {
                    case (int)JavaColumn.DataType.Integer:
                        rowLength += 4; //skip int
                        break;
                    case (int)JavaColumn.DataType.BigInt:
                        rowLength += 4; //skip int
                        break;
                    case (int)JavaColumn.DataType.Timestamp:
                        rowLength += 8; //skip bigint
                        break;
                    case (int)JavaColumn.DataType.Double:
                        rowLength += 8; //skip double
                        break;
                    case (int)JavaColumn.DataType.Char:
                    case (int)JavaColumn.DataType.VarChar:
                        rowLength += c.Length; //skip char
                        break;
                    case (int)JavaColumn.DataType.Clob: //external data. flag only
                        break;
                    case (int)JavaColumn.DataType.LongVarChar: //old java column type used to store entry text. Flag only.
                        break;
                    // An unknown type makes the row width unknowable, so the whole calculation
                    // gives -1 instead of a partial sum.
                    default:
                        l.Warn(LogMessage.Create("Column {0} is an unsupported type: {1}",
                                                 c.Name.ToUpper(),
                                                 c.Type));
                        return -1;
                }
            }
            return rowLength;
        }

        /// <summary>
        /// Skips one cell's value using the same widths as CalculateRowLength. An unknown type is
        /// logged and moves the reader zero bytes.
        /// </summary>
        private void AdvancePosition(JavaColumn col, BinaryReader r)
        {
            switch (col.Type)
            {
                case (int)JavaColumn.DataType.Integer:
                case (int)JavaColumn.DataType.BigInt:
                    r.BaseStream.Position += 4;
                    break;
                case (int)JavaColumn.DataType.Timestamp:
                case (int)JavaColumn.DataType.Double:
                    r.BaseStream.Position += 8;
                    break;
                case (int)JavaColumn.DataType.Char:
                case (int)JavaColumn.DataType.VarChar:
                    r.BaseStream.Position += col.Length;
                    break;
                case (int)JavaColumn.DataType.Clob: //external data. flag only
                case (int)JavaColumn.DataType.LongVarChar: //old java column type used to store entry text. Flag only.
                    break;
                default:
                    l.Warn(LogMessage.Create("Column {0} is an unsupported type: {1}",
                                             col.Name.ToUpper(),
                                             col.Type));
                    break;
            }
        }

        /// <summary>
        /// The caller passes an attribute whose runtime subtype decides how DATAVALUE is decoded;
        /// the same object is filled in and returned.
        /// </summary>
        public JavaAttribute NextAttribute(JavaAttribute attr)
        {
            foreach (var col in cols)
            {
                var nullFlag = BReader.Int16(br);
                if (nullFlag == 0)
                {
                    AdvancePosition(col, br);
                    continue;
                }

                if (col.Name.ToUpper() == "THOUGHTID") attr.JavaThoughtId = BReader.Int32(br);
                else if (col.Name.ToUpper() == "ATTRIBUTEID") attr.AttributeId = BReader.Int32(br);
                else if (col.Name.ToUpper() == "DATAVALUE")
                {
                    // The value is read as a timestamp, a character string or an 8-byte double,
                    // depending on which attribute subtype was passed in.
                    if (attr is JavaAttributeTimeStampData) (attr as JavaAttributeTimeStampData).DataValue = BReader.DateTimeData(br);
                    else if (attr is JavaAttributeStringData) (attr as JavaAttributeStringData).DataValue = BReader.CharData(br, col.Length);
                    else if (attr is JavaAttributeDoubleData) (attr as JavaAttributeDoubleData).DataValue = BReader.Double(br);
                }
                else { AdvancePosition(col, br); }
            }

            return attr;
        }

        /// <summary>
        /// Builds a sync point only when the row has both a GUID and a sync time; its creation and
        /// modification times are both set to that sync time.
        /// </summary>
        public SyncPoint NextSyncPoint(Guid brainId)
        {
            Guid? guid = null;
            DateTime? syncDateTime = null;
            foreach (var col in cols)
            {
                var nullFlag = BReader.Int16(br);
                if (nullFlag == 0)
                {
                    AdvancePosition(col, br);
                    continue;
                }

                // ID and BRAINID are skipped on purpose, and columns with other names are skipped
                // too, so the row stays aligned.
                if (col.Name.ToUpper() == "ID") AdvancePosition(col, br);
                else if (col.Name.ToUpper() == "BRAINID") AdvancePosition(col, br);
                else if (col.Name.ToUpper() == "GUID") guid = BReader.GetGuid(brainId, br, col.Length);
                else if (col.Name.ToUpper() == "SYNCDATETIME") syncDateTime = BReader.DateTimeData(br);
                else { AdvancePosition(col, br); }
            }
            // Null comes back if either cell was null or missing, even though the row has still
            // been consumed.
            if (guid != null && syncDateTime != null)
            {
                return new SyncPoint
                {
                    Id = guid.Value,
                    CreationDateTime = syncDateTime.Value,
                    ModificationDateTime = syncDateTime.Value,
                };
            }
            return null;
        }
    }
}
