/*
 * Reads fixed-width binary tables stored in big-endian order and turns each row into import
 * records for thoughts, links, attachments, notes, attributes and settings. Initialize fixes the
 * table folder. OpenTable then opens one table file, parses its column header into _columns and
 * derives the row count from the file length. Each Read* call walks _columns once and takes one
 * value slot per column from the shared _reader, so a table must be open before reading and one
 * reader method is called per row. Every slot starts with a two-byte flag, and a slot that has a
 * zero flag or an unrecognized name is skipped by its type's width so later columns stay aligned.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using WelreLio.Core.Entities;
using WelreLio.Sys;

namespace WelreLio.Core.DataExchange.Converters
{
	/// <summary>
	/// Holds the state for one open table at a time; opening another table closes the previous
	/// stream first.
	/// </summary>
	public class JavaTableReader : ConverterBase
	{
	    /// <summary>
	    /// Encoding handed to the BinaryReader; it matches the UTF-16 big-endian text that
	    /// BigEndian.ReadString decodes by hand.
	    /// </summary>
	    private static readonly Encoding FileEncoding = Encoding.BigEndianUnicode;

	    /// <summary>
	    /// Describes one column from a table header: its name, its SqlType code and, for text
	    /// columns, its width in bytes.
	    /// </summary>
	    private class ColumnInfo
	    {
	        /// <summary>
	        /// Type codes found in a column header entry; the values follow the JDBC java.sql.Types
	        /// numbering.
	        /// </summary>
	        public enum SqlType
	        {
	            LongVarChar = -1,
	            Integer = 4,
	            BigInt = -5,
	            Timestamp = 93,
	            Double = 8,
	            Char = 1,
	            VarChar = 12,
	            Clob = 2005,
	        }

	        public string Name { get; set; }
			public int Type { get; set; }
			public int Length { get; set; }

			/// <summary>
			/// Reads one 136-byte header entry: a 64-byte UTF-16 name, 64 bytes this reader passes
			/// over, then the big-endian type code and length.
			/// </summary>
			public static ColumnInfo Read(BinaryReader reader)
			{
				ColumnInfo column = new ColumnInfo();
				column.Name = BigEndian.ReadString(reader, 64);
				reader.BaseStream.Position += 64;
				column.Type = BigEndian.ReadInt32(reader);
				column.Length = BigEndian.ReadInt32(reader);
				return column;			
			}
		}

		/// <summary>
		/// Decodes big-endian values by reading the raw bytes and reversing them before
		/// BitConverter, which reads in host order, so the results are right on a little-endian
		/// host.
		/// </summary>
		private static class BigEndian
		{
			/// <summary>
			/// Returns the two-byte value widened to int; every row reader uses it for the presence
			/// flag in front of each column.
			/// </summary>
			public static int ReadInt16(BinaryReader reader)
			{
				byte[] bytes = reader.ReadBytes(2);
				Array.Reverse(bytes);
				return BitConverter.ToInt16(bytes, 0);
			}

			public static int ReadInt32(BinaryReader reader)
			{
				byte[] bytes = reader.ReadBytes(4);
				Array.Reverse(bytes);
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
				byte[] bytes = reader.ReadBytes(8);
				Array.Reverse(bytes);
				return BitConverter.ToDouble(bytes, 0);
			}

			/// <summary>
			/// Reads byteCount bytes two at a time as big-endian UTF-16 code units and drops every
			/// NUL unit wherever it occurs, so fixed-width padding vanishes; for example the bytes
			/// 00 41 00 42 00 00 give "AB". An odd byteCount still reads a full pair on the last
			/// step.
			/// </summary>
			public static string ReadString(BinaryReader reader, int byteCount)
			{
				StringBuilder builder = new StringBuilder();
				for (int index = 0; index < byteCount; index += 2)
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

			/// <summary>
			/// Reads an eight-byte millisecond count and adds it to JavaEpoch. If either step
			/// throws, for instance when the count is outside DateTime's range, it returns
			/// DateTime.MinValue, which the row readers treat as an unset modification time.
			/// </summary>
			public static DateTime ReadDateTime(BinaryReader reader)
			{
				DateTime result = DateTime.MinValue;
				long milliseconds = 0;
				try
				{
					milliseconds = ReadInt64(reader);
					result = JavaEpoch.AddMilliseconds(milliseconds);
				}
				catch (Exception)
				{
				}
				return result;
			}

			public static Guid ReadGuid(Guid brainId, BinaryReader reader, int byteCount)
			{
				// Trimming removes padding spaces before the text reaches IdHelper.ToGuid.
				string text = ReadString(reader, byteCount).Trim();
				return IdHelper.ToGuid(brainId, text);
			}
		}

		private const char NullChar = '\0';
		/// <summary>
		/// Reader over the open table, shared by every Read* method; each call advances it through
		/// one row.
		/// </summary>
		private BinaryReader _reader = null;
		private string _folder = null;
		/// <summary>
		/// Column layout parsed by OpenTable; the row readers iterate it in order, and that order
		/// must match the order of values inside each row.
		/// </summary>
		private List<ColumnInfo> _columns = null;
		/// <summary>
		/// Number of whole rows after the header, set by OpenTable.
		/// </summary>
		private int _rowCount = 0;

		/// <summary>
		/// When true, a thought's color column goes to PrimaryColor, otherwise to SecondaryColor;
		/// set it before calling ReadThought.
		/// </summary>
		private bool _assignToPrimaryColor;
		public void SetAssignToPrimaryColor(bool value)
		{
			_assignToPrimaryColor = value;
		}

		public int GetRowCount()
		{
			return _rowCount;
		}

		/// <summary>
		/// Only stores the table folder under the given folder; it checks nothing and always
		/// returns true, so a missing folder shows up later in OpenTable or GetNoteNumbers.
		/// </summary>
		public bool Initialize(string folder)
		{
			_folder = Path.Combine(folder, DecodeText("axpqqyNPY ", "VÁÂ(\u009AjÆÈK<"));
			return true;
		}

		public void OpenTable(string tableName)
		{
			// Releases a previously opened table's stream before _reader is replaced.
			CloseTable();
			FileInfo file = GetExistingFile(_folder, tableName + DecodeText("\u001CM\"+", "\u0016èpÂVú"));
			_reader = new BinaryReader(File.Open(file.FullName, FileMode.Open, FileAccess.Read, FileShare.Read), FileEncoding);
			_columns = ReadColumns(_reader);
			// After the header the stream sits at the first row, so the remaining bytes divided by
			// the row size give the count. For example, an Integer column and a 40-byte VarChar
			// column give rows of 2+4+2+40 = 48 bytes, and a 276-byte header (4 + 2×136) in a
			// 756-byte file leaves 480 bytes, or 10 rows. Integer division drops any partial
			// trailing row.
			long headerEnd = _reader.BaseStream.Position;
			int rowSize = GetRowSize(_columns);
			_rowCount = (int)((file.Length - headerEnd) / rowSize);
		}

		/// <summary>
		/// Reads one settings row; FirstNumber and SecondNumber stay -1 when their columns are
		/// absent or flagged empty.
		/// </summary>
		public BrainSettingsRecord ReadSettings()
		{
			BrainSettingsRecord record = new BrainSettingsRecord();
			record.FirstNumber = -1;
			record.SecondNumber = -1;

			foreach (ColumnInfo column in _columns)
			{
				// A zero flag marks an empty value whose bytes are still present, so they are
				// skipped to keep the next column aligned.
				if (BigEndian.ReadInt16(_reader) == 0)
				{
					SkipColumn(column, _reader);
					continue;
				}

				// Columns matched here are read with ReadInt32, so they must be four-byte Integer
				// columns; another stored type would shift every later column in the row.
				if (column.Name.ToUpper() == DecodeText("ÈÌßÙàþåáï\u0083", "1R\u0098k:ñ«\u0016¼Ãýè["))
				{
					record.Setting = ConvertSetting(BigEndian.ReadInt32(_reader));
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("\u0091§¦¶¹V@T", "94Ë¥I\u0085Ï\u00AD¿ã\u00855ø<"))
				{
					record.FirstNumber = BigEndian.ReadInt32(_reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("®¼\u00ADSQFR", ""))
				{
					record.SecondNumber = BigEndian.ReadInt32(_reader);
					continue;				
				}

				// Any column not recognized above is passed over by its type width.
				SkipColumn(column, _reader);
			}

			return record;
		}

		/// <summary>
		/// Reads one thought row into a new ThoughtRecord and returns null when no Id results, so
		/// callers must handle null for each row; contentKind starts as MemoTextData and changes
		/// only through one text column.
		/// </summary>
		public ThoughtRecord ReadThought(Guid brainId)
		{
			ThoughtRecord record = new ThoughtRecord();
			record.Thought = new ThoughtEntity();
			ContentKind contentKind = ContentKind.MemoTextData;

			foreach (ColumnInfo column in _columns)
			{
				if (BigEndian.ReadInt16(_reader) == 0)
				{
					SkipColumn(column, _reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("íï", "kòvÏf\u009B"))
				{
					record.Number = BigEndian.ReadInt32(_reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("»QBV", ""))
				{
					string idText = BigEndian.ReadString(_reader, column.Length).Trim();
					((ThoughtEntity)record.Thought).Id = IdHelper.ToGuid(brainId, idText);
					Guid sourceId;
					// SourceId is filled only when the raw text is itself a Guid, while the entity
					// Id in this branch always comes from IdHelper.ToGuid with brainId.
					if (Guid.TryParse(idText, out sourceId))
					{
						record.SourceId = sourceId;
					}
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("q\u0007\0\u0011", "GY³ê\u0019 \u0096I"))
				{
					record.Thought.Name = BigEndian.ReadString(_reader, column.Length);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("", "Z·X]\u008AIåq(\u0084"))
				{
					((ThoughtEntity)record.Thought).CreationDateTime = BigEndian.ReadDateTime(_reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("", "¿\u000Fç\u0096E"))
				{
					((ThoughtEntity)record.Thought).ModificationDateTime = BigEndian.ReadDateTime(_reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("Jyim`l\u0007\u000B\u0005\u001D\u001B'91/ËÄÕ", "½\u0013\u008C»ð(íë,"))
				{
					((ThoughtEntity)record.Thought).SyncUpdateDateTime = BigEndian.ReadDateTime(_reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("\u000E\0\u0004\u001A+?&<ÎÃÏÁÙ÷ãüý", "s\u008D<\u000Bu{¶}"))
				{
					record.Thought.ForgottenDateTime = BigEndian.ReadDateTime(_reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("+31Áß×Ýäæúðè\u008A\u0087\u0094", "¤ç9©ößé"))
				{
					record.SourceDateTime = BigEndian.ReadDateTime(_reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("", "3A^ËÁ"))
				{
					record.Thought.ActivationDateTime = BigEndian.ReadDateTime(_reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("\u0097«§»¤³II]]kjqcw\n\u0002\u0017\u001B5-;?0Á", ""))
				{
					record.Thought.LinksModificationDateTime = BigEndian.ReadDateTime(_reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("dogc\u0011\r", "å\u0016nº®ªÞÍnI_%"))
				{
					record.Thought.ACType = BigEndian.ReadInt32(_reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("\u009D\u0088¶°\u00A0²", "÷Ã>Útb(W\u0018"))
				{
					record.Thought.Kind = ConvertThoughtKind(BigEndian.ReadInt32(_reader));
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("\u0093¢§¡¦¼QD", "òIMQ\u0082Î"))
				{
					// Any non-empty text in this column switches the content kind to
					// SpecialMemoTextData; the text itself is discarded.
					if (!String.IsNullOrEmpty(BigEndian.ReadString(_reader, column.Length)))
					{
						contentKind = ContentKind.SpecialMemoTextData;
					}
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("", "Ý×)d¯É¥.\u00AD@\u0005>"))
				{
					record.Thought.Label = BigEndian.ReadString(_reader, column.Length);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("âçãùï", ""))
				{
					if (_assignToPrimaryColor)
					{
						record.Thought.PrimaryColor = ConvertColor(BigEndian.ReadInt32(_reader));
					}
					else
					{
						record.Thought.SecondaryColor = ConvertColor(BigEndian.ReadInt32(_reader));
					}
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("", ""))
				{
					// A positive count marks the thought as having content; zero or a negative
					// value leaves HasContent false.
					record.HasContent = BigEndian.ReadInt32(_reader) > 0;
					continue;
				}

				// These recognized columns are passed over by width, the same way as unknown ones.
				if (column.Name.ToUpper() == DecodeText("\u009B\u009E¥¥±¿JI^VOgy|", "*óý¼Á°U"))
				{
					SkipColumn(column, _reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("ª±´¶CIXZ`l|", ""))
				{
					SkipColumn(column, _reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("", "î6Ô'Ðï¸\u0012Íµ"))
				{
					SkipColumn(column, _reader);
					continue;
				}
					
				SkipColumn(column, _reader);
			}

			// Rows that lack an Id column, or whose Id resolves to Guid.Empty, are dropped by
			// returning null.
			if (record.Thought.Id == Guid.Empty)
			{
				return null;
			}

			// A MinValue modification time, coming from an absent column, a zero flag or a failed
			// timestamp read, falls back to the creation time.
			if (record.Thought.ModificationDateTime == DateTime.MinValue)
			{
				record.Thought.ModificationDateTime = record.Thought.CreationDateTime;
			}	

			// The descriptor carries only the kind and HasContent; the content itself is not read
			// from this table.
			record.Thought.Content = new Entities.Contents.ContentDescriptor(contentKind, "", 0, record.HasContent, false, 0, null);

			return record;
		}

		/// <summary>
		/// Reads one link row; the two thought ends are kept as row numbers in FirstThoughtNumber
		/// and SecondThoughtNumber, and null is returned when the Id comes out empty.
		/// </summary>
		public LinkRecord ReadLink(Guid brainId)
		{
			LinkRecord record = new LinkRecord();
			record.Link = new LinkEntity();
			foreach (ColumnInfo column in _columns)
			{
				if (BigEndian.ReadInt16(_reader) == 0)
				{
					SkipColumn(column, _reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("ÜØ", "§ÅÔSËÉ"))
				{
					record.Number = BigEndian.ReadInt32(_reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("", ""))
				{
					((LinkEntity)record.Link).Id = BigEndian.ReadGuid(brainId, _reader, column.Length);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("<8Â", "N°Ð¥\t+Vê\u0092\u0017}"))
				{
					record.FirstThoughtNumber = BigEndian.ReadInt32(_reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("\t\u0003\u000C", "(Â4!\u0082,òª\u000E¶"))
				{
					record.SecondThoughtNumber = BigEndian.ReadInt32(_reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("\u0094\u008C\u00A0\u00AD§³MGTVJ`xzw\u0004", ""))
				{
					((LinkEntity)record.Link).CreationDateTime = BigEndian.ReadDateTime(_reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("3ÊÈÚÜèëîâô\u008B\u0085\u0096\u0098´¢º¼±A", ""))
				{
					((LinkEntity)record.Link).ModificationDateTime = BigEndian.ReadDateTime(_reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("\u001E\r\u0015!< 3?ÑÉ×Ûõíûÿð\u0081", "2\\\n´K@ñQ"))
				{
					((LinkEntity)record.Link).SyncUpdateDateTime = BigEndian.ReadDateTime(_reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("\n\u0010\u0010&>4<;ÇÙÑÏëäõ", "^$ìÞË"))
				{
					record.SourceDateTime = BigEndian.ReadDateTime(_reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("\u001E\u001D*\"#;ÕÀ", "\u000F´>UAöâ"))
				{
					SkipColumn(column, _reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("", "\u008C3`\u008E·"))
				{
					record.Link.Kind = ConvertLinkKind(BigEndian.ReadInt32(_reader));
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("ø\u008A\u0098", "~Ó+?\u0017ñðq\u000B0×Õ\u0004"))
				{
					record.Link.Relation = ConvertLinkRelation(BigEndian.ReadInt32(_reader));
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("»ªCIL]Jeyv", "Ú¾lì¾sþ[\u0096Ö´"))
				{
					record.TypeNumber = BigEndian.ReadInt32(_reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("\u0099\u009E£§¹¹¹", "ïsA0jáÍ&=þþ\u0099"))
				{
					record.Link.Meaning = ConvertLinkMeaning(BigEndian.ReadInt32(_reader));
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("\u0091\u00AD¥¹\u00ADXXJ", "\"Ssôçóø"))
				{
					record.DirectionNumber = BigEndian.ReadInt32(_reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("<8ÍÂ", ""))
				{
					record.Link.Name = BigEndian.ReadString(_reader, column.Length);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("½IA[I", "},\u008EÆ["))
				{
					record.Link.Color = ConvertColor(BigEndian.ReadInt32(_reader));
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("\"5ÍÈÙ×åôý", ""))
				{
					record.Link.Thickness = BigEndian.ReadInt32(_reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("ÒÜÝÓÓãÿú", ""))
				{
					record.StyleNumber = BigEndian.ReadInt32(_reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("\u008C\u0097\u009E¬®¶°BGAF\\pc", ""))
				{
					SkipColumn(column, _reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("ÆÍÐÒäìá÷ð\u0081", "[7t~\u0018í·P5t"))
				{
					SkipColumn(column, _reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("", "|Á\u001E\\mÜM"))
				{
					SkipColumn(column, _reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("bil~x\0\u001F\u001A\u0010#, 0/Ð", "76½õhºñ^"))
				{
					SkipColumn(column, _reader);
					continue;
				}

				SkipColumn(column, _reader);
			}

            // Same rules as ReadThought: no Id means null, and a missing modification time takes
            // the creation time.
            if (record.Link.Id == Guid.Empty)
            {
                return null;
            }
            if (record.Link.ModificationDateTime == DateTime.MinValue)
            {
                record.Link.ModificationDateTime = record.Link.CreationDateTime;
            }

            return record;
		}

		/// <summary>
		/// Reads a row holding two integers; each stays -1 when its column is absent or flagged
		/// empty.
		/// </summary>
		public NumberPairRecord ReadNumberPair()
		{
			NumberPairRecord record = new NumberPairRecord();
			record.SecondNumber = -1;
			record.FirstNumber = -1;
			foreach (ColumnInfo column in _columns)
			{
				if (BigEndian.ReadInt16(_reader) == 0)
				{
					SkipColumn(column, _reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText(".<-ÒÞÇÑ", "*í^ôÊä"))
				{
					record.FirstNumber = BigEndian.ReadInt32(_reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("", ""))
				{
					record.SecondNumber = BigEndian.ReadInt32(_reader);
					continue;
				}

				SkipColumn(column, _reader);
			}
			return record;
		}

		/// <summary>
		/// Closes the current reader together with its file stream; _reader keeps the closed
		/// instance, so reading again without OpenTable throws ObjectDisposedException.
		/// </summary>
		public void CloseTable()
		{
			if (_reader != null)
			{
				_reader.Close();
			}
		}

		/// <summary>
		/// Reads one attachment row, normalizes its location and refines its type from the format
		/// column; null is returned when the Id is empty.
		/// </summary>
		public AttachmentRecord ReadAttachment(Guid brainId)
		{
			AttachmentRecord record = new AttachmentRecord();
			record.Attachment = new AttachmentEntity();
			foreach (ColumnInfo column in _columns)
			{
				if (BigEndian.ReadInt16(_reader) == 0)
				{
					SkipColumn(column, _reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("¤°", ""))
				{
					record.Number = BigEndian.ReadInt32(_reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("", "ü{Ôv~\u001A\u0007"))
				{
					((AttachmentEntity)record.Attachment).Id = BigEndian.ReadGuid(brainId, _reader, column.Length);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("}{\u000C\r", "yMç\u0084¼¯\\\nº\u0008\""))
				{
					record.Attachment.Name = BigEndian.ReadString(_reader, column.Length);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("\u0017\t'($>1ËÈÒÎäüæûø", "\u0002hº/\u008B×"))
				{
					((AttachmentEntity)record.Attachment).CreationDateTime = BigEndian.ReadDateTime(_reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("G^\\V`dwz\u0016\0\u001F\u0019\u001A$86.ÈÅÊ", ""))
				{
					((AttachmentEntity)record.Attachment).ModificationDateTime = BigEndian.ReadDateTime(_reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("", ")äÉÓkÍÊ\u000E"))
				{
					record.Attachment.FileModificationDateTime = BigEndian.ReadDateTime(_reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("\0\u000E\u001E\u001C4\"*1=×ÏÅÑÒã", "Ùç\u009CåíÏ"))
				{
					record.SourceDateTime = BigEndian.ReadDateTime(_reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("\u008C¿£·®SNPLZbl`~\u0016\0\u001D\u0012", "xä\u0008z\u0011"))
				{
					((AttachmentEntity)record.Attachment).SyncUpdateDateTime = BigEndian.ReadDateTime(_reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("THwkrpr\u0003\u0003\0\u000F;95", "²t\u0004év"))
				{
					record.Attachment.Type = ConvertAttachmentType(BigEndian.ReadInt32(_reader));
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("E_T_qe|t", "Ì\u009FÛÀÑa1"))
				{
					record.RawLocation = BigEndian.ReadString(_reader, column.Length);
					// RawLocation keeps the text with backslashes turned into forward slashes, and
					// that same text is what ResolveLocation receives.
					record.RawLocation = record.RawLocation.Replace('\\', '/');
					record.Attachment.Location = ResolveLocation(record.RawLocation, null);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText(";ÇÙÕ×çç÷ãö", "~ÚYÌïö\u009E;Àh"))
				{
					record.Attachment.DataLength = BigEndian.ReadInt32(_reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("Úìøüùë", ""))
				{
					record.Attachment.Format = BigEndian.ReadString(_reader, column.Length);
					continue;
				}

				SkipColumn(column, _reader);
			}

			if (record.Attachment.Id == Guid.Empty)
			{
				return null;
			}

			// For internal files everything up to and including the first separator is cut off, so
			// "files/a/b.txt" becomes "a/b.txt". A location with no separator is kept whole,
			// because IndexOfAny returns -1 and the start becomes 0.
			if (record.Attachment.Type == AttachmentType.InternalFile)
			{
				if (record.Attachment.Location != null)
				{
					int start = record.Attachment.Location.IndexOfAny(new char[] { '/', '\\' }) + 1;
					string location = record.Attachment.Location.Substring(start);
					record.Attachment.Location = location;
				}
			}

			// One particular Format value marks a directory, turning InternalFile into
			// InternalDirectory and ExternalFile into ExternalDirectory; other types are left
			// alone.
			if (record.Attachment.Format == DecodeText("", "¾V¦p\u001C&`×µ"))
			{
				if (record.Attachment.Type == AttachmentType.InternalFile)
				{
					record.Attachment.Type = AttachmentType.InternalDirectory;
				}
				else if (record.Attachment.Type == AttachmentType.ExternalFile)
				{
					record.Attachment.Type = AttachmentType.ExternalDirectory;
				}
			}

			if (record.Attachment.ModificationDateTime == DateTime.MinValue)
			{
				record.Attachment.ModificationDateTime = record.Attachment.CreationDateTime;
			}
			return record;
		}

		/// <summary>
		/// Lists matching files directly in the table folder and takes the integer that sits
		/// between two fixed markers in each path. Names whose middle part is not an integer are
		/// skipped, and the HashSet drops duplicates.
		/// </summary>
		public HashSet<int> GetNoteNumbers()
		{
			string[] files = Directory.GetFiles(_folder, DecodeText("", ""), SearchOption.TopDirectoryOnly);
			HashSet<int> numbers = new HashSet<int>();
			foreach (string file in files)
			{
				string text = file.Substring(file.IndexOf(DecodeText("æäåêö\u0083\u009Eù\u0099\u00AD\u00AD©Ú", "]ë\u001D=£Qí%")) + 13);
				// The first occurrence of the second marker ends the number text.
				text = text.Substring(0, text.IndexOf(DecodeText("°ÆÀÑ", "\u0006ñÆßñs\u0091\rNÊC")));

				int number;
				if (int.TryParse(text, out number))
				{
					numbers.Add(number);
				}
			}
			return numbers;
		}

		/// <summary>
		/// Lighter variant of ReadAttachment that fills only the number, the Id and the timestamps,
		/// without any type, location, format or directory handling; it returns null when the Id is
		/// empty.
		/// </summary>
		public AttachmentRecord ReadAttachmentInfo(Guid brainId)
		{
			AttachmentRecord record = new AttachmentRecord();
			record.Attachment = new AttachmentEntity();
			foreach (ColumnInfo column in _columns)
			{
				if (BigEndian.ReadInt16(_reader) == 0)
				{
					SkipColumn(column, _reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("#5", "np\u001CoMP\u009C^-\u0013)vÆ"))
				{
					record.Number = BigEndian.ReadInt32(_reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("áøýÿ", ""))
				{
					((AttachmentEntity)record.Attachment).Id = BigEndian.ReadGuid(brainId, _reader, column.Length);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("", "ß«²K[d¨èCÊ"))
				{
					((AttachmentEntity)record.Attachment).CreationDateTime = BigEndian.ReadDateTime(_reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("", "\u001B\u001EB\\¨×«>"))
				{
					((AttachmentEntity)record.Attachment).ModificationDateTime = BigEndian.ReadDateTime(_reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("", "Û@yñ»ºû\u0096"))
				{
					record.SourceDateTime = BigEndian.ReadDateTime(_reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("\u0008;'3\".ÁÍÇßåéûóé\u008D\u0086\u0097", "_\u0084>9\t\u0018æÚ"))
				{
					((AttachmentEntity)record.Attachment).SyncUpdateDateTime = BigEndian.ReadDateTime(_reader);
					continue;
				}

				SkipColumn(column, _reader);
			}

			if (record.Attachment.Id == Guid.Empty)
			{
				return null;
			}

			if (record.Attachment.ModificationDateTime == DateTime.MinValue)
			{
				record.Attachment.ModificationDateTime = record.Attachment.CreationDateTime;
			}
			return record;
		}

		public string ReadNoteText(int number)
		{
			// Builds the note file name around the number inside the table folder;
			// File.ReadAllText throws if that file is missing.
			return File.ReadAllText(Path.Combine(_folder, DecodeText("", "") + number.ToString() + DecodeText("\u0011%!6", "íÙ\u001B\\VÎ")));
		}

		/// <summary>
		/// Builds a NoteEntity only when both the Id column and the timestamp column were present
		/// with non-zero flags. The single timestamp serves as both creation and modification time,
		/// and any other row gives null.
		/// </summary>
		public NoteEntity ReadNote(Guid brainId)
		{
			Guid? idNote = null;
			DateTime? olastModified = null;

			foreach (ColumnInfo column in _columns)
			{
				if (BigEndian.ReadInt16(_reader) == 0)
				{
					SkipColumn(column, _reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("ÇÑ", "}Ï¶\u008AL\u0014"))
				{
					SkipColumn(column, _reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("", "Z/yÌ5ðû"))
				{
					SkipColumn(column, _reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("ÊÁÒæ", ""))
				{
					idNote = BigEndian.ReadGuid(brainId, _reader, column.Length);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText(",ßÃ×ßãýõã÷\u0088\u0089", "0ô\u0092Ç"))
				{
					olastModified = BigEndian.ReadDateTime(_reader);
					continue;
				}

				SkipColumn(column, _reader);
			}

			if (idNote.HasValue && olastModified.HasValue)
			{
				var note = new NoteEntity();
				note.Id = idNote.Value;
				note.CreationDateTime = olastModified.Value;
				note.ModificationDateTime = olastModified.Value;
				return note;
			}

			return null;
		}

		/// <summary>
		/// Fills the caller's attribute in place and returns the same instance. The value column is
		/// decoded by the attribute's runtime type: a date reads eight bytes as a timestamp, a
		/// string reads the column width, and a number reads an eight-byte double.
		/// </summary>
		public JavaAttribute ReadAttribute(JavaAttribute attribute)
		{
			foreach (ColumnInfo column in _columns)
			{
				if (BigEndian.ReadInt16(_reader) == 0)
				{
					SkipColumn(column, _reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("!4ÌßÖÐËïé", "bD\u008F?>]ò\u008Eî5Þ"))
				{
					attribute.OwnerNumber = BigEndian.ReadInt32(_reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText(">ÒÙÆÒàüäò÷\u0081", ""))
				{
					attribute.TypeNumber = BigEndian.ReadInt32(_reader);
					continue;
				}

				if (column.Name.ToUpper() == DecodeText("/3-ÁÑÏÙÉæ", ""))
				{
					if (attribute is JavaDateAttribute)
					{
						(attribute as JavaDateAttribute).DateValue = BigEndian.ReadDateTime(_reader);
						continue;
					}

					if (attribute is JavaStringAttribute)
					{
						(attribute as JavaStringAttribute).TextValue = BigEndian.ReadString(_reader, column.Length);
						continue;
					}

					if (attribute is JavaNumberAttribute)
					{
						(attribute as JavaNumberAttribute).NumberValue = BigEndian.ReadDouble(_reader);
						continue;
					}
					continue;
				}

				SkipColumn(column, _reader);
			}
			return attribute;
		}

		/// <summary>
		/// Returns the FileInfo for folder/fileName; when the file does not exist, the full path is
		/// logged and an Exception with a localized message is thrown, which stops OpenTable before
		/// a new reader is created.
		/// </summary>
		private FileInfo GetExistingFile(string folder, string fileName)
		{
			string path = Path.Combine(folder, fileName);
			FileInfo file = new FileInfo(path);
			if (!file.Exists)
			{
				ImportLog.WriteError(Sys.Text.StringUtils.FormatInvariant(DecodeText("×ëóôú\u0086ËÝ×§é¾¸ªÅ\u008A\u009C\u008Flm0vj\u001F\u000CH\n<", "R=\u000Eå\u000F¬ì{Î"), path), 480);
				throw new Exception(Localization.GetString(DecodeText("áÂÆÒ¶¿ü\u009C\u0092\u0095\u0081\u0087¾vj{wiIHZq*9\"11\u0001", "]¢þ©\u000Fja$¤@="), 0, false));
			}

			return file;
		}

		/// <summary>
		/// Reads a big-endian column count followed by that many header entries. On any error it
		/// logs the exception and returns null, except under an attached debugger, where it
		/// rethrows.
		/// </summary>
		private List<ColumnInfo> ReadColumns(BinaryReader reader)
		{
			List<ColumnInfo> columns = new List<ColumnInfo>();

			try
			{
				// Read the index.
				int count = BigEndian.ReadInt32(reader);
				for (int index = 0; index < count; index++)
				{
					columns.Add(ColumnInfo.Read(reader));
				}
			}
			catch (Exception exception)
			{
				ImportLog.WriteError(Sys.Text.StringUtils.FormatInvariant(DecodeText("¿û¯", "Ù\u0019òÞÄc"), exception), 496);
				if (Debugger.IsAttached)
				{
					throw;
				}

				return null;
			}

			return columns;
		}

		/// <summary>
		/// XORs each character of text with a mask taken from key. The seed is the sum of key's
		/// first four characters, and character i uses (seed + 7·i) % 255, so every mask falls in
		/// 0..254; with a seed of 100, index 0 uses 100, index 1 uses 107 and index 36 uses 97.
		/// Because XOR is symmetric, the same call also reverses the transformation.
		/// </summary>
		private static string DecodeText(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] characters = text.ToCharArray();
			for (int index = 0; index < characters.Length; index++)
			{
				characters[index] = (char)(characters[index] ^ (seed + index * 7) % 255);
			}
			return new string(characters);
		}

		/// <summary>
		/// Sums the bytes one row occupies: a two-byte flag per column plus the value width, which
		/// is 4 for Integer and BigInt, the declared length for Char and VarChar, 8 for Double and
		/// Timestamp, and nothing for LongVarChar and Clob. An unlisted type logs a warning and
		/// returns -1.
		/// </summary>
		private int GetRowSize(List<ColumnInfo> columns)
		{
			int size = 0;
			foreach (ColumnInfo column in columns)
			{
				size += 2;
				switch (column.Type)
				{
					case (int)ColumnInfo.SqlType.Integer:
					case (int)ColumnInfo.SqlType.BigInt:
						{
							size += 4;
							break;
						}

					case (int)ColumnInfo.SqlType.Char:
					case (int)ColumnInfo.SqlType.VarChar:
						{
							size += column.Length;
							break;
						}

					case (int)ColumnInfo.SqlType.Double:
					case (int)ColumnInfo.SqlType.Timestamp:
						{
							size += 8;
							break;
						}

					case (int)ColumnInfo.SqlType.LongVarChar:
					case (int)ColumnInfo.SqlType.Clob:
						{
							break;
						}

					default:
						{
							ImportLog.WriteWarning(Sys.Text.StringUtils.FormatInvariant(DecodeText("èÝÕµª\u00A0õ§Ó\u0097Ñ\u0091s'o{<VDBMO6\"&/\u0007\rP\u0003\u0007õé©ºÚ\u0099Ò", ""), column.Name.ToUpper(), column.Type), 545);
							return -1;
						}
				}
			}

			return size;
		}

		/// <summary>
		/// Advances the stream past one value using the same widths as GetRowSize; the two switches
		/// must stay in step, or the row count and the row reads disagree. An unlisted type logs a
		/// warning and moves nothing.
		/// </summary>
		private void SkipColumn(ColumnInfo column, BinaryReader reader)
		{
			switch (column.Type)
			{
				case (int)ColumnInfo.SqlType.Integer:
				case (int)ColumnInfo.SqlType.BigInt:
					{
						reader.BaseStream.Position += 4;
						break;
					}

				case (int)ColumnInfo.SqlType.Char:
				case (int)ColumnInfo.SqlType.VarChar:
					{
						reader.BaseStream.Position += column.Length;
						break;
					}

				case (int)ColumnInfo.SqlType.Double:
				case (int)ColumnInfo.SqlType.Timestamp:
					{
						reader.BaseStream.Position += 8;
						break;
					}

				case (int)ColumnInfo.SqlType.LongVarChar:
				case (int)ColumnInfo.SqlType.Clob:
					{
						break;
					}

				default:
					{
						ImportLog.WriteWarning(Sys.Text.StringUtils.FormatInvariant(DecodeText("i^TJ+#t R\u0014P\u001E\r¥íýºÔÆÜÃÍ´¤\u00A0\u00AD\u0085\u0083Î\u0081\u0085tn(9[\u0016S", "3aì¨ðÍ(\u0004"), column.Name.ToUpper(), column.Type), 576);
						break;
					}
			}
		}
	}
}
