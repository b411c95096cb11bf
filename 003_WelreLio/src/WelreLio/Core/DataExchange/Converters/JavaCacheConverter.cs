/*
 * Reads tables from fixed-width binary cache files in a folder chosen by Initialize and turns each
 * row into an import object for thoughts, relations, attachments, notes, entity records,
 * attributes, pairs or info records. OpenTable opens one table file and parses its column header
 * through ColumnInfo.Read. It then works out how many rows follow from the file length and the
 * per-row width that GetLineLength computes. Each Read* method walks the shared column list once,
 * in header order: for each column it reads a 2-byte presence flag, then either reads the value
 * into the matching property or skips the value's bytes with SkipColumn. All multi-byte values are
 * big-endian and are decoded by the nested JavaReader, and column names are upper-cased and
 * compared with constants produced by DecodeString. Calls have to come in the order Initialize,
 * OpenTable, then row reads, and the file stays open until Close or the next OpenTable.
 */
namespace WelreLio.Core.DataExchange.Converters
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.Text;

    using WelreLio.Client.Java;
    using WelreLio.Core.JavaData;
    using WelreLio.Sys;

    /// <summary>The class that converts WelreLio 6 data to J9 data objects</summary>
    public class JavaCacheConverter : JavaDataConverter
    {
        #region Static Fields

        /// <summary>
        /// JavaReader.ReadString drops this character wherever it occurs in a value, not only at
        /// the end, so fixed-width padding never reaches the caller.
        /// </summary>
        private const char NullChar = '\0';

        /// <summary>
        ///     The reference encoding to interpret the JavaCache file: big endian unicode.
        /// </summary>
        private static readonly System.Text.Encoding JavaCacheEncoding = System.Text.Encoding.BigEndianUnicode;

        #endregion

        #region Fields

        /// <summary>
        /// OpenTable opens this reader on the current table file, and every row reader shares it.
        /// Before each Read* call its stream position has to sit at the start of a row. Close or
        /// the next OpenTable releases it.
        /// </summary>
        private System.IO.BinaryReader reader;

        /// <summary>
        /// Initialize sets this folder. OpenTable, GetNoteNumbers and ReadNoteText all look for
        /// their files inside it, so Initialize has to run before any of them.
        /// </summary>
        private string cacheFolder;

        /// <summary>
        /// Column descriptions in file order, read from the table header. Every row reader walks
        /// this list in the same order, because a row is nothing but these columns' values laid end
        /// to end.
        /// </summary>
        private List<JavaCacheConverter.ColumnInfo> columns;

        /// <summary>
        /// Number of whole rows in the open table, computed once by OpenTable.
        /// </summary>
        private int lineCount;

        /// <summary>
        /// Decides whether ReadThought stores the colour column as the background or the foreground
        /// colour. ReadThought checks it for each row, so changing it in the middle of a table
        /// affects only the rows read afterwards.
        /// </summary>
        private bool readColorAsBackground;

        #endregion

        #region Properties

        /// <summary>
        /// Takes effect for every later ReadThought call. The default is false, which stores the
        /// colour as the foreground colour.
        /// </summary>
        public void SetReadColorAsBackground(bool value)
        {
            this.readColorAsBackground = value;
        }

        /// <summary>
        /// Holds the count from the last OpenTable, and 0 before any table has been opened.
        /// </summary>
        public int GetLineCount()
        {
            return this.lineCount;
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Stores the cache folder as folderPath joined with a fixed subfolder name. Nothing is
        /// checked on disk here, so the result is always true and a wrong path only shows up later,
        /// when a file is opened.
        /// </summary>
        public bool Initialize(string folderPath)
        {
            this.cacheFolder = Path.Combine(folderPath, DecodeString("ulDE]e\",-4", "Á\u0093E|cÚþ{R\u0011«"));

            return true;
        }

        public void OpenTable(string tableName)
        {
            // Releases any table opened earlier, so only one table file handle is held at a time.
            this.Close();

            // FindFile throws when no file named tableName plus the fixed suffix exists, so a
            // missing table stops OpenTable before the reader is replaced.
            var javacacheFile = this.FindFile(this.cacheFolder, tableName + DecodeString(":o@E", ""));
            // The file is opened read-only with shared read access, so other readers can have the
            // same file open at the same time.
            this.reader =
                new System.IO.BinaryReader(File.Open(javacacheFile.FullName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read), JavaCacheEncoding);

            // Once the header is parsed, the stream sits at the first row, which is why the
            // position is captured right after.
            this.columns = this.ReadColumns(this.reader);
            var javaTablePosition = this.reader.BaseStream.Position;
            var lineLength = this.GetLineLength(this.columns);
            // The row count is the data size divided by the fixed row width, with the remainder
            // dropped. Example: three columns take a 4-byte count plus 3 × 136 header bytes, which
            // is 412 bytes. With columns Integer, VarChar of length 40 and Timestamp, a row is
            // (2+4) + (2+40) + (2+8) = 58 bytes. A 1000-byte file then gives (1000 − 412) / 58 =
            // 10 rows, and the 8 bytes left over are ignored.
            this.lineCount = (int)((javacacheFile.Length - javaTablePosition) / lineLength);
        }

        public JavaCacheInfo ReadInfoRecord()
        {
            // -1 marks a value whose column is missing or flagged empty in this row, because these
            // fields are only assigned when their column is actually read.
            var attribute = new JavaCacheInfo();
            attribute.FirstValue = -1;
            attribute.SecondValue = -1;

            // Each column is either read or skipped, never left alone, so the stream ends exactly
            // where the next row starts.
            foreach (var column in this.columns)
            {
                // A 2-byte big-endian flag comes before every value. Zero means the column has no
                // value in this row, but the value's bytes are still in the file and have to be
                // skipped to stay aligned.
                if (JavaReader.ReadInt16(this.reader) == 0)
                {
                    this.SkipColumn(column, this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString(">:5ÃÎÀÏûùõ", "mí\u001Bú\u0081\u0013"))
                {
                    // Only the header name is upper-cased before the comparison; the decoded
                    // constant is compared exactly as DecodeString returns it.
                    attribute.Type = this.ConvertInfoType(JavaReader.ReadInt32(this.reader));
                }
                else if (column.Name.ToUpper() == DecodeString("¥³²EDZ\\X", "ôÇ¨\u0085áµdC*o"))
                {
                    attribute.FirstValue = JavaReader.ReadInt32(this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("ËÛÈñóøü", ""))
                {
                    attribute.SecondValue = JavaReader.ReadInt32(this.reader);
                }
                else
                {
                    this.SkipColumn(column, this.reader);
                }
            }

            return attribute;
        }

        public ThoughtImport ReadThought(Guid brainId)
        {
            // The inner thought is created up front so every column branch can write straight into
            // it.
            var thought = new ThoughtImport { Thought = new JavaThought() };

            // Stays Up unless the matching string column holds a non-empty value in this row, in
            // which case the style built at the end gets Left.
            LabelPosition _primaryConnectorLabelPosition = LabelPosition.Up;
            foreach (var column in this.columns)
            {
                if (JavaReader.ReadInt16(this.reader) == 0)
                {
                    this.SkipColumn(column, this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("ÎÊ", "\u008Aï>Îñæ¢f7b#é"))
                {
                    thought.LocalId = JavaReader.ReadInt32(this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("Ýôáë", "\u0006©ç\u0003"))
                {
                    // The text is trimmed first. The trimmed text always goes to
                    // JavaIdConverter.ToGuid together with the brain id. It also goes into
                    // OriginalId, but only when it parses as a GUID by itself, so OriginalId stays
                    // unset for ids in any other form.
                    var id = JavaReader.ReadString(this.reader, column.Length)
                            .Trim();
                    thought.Thought.Id = JavaIdConverter.ToGuid(brainId, id);
                    if (Guid.TryParse(id, out var guid))
                    {
                        thought.OriginalId = guid;
                    }
                }
                else if (column.Name.ToUpper() == DecodeString("âò÷\u0084", "J3°~5£+¡Â"))
                {
                    // A string value takes column.Length bytes of big-endian UTF-16 with null
                    // characters removed. For example, a 64-byte column gives at most 32
                    // characters.
                    thought.Thought.Name = JavaReader.ReadString(this.reader, column.Length);
                }
                else if (column.Name.ToUpper() == DecodeString("", ""))
                {
                    // A date is an 8-byte count of milliseconds from JavaEpoch. A value that can't
                    // be read or is out of range comes back as DateTime.MinValue instead of
                    // throwing, which the modification-date check below relies on.
                    thought.Thought.CreationDateTime = JavaReader.ReadDate(this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("", "d\u0095Þæ\u00ADðÂ"))
                {
                    thought.Thought.ModificationDateTime = JavaReader.ReadDate(this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("", "î\u008BÖ:·d¼ªq"))
                {
                    thought.Thought.SyncUpdateDateTime = JavaReader.ReadDate(this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("ø\u008A\u009E\u0094\u0095µ¼ª¸¹DXVNhej", ";iÇR¡\u0097ÉY")) // "ForgottenTime":
                {
                    thought.Thought.ForgottenDateTime = JavaReader.ReadDate(this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("", "§ÆìÑ½´å\u0080"))
                {
                    thought.AdditionalDateTime = JavaReader.ReadDate(this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString(
                    "?ÆØÚÌàüæùó\u0080\u008A\u0086\u009C´®£°",
                    "")) // this is essentially data deleted by RemoveStaleACs, not to be confused with deleted thoughts.
                {
                    thought.Thought.ActivationDateTime = JavaReader.ReadDate(this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("", "6×SÍAhn\u00A0"))
                {
                    thought.Thought.LinksModificationDateTime = JavaReader.ReadDate(this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("", "¯\u008DY\u009B}iàÞ"))
                {
                    // The integer is stored as read, with no conversion, unlike the kind, relation
                    // and meaning columns.
                    thought.Thought.ACType = JavaReader.ReadInt32(this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("¦¥©\\\\V", "òÚu¬[áËí"))
                {
                    // The raw integer goes through the inherited ConvertThoughtKind before it is
                    // stored.
                    thought.Thought.Kind = this.ConvertThoughtKind(JavaReader.ReadInt32(this.reader));
                }
                else if (column.Name.ToUpper() == DecodeString("\u0097¦£½ªC]X", "\u00A0\u0016{¬\u008C¨#"))
                {
                    // Only whether the string is empty matters here. The string is read so its
                    // bytes are consumed, and its content is then thrown away.
                    if (!string.IsNullOrEmpty(
                        JavaReader.ReadString(this.reader, column.Length)))
                    {
                        _primaryConnectorLabelPosition = LabelPosition.Left;
                    }
                }
                else if (column.Name.ToUpper() == DecodeString("\0\u0012\u0018$$", "Hy¢ç\u0004"))
                {
                    thought.Thought.Label = JavaReader.ReadString(this.reader, column.Length);
                }
                else if (column.Name.ToUpper() == DecodeString("éþôð\u0094", "\u00916¢@c6"))
                {
                    // The flag set through SetReadColorAsBackground picks the target field, and
                    // the other colour field stays at its default for this row.
                    if (this.readColorAsBackground)
                    {
                        thought.Thought.BackgroundColor =
                            this.ConvertColor(JavaReader.ReadInt32(this.reader));
                    }
                    else
                    {
                        thought.Thought.ForegroundColor =
                            this.ConvertColor(JavaReader.ReadInt32(this.reader));
                    }
                }
                else if (column.Name.ToUpper() == DecodeString("", "\u009DE\u0093üàÌ\t·dÏQ"))
                {
                    // Any positive integer counts as true, while zero and negative values count as
                    // false.
                    thought.GotIt =
                        JavaReader.ReadInt32(this.reader) > 0;
                }
                else if (column.Name.ToUpper() == DecodeString("\u000B\u000E\u0015\u0015!/;:ÏÉÞÔÈë", "\u00A04Ó\u009F( \u009C"))
                {
                    // Unused computed column, using reserved for expansion.
                    this.SkipColumn(column, this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("", ""))
                {
                    // Skipping still moves the stream forward by the column's declared width,
                    // which keeps the next column aligned.
                    this.SkipColumn(column, this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("", ""))
                {
                    this.SkipColumn(column, this.reader);
                }
                else
                {
                    // Columns whose names match none of the branches are skipped the same way, so
                    // a header can carry extra columns without breaking the row reader.
                    this.SkipColumn(column, this.reader);
                }
            }

            // invalid thought
            if (thought.Thought.Id == Guid.Empty)
            {
                // The row has already been read to its end, so returning null here drops just this
                // row and the next call starts on the following one. Callers have to expect null.
                return null;
            }

            // Fix the missing modif date
            if (thought.Thought.ModificationDateTime == DateTime.MinValue)
            {
                // DateTime.MinValue means the modification column was missing, flagged empty or
                // unreadable, so the creation date is copied into it.
                thought.Thought.ModificationDateTime = thought.Thought.CreationDateTime;
            }

            // The style is built from the label position worked out above and the GotIt flag.
            // Every other argument is fixed, so no other column of the row affects the style.
            thought.Thought.Style = JavaThoughtStyle.Create(
                _primaryConnectorLabelPosition,
                DecodeString(
                    "ÙÏ¢§ðëéë\nùæîêúÀ·£\u009Aÿòæðîàôîè\u0010\u0011è»¿«åàñþæéçîðö",
                    "\u0081Î\u00ADÉÿ\u008Bäå"),
                0,
                thought.GotIt,
                false,
                0,
                null);

            return thought;
        }

        public RelationImport ReadRelation(Guid brainId)
        {
            var relation = new RelationImport { Relation = new JavaRelation() };

            foreach (var column in this.columns)
            {
                if (JavaReader.ReadInt16(this.reader) == 0)
                {
                    this.SkipColumn(column, this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("8<", "\u0094h;9\u0080'2"))
                {
                    relation.LocalId =
                        JavaReader.ReadInt32(this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("¼VCU", "²²%q;¨\u0096"))
                {
                    // ReadGuid trims the string and hands it to JavaIdConverter.ToGuid with the
                    // brain id. Unlike ReadThought, no OriginalId is kept for relations.
                    relation.Relation.Id = JavaReader.ReadGuid(
                        brainId,
                        this.reader,
                        column.Length);
                }
                else if (column.Name.ToUpper() == DecodeString("\u001D\u001F#", "õ\u0081À\u001Cr"))
                {
                    // Both ends are stored as the integers read from the row, not as GUIDs.
                    relation.ThoughtA =
                        JavaReader.ReadInt32(this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("÷\u0081\u008E", ""))
                {
                    relation.ThoughtB =
                        JavaReader.ReadInt32(this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("", "Á\u0001lR"))
                {
                    relation.Relation.CreationDateTime =
                        JavaReader.ReadDate(this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("", "s$¶ût}·Ö'\u0098ª"))
                {
                    relation.Relation.ModificationDateTime =
                        JavaReader.ReadDate(this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("", "ßÍL\u0089"))
                {
                    relation.Relation.SyncUpdateDateTime =
                        JavaReader.ReadDate(this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("", "å*°¸Í\u0015"))
                {
                    relation.AdditionalDateTime = JavaReader.ReadDate(this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("", "£\u009D¬H¨0L\u0096"))
                {
                    this.SkipColumn(column, this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("fei\u001D\u001B\u0017", ""))
                {
                    // The kind, relation and meaning columns each go through their own inherited
                    // Convert* method, while the draw style, type id, thickness and legacy draw
                    // style columns keep their raw integers.
                    relation.Relation.Kind = this.ConvertLinkKind(
                        JavaReader.ReadInt32(this.reader));
                }
                else if (column.Name.ToUpper() == DecodeString(",&$", ""))
                {
                    relation.Relation.Relation = this.ConvertRelation(
                        JavaReader.ReadInt32(this.reader));
                }
                else if (column.Name.ToUpper() == DecodeString("\"!;ÁÄÅÂÝñî", "\u008BB&wa«\u008A")) // There was a typo in the header file and the header was renamed to "Draw
                        // CLine" but the autoviz file still use "Draw CSSx"
                {
                    relation.DrawStyle =
                        JavaReader.ReadInt32(this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString(";8ÅÅÛ×ç", "\u0084à)çOÃWû\u00ADå\u001D")) // This should be labels but too late now.. col name is misleading, it's
                        // meaning
                {
                    relation.Relation.Meaning =
                        this.ConvertMeaning(JavaReader.ReadInt32(this.reader));
                }
                else if (column.Name.ToUpper() == DecodeString("0ÊÄÚÌÆöè", "ùd\u001Fþ'.Bd×´¿§\n"))
                {
                    relation.TypeId =
                        JavaReader.ReadInt32(this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("", "^ý»¹Ì<.H\u0011["))
                {
                    relation.Relation.Name =
                        JavaReader.ReadString(this.reader, column.Length);
                }
                else if (column.Name.ToUpper() == DecodeString("óøò\u008A\u009E", "!ê-w~\u0007(v\u0093IPÕ")) // In 11.2.0 we renamed DrawCSSx to DrawCLine, because autoviz server
                        // looks to DrawCSSx file for background AC's style so avoid breaking
                        // OLD format files
                {
                    // The colour always goes into Relation.Color. readColorAsBackground plays no
                    // part for relations.
                    relation.Relation.Color = this.ConvertColor(
                        JavaReader.ReadInt32(this.reader));
                }
                else if (column.Name.ToUpper() == DecodeString("\u0018\u001B\u0013\"#!3.×", "\u0011G»8ê<¨"))
                {
                    relation.Relation.Thickness = JavaReader.ReadInt32(this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("", "~§©vr6\u0003\u001CiÄ(TÙfÈ'")) // Unused: there was a typo in the sql schema of DrawCSSx up to TB 11.2
                {
                    relation.LegacyDrawStyle = JavaReader.ReadInt32(this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("", "m¶ñ%\u009Bl"))
                {
                    this.SkipColumn(column, this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("", ""))
                {
                    this.SkipColumn(column, this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("", ""))
                {
                    this.SkipColumn(column, this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("¢©¬¾¸AX[Sbcasn\u0017", ""))
                {
                    this.SkipColumn(column, this.reader);
                }
                else
                {
                    this.SkipColumn(column, this.reader);
                }
            }

            // As with thoughts, the whole row has been consumed before a row without an id is
            // dropped as null.
            if (relation.Relation.Id == Guid.Empty)
            {
                return null;
            }

            // Fix the missing modif date
            if (relation.Relation.ModificationDateTime == DateTime.MinValue)
            {
                // The same fill-in as for thoughts: a MinValue modification date takes the
                // creation date.
                relation.Relation.ModificationDateTime = relation.Relation.CreationDateTime;
            }

            return relation;
        }

        public JavaCachePair ReadPairRecord()
        {
            var pair = new JavaCachePair();
            // Each side stays -1 when its column is missing or flagged empty in this row.
            pair.First = -1;
            pair.Second = -1;

            foreach (var column in this.columns)
            {
                if (JavaReader.ReadInt16(this.reader) == 0)
                {
                    this.SkipColumn(column, this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("\t\u001D\u000E31&2", ""))
                {
                    pair.Second = JavaReader.ReadInt32(this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("", "\u0095)ä,[^-º\u008Cù"))
                {
                    pair.First = JavaReader.ReadInt32(this.reader);
                }
                else
                {
                    this.SkipColumn(column, this.reader);
                }
            }

            return pair;
        }

        /// <summary>
        /// Only the reader is closed. The column list and line count stay from the last table, and
        /// the field still holds the closed reader, so a row read after Close fails on the disposed
        /// stream.
        /// </summary>
        public void Close()
        {
            if (this.reader != null)
            {
                this.reader.Close();
            }
        }

        public AttachmentImport ReadAttachment(Guid brainId)
        {
            // Fills one attachment row. After the loop, the location and the type are adjusted in
            // a fixed order.
            var attachment = new AttachmentImport { Attachment = new JavaAttachment() };

            foreach (var column in this.columns)
            {
                if (JavaReader.ReadInt16(this.reader) == 0)
                {
                    this.SkipColumn(column, this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("\u001B\u001D", "¤#7S\u0089sîrÁu½ª\u008DÃb"))
                {
                    attachment.LocalId = JavaReader.ReadInt32(this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("", ""))
                {
                    // The id goes through JavaReader.ReadGuid, so it is trimmed and converted with
                    // the brain id, like relation ids.
                    attachment.Attachment.Id = JavaReader.ReadGuid(brainId, this.reader, column.Length);
                }
                else if (column.Name.ToUpper() == DecodeString("::ÏÌ", "\u0093Æ$õÊ\u0006ÔÕÒ©K"))
                {
                    attachment.Attachment.Name = JavaReader.ReadString(this.reader, column.Length);
                }
                else if (column.Name.ToUpper() == DecodeString("", "£fLé<Ø$CëÚ"))
                {
                    attachment.Attachment.CreationDateTime = JavaReader.ReadDate(this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("", ""))
                {
                    attachment.Attachment.ModificationDateTime = JavaReader.ReadDate(this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("", "¬ôIÚ"))
                {
                    attachment.Attachment.FileModificationDateTime = JavaReader.ReadDate(this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("", ""))
                {
                    attachment.AdditionalDateTime = JavaReader.ReadDate(this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("\u0087\u0082¬ª¥§ºGYQ_c}ucw\u0008\t", "ôë]\u0096²Ã"))
                {
                    attachment.Attachment.SyncUpdateDateTime = JavaReader.ReadDate(this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("7)ÐÊÑÑíâàáè\u009A\u009A\u0094", "ÃK34\u008B¢©tD\u0098C"))
                {
                    attachment.Attachment.Type = this.ConvertAttachmentType(JavaReader.ReadInt32(this.reader));
                }
                else if (column.Name.ToUpper() == DecodeString("E_T_qe|t", ""))
                {
                    // Backslashes are turned into forward slashes before ConvertLocation is called
                    // with a null second argument, so RawLocation keeps only the normalised text.
                    attachment.RawLocation = JavaReader.ReadString(this.reader, column.Length);
                    attachment.RawLocation = attachment.RawLocation.Replace('\\', '/');
                    attachment.Attachment.Location = this.ConvertLocation(attachment.RawLocation, null);
                }
                else if (column.Name.ToUpper() == DecodeString("0:ÖÈÜÒÐâøû", ""))
                {
                    // The length is taken as the stored Int32, with no check against the file
                    // itself.
                    attachment.Attachment.DataLength = JavaReader.ReadInt32(this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("\u0012\u00140$1#", "\u001AcÚû"))
                {
                    attachment.Attachment.Format = JavaReader.ReadString(this.reader, column.Length);
                }
                else
                {
                    this.SkipColumn(column, this.reader);
                }
            }

            // Rows without an id are dropped, and only after their bytes have all been read.
            if (attachment.Attachment.Id == Guid.Empty)
            {
                return null;
            }

            // For internal files, everything up to and including the first separator is removed.
            // For example, "abc/def/x.txt" becomes "def/x.txt". With no separator, IndexOfAny
            // gives −1, so start is 0 and the location is kept whole.
            if (attachment.Attachment.Type == AttachmentType.InternalFile && attachment.Attachment.Location != null)
            {
                var start = attachment.Attachment.Location.IndexOfAny(new[] { '/', '\\' }) + 1;
                var location = attachment.Attachment.Location.Substring(start);
                attachment.Attachment.Location = location;
            }

            // This check runs after the prefix removal above, so an entry turned into
            // InternalFolder here has already lost its first path segment. Types other than the
            // two file types are left as they are.
            if (attachment.Attachment.Format == DecodeString("I]Igjdxl\u001C", ")\u008F¡²öøÙìÜ\u00958z#|¥"))
            {
                if (attachment.Attachment.Type == AttachmentType.InternalFile)
                {
                    attachment.Attachment.Type = AttachmentType.InternalFolder;
                }
                else if (attachment.Attachment.Type == AttachmentType.ExternalFile)
                {
                    attachment.Attachment.Type = AttachmentType.ExternalFolder;
                }
            }

            // Fix the missing modif date
            if (attachment.Attachment.ModificationDateTime == DateTime.MinValue)
            {
                attachment.Attachment.ModificationDateTime = attachment.Attachment.CreationDateTime;
            }

            return attachment;
        }

        public HashSet<int> GetNoteNumbers()
        {
            // Only the top level of the cache folder is searched, and Directory.GetFiles returns
            // full paths, which is why the number is found by searching for markers rather than by
            // position.
            var files = Directory.GetFiles(this.cacheFolder, DecodeString("*8)ÖÂ×Ê\u008Dåáñåîàÿ»³\u0084", ""), SearchOption.TopDirectoryOnly);
            var numbers = new HashSet<int>();
            foreach (var file in files)
            {
                // The number is taken as the text from 13 characters after the first marker's
                // start up to the second marker in what remains.
                var text = file.Substring(file.IndexOf(DecodeString("", "æ\u001FÖ¯/ñ\"\u0004ê~í6\u009D-")) + 13);
                text = text.Substring(0, text.IndexOf(DecodeString("!uqF", "õFem\u0084b´zf9È")));
                // File names whose extracted text is not an integer are skipped, and repeated
                // numbers collapse into one entry in the set.
                if (int.TryParse(text, out var number))
                {
                    numbers.Add(number);
                }
            }

            return numbers;
        }

        public AttachmentImport ReadNote(Guid brainId)
        {
            // Notes reuse AttachmentImport, but only LocalId, the id and the dates come from the
            // row. The note text is read separately through ReadNoteText.
            var note = new AttachmentImport { Attachment = new JavaAttachment() };

            foreach (var column in this.columns)
            {
                if (JavaReader.ReadInt16(this.reader) == 0)
                {
                    this.SkipColumn(column, this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("^Z", "KÇg\u009CU\u000C\u008B\u001BÆ4\u001A/ÁlÁ\u0012´"))
                {
                    note.LocalId = JavaReader.ReadInt32(this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("5,ÉÃ", "^º\\ü(ù¸Ô<+Áþ¹ß\u0089\r"))
                {
                    // The id is trimmed and converted with the brain id, the same way as for
                    // attachments.
                    note.Attachment.Id = JavaReader.ReadGuid(brainId, this.reader, column.Length);
                }
                else if (column.Name.ToUpper() == DecodeString("\u0094\u008C\u00A0\u00AD§³MGTVJ`xzw\u0004", ""))
                {
                    note.Attachment.CreationDateTime = JavaReader.ReadDate(this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("", "í?\u0080Å``\u0012"))
                {
                    note.Attachment.ModificationDateTime = JavaReader.ReadDate(this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("", "8%[×ªÐ"))
                {
                    note.AdditionalDateTime = JavaReader.ReadDate(this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("\u0098\u008B\u0097£²¾±½PNVXtbz|q\u0006", ""))
                {
                    note.Attachment.SyncUpdateDateTime = JavaReader.ReadDate(this.reader);
                }
                else
                {
                    this.SkipColumn(column, this.reader);
                }
            }

            // A note without an id is dropped as null after its row has been fully read.
            if (note.Attachment.Id == Guid.Empty)
            {
                return null;
            }

            // Fix the missing modif date
            if (note.Attachment.ModificationDateTime == DateTime.MinValue)
            {
                note.Attachment.ModificationDateTime = note.Attachment.CreationDateTime;
            }

            return note;
        }

        /// <summary>
        /// The file name is a fixed prefix, the decimal number and a fixed suffix, inside the cache
        /// folder. File.ReadAllText reads the whole file with its default encoding detection and
        /// throws if the file does not exist.
        /// </summary>
        public string ReadNoteText(int number)
        {
            return File.ReadAllText(
                Path.Combine(
                    this.cacheFolder,
                    DecodeString("\u0097\u0097´µ§°¯)I]]y\n", "\u00AD&À>1\u0012õ>\\d\u000B") + number.ToString() + DecodeString("", "áÜZDß\u0018±")));
        }

        public JavaEntityRecord ReadEntityRecord(Guid brainId)
        {
            // Nullable, so a row where either column is missing or flagged empty can be told apart
            // from a real value.
            Guid? id = null;
            DateTime? date = null;

            foreach (var column in this.columns)
            {
                if (JavaReader.ReadInt16(this.reader) == 0)
                {
                    this.SkipColumn(column, this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("ÚÞ", "Í\u0015eKÑúå"))
                {
                    // These two columns are matched only to be skipped, just as columns with
                    // unknown names are.
                    this.SkipColumn(column, this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("ÁØÐÑÑïé", ""))
                {
                    this.SkipColumn(column, this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("\"9:>", "Ø¯\u0016ÆbJ<\u009CÖÞ"))
                {
                    id = JavaReader.ReadGuid(brainId, this.reader, column.Length);
                }
                else if (column.Name.ToUpper() == DecodeString("\u0001\0.$*4(ÆÞØÕÚ", "Õ:ª\u0097ñ¦ä;Ñ\n"))
                {
                    date = JavaReader.ReadDate(this.reader);
                }
                else
                {
                    this.SkipColumn(column, this.reader);
                }
            }

            // Both values are required, and the single date becomes both the creation and the
            // modification time. In every other case the row yields null.
            if (id.HasValue && date.HasValue)
            {
                var entity = new JavaEntityRecord();
                entity.Id = id.Value;
                entity.CreationDateTime = date.Value;
                entity.ModificationDateTime = date.Value;
                return entity;
            }

            return null;
        }

        /// <summary>
        /// The caller passes in an attribute that already exists, and its runtime type decides how
        /// the value column is read. ThoughtId and TypeId are filled whatever the type, and the
        /// same instance is returned.
        /// </summary>
        public JavaAttribute ReadAttribute(JavaAttribute attribute)
        {
            foreach (var column in this.columns)
            {
                if (JavaReader.ReadInt16(this.reader) == 0)
                {
                    this.SkipColumn(column, this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("ÐÃÝÌçïúüø", ""))
                {
                    attribute.ThoughtId = JavaReader.ReadInt32(this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("\u001D7>#1=ÓÙÑÒæ", ""))
                {
                    attribute.TypeId = JavaReader.ReadInt32(this.reader);
                }
                else if (column.Name.ToUpper() == DecodeString("·»VHFVRpi", "f¶Ë\u000Bº"))
                {
                    // A date attribute reads 8 bytes, a text attribute reads column.Length bytes
                    // and a number attribute reads an 8-byte big-endian double.
                    if (attribute is JavaDateAttribute jtag)
                    {
                        jtag.Date = JavaReader.ReadDate(this.reader);
                    }
                    else if (attribute is JavaTextAttribute jthy)
                    {
                        jthy.Text = JavaReader.ReadString(this.reader, column.Length);
                    }
                    else if (attribute is JavaNumberAttribute jarg)
                    {
                        jarg.Number = JavaReader.ReadDouble(this.reader);
                    }
                }
                else
                {
                    this.SkipColumn(column, this.reader);
                }
            }

            return attribute;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The key is the sum of the first four seed characters, kept as a char, so the sum wraps
        /// at 65536. Each character is XORed with (key + 7·i) mod 255. For example, with key 300
        /// the first character uses mask 45 and the second uses mask 52. Because XOR undoes itself,
        /// running the same seed over the output again gives back the input.
        /// </summary>
        private static string DecodeString(string encoded, string seed)
        {
            var key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
            var chars = encoded.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((key + (i * 7)) % 255));
            }

            return new string(chars);
        }

        /// <summary>
        ///     Find a javacache file whose extension will be the name given (in 12.0 it's hashed id, in 13.0+ it's version to
        ///     match)
        /// </summary>
        /// <param name="folderPath"> The path to the folder containing the file </param>
        /// <param name="fileName"> The file name (i.e. its extension actually) </param>
        /// <returns> The FileInfo for the file found </returns>
        private System.IO.FileInfo FindFile(string folderPath, string fileName)
        {
            var filePath = Path.Combine(folderPath, fileName);
            var file = new System.IO.FileInfo(filePath);

            // A missing file is logged with its full path and then raised as a plain Exception
            // with a localized message, so callers never get back a FileInfo for a file that does
            // not exist.
            if (!file.Exists)
            {
                Log.Error(DecodeString("", "¶ëÊ\u009FÄK").FormatInvariant(filePath), 481);
                throw new Exception(DecodeString("WH\\\\H5f\n$/\u000B\u00190\u000BáîàÜòÅÅüÑÌµ¤º¼", "").Localize());
            }

            return file;
        }

        /// <summary>
        ///     Create a description of the javatable columns based on its content
        /// </summary>
        /// <param name="tableReader"> The reader whose javatable will be read </param>
        /// <returns> A list of column descriptions </returns>
        private List<JavaCacheConverter.ColumnInfo> ReadColumns(System.IO.BinaryReader tableReader)
        {
            var list = new List<JavaCacheConverter.ColumnInfo>();
            try
            {
                // The header starts with a big-endian Int32 column count, followed by that many
                // 136-byte entries read by ColumnInfo.Read.
                var columnCount = JavaReader.ReadInt32(tableReader);
                for (var i = 0; i < columnCount; i++)
                {
                    list.Add(JavaCacheConverter.ColumnInfo.Read(tableReader));
                }
            }
            catch (Exception ex)
            {
                // Any read failure is logged. With a debugger attached it is rethrown so execution
                // stops there; otherwise OpenTable gets null.
                Log.Error(DecodeString("Ñ\u0081Å", "¶Óö)aü(k").FormatInvariant(ex), 497);

                if (Debugger.IsAttached)
                {
                    throw;
                }

                return null;
            }

            return list;
        }

        /// <summary>
        /// These widths have to agree with SkipColumn and with what each Read* method consumes. If
        /// they don't, OpenTable's row count and the actual rows drift apart.
        /// </summary>
        private int GetLineLength(List<JavaCacheConverter.ColumnInfo> columnList)
        {
            var lineLength = 0;
            foreach (var column in columnList)
            {
                // This is the magic javatable-to-vanilla-endian stuff: the 2 is there because we need to skip the vanilla char before data - 0.
                lineLength += 2;

                switch ((JavaCacheConverter.ColumnInfo.ColumnType)column.Type)
                {
                    // In this layout, Integer and BigInt both take 4 bytes of data after the flag.
                    case JavaCacheConverter.ColumnInfo.ColumnType.Integer:
                    case JavaCacheConverter.ColumnInfo.ColumnType.BigInt:
                        lineLength += 4;
                        continue;
                    case JavaCacheConverter.ColumnInfo.ColumnType.Char:
                    case JavaCacheConverter.ColumnInfo.ColumnType.VarChar:
                        lineLength += column.Length;
                        continue;
                    case JavaCacheConverter.ColumnInfo.ColumnType.Double:
                    case JavaCacheConverter.ColumnInfo.ColumnType.Timestamp:
                        lineLength += 8;
                        continue;
                    case JavaCacheConverter.ColumnInfo.ColumnType.Clob: // 2005 does not represent data but
                        // indicates meaning of next column
                        // which is always nvarchar.
                    case JavaCacheConverter.ColumnInfo.ColumnType.LongVarChar:
                        continue;
                }

                // Any other type code stops the sum with a warning and -1, because the row width
                // can no longer be known.
                Log.Warning(DecodeString("", "X¼Wé5\u0097E\u000F").FormatInvariant(column.Name.ToUpper(), column.Type), 536);
                return -1;
            }

            return lineLength;
        }

        /// <summary>
        /// Moves the stream position forward without reading, by the same widths GetLineLength adds
        /// up. Clob and LongVarChar columns take no data bytes.
        /// </summary>
        private void SkipColumn(JavaCacheConverter.ColumnInfo column, System.IO.BinaryReader tableReader)
        {
            switch ((JavaCacheConverter.ColumnInfo.ColumnType)column.Type)
            {
                case JavaCacheConverter.ColumnInfo.ColumnType.Integer:
                case JavaCacheConverter.ColumnInfo.ColumnType.BigInt:
                    tableReader.BaseStream.Position += 4;
                    return;
                case JavaCacheConverter.ColumnInfo.ColumnType.Char:
                case JavaCacheConverter.ColumnInfo.ColumnType.VarChar:
                    tableReader.BaseStream.Position += column.Length;
                    return;
                case JavaCacheConverter.ColumnInfo.ColumnType.Double:
                case JavaCacheConverter.ColumnInfo.ColumnType.Timestamp:
                    tableReader.BaseStream.Position += 8;
                    return;
                case JavaCacheConverter.ColumnInfo.ColumnType.Clob: // 2005 (int32) does not represent
                    // data but indicates meaning of
                    // next column which is always
                    // nvarchar.
                case JavaCacheConverter.ColumnInfo.ColumnType.LongVarChar:
                    return;
            }

            // An unknown type code is only logged, and no bytes are skipped for it.
            Log.Warning(
                DecodeString("ÛðÊØÙÕâ²àªþ\u008C\u009FÓ\u009Bl)eymP\\CU3<*2}\u0010\u0012\u0002\u001Cº§õ¤á", "").FormatInvariant(
                    column.Name.ToUpper(),
                    column.Type),
                567);
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// One entry of the table header: the column name, its type code and its data length in
        /// bytes.
        /// </summary>
        private class ColumnInfo
        {
            #region Properties

            public string Name { get; set; }

            /// <summary>
            ///     The type of the column, extracted from the header. Will be compared to <see
            ///     cref="ColumnType" />
            /// </summary>
            public int Type { get; set; }

            /// <summary>The length of the data as indicated by the header</summary>
            public int Length { get; set; }

            #endregion

            #region Public Methods and Operators

            /// <summary>
            /// Each entry takes 136 bytes: a 64-byte name read as big-endian UTF-16 with nulls
            /// dropped, 64 more bytes skipped without reading, then a big-endian Int32 type and an
            /// Int32 length.
            /// </summary>
            public static JavaCacheConverter.ColumnInfo Read(System.IO.BinaryReader tableReader)
            {
                var column = new JavaCacheConverter.ColumnInfo
                    {
                        Name = JavaCacheConverter.JavaReader.ReadString(tableReader, 64)
                    };
                tableReader.BaseStream.Position += 64;

                column.Type = JavaCacheConverter.JavaReader.ReadInt32(tableReader);
                column.Length = JavaCacheConverter.JavaReader.ReadInt32(tableReader);

                return column;
            }

            #endregion

            #region Enums

            /// <summary>
            /// The values match the java.sql.Types constants of the same names. The header's Type
            /// integer is cast to this enum when widths are looked up.
            /// </summary>
            public enum ColumnType
            {
                Integer = 4,

                BigInt = -5,

                // Unused, but just in case;
                Timestamp = 93,

                Double = 8,

                Char = 1,

                VarChar = 12,

                Clob = 2005,

                LongVarChar = -1,
            }

            #endregion
        }

        /// <summary>
        /// Turns big-endian file data into values by reversing the bytes and then calling
        /// BitConverter, which reads in host byte order. This relies on a little-endian host.
        /// </summary>
        private static class JavaReader
        {
            #region Public Methods and Operators

            /// <summary>
            /// Returns the 16-bit value widened to int. It is used for the presence flag in front
            /// of every column value.
            /// </summary>
            public static int ReadInt16(System.IO.BinaryReader binaryReader)
            {
                var data = binaryReader.ReadBytes(2);
                Array.Reverse(data);

                return BitConverter.ToInt16(data, 0);
            }

            public static int ReadInt32(System.IO.BinaryReader binaryReader)
            {
                var data = binaryReader.ReadBytes(4);
                Array.Reverse(data);

                return BitConverter.ToInt32(data, 0);
            }

            public static long ReadInt64(System.IO.BinaryReader binaryReader)
            {
                var data = binaryReader.ReadBytes(8);
                Array.Reverse(data);

                return BitConverter.ToInt64(data, 0);
            }

            public static double ReadDouble(System.IO.BinaryReader binaryReader)
            {
                var data = binaryReader.ReadBytes(8);
                Array.Reverse(data);

                return BitConverter.ToDouble(data, 0);
            }

            /// <summary>
            /// Reads two bytes per character while i is below length, so an even length reads
            /// exactly length bytes. For example, the bytes 00 41 00 42 00 00 give "AB", because
            /// the null character is dropped.
            /// </summary>
            public static string ReadString(System.IO.BinaryReader binaryReader, int length)
            {
                var readString = new StringBuilder();
                for (var i = 0; i < length; i += 2)
                {
                    var data = binaryReader.ReadBytes(2);
                    Array.Reverse(data);
                    var readChar = BitConverter.ToChar(data, 0);

                    // this is to remove any 0's. Java ignores them too.
                    if (readChar != JavaCacheConverter.NullChar)
                    {
                        readString.Append(readChar);
                    }
                }

                return readString.ToString();
            }

            /// <summary>
            /// The value is a signed Int64 count of milliseconds added to JavaEpoch. Any exception
            /// is swallowed and MinValue is returned, whether it comes from a short read at the end
            /// of the stream or from an offset outside DateTime's range.
            /// </summary>
            public static DateTime ReadDate(System.IO.BinaryReader binaryReader)
            {
                var javaDate = DateTime.MinValue;
                var track = 0L;

                try
                {
                    track = ReadInt64(binaryReader);
                    javaDate = JavaDataConverter.JavaEpoch.AddMilliseconds(track);
                }
                catch (Exception)
                {
                }

                return javaDate;
            }

            /// <summary>
            /// Reads a fixed-width string, trims it and converts it with the brain id through
            /// JavaIdConverter.ToGuid.
            /// </summary>
            public static Guid ReadGuid(Guid brainId, System.IO.BinaryReader binaryReader, int length)
            {
                var hexaString = ReadString(binaryReader, length).Trim();

                return JavaIdConverter.ToGuid(brainId, hexaString);
            }

            #endregion
        }

        #endregion
    }
}
