/*
 * Reads one binary table file at a time from a fixed subfolder and turns its records into model
 * attributes such as documents, thoughts, links, attachments and typed values. The caller calls
 * SetFolder first, then Open, then one matching Read* method per record up to GetRecordCount, and
 * finally Close. Open reads a column layout that every Read* method walks in the same order. For
 * each column there is a 2-byte big-endian flag followed by a fixed-width value slot. Each Read*
 * method either decodes a slot into a property or skips it, which leaves the shared reader at the
 * start of the next record. Free-text bodies are stored outside the table as separate files, which
 * GetTextIds lists and ReadText loads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using WelreLio.Core.Model;
using WelreLio.Sys;
using WelreLio.Sys.Text;

namespace WelreLio.Core.FileTypes.Dbkx {
    /// <summary>
    /// Column names are compared in upper case against strings that Decode rebuilds at run time, so
    /// the header's column names can be in any case.
    /// </summary>
    public class XD2Reader : BrainFileReader {

        #region Private Fields

        private const char NullChar = '\0';
        /// <summary>
        /// The single open reader shared by every Read* method. Each of those calls advances it by
        /// exactly the columns in _headerLayout, so calls must stay in step with the records.
        /// </summary>
        private BinaryReader _reader;
        private string _folderPath;
        /// <summary>
        /// Column layout read by Open. Record fields appear in this order, and every Read* loop
        /// depends on walking it fully so that the next record starts aligned.
        /// </summary>
        private List<HeaderItem> _headerLayout;
        /// <summary>
        /// Number of whole records after the header, worked out once in Open.
        /// </summary>
        private int _recordCount;
        /// <summary>
        /// Decides whether the color column in ReadNodeAttribute fills BackgroundColor (true) or
        /// ForegroundColor (false, the default).
        /// </summary>
        private bool _readBackgroundColor = false;

        #endregion

        #region Public methods

        public void SetReadBackgroundColor(bool value) {
            _readBackgroundColor = value;
        }

        public int GetRecordCount() => _recordCount;

        /// <summary>
        /// Only stores the path: it neither checks that the folder exists nor fails, so it always
        /// returns true. It must be called before Open, GetTextIds or ReadText, all of which build
        /// paths from _folderPath.
        /// </summary>
        public bool SetFolder(string folder) {
            _folderPath = Path.Combine(folder, Decode("ßçþãÅ¿³\u0007\u0014\u007F\u001D:J¡:Xé", "ß\tÇ²\u009B\u0014í"));
            return true;
        }

        /// <summary>
        /// Close runs first so that reopening releases the previous stream before _reader is
        /// replaced. The file name is given without its extension, which is appended here.
        /// </summary>
        public void Open(string fileName) {
            Close();
            FileInfo file = GetExistingFile(_folderPath, fileName + Decode("j?05", ""));
            // FileShare.Read lets other readers open the same file at the same time. TextEncoding
            // is big-endian UTF-16, matching how strings are stored.
            _reader = new BinaryReader(File.Open(file.FullName, FileMode.Open, FileAccess.Read, FileShare.Read), TextEncoding);
            // Reading the layout leaves the stream at the first byte of the first record, which
            // the next line captures.
            _headerLayout = ReadHeaderLayout(_reader);
            long pos = _reader.BaseStream.Position;
            int length = GetRecordSize(_headerLayout);
            // Record count is the bytes after the header divided by the record size; integer
            // division drops any partial trailing record. Example: a header ending at byte 1000 in
            // a 3000-byte file, with an Integer column and a VarChar of size 40, gives
            // (2+4)+(2+40)=48 bytes per record, so 2000/48 = 41 records.
            _recordCount = (int)((file.Length - pos) / length);
        }

        /// <summary>
        /// Consumes one record. Both times start at -1 so that a caller can tell a missing or null
        /// column apart from a real value.
        /// </summary>
        public DocumentAttribute ReadDocumentAttribute() {
            DocumentAttribute document_attribute = new DocumentAttribute();
            document_attribute.NativeModifiedTime = -1;
            document_attribute.SyncModifiedTime = -1;
            foreach (HeaderItem item in _headerLayout) {
                // A zero flag marks a null value, but its slot still occupies bytes, so it is
                // skipped rather than read. This check comes before any name match for the same
                // reason in every Read* method.
                if (BigEndian.ReadInt16(_reader) == 0) {
                    SkipField(item, _reader);
                } else if (item.Name.ToUpper() == Decode("ª®¹¿A]DNN`", "")) {
                    document_attribute.Encoding = ToEncoding(BigEndian.ReadInt32(_reader));
                } else if (item.Name.ToUpper() == Decode("", "®Ñ^Àc")) {
                    document_attribute.NativeModifiedTime = BigEndian.ReadInt32(_reader);
                } else if (item.Name.ToUpper() == Decode("ÔÖËôôýÿ", "\u009AnFB\u0018Û>N«")) {
                    document_attribute.SyncModifiedTime = BigEndian.ReadInt32(_reader);
                } else {
                    // Columns this method does not use are skipped by width, which keeps the
                    // reader aligned for the next record.
                    SkipField(item, _reader);
                }
            }
            return document_attribute;
        }

        /// <summary>
        /// brainId is combined with each record's text id so that the Guid produced for the thought
        /// depends on both.
        /// </summary>
        public NodeAttribute ReadNodeAttribute(Guid brainId) {
            NodeAttribute node_attribute = new NodeAttribute();
            node_attribute.Thought = new Thought();
            // Stays Normal unless a non-empty string shows up in the type column further down.
            ThoughtType thoughtType = ThoughtType.Normal;
            foreach (HeaderItem item in _headerLayout) {
                if (BigEndian.ReadInt16(_reader) == 0) {
                    SkipField(item, _reader);
                } else if (item.Name.ToUpper() == Decode("\u0001\u000B", "Üæ|\u0008\u008A")) {
                    node_attribute.Number = BigEndian.ReadInt32(_reader);
                } else if (item.Name.ToUpper() == Decode("VMVb", "")) {
                    // Trim removes space padding. ReadString has already dropped NUL characters
                    // from the fixed-width slot.
                    string id = BigEndian.ReadString(_reader, item.Size).Trim();
                    ((Entity)node_attribute.Thought).Id = GuidUtility.ToGuid(brainId, id);
                    // SourceId is set only when the raw text is itself a GUID. Otherwise it keeps
                    // its default while Id still gets a derived value.
                    if (Guid.TryParse(id, out Guid gguid)) {
                        node_attribute.SourceId = gguid;
                    }
                } else if (item.Name.ToUpper() == Decode("FN[X", "DS¹¶}ðýøøØÆ\u0001G")) {
                    node_attribute.Thought.Name = BigEndian.ReadString(_reader, item.Size);
                } else if (item.Name.ToUpper() == Decode("", "%ú§cÇ¿ª")) {
                    ((TimestampedEntity)node_attribute.Thought).CreationDateTime = BigEndian.ReadDateTime(_reader);
                } else if (item.Name.ToUpper() == Decode("978ÌÊÁÑÕåãòùë\u008F\u0082\u009A\u009F£½µ£·KH", "")) {
                    ((TimestampedEntity)node_attribute.Thought).ModificationDateTime = BigEndian.ReadDateTime(_reader);
                } else if (item.Name.ToUpper() == Decode("ûöøþ\u0091\u009B\u0096\u0098´¢ª´¨A_[Te", "zÅ}ê ")) {
                    ((TimestampedEntity)node_attribute.Thought).SyncUpdateDateTime = BigEndian.ReadDateTime(_reader);
                } else if (item.Name.ToUpper() == Decode("\u0095\u0095³¯\u00A0¢©@BW[um{\u007Fp\u0001", "")) {
                    node_attribute.Thought.ForgottenDateTime = BigEndian.ReadDateTime(_reader);
                } else if (item.Name.ToUpper() == Decode("", "\u009A\u000E&Ü½Ô")) {
                    node_attribute.AccessDateTime = BigEndian.ReadDateTime(_reader);
                } else if (item.Name.ToUpper() == Decode("Ôß÷ãçùë\u008F\u0082\u009A\u009F£½µ£·KH", "»mrùÓ")) {
                    node_attribute.Thought.ActivationDateTime = BigEndian.ReadDateTime(_reader);
                } else if (item.Name.ToUpper() == Decode("¾°OC\\[R`btp\u0003\u0006\u001A\u001C\u0013-.0,:ÒÄÙÞ", "ªnfs\u0088[ìÞ°_")) {
                    node_attribute.Thought.LinksModificationDateTime = BigEndian.ReadDateTime(_reader);
                } else if (item.Name.ToUpper() == Decode("×Þðòâü", "_Þ'1÷\u0002|")) {
                    node_attribute.Thought.ACType = BigEndian.ReadInt32(_reader);
                } else if (item.Name.ToUpper() == Decode("¢¡\u00ADXXJ", "Úqú¤`\u008C\u001CÕ$c")) {
                    node_attribute.Thought.Kind = ToThoughtKind(BigEndian.ReadInt32(_reader));
                } else if (item.Name.ToUpper() == Decode("ÊÉÞÖÏçùü", "Ð) i9C\u008F")) {
                    // Only whether the string is empty matters here; its content is read to
                    // advance the stream and then discarded.
                    if (!string.IsNullOrEmpty(BigEndian.ReadString(_reader, item.Size))) {
                        thoughtType = ThoughtType.Typed;
                    }
                } else if (item.Name.ToUpper() == Decode("", "Ðß¿^o)k\u000CP©")) {
                    node_attribute.Thought.Label = BigEndian.ReadString(_reader, item.Size);
                } else if (item.Name.ToUpper() == Decode("", "û¨ø*cUA\u0082mí>\u0088C\u0098\u0001;æ")) {
                    // The same stored color feeds one of two properties, depending on the flag set
                    // through SetReadBackgroundColor.
                    if (_readBackgroundColor) {
                        node_attribute.Thought.BackgroundColor = ToColor(BigEndian.ReadInt32(_reader));
                    } else {
                        node_attribute.Thought.ForegroundColor = ToColor(BigEndian.ReadInt32(_reader));
                    }
                } else if (item.Name.ToUpper() == Decode("®µ¸KOUVPrhgx\r\u001C\u001E\u0003", "ÐFX~âõÃ,")) {
                    // Any positive stored value counts as pinned; zero and negatives do not.
                    node_attribute.IsPinned = BigEndian.ReadInt32(_reader) > 0;
                } else if (item.Name.ToUpper() == Decode("Y`kgsy\r\u0008\u001D\u00170&:=", "B;@\\OÐ")) {
                    // Recognised columns that are not used are still skipped by width, since
                    // leaving them unread would shift every later field.
                    SkipField(item, _reader);
                } else if (item.Name.ToUpper() == Decode("!(3?;ÁÀÒØää", "")) {
                    SkipField(item, _reader);
                } else if (item.Name.ToUpper() == Decode("¹CJXRZfc\u007Fu\u0013", "")) {
                    SkipField(item, _reader);
                } else {
                    SkipField(item, _reader);
                }
            }
            // A record whose thought Id is still Guid.Empty yields null. The record has already
            // been fully consumed, so the next call still starts on the next record.
            if (((Entity)node_attribute.Thought).Id == Guid.Empty) {
                return null; }
            // MinValue means the column was absent, null or unreadable (ReadDateTime returns it on
            // failure), so creation time stands in for modification time.
            if (((TimestampedEntity)node_attribute.Thought).ModificationDateTime == DateTime.MinValue) {
                ((TimestampedEntity)node_attribute.Thought).ModificationDateTime = ((TimestampedEntity)node_attribute.Thought).CreationDateTime; }
            // Display carries the Normal/Typed decision and the pinned state. The other arguments
            // are fixed defaults.
            node_attribute.Thought.Display = new Model.Display.ThoughtDisplay(thoughtType, "", 0, node_attribute.IsPinned, false, 0, null);
            return node_attribute;
        }

        /// <summary>
        /// Consumes one link record. ThoughtIndexA, ThoughtIndexB and LinkTypeIndex are raw
        /// integers taken from the record; this method does not resolve them to objects.
        /// </summary>
        public LinkAttribute ReadLinkAttribute(Guid brainId) {
            LinkAttribute link_attribute = new LinkAttribute();
            link_attribute.Link = new Link();
            foreach (HeaderItem item in _headerLayout) {
                if (BigEndian.ReadInt16(_reader) == 0) {
                    SkipField(item, _reader);
                } else if (item.Name.ToUpper() == Decode("cu", "ûL4\u00ADSjâ\u009Bã\u0080°ï")) {
                    link_attribute.Number = BigEndian.ReadInt32(_reader);
                } else if (item.Name.ToUpper() == Decode("\u001B6#5", "/á{ÏLáp\u0086")) {
                    ((Entity)link_attribute.Link).Id = BigEndian.ReadGuid(brainId, _reader, item.Size);
                } else if (item.Name.ToUpper() == Decode("%7;", "g\u0013¿2%")) {
                    link_attribute.ThoughtIndexA = BigEndian.ReadInt32(_reader);
                } else if (item.Name.ToUpper() == Decode("`tu", "þ\u0005\\È\u0003\t")) {
                    link_attribute.ThoughtIndexB = BigEndian.ReadInt32(_reader);
                } else if (item.Name.ToUpper() == Decode("\u001C4(5/ËÆÞÓßñéçó\u008C\u008D", "")) {
                    ((TimestampedEntity)link_attribute.Link).CreationDateTime = BigEndian.ReadDateTime(_reader);
                } else if (item.Name.ToUpper() == Decode("", "ËÀäý\u0082HbHwr")) {
                    ((TimestampedEntity)link_attribute.Link).ModificationDateTime = BigEndian.ReadDateTime(_reader);
                } else if (item.Name.ToUpper() == Decode("ëæ\u0088\u008E\u0081\u008B¦¨¤²ºGYQOkdu", "")) {
                    ((TimestampedEntity)link_attribute.Link).SyncUpdateDateTime = BigEndian.ReadDateTime(_reader);
                } else if (item.Name.ToUpper() == Decode("", "")) {
                    link_attribute.AccessDateTime = BigEndian.ReadDateTime(_reader);
                } else if (item.Name.ToUpper() == Decode("FURj{sm\u0008", "Msº\u0093XÐx\u0014®")) {
                    SkipField(item, _reader);
                } else if (item.Name.ToUpper() == Decode(".=!%ÓÏ", "°Û\nÐ\u0096Púú")) {
                    link_attribute.Link.Kind = ToLinkKind(BigEndian.ReadInt32(_reader));
                } else if (item.Name.ToUpper() == Decode("áåá", "")) {
                    link_attribute.Link.Relation = ToRelation(BigEndian.ReadInt32(_reader));
                } else if (item.Name.ToUpper() == Decode("8+=ÇÎßÌãûô", "ÇB`\u0007\u0010")) {
                    link_attribute.LinkTypeIndex = BigEndian.ReadInt32(_reader);
                } else if (item.Name.ToUpper() == Decode("", "")) {
                    link_attribute.Link.Meaning = ToMeaning(BigEndian.ReadInt32(_reader));
                } else if (item.Name.ToUpper() == Decode("%995ÑÕÃß", "")) {
                    link_attribute.Direction = BigEndian.ReadInt32(_reader);
                } else if (item.Name.ToUpper() == Decode("", "")) {
                    link_attribute.Link.Name = BigEndian.ReadString(_reader, item.Size);
                } else if (item.Name.ToUpper() == Decode("", "¸'0*\u0002\u008C$")) {
                    link_attribute.Link.Color = ToColor(BigEndian.ReadInt32(_reader));
                } else if (item.Name.ToUpper() == Decode("\r(.->2ÆÙÂ", "\u0015í/'Ns")) {
                    link_attribute.Link.Thickness = BigEndian.ReadInt32(_reader);
                } else if (item.Name.ToUpper() == Decode("\r1>64ÆÜÇ", "Ühd´º½÷w0Ì\u0019M")) {
                    link_attribute.Style = BigEndian.ReadInt32(_reader);
                } else if (item.Name.ToUpper() == Decode("³¶½NHPRaf~g\u007F\u0011\u0004", "\u0001&I\u0080Ýc42")) {
                    SkipField(item, _reader);
                } else if (item.Name.ToUpper() == Decode("", "")) {
                    SkipField(item, _reader);
                } else if (item.Name.ToUpper() == Decode("", "")) {
                    SkipField(item, _reader);
                } else if (item.Name.ToUpper() == Decode("bil~x\0\u001F\u001A\u0010#, 0/Ð", "")) {
                    SkipField(item, _reader);
                } else {
                    SkipField(item, _reader);
                }
            }
            // Links without an Id are returned as null after their bytes have been consumed, and
            // the missing modification time falls back to creation time as for thoughts.
            if (((Entity)link_attribute.Link).Id == Guid.Empty) {
                return null; }
            if (((TimestampedEntity)link_attribute.Link).ModificationDateTime == DateTime.MinValue) {
                ((TimestampedEntity)link_attribute.Link).ModificationDateTime = ((TimestampedEntity)link_attribute.Link).CreationDateTime; }
            return link_attribute;
        }

        /// <summary>
        /// Consumes one record and keeps only its two modification times. Each stays -1 when its
        /// column is absent or null.
        /// </summary>
        public ImageAttribute ReadImageAttribute() {
            ImageAttribute image_attribute = new ImageAttribute();
            image_attribute.ModifiedTime = -1;
            image_attribute.SyncModifiedTime = -1;
            foreach (HeaderItem item in _headerLayout) {
                if (BigEndian.ReadInt16(_reader) == 0) {
                    SkipField(item, _reader);
                } else if (item.Name.ToUpper() == Decode("", "")) {
                    image_attribute.SyncModifiedTime = BigEndian.ReadInt32(_reader);
                } else if (item.Name.ToUpper() == Decode("@\\[W^lfww\u0014\u000E\n", "")) {
                    image_attribute.ModifiedTime = BigEndian.ReadInt32(_reader);
                } else {
                    SkipField(item, _reader);
                }
            }
            return image_attribute;
        }

        /// <summary>
        /// _reader is not reset to null, so it still refers to the closed reader until the next
        /// Open replaces it.
        /// </summary>
        public void Close() {
            if (_reader != null) {
                _reader.Close();
            }
        }

        /// <summary>
        /// Consumes one attachment record. The location is normalised and may be rewritten after
        /// the loop, so Location is final only on return.
        /// </summary>
        public ReferenceAttribute ReadReferenceAttribute(Guid brainId) {
            ReferenceAttribute reference_attribute = new ReferenceAttribute();
            reference_attribute.Attachment = new Attachment();
            foreach (HeaderItem item in _headerLayout) {
                if (BigEndian.ReadInt16(_reader) == 0) {
                    SkipField(item, _reader);
                } else if (item.Name.ToUpper() == Decode("\u0018\u001C", "\u000Eà(:4")) {
                    reference_attribute.Number = BigEndian.ReadInt32(_reader);
                } else if (item.Name.ToUpper() == Decode("Ùðå÷", "î[\u0081Òç×þ ")) {
                    ((Entity)reference_attribute.Attachment).Id = BigEndian.ReadGuid(brainId, _reader, item.Size);
                } else if (item.Name.ToUpper() == Decode("\u0010$!6", "@U¾\n6çÙ~T+")) {
                    reference_attribute.Attachment.Name = BigEndian.ReadString(_reader, item.Size);
                } else if (item.Name.ToUpper() == Decode("&>6;ÕÁÀØÙåÿ÷í\u0089\u008A\u008B", "§Ûe|¤")) {
                    ((TimestampedEntity)reference_attribute.Attachment).CreationDateTime = BigEndian.ReadDateTime(_reader);
                } else if (item.Name.ToUpper() == Decode("\u0097®¬¦°´FMGSnfkwi\u0001\u001F\u001B\u0014%", "G®%¿")) {
                    ((TimestampedEntity)reference_attribute.Attachment).ModificationDateTime = BigEndian.ReadDateTime(_reader);
                } else if (item.Name.ToUpper() == Decode("<ÈÄÊÛÒàâôð\u0083\u0086\u009A\u009C\u0093\u00AD®°¬ESGXY", "wX¡\tc½y\u0083")) {
                    reference_attribute.Attachment.FileModificationDateTime = BigEndian.ReadDateTime(_reader);
                } else if (item.Name.ToUpper() == Decode("", "áKW©qÙqq")) {
                    reference_attribute.AccessDateTime = BigEndian.ReadDateTime(_reader);
                } else if (item.Name.ToUpper() == Decode("i\u0018\u0006\u000C\u0003\r *&<ÄÆÚÐÈêçô", "\u0013\u001BÛ0\u0095J©â")) {
                    ((TimestampedEntity)reference_attribute.Attachment).SyncUpdateDateTime = BigEndian.ReadDateTime(_reader);
                } else if (item.Name.ToUpper() == Decode("¡³º´¿LFWWtswey", "E¶\r×\u000B·¸dï")) {
                    reference_attribute.Attachment.Type = ToAttachmentType(BigEndian.ReadInt32(_reader));
                } else if (item.Name.ToUpper() == Decode("", "¦³bï\u0003")) {
                    reference_attribute.RawLocation = BigEndian.ReadString(_reader, item.Size);
                    // Backslashes become forward slashes before ToLocation, and RawLocation keeps
                    // this normalised text too.
                    reference_attribute.RawLocation = reference_attribute.RawLocation.Replace('\\', '/');
                    reference_attribute.Attachment.Location = ToLocation(reference_attribute.RawLocation, null);
                } else if (item.Name.ToUpper() == Decode("7;ÕÉÃÓÓãÿú", " \u0080ðáë1£")) {
                    reference_attribute.Attachment.DataLength = BigEndian.ReadInt32(_reader);
                } else if (item.Name.ToUpper() == Decode("EECU^r", "")) {
                    reference_attribute.Attachment.Format = BigEndian.ReadString(_reader, item.Size);
                } else {
                    SkipField(item, _reader);
                }
            }
            if (((Entity)reference_attribute.Attachment).Id == Guid.Empty) {
                return null; }
            // For internal files, everything up to and including the first separator is removed.
            // Example: "abc/doc.txt" gives IndexOfAny 3, start 4, result "doc.txt". With no
            // separator, IndexOfAny returns -1, start is 0 and the location is unchanged.
            if (reference_attribute.Attachment.Type == AttachmentType.InternalFile && reference_attribute.Attachment.Location != null) {
                int start = reference_attribute.Attachment.Location.IndexOfAny(new char[] { '/', '\\' }) + 1;
                reference_attribute.Attachment.Location = reference_attribute.Attachment.Location.Substring(start);
            }
            // A particular Format value turns file types into the matching folder types. Other
            // attachment types keep their type.
            if (reference_attribute.Attachment.Format == Decode("ÇÃÃÝÜòâæâ", "")) {
                if (reference_attribute.Attachment.Type == AttachmentType.InternalFile) {
                    reference_attribute.Attachment.Type = AttachmentType.InternalFolder;
                } else if (reference_attribute.Attachment.Type == AttachmentType.ExternalFile) {
                    reference_attribute.Attachment.Type = AttachmentType.ExternalFolder;
                }
            }
            // Runs after the null-Id check, so only records that are returned get the
            // creation-time fallback.
            if (((TimestampedEntity)reference_attribute.Attachment).ModificationDateTime == DateTime.MinValue) {
                ((TimestampedEntity)reference_attribute.Attachment).ModificationDateTime = ((TimestampedEntity)reference_attribute.Attachment).CreationDateTime; }
            return reference_attribute;
        }

        /// <summary>
        /// Collects the numeric ids of the text files in the folder (top level only) whose names
        /// match a fixed pattern. The HashSet drops duplicates.
        /// </summary>
        public HashSet<int> GetTextIds() {
            string[] files = 
            Directory.GetFiles(_folderPath, 
                Decode("\u000F\u001F\u000C\r/('VÀÆÔÎ³\u008F\u0082ÐÖ£", "¼\u00835Ôþ"), 
                SearchOption.TopDirectoryOnly);
            HashSet<int> ids = new();
            foreach (string file in files) {
                // The id starts 13 characters after where the fixed marker begins in the full
                // path, and the next step cuts it off at a fixed suffix.
                string idText = file.Substring(
                    file.IndexOf(
                        Decode("{\u000B\u0018\u0001\u0013$;B42ÀÒ¿", "ÏÃ:p\u0096±"))
                    + 13);
                idText = idText.Substring(0, 
                    idText.IndexOf(
                        Decode("ë¯¿¸", ""))
                    );
                // Names whose middle part is not an integer are ignored rather than treated as
                // errors.
                if (int.TryParse(idText, out int id))
                    ids.Add(id);
            }
            return ids;
        }

        /// <summary>
        /// Reads the same attachment identity and timestamps as ReadReferenceAttribute, but from
        /// history records, which supply no name, type or location.
        /// </summary>
        public ReferenceAttribute ReadReferenceHistory(Guid brainId) {
            ReferenceAttribute reference_attribute = new ReferenceAttribute();
            reference_attribute.Attachment = new Attachment();
            foreach (HeaderItem item in _headerLayout) {
                if (BigEndian.ReadInt16(_reader) == 0) {
                    SkipField(item, _reader);
                } else if (item.Name.ToUpper() == Decode("Pd", "[ß\u0097FÀPf<Èaè")) {
                    reference_attribute.Number = BigEndian.ReadInt32(_reader);
                } else if (item.Name.ToUpper() == Decode("\\w`t", "\u009A\u007FL´\u000BlÊ")) {
                    ((Entity)reference_attribute.Attachment).Id = BigEndian.ReadGuid(brainId, _reader, item.Size);
                } else if (item.Name.ToUpper() == Decode("", "QÚ)\u001BËF®Á\u0097í5")) {
                    ((TimestampedEntity)reference_attribute.Attachment).CreationDateTime = BigEndian.ReadDateTime(_reader);
                } else if (item.Name.ToUpper() == Decode("d\u007Fsw\u0003\u0005\u0010\u001B5! 89Åß×Íéêë", "")) {
                    ((TimestampedEntity)reference_attribute.Attachment).ModificationDateTime = BigEndian.ReadDateTime(_reader);
                } else if (item.Name.ToUpper() == Decode("", "")) {
                    reference_attribute.AccessDateTime = BigEndian.ReadDateTime(_reader);
                } else if (item.Name.ToUpper() == Decode("~mu\u0001\u001C\0\u0013\u001F1)7;ÕÍÛßÐá", "É¸¼íÚ/$ã¼ÍÙV")) {
                    ((TimestampedEntity)reference_attribute.Attachment).SyncUpdateDateTime = BigEndian.ReadDateTime(_reader);
                } else {
                    SkipField(item, _reader);
                }
            }
            if (((Entity)reference_attribute.Attachment).Id == Guid.Empty) {
                return null; }
            if (((TimestampedEntity)reference_attribute.Attachment).ModificationDateTime == DateTime.MinValue) {
                ((TimestampedEntity)reference_attribute.Attachment).ModificationDateTime = ((TimestampedEntity)reference_attribute.Attachment).CreationDateTime; }
            return reference_attribute;
        }

        /// <summary>
        /// Builds the file name from a fixed prefix, the id and a fixed suffix inside the folder.
        /// File.ReadAllText detects the encoding from a byte-order mark and otherwise reads UTF-8.
        /// </summary>
        public string ReadText(int textId) {
            return File.ReadAllText(
                Path.Combine(_folderPath, 
                Decode("", "") + 
                textId.ToString() + Decode("<zLE", "")));
        }

        /// <summary>
        /// Returns an entity only when the record supplied both an id and a creation time.
        /// Otherwise it returns null after consuming the record.
        /// </summary>
        public EntityReference ReadEntityReference(Guid brainId) {
            Guid? id = null;
            DateTime? creationDateTime = null;
            foreach (HeaderItem item in _headerLayout) {
                if (BigEndian.ReadInt16(_reader) == 0) {
                    SkipField(item, _reader);
                } else if (item.Name.ToUpper() == Decode("ÀÔ", "")) {
                    SkipField(item, _reader);
                } else if (item.Name.ToUpper() == Decode("", "")) {
                    SkipField(item, _reader);
                } else if (item.Name.ToUpper() == Decode("_Joi", "")) {
                    id = BigEndian.ReadGuid(brainId, _reader, item.Size);
                } else if (item.Name.ToUpper() == Decode("\u0087\u0082¬ª´¶ªCY]Vg", "")) {
                    creationDateTime = BigEndian.ReadDateTime(_reader);
                } else {
                    SkipField(item, _reader);
                }
            }
            if (id.HasValue && creationDateTime.HasValue) {
                // A reference has no separate modification time, so it is set equal to creation
                // time.
                EntityReference entity = new EntityReference();
                ((Entity)entity).Id = id.Value;
                ((TimestampedEntity)entity).CreationDateTime = creationDateTime.Value;
                ((TimestampedEntity)entity).ModificationDateTime = creationDateTime.Value;
                return entity;
            }
            return null;
        }

        /// <summary>
        /// Fills the attribute passed in rather than creating one, because its runtime subclass
        /// decides how the value column is decoded: as a date, a string or a double.
        /// </summary>
        public JavaAttribute ReadJavaAttribute(JavaAttribute attribute) {
            foreach (HeaderItem item in _headerLayout) {
                if (BigEndian.ReadInt16(_reader) == 0) {
                    SkipField(item, _reader);
                } else if (item.Name.ToUpper() == Decode("®JFEPVqew", "")) {
                    attribute.TypeCode = BigEndian.ReadInt32(_reader);
                } else if (item.Name.ToUpper() == Decode("\u0094\u0088·¸¸ºUSK\\X", "Ì\\î½°")) {
                    attribute.Options = BigEndian.ReadInt32(_reader);
                } else if (item.Name.ToUpper() == Decode("", "ê\u0014&q$ÕÉ®m")) {
                    if (attribute is JavaDateAttribute dateAttribute) {
                        dateAttribute.DateValue = BigEndian.ReadDateTime(_reader);
                    } else if (attribute is JavaStringAttribute stringAttribute) {
                        stringAttribute.StringValue = BigEndian.ReadString(_reader, item.Size);
                    } else if (attribute is JavaDoubleAttribute doubleAttribute) {
                        doubleAttribute.DoubleValue = BigEndian.ReadDouble(_reader);
                    }
                } else {
                    SkipField(item, _reader);
                }
            }
            return attribute;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// UTF-16 big-endian, the same byte order BigEndian.ReadString decodes by hand.
        /// </summary>
        private static readonly Encoding TextEncoding = Encoding.BigEndianUnicode;

        /// <summary>
        /// Rebuilds a literal: the first four key characters are summed into a char, which wraps at
        /// 65536. Each text character is then XORed with (sum + 7*i) % 255, so the mask stays below
        /// 255 and changes only the low byte. Example: a key sum of 300 gives masks 45, 52, 59 for
        /// i = 0, 1, 2. Running it again with the same key restores the input.
        /// </summary>
        private static string Decode(string text, string key) {
            char sum = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] temp = text.ToCharArray();
            for (int i = 0; i < temp.Length; i++) {
                temp[i] = (char)((temp[i]) ^ ((sum + i * 7) % 255));
            }
            return new string(temp);
        }

        /// <summary>
        /// A missing file is logged with its full path and then raised as a plain Exception
        /// carrying a localised message, so Open fails before any stream is created.
        /// </summary>
        private FileInfo GetExistingFile(string folder, string fileName) {
            string text = Path.Combine(folder, fileName);
            FileInfo fileInfo = new FileInfo(text);
            if (!fileInfo.Exists) {
                ErrorLog.Error(
                    StringHelper.Format(
                    Decode("", "È\u009A![")
                    , new object[] { text }), 
                    481);
                throw new Exception(Localizer.GetString(Decode("{aeiiki", "|,ë?ùÀ"), 0, false));
            }
            return fileInfo;
        }

        /// <summary>
        /// The header is a big-endian column count followed by that many fixed-size column entries.
        /// On any read error the error is logged, rethrown when a debugger is attached, and
        /// otherwise the method returns null.
        /// </summary>
        private List<HeaderItem> ReadHeaderLayout(BinaryReader reader) {
            List<HeaderItem> headerLayout = new();
            try {
                int count = BigEndian.ReadInt32(reader);
                for (int i = 0; i < count; i++) {
                    headerLayout.Add(HeaderItem.Read(reader));
                }
            } catch (Exception ex) {
                ErrorLog.Error(
                    StringHelper.Format(
                    Decode("¨ê\u009C", "ÁXtE+¦\u0087\u009A¤:"), new object[] { ex }), 
                    497);
                if (System.Diagnostics.Debugger.IsAttached) {
                    throw;
                }
                return null;
            }
            return headerLayout;
        }

        /// <summary>
        /// Each column costs 2 flag bytes plus its value width. LongVarChar and Clob contribute no
        /// value bytes, and an unknown kind logs a warning and returns -1. Example: Integer,
        /// Timestamp and VarChar(100) give (2+4)+(2+8)+(2+100)=118.
        /// </summary>
        private int GetRecordSize(List<HeaderItem> layout) {
            int sizeOfLayout = 0;
            foreach (HeaderItem item in layout) {
                sizeOfLayout += 2;
                switch ((HeaderItem.FieldKind)item.Kind) {
                    case HeaderItem.FieldKind.Integer:
                    case HeaderItem.FieldKind.BigInt:
                        sizeOfLayout += 4;
                        break;
                    case HeaderItem.FieldKind.Double:
                    case HeaderItem.FieldKind.Timestamp:
                        sizeOfLayout += 8;
                        break;
                    case HeaderItem.FieldKind.Char:
                    case HeaderItem.FieldKind.VarChar:
                        sizeOfLayout += item.Size;
                        break;
                    case HeaderItem.FieldKind.LongVarChar:
                    case HeaderItem.FieldKind.Clob:
                        break;
                    default:
                        ErrorLog.Warning(
                            StringHelper.Format(
                            Decode("8íååúð\u0085×\u0083Çá¡¼ö¼\u008AË\u0087\u0097r}\u007FfrV_W]`37%9YJ\nI\u0002", "<³å¥¶\u008EaØ\u00860¢")
                            , new object[] { item.Name.ToUpper(), item.Kind }), 
                            536);
                        return -1;
                }
            }
            return sizeOfLayout;
        }

        /// <summary>
        /// The widths here must match GetRecordSize exactly, because Open derives the record count
        /// from those widths while the Read* methods advance by these.
        /// </summary>
        private void SkipField(HeaderItem item, BinaryReader reader) {
            switch ((HeaderItem.FieldKind)item.Kind) {
                case HeaderItem.FieldKind.Integer:
                case HeaderItem.FieldKind.BigInt:
                    reader.BaseStream.Position += 4L;
                    break;
                case HeaderItem.FieldKind.Double:
                case HeaderItem.FieldKind.Timestamp:
                    reader.BaseStream.Position += 8L;
                    break;
                case HeaderItem.FieldKind.Char:
                case HeaderItem.FieldKind.VarChar:
                    reader.BaseStream.Position += item.Size;
                    break;
                case HeaderItem.FieldKind.LongVarChar:
                case HeaderItem.FieldKind.Clob:
                    break;
                default:
                    // For an unknown kind, the warning is logged and the stream position is left
                    // as it was.
                    ErrorLog.Warning(
                        StringHelper.Format(
                        Decode("]J@FW/h4f D\u0002\u0001Yáé®àòÐßÁÈÐ´¹±¿Â\u009D\u0089\u0087\u009B<-o*_", "P)\u007F%àHG\u001D\u0005Ýq¯ó"), 
                        new object[] { item.Name.ToUpper(), item.Kind }), 
                        567);
                    break;
            }
        }

        /// <summary>
        /// One column of the layout: its name, numeric type code and byte size as stored in the
        /// header.
        /// </summary>
        private class HeaderItem {
            public enum FieldKind : int {
                Integer = 4,
                BigInt = -5,
                Timestamp = 93,
                Double = 8,
                Char = 1,
                VarChar = 12,
                Clob = 2005,
                LongVarChar = -1,
            }
            public string Name { get; set; }
            public int Kind { get; set; }
            public int Size { get; set; }
            /// <summary>
            /// Each entry is a 64-byte UTF-16 name, 64 further bytes that are skipped, then the
            /// kind and the size as big-endian Int32, for 136 bytes in all.
            /// </summary>
            public static HeaderItem Read(BinaryReader reader) {
                HeaderItem item = new HeaderItem {
                    Name = BigEndian.ReadString(reader, 64)
                };
                reader.BaseStream.Position += 64L;
                item.Kind = BigEndian.ReadInt32(reader);
                item.Size = BigEndian.ReadInt32(reader);
                return item;
            }
        }

        /// <summary>
        /// Each helper reverses the bytes it reads so that BitConverter, which reads in machine
        /// order, sees them in little-endian order, as on the usual .NET platforms.
        /// </summary>
        private static class BigEndian {
            public static int ReadInt16(BinaryReader reader) {
                byte[] array = reader.ReadBytes(2);
                Array.Reverse(array);
                return BitConverter.ToInt16(array, 0);
            }
            public static int ReadInt32(BinaryReader reader) {
                byte[] array = reader.ReadBytes(4);
                Array.Reverse(array);
                return BitConverter.ToInt32(array, 0);
            }
            public static long ReadInt64(BinaryReader reader) {
                byte[] array = reader.ReadBytes(8);
                Array.Reverse(array);
                return BitConverter.ToInt64(array, 0);
            }
            public static double ReadDouble(BinaryReader reader) {
                byte[] array = reader.ReadBytes(8);
                Array.Reverse(array);
                return BitConverter.ToDouble(array, 0);
            }
            /// <summary>
            /// Reads byteLength/2 UTF-16 characters and drops every NUL wherever it appears, so
            /// padding is removed rather than ending the string. Example: 8 bytes holding "AB" plus
            /// two NULs return "AB".
            /// </summary>
            public static string ReadString(BinaryReader reader, int byteLength) {
                StringBuilder stringBuilder = new StringBuilder();
                for (int i = 0; i < byteLength; i += 2) {
                    byte[] array = reader.ReadBytes(2);
                    Array.Reverse(array);
                    char value = BitConverter.ToChar(array, 0);
                    if ('\0' != value) {
                        stringBuilder.Append(value);
                    }
                }
                return stringBuilder.ToString();
            }
            /// <summary>
            /// The value is milliseconds from BrainFileReader.Epoch. Any failure, such as too few
            /// bytes left or an out-of-range result, is swallowed and gives DateTime.MinValue,
            /// which the Read* methods treat as missing.
            /// </summary>
            public static DateTime ReadDateTime(BinaryReader reader) {
                DateTime dateTime = DateTime.MinValue;
                long num = 0L;
                try {
                    num = ReadInt64(reader);
                    dateTime = BrainFileReader.Epoch.AddMilliseconds((double)num);
                } catch (Exception) {
                }
                return dateTime;
            }
            /// <summary>
            /// Trims the fixed-width text and derives the Guid from brainId, the same derivation
            /// used for node ids.
            /// </summary>
            public static Guid ReadGuid(Guid brainId, BinaryReader reader, int byteLength) {
                string text = ReadString(reader, byteLength).Trim();
                return GuidUtility.ToGuid(brainId, text);
            }
        }

        #endregion
    }
}
