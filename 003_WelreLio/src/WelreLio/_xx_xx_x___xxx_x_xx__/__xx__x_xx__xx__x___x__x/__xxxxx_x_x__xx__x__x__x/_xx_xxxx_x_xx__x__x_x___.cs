/*
 * Reads records from fixed-layout, big-endian binary table files kept in a subfolder of a root
 * folder, and turns each record into an entity, link, attribute or small integer pair. The root
 * folder is set first. Opening a table then reads its column header and works out the record width
 * and the record count. The caller then calls one record reader per record. Each reader walks the
 * shared column list against the shared reader: it reads a two-byte presence flag for every
 * column, then either a value or a skip, so the stream ends at the start of the next record.
 * Another pair of methods lists numbered files in the folder and reads one of them as text.
 */
namespace WelreLio._xx_xx_x___xxx_x_xx__.__xx__x_xx__xx__x___x__x.__xxxxx_x_x__xx__x__x__x
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Text;
	using System.IO;

	using WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_;

	/// <summary>
	/// Holds one open table at a time. Opening another table closes the previous reader. Each
	/// record reader carries on from wherever the previous call left the stream, so record readers
	/// must be called in order, one per record.
	/// </summary>
	public class _xx_xxxx_x_xx__x__x_x___ : _x_x_xx_xx____x_x_x_x_x
	{

		/// <summary>
		/// Given to the BinaryReader. Text values are read by BigEndianReader.ReadString, which
		/// reverses each byte pair itself rather than using this encoding.
		/// </summary>
		private static readonly Encoding TextEncoding = Encoding.BigEndianUnicode;
		private const char NullChar = '\x0';
		/// <summary>
		/// The single cursor over the open table file. Every record reader moves it forward by the
		/// same per-column widths that GetRecordSize adds up, so a record read leaves it at the
		/// next record.
		/// </summary>
		private BinaryReader _reader;
		/// <summary>
		/// The folder that holds the table files and numbered files. It must be set by the
		/// root-folder method before a table is opened or files are listed.
		/// </summary>
		private string _folder;
		/// <summary>
		/// Column header of the open table, in file order. Values in a record sit back to back in
		/// this same order, so every record reader loops over this list to stay aligned.
		/// </summary>
		private List<Column> _columns;

		/// <summary>
		/// Computed once when a table is opened, from the file length and the record width. It is
		/// not updated as records are read.
		/// </summary>
		private int _recordCount;
		/// <summary>
		/// Chooses which of two color properties the entity reader fills from the color column.
		/// </summary>
		private bool _useSecondaryColor;
		/// <summary>
		/// Takes effect for entity records read after this call. Records read earlier keep the
		/// color property they were given.
		/// </summary>
		public void _xx__xxxxxx_x__xxxxxxxx(bool value)
		{
			_useSecondaryColor = value;
		}

		public int _x__x___xx_x_xx__x____xx()
		{
			return _recordCount;
		}

		/// <summary>
		/// Only stores the combined path. It does not check that the folder exists and returns true
		/// in every case.
		/// </summary>
		public bool ____xxx_xx_xxxxx__xx__xx(
		    string rootFolder)
		{
			// The subfolder name comes from Decode. Path.Combine adds a separator between the two
			// parts when one is needed.
			_folder = Path.Combine(rootFolder,
			                       Decode("zmGDZd!-25", "]úHw"));
			return true;
		}

		/// <summary>
		/// Opens a table file and readies it for sequential record reads. Each call replaces the
		/// reader, the column list and the record count.
		/// </summary>
		public void __x_xxx_xxx_x_xx_x_x__x_(string tableName)
		{
			// Closes any reader left from an earlier table first, so its file handle is released
			// before the new file is opened.
			_xxxx___xxx_xx___xx__xx();

			// The file name is the table name plus a suffix from Decode. GetExistingFile throws
			// when the file is missing, so nothing below runs for an absent table.
			FileInfo file = GetExistingFile(_folder, tableName + Decode("C\0\u0019î", "yT\u0010\u008F¹wPJ}"));
			// FileShare.Read lets other processes read the file while it is open here, but stops
			// them from writing to it.
			_reader = new BinaryReader(File.Open(
			                                     file.FullName, FileMode.Open, FileAccess.Read, FileShare.Read),
			                           TextEncoding);

			// After the header is read, the stream position is at the first record. That position
			// is captured next.
			_columns = ReadColumns(_reader);
			long dataStart = _reader.BaseStream.Position;

			int recordSize = GetRecordSize(_columns);
			// Worked example: a header of 3 columns takes 4 + 3 * 136 = 412 bytes. With a record
			// width of 38 and a file length of 1000, (1000 - 412) / 38 = 15 records. Integer
			// division drops any partial record at the end.
			_recordCount = (int) ((file.Length - dataStart) / recordSize);
		}


		/// <summary>
		/// Reads one record into a new object whose two integer fields start at -1. A caller can
		/// then tell a null or missing column apart from a stored value.
		/// </summary>
		public _x_xx_xx__x____xx_x_xxx __x__xx___x_xxxxxxxx____()
		{
			_x_xx_xx__x____xx_x_xxx result = new _x_xx_xx__x____xx_x_xxx();
			result.__x___xx_x__x_xxx__xx_x_ = -1;
			result._xx_xx___x_xxx___xx_____ = -1;

			foreach (Column column in _columns)
			{
				// Each column starts with a two-byte big-endian presence flag, where zero means no
				// value. SkipValue still moves past the column's full width so the next column
				// lines up.
				if (BigEndianReader.ReadInt16(_reader) == 0)
				{
					SkipValue(column, _reader);
				}
				else if (column.Name.ToUpper() == Decode("", ""))
				{
					// The stored integer is passed through ___x______xx_xx__xx_x_x_ before it is
					// assigned.
					result.___xx_xxx_____xxxxx__xx_ =
						___x______xx_xx__xx_x_x_(BigEndianReader.ReadInt32(_reader));
				}
				else if (column.Name.ToUpper() == Decode("", ""))
				{
					result.__x___xx_x__x_xxx__xx_x_ = BigEndianReader.ReadInt32(_reader);
				}
				else if (column.Name.ToUpper() == Decode("$&;$$ÍÏ", ""))
				{
					result._xx_xx___x_xxx___xx_____ = BigEndianReader.ReadInt32(_reader);
				}
				else
				{
					// Columns this reader does not match by name are skipped by width. Extra
					// columns in the table therefore do not shift the ones it does read.
					SkipValue(column, _reader);
				}
			}

			return result;
		}


		/// <summary>
		/// Turns an encoded string into text by XORing each character with a mask that depends on
		/// its position. The seed is the sum of the first four key characters, cast to char, so the
		/// key needs at least four characters and any later ones play no part. Because % binds
		/// tighter than ^, the mask is (seed + i * 7) % 255, which lies between 0 and 254. For a
		/// seed of 100, position 2 gets mask 114 and position 3 gets 121. Running the result
		/// through again with the same key gives back the input.
		/// </summary>
		private static string Decode(string value, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);

			char[] chars = value.ToCharArray();

			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}

			return new string(chars);
		}

		/// <summary>
		/// Reads one entity record. brainId is combined with the Id column text to form the entity
		/// Id.
		/// </summary>
		public _x_xx_x___xxxxxx_x____x _xxxxx_x__xx_x_x_x_x(Guid brainId)
		{
			_x_xx_x___xxxxxx_x____x result = new _x_xx_x___xxxxxx_x____x();
			result.___xxx_x___x_xx_xx____xx = new
				____x_xx_xx__xxxx___x_.______x_x_x_xxxxx_x__x_x();

			// Starts as Container and changes to Circle only when one text column holds a
			// non-empty value. It feeds the object built after the loop.
			____x_xx_xx__xxxx___x_._____xxxxx___x__xxxx__xx
				kind = ____x_xx_xx__xxxx___x_._____xxxxx___x__xxxx__xx.Container;

			foreach (Column column in _columns)
			{
				if (BigEndianReader.ReadInt16(_reader) == 0)
				{
					SkipValue(column, _reader);
				}
				else if (column.Name.ToUpper() == Decode("®ª", "P\u0017c\u001D3e>l½#X"))
				{
					result._xx__xxx___x__x_xx = BigEndianReader.ReadInt32(_reader);
				}
				else if (column.Name.ToUpper() == Decode("\u009C·\u00A0´", "ÓS\u000F¥·Ý\u00ADü"))
				{
					// The trimmed text is used in two ways. The helper combines it with brainId to
					// form the entity Id. When the text itself is a well-formed GUID, it is also
					// kept as a parsed value in a separate field.
					string idText = BigEndianReader.ReadString(_reader, column.Length).Trim();
					((____x_xx_xx__xxxx___x_.__x_x_x________x__x____)
					 result.___xxx_x___x_xx_xx____xx).Id =
						WelreLio._xx_xx__xx__xxxxx_x_xx__.__xx_xxxxxxxxx_x__x__.___xxx___x___x__x_x__xx(brainId, idText);

					Guid parsedId;
					// When the text is not a GUID, the separate field is left unchanged.
					if (Guid.TryParse(idText, out parsedId))
					{
						result.___xxx__x__x_____xx__x_ = parsedId;
					}
				}
				else if (column.Name.ToUpper() == Decode("\u00AD«¼½", ""))
				{
					result.___xxx_x___x_xx_xx____xx.Name =
						BigEndianReader.ReadString(_reader, column.Length);
				}
				else if (column.Name.ToUpper() == Decode("\u0099³\u00AD®¢´JBW[um{\u007Fp\u0001", ""))
				{
					((____x_xx_xx__xxxx___x_._x____xxxx_x__x__xxx_x__)
					 result.___xxx_x___x_xx_xx____xx).CreationDateTime =
						BigEndianReader.ReadDateTime(_reader);
				}
				else if (column.Name.ToUpper() == Decode("£½AKCZXjlx{~\u0012\u0004\u001B\u0015&($2*ÌÁÖ", ""))
				{
					((____x_xx_xx__xxxx___x_._x____xxxx_x__x__xxx_x__)
					 result.___xxx_x___x_xx_xx____xx).ModificationDateTime =
						BigEndianReader.ReadDateTime(_reader);
				}
				else if (column.Name.ToUpper() == Decode("", "A\n XÉ1\u0019lÂk"))
				{
					((____x_xx_xx__xxxx___x_._x____xxxx_x__x__xxx_x__)
					 result.___xxx_x___x_xx_xx____xx).SyncUpdateDateTime =
						BigEndianReader.ReadDateTime(_reader);
				}
				else if (column.Name.ToUpper() == Decode("¾OUIZHwo\u007F|~\u0012\u0008\0\u0012/,", ";¥v¡XD]VXV"))
				{
					result.___xxx_x___x_xx_xx____xx.ForgottenDateTime =
						BigEndianReader.ReadDateTime(_reader);
				}
				else if (column.Name.ToUpper() == Decode("", "\u0094É1 a7j"))
				{
					result._xx_x_xxx_xx_x_x_x_x_xxx =
						BigEndianReader.ReadDateTime(_reader);
				}
				else if (column.Name.ToUpper() == Decode("", ""))
				{
					result.___xxx_x___x_xx_xx____xx.ActivationDateTime =
						BigEndianReader.ReadDateTime(_reader);
				}
				else if (column.Name.ToUpper() ==
				         Decode(
				                "95ÍÁÂÕÐâäòò\u0081\u0088\u0084\u009E\u0091«¨²®G]YZ[",
				                ""))
				{
					result.___xxx_x___x_xx_xx____xx.LinksModificationDateTime =
						BigEndianReader.ReadDateTime(_reader);
				}
				else if (column.Name.ToUpper() == Decode("", "Gøö\u0083<Ðñ\u0095"))
				{
					result.___xxx_x___x_xx_xx____xx.ACType =
						BigEndianReader.ReadInt32(_reader);
				}
				else if (column.Name.ToUpper() == Decode("", ""))
				{
					// This Kind property is separate from the local kind above, which only feeds
					// the object built after the loop.
					result.___xxx_x___x_xx_xx____xx.Kind =
						_x_____x__x_xx_xxx_xxx(BigEndianReader.ReadInt32(_reader));
				}
				else if (column.Name.ToUpper() == Decode("", "\u0005\u00A0~\u009D7ô"))
				{
					// Only whether the string is empty matters. Its content is thrown away, but
					// reading it still moves the stream past the column.
					if (!string.IsNullOrEmpty(
					                          BigEndianReader.ReadString(_reader, column.Length)))
					{
						kind =
							____x_xx_xx__xxxx___x_._____xxxxx___x__xxxx__xx
							    .Circle;
					}
				}
				else if (column.Name.ToUpper() == Decode("èêðü\u008C", "Ëúyd6Rç\u0001\u0090·\u0086\nÂd"))
				{
					result.___xxx_x___x_xx_xx____xx.Label =
						BigEndianReader.ReadString(_reader, column.Length);
				}
				else if (column.Name.ToUpper() == Decode("", "á0¼û\u00856}"))
				{
					// The converted value goes to one of two color properties depending on the
					// flag. The other property is not touched by this record.
					if (_useSecondaryColor)
					{
						result.___xxx_x___x_xx_xx____xx.
						       ___xxx___x_xxx__x_x__x =
							___x___x___xxxx_x_xx(BigEndianReader.ReadInt32(_reader));
					}
					else
					{
						result.___xxx_x___x_xx_xx____xx.
						       _x___x_____x_xxxx_x_xx_x =
							___x___x___xxxx_x_xx(BigEndianReader.ReadInt32(_reader));
					}
				}
				else if (column.Name.ToUpper() == Decode("", "\u000C{OF¿"))
				{
					// Any positive integer counts as true. Zero and negative values count as
					// false.
					result._xxxx_x_______xxx__xx__ =
						BigEndianReader.ReadInt32(_reader) >
						0;
				}
				else if (column.Name.ToUpper() == Decode("\u001C'.<>ÆÀÓØÐõíçò", ""))
				{
					// These columns are matched by name but skipped by width, the same as
					// unmatched columns.
					SkipValue(column, _reader);
				}
				else if (column.Name.ToUpper() == Decode("\u0098£ª¸²ºJLV^n", ""))
				{
					SkipValue(column, _reader);
				}
				else if (column.Name.ToUpper() == Decode("", ""))
				{
					SkipValue(column, _reader);
				}
				else
				{
					SkipValue(column, _reader);
				}
			}

			// When the Id still equals the empty Guid after the loop, because its column was null,
			// missing or produced no Guid, the record gives null rather than a half-filled entity.
			if (((____x_xx_xx__xxxx___x_.__x_x_x________x__x____)
			     result.___xxx_x___x_xx_xx____xx).Id == default(Guid))
				return null;

			// When no modification time was read, the field is still DateTime.MinValue and the
			// creation time is copied in. A record that has only a creation time therefore reports
			// the same time for both.
			if (((____x_xx_xx__xxxx___x_._x____xxxx_x__x__xxx_x__)
			     result.___xxx_x___x_xx_xx____xx).ModificationDateTime ==
			    DateTime.MinValue)
			{
				((____x_xx_xx__xxxx___x_._x____xxxx_x__x__xxx_x__)
				 result.___xxx_x___x_xx_xx____xx).ModificationDateTime =
					((____x_xx_xx__xxxx___x_._x____xxxx_x__x__xxx_x__)
					 result.___xxx_x___x_xx_xx____xx).CreationDateTime;
			}

			// Built after the loop because kind and the boolean field come from columns that can
			// appear anywhere in the record.
			result.___xxx_x___x_xx_xx____xx.
			       ___x_x_xxx_x_xxx____x___ =
				new ____x_xx_xx__xxxx___x_._xxx_xxxxx__xxx__xxxx___._____xxxxxx_x_xxxx_xxx(
				                             kind,
				                             "", 0, result._xxxx_x_______xxx__xx__, false, 0,
				                             (string)null);

			return result;
		}

		/// <summary>
		/// Reads one link record. It follows the same flag-then-value walk and the same null and
		/// date rules as the entity reader.
		/// </summary>
		public _x___xx_x__xx_______xx_x __x_xxxxxxxx__x_xx__xx_x(Guid
		                                                         brainId)
		{
			_x___xx_x__xx_______xx_x result =
				new _x___xx_x__xx_______xx_x();
			result._x___xx__x_xx_xxxx_xxx_x =
				new ____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x();

			foreach (Column column in _columns)
			{
				if (BigEndianReader.ReadInt16(_reader) == 0)
				{
					SkipValue(column, _reader);
				}
				else if (column.Name.ToUpper() == Decode("ßÙ", "NLè\u0013£Á\u0011¬'U0\r\u0083!=8A"))
				{
					result.___xxx_x_xxxxx_x_xx_x__x =
						BigEndianReader.ReadInt32(_reader);
				}
				else if (column.Name.ToUpper() == Decode("\u001A1\"6", "¶\u008AÎM\u008D3>õ"))
				{
					((____x_xx_xx__xxxx___x_.__x_x_x________x__x____)
					 result._x___xx__x_xx_xxxx_xxx_x).Id =
						BigEndianReader.ReadGuid(brainId, _reader, column.Length);
				}
				else if (column.Name.ToUpper() == Decode("Vbl", "ñÞ\u001C2ðjOi"))
				{
					result.___xxxxxx_xxxx___x_xx__x =
						BigEndianReader.ReadInt32(_reader);
				}
				else if (column.Name.ToUpper() == Decode("ÂÖÛ", "¢úÌ!iI\u00064Ljþ\u0083"))
				{
					result.__xxx__xxx_x__xxxx___x_ =
						BigEndianReader.ReadInt32(_reader);
				}
				else if (column.Name.ToUpper() == Decode("\u000E\u0006\u001E#=980ÁÍÇßõáâó", "&Z0\u009C\u0097R"))
				{
					((____x_xx_xx__xxxx___x_._x____xxxx_x__x__xxx_x__)
					 result._x___xx__x_xx_xxxx_xxx_x).CreationDateTime
						= BigEndianReader.ReadDateTime(_reader);
				}
				else if (column.Name.ToUpper() == Decode("IDVPfnmth\n\u0005\u001F\u001C\u001E2( 2ÏÌ", "´ê\u000FU\u0087uF"))
				{
					((____x_xx_xx__xxxx___x_._x____xxxx_x__x__xxx_x__)
					 result._x___xx__x_xx_xxxx_xxx_x).ModificationDateTime
						= BigEndianReader.ReadDateTime(_reader);
				}
				else if (column.Name.ToUpper() == Decode("", "Ï\u0011~*>"))
				{
					((____x_xx_xx__xxxx___x_._x____xxxx_x__x__xxx_x__)
					 result._x___xx__x_xx_xxxx_xxx_x).SyncUpdateDateTime =
						BigEndianReader.ReadDateTime(_reader);
				}
				else if (column.Name.ToUpper() == Decode("", "ÉRÅÂ\u008C\r·kÕ"))
				{
					result.__x__xxxx__xxxx_x_____ =
						BigEndianReader.ReadDateTime(_reader);
				}
				else if (column.Name.ToUpper() == Decode("", "DÀg¶Ó&®"))
				{
					SkipValue(column, _reader);
				}
				else if (column.Name.ToUpper() == Decode("KZDNN`", ""))
				{
					// The raw integer is mapped to a Kind by _x_xx__x__xxxx___x_x_x__. Relation
					// and Meaning below are each mapped by their own method in the same way.
					result._x___xx__x_xx_xxxx_xxx_x.Kind = _x_xx__x__xxxx___x_x_x__(
					 BigEndianReader.ReadInt32(_reader));
				}
				else if (column.Name.ToUpper() == Decode("ÜÖô", "\u001BHßUº·\u0092µ3\u0099Õ"))
				{
					result._x___xx__x_xx_xxxx_xxx_x.Relation = _xxxxx___xx_____xxx__(
					 BigEndianReader.ReadInt32(_reader));
				}
				else if (column.Name.ToUpper() == Decode("", "¹nz\u008Cö"))
				{
					result._x_x___xxx_x_xxx_x_xx_xx =
						BigEndianReader.ReadInt32(_reader);
				}
				else if (column.Name.ToUpper() == Decode("ÍÂÏÛÕíí", "9Û£Ç:x\u0011\u0091"))
				{
					result._x___xx__x_xx_xxxx_xxx_x.Meaning =
						_xxx_x_xx_xxxxxxxx___xxx(
						                         BigEndianReader.ReadInt32(_reader));
				}
				else if (column.Name.ToUpper() == Decode("¤¦¸¶QUC_", "ÀìóG`"))
				{
					result.______x__xx__xx_xxxxx__ =
						BigEndianReader.ReadInt32(_reader);
				}
				else if (column.Name.ToUpper() == Decode("FN[X", "\u009D;`Î_À"))
				{
					result._x___xx__x_xx_xxxx_xxx_x.Name =
						BigEndianReader.ReadString(_reader, column.Length);
				}
				else if (column.Name.ToUpper() == Decode("", ""))
				{
					result._x___xx__x_xx_xxxx_xxx_x.
					       ____x__xxxx_x_x_xxx_xx_ =
						___x___x___xxxx_x_xx(BigEndianReader.ReadInt32(_reader));
				}
				else if (column.Name.ToUpper() == Decode("", "¶Ò4\u0084N´z \u0099\u0003JFÛþ"))
				{
					result._x___xx__x_xx_xxxx_xxx_x.Thickness =
						BigEndianReader.ReadInt32(_reader);
				}
				else if (column.Name.ToUpper() == Decode("", "~¶\u001ANµ}"))
				{
					result.___x__xxx_xxxxx_x__x =
						BigEndianReader.ReadInt32(_reader);
				}
				else if (column.Name.ToUpper() == Decode("\u0005\u000C\u0017\u0013'-941ËÜÒÎé", "\tgöÞ"))
				{
					SkipValue(column, _reader);
				}
				else if (column.Name.ToUpper() == Decode("@KRPZbcuv\u0007", ";¾2Öá\\\u0017ú´"))
				{
					SkipValue(column, _reader);
				}
				else if (column.Name.ToUpper() == Decode("\u0099\u00A0«§³¹FC_Us", ""))
				{
					SkipValue(column, _reader);
				}
				else if (column.Name.ToUpper() == Decode("©°»HBJATjizvz\u0015\u001E", "ò[\u001E~¸ª\u0001"))
				{
					SkipValue(column, _reader);
				}
				else
				{
					SkipValue(column, _reader);
				}
			}

			// A link whose Id is still the empty Guid after the loop is dropped as null.
			if (((____x_xx_xx__xxxx___x_.__x_x_x________x__x____)
			     result._x___xx__x_xx_xxxx_xxx_x).Id == default(Guid))
				return null;

			if (((____x_xx_xx__xxxx___x_._x____xxxx_x__x__xxx_x__)
			     result._x___xx__x_xx_xxxx_xxx_x).ModificationDateTime ==
			    DateTime.MinValue)
			{
				((____x_xx_xx__xxxx___x_._x____xxxx_x__x__xxx_x__)
				 result._x___xx__x_xx_xxxx_xxx_x).ModificationDateTime =
					((____x_xx_xx__xxxx___x_._x____xxxx_x__x__xxx_x__)
					 result._x___xx__x_xx_xxxx_xxx_x).CreationDateTime;
			}

			return result;
		}

		/// <summary>
		/// Reads a record that carries two integers. Both fields start at -1 so a null or missing
		/// column remains visible to the caller.
		/// </summary>
		public __xx___xx____xx_x__ ____x_xxxx_x_x__xxxxxx_()
		{
			__xx___xx____xx_x__ result = new __xx___xx____xx_x__();
			result._____x__x_xx_xxxxx_xxx = -1;
			result._x_x_x__x_x_x_xx_x_x__x = -1;

			foreach (Column column in _columns)
			{
				if (BigEndianReader.ReadInt16(_reader) == 0)
				{
					SkipValue(column, _reader);
				}
				else if (column.Name.ToUpper() == Decode("df{dd\r\u000F", "\u0006ãjÌ\n"))
				{
					result._x_x_x__x_x_x_xx_x_x__x =
						BigEndianReader.ReadInt32(_reader);
				}
				else if (column.Name.ToUpper() == Decode("", "I*Gp¹\u0086ªÁÄV6"))
				{
					result._____x__x_xx_xxxxx_xxx =
						BigEndianReader.ReadInt32(_reader);
				}
				else
				{
					SkipValue(column, _reader);
				}
			}

			return result;
		}

		/// <summary>
		/// Closes the reader and its file. The field keeps the closed reader, so record readers
		/// must not run again until another table is opened.
		/// </summary>
		public void _xxxx___xxx_xx___xx__xx()
		{
			if (_reader != null)
			{
				_reader.Close();
			}
		}

		/// <summary>
		/// Reads one record describing a file-like entity: its Id, name, dates, type, location,
		/// length and format. The location and type are then adjusted in three steps after the
		/// loop.
		/// </summary>
		public _x____xxxx__xx__x___ __xxxx___x___x_xxxxx_x__(Guid
		                                                     brainId)
		{
			_x____xxxx__xx__x___ result =
				new _x____xxxx__xx__x___();
			result._xxxxx_x__x_x_xxx__xx__x =
				new ____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____();

			foreach (Column column in _columns)
			{
				if (BigEndianReader.ReadInt16(_reader) == 0)
				{
					SkipValue(column, _reader);
				}
				else if (column.Name.ToUpper() == Decode("\u0085\u0097", "\u0003idû¢+ìd¡¢&"))
				{
					result.___x_xxx_xx_xxxxxxxx_ =
						BigEndianReader.ReadInt32(_reader);
				}
				else if (column.Name.ToUpper() == Decode("", "½Îû½Á,\u001B\u009BÓ"))
				{
					((____x_xx_xx__xxxx___x_.__x_x_x________x__x____)
					 result._xxxxx_x__x_x_xxx__xx__x).Id =
						BigEndianReader.ReadGuid(brainId, _reader, column.Length);
				}
				else if (column.Name.ToUpper() == Decode("awp\u0001", "\u0002\u000CGÙ\u0080:"))
				{
					result._xxxxx_x__x_x_xxx__xx__x.Name =
						BigEndianReader.ReadString(_reader, column.Length);
				}
				else if (column.Name.ToUpper() == Decode("\u001F1/0,6ÉÃÐÚöìäþó\u0080", ""))
				{
					((____x_xx_xx__xxxx___x_._x____xxxx_x__x__xxx_x__)
					 result._xxxxx_x__x_x_xxx__xx__x).CreationDateTime =
						BigEndianReader.ReadDateTime(_reader);
				}
				else if (column.Name.ToUpper() == Decode("", "ò\u0006²¨òEL."))
				{
					((____x_xx_xx__xxxx___x_._x____xxxx_x__x__xxx_x__)
					 result._xxxxx_x__x_x_xxx__xx__x).ModificationDateTime =
						BigEndianReader.ReadDateTime(_reader);
				}
				else if (column.Name.ToUpper() ==
				         Decode(
				                "¦®¢°±KO[_idoau\u000C\u0004\u0015\u0019\u000B#9=6Ç", ""))
				{
					result._xxxxx_x__x_x_xxx__xx__x.FileModificationDateTime =
						BigEndianReader.ReadDateTime(_reader);
				}
				else if (column.Name.ToUpper() == Decode("\\Zjh`~\u0006\r\u0011\u0003\u001B1%>?", "îÆ¯²Ô"))
				{
					result._xxx__xx__xxxxxxx____xx =
						BigEndianReader.ReadDateTime(_reader);
				}
				else if (column.Name.ToUpper() == Decode("", "G®YzÜÉúñû"))
				{
					((____x_xx_xx__xxxx___x_._x____xxxx_x__x__xxx_x__)
					 result._xxxxx_x__x_x_xxx__xx__x).SyncUpdateDateTime =
						BigEndianReader.ReadDateTime(_reader);
				}
				else if (column.Name.ToUpper() == Decode("\u009E²¹µ¸KGTVKrtd~", "A¬ù÷\u001Cº"))
				{
					result._xxxxx_x__x_x_xxx__xx__x.Type = _xx____x__xx_______xx___(
					 BigEndianReader.ReadInt32(_reader));
				}
				else if (column.Name.ToUpper() == Decode("ÞÖãæúüó\u008D", ""))
				{
					result.___xx_x__x_x___xx_xx_x_x =
						BigEndianReader.ReadString(_reader, column.Length);
					// Backslashes become forward slashes before the path is passed on, so
					// a\b\c.txt becomes a/b/c.txt.
					result.___xx_x__x_x___xx_xx_x_x =
						result.___xx_x__x_x___xx_xx_x_x.Replace('\\',
						                                        '/');
					// Location is derived from the normalised path by _x__x_x__x__xxxx__x___. The
					// raw path is also kept in its own field.
					result._xxxxx_x__x_x_xxx__xx__x.Location =
						_x__x_x__x__xxxx__x___(result.___xx_x__x_x___xx_xx_x_x,
						                       null);
				}
				else if (column.Name.ToUpper() == Decode("", "È¹\u009DsÅ"))
				{
					result._xxxxx_x__x_x_xxx__xx__x.DataLength =
						BigEndianReader.ReadInt32(_reader);
				}
				else if (column.Name.ToUpper() == Decode("\u0092\u0094°¤±£", "°_7\u008Dú>="))
				{
					result._xxxxx_x__x_x_xxx__xx__x.Format =
						BigEndianReader.ReadString(_reader, column.Length);
				}
				else
				{
					SkipValue(column, _reader);
				}
			}

			// A record whose Id is still the empty Guid gives null, before any location or type
			// adjustment runs.
			if (((____x_xx_xx__xxxx___x_.__x_x_x________x__x____)
			     result._xxxxx_x__x_x_xxx__xx__x).Id == default(Guid))
			{
				return null;
			}

			// For File entries that have a location, everything up to and including the first
			// separator is removed, so a/b/c.txt becomes b/c.txt. A location with no separator
			// stays whole, because IndexOfAny returns -1 and adding one gives 0.
			if (result._xxxxx_x__x_x_xxx__xx__x.Type ==
			    ____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x.File
			    &&
			    result._xxxxx_x__x_x_xxx__xx__x.Location !=
			    null)
			{
				int start = result._xxxxx_x__x_x_xxx__xx__x.
				                   Location.
				                   IndexOfAny(
				                              new char[]
				                              	{
				                              		'/',
				                              		'\\'
				                              	}) + 1;
				string fileName = result._xxxxx_x__x_x_xxx__xx__x.Location.Substring(
				 start);
				result._xxxxx_x__x_x_xxx__xx__x.Location = fileName;
			}

			// One particular Format value, produced by Decode, relabels the type: File becomes
			// Executable and Folder becomes Web. Every other type is left as read.
			if (result._xxxxx_x__x_x_xxx__xx__x.Format ==
			    Decode("\u009B¯¿±¸WECA", "ú7æÆT\u0087L\u000C"))
			{
				if (result._xxxxx_x__x_x_xxx__xx__x.Type == ____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x.File)
				{
					result._xxxxx_x__x_x_xxx__xx__x.Type = ____x_xx_xx__xxxx___x_.
						__xxx_xx_x_x_xx_x____x_x.Executable;
				}
				else if (result._xxxxx_x__x_x_xxx__xx__x.Type == ____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x.Folder)
				{
					result._xxxxx_x__x_x_xxx__xx__x.Type = ____x_xx_xx__xxxx___x_.
						__xxx_xx_x_x_xx_x____x_x.Web;
				}
			}

			// Modification time falls back to creation time when none was read, as in the other
			// readers.
			if (((____x_xx_xx__xxxx___x_._x____xxxx_x__x__xxx_x__)
			     result._xxxxx_x__x_x_xxx__xx__x).ModificationDateTime ==
			    DateTime.MinValue)
			{
				((____x_xx_xx__xxxx___x_._x____xxxx_x__x__xxx_x__)
				 result._xxxxx_x__x_x_xxx__xx__x).ModificationDateTime =
					((____x_xx_xx__xxxx___x_._x____xxxx_x__x__xxx_x__)
					 result._xxxxx_x__x_x_xxx__xx__x).CreationDateTime;
			}

			return result;
		}

		/// <summary>
		/// Collects integers embedded in the names of matching files directly in the folder.
		/// Directory.GetFiles returns full paths, so the number is found by searching for a marker
		/// rather than at a fixed offset.
		/// </summary>
		public HashSet<int> ___x_x_xxx_xxxx__x_x_xx_()
		{
			string[] files = Directory.GetFiles(
			 _folder, Decode("", "\u0087oÇÓÍ"), SearchOption.TopDirectoryOnly);

			HashSet<int> numbers = new HashSet<int>();

			foreach (string file in files)
			{
				// The 13 added to the marker's index steps past the marker, which is 13 characters
				// long.
				string text =
					file.Substring(
					               file.IndexOf(Decode("¿L]B^[v\u0001qu\u0005\u0011b", "")) + 13);
				// The number runs up to where the second marker begins.
				text = text.Substring(0, text.IndexOf(Decode(
				 "\u000EDBW", "HØ\u0096h\u001B\u001EìèÄ")));
				int number;
				// Names whose middle part is not an integer are ignored, and the set drops
				// duplicate numbers.
				if (int.TryParse(text, out number))
				{
					numbers.Add(number);
				}
			}

			return numbers;
		}

		/// <summary>
		/// Reads another file-like record that carries only an Id, a number and dates. It uses the
		/// same null and date rules as the other readers.
		/// </summary>
		public _x____xxxx__xx__x___ _x__x__x__x__xxx_xx_x___(Guid
		                                                     brainId)
		{
			_x____xxxx__xx__x___ result =
				new _x____xxxx__xx__x___();
			result._xxxxx_x__x_x_xxx__xx__x =
				new ____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____();

			foreach (Column column in _columns)
			{
				if (BigEndianReader.ReadInt16(_reader) == 0)
				{
					SkipValue(column, _reader);
				}
				else if (column.Name.ToUpper() == Decode("ýÿ", ""))
				{
					result.___x_xxx_xx_xxxxxxxx_ =
						BigEndianReader.ReadInt32(_reader);
				}
				else if (column.Name.ToUpper() == Decode("ÌÇÐä", "_\u0015;Ûx¤ ôt3«\u007FÈ½"))
				{
					((____x_xx_xx__xxxx___x_.__x_x_x________x__x____)
					 result._xxxxx_x__x_x_xxx__xx__x).Id =
						BigEndianReader.ReadGuid(brainId, _reader, column.Length);
				}
				else if (column.Name.ToUpper() == Decode("", "¥\u0095\u0086n\nÏÙ]Ò"))
				{
					((____x_xx_xx__xxxx___x_._x____xxxx_x__x__xxx_x__)
					 result._xxxxx_x__x_x_xxx__xx__x).CreationDateTime =
						BigEndianReader.ReadDateTime(_reader);
				}
				else if (column.Name.ToUpper() == Decode("", ""))
				{
					((____x_xx_xx__xxxx___x_._x____xxxx_x__x__xxx_x__)
					 result._xxxxx_x__x_x_xxx__xx__x).ModificationDateTime =
						BigEndianReader.ReadDateTime(_reader);
				}
				else if (column.Name.ToUpper() == Decode("trr\0\u0018\u0016\u001E%);3)ÍÆ×",
				                                         "÷pg`\u008Cò(X"))
				{
					result._xxx__xx__xxxxxxx____xx =
						BigEndianReader.ReadDateTime(_reader);
				}
				else if (column.Name.ToUpper() == Decode("\n9)- ,ÇËÅÝÛçùñï\u008B\u0084\u0095",
				                                         ":\u008E8XXau¹"))
				{
					((____x_xx_xx__xxxx___x_._x____xxxx_x__x__xxx_x__)
					 result._xxxxx_x__x_x_xxx__xx__x).SyncUpdateDateTime =
						BigEndianReader.ReadDateTime(_reader);
				}
				else
				{
					SkipValue(column, _reader);
				}
			}

			if (((____x_xx_xx__xxxx___x_.__x_x_x________x__x____)
			     result._xxxxx_x__x_x_xxx__xx__x).Id == default(Guid))
				return null;

			if (((____x_xx_xx__xxxx___x_._x____xxxx_x__x__xxx_x__)
			     result._xxxxx_x__x_x_xxx__xx__x).ModificationDateTime ==
			    DateTime.MinValue)
			{
				((____x_xx_xx__xxxx___x_._x____xxxx_x__x__xxx_x__)
				 result._xxxxx_x__x_x_xxx__xx__x).ModificationDateTime =
					((____x_xx_xx__xxxx___x_._x____xxxx_x__x__xxx_x__)
					 result._xxxxx_x__x_x_xxx__xx__x).CreationDateTime;
			}

			return result;
		}

		/// <summary>
		/// Reads a whole numbered file as text. The name is a prefix from Decode, the number in its
		/// default ToString form and a suffix from Decode. File.ReadAllText uses a byte order mark
		/// when one is present and otherwise reads UTF-8.
		/// </summary>
		public string _xx__xx__xxx__x__xx_x__(int number)
		{
			return File.ReadAllText(Path.Combine(_folder,
			                                     Decode("\u009B«¸¡³GZ=UQau\u001E", "¿qp=ñö·#K\\Hdl\u0001") +
			                                     number.ToString() +
			                                     Decode("m)=:", "")));
		}

		public ____x_xx_xx__xxxx___x_._x_xx_xx_xx_xx__x__x_x_ ___xx____x_x__x__xx_x___(Guid
		                                                                                brainId)
		{
			// Nullable locals record whether each of the two needed columns actually held a value
			// in this record.
			Guid? id = null;
			DateTime? creationTime = null;

			foreach (Column column in _columns)
			{
				if (BigEndianReader.ReadInt16(_reader) == 0)
				{
					SkipValue(column, _reader);
				}
				else if (column.Name.ToUpper() == Decode("\u001F\u0019", "\u0090)£ø,\u0081"))
				{
					// These matched columns are skipped by width. Their values are never needed
					// here.
					SkipValue(column, _reader);
				}
				else if (column.Name.ToUpper() == Decode("@[Q^Plh", ""))
				{
					SkipValue(column, _reader);
				}
				else if (column.Name.ToUpper() == Decode("", "\u0007N+?Ñ_ÁµQ(ð.2"))
				{
					// A present Id column counts as found even when the helper returns the empty
					// Guid. The readers above test the Id against default instead.
					id =
						new Guid?(
							BigEndianReader.ReadGuid(brainId, _reader, column.Length));
				}
				else if (column.Name.ToUpper() == Decode("", ""))
				{
					creationTime =
						new DateTime?(
							BigEndianReader.ReadDateTime(_reader));
				}
				else
				{
					SkipValue(column, _reader);
				}
			}

			// An object is built only when both values were present. The creation time is then
			// also used as the modification time. Otherwise the record gives null.
			if (id.HasValue && creationTime.HasValue)
			{
				____x_xx_xx__xxxx___x_._x_xx_xx_xx_xx__x__x_x_
					result = new ____x_xx_xx__xxxx___x_._x_xx_xx_xx_xx__x__x_x_();
				((____x_xx_xx__xxxx___x_.__x_x_x________x__x____)
				 result).Id = id.Value;
				((____x_xx_xx__xxxx___x_._x____xxxx_x__x__xxx_x__)
				 result).CreationDateTime = creationTime.Value;
				((____x_xx_xx__xxxx___x_._x____xxxx_x__x__xxx_x__)
				 result).ModificationDateTime = creationTime.Value;
				return result;
			}

			return null;
		}

		/// <summary>
		/// Fills the given attribute in place and returns the same instance, so the caller's object
		/// and the return value are one and the same.
		/// </summary>
		public JavaAttribute ____xx____x___x_x_xxxx_xAttribute(JavaAttribute attribute)
		{
			foreach (Column column in _columns)
			{
				if (BigEndianReader.ReadInt16(_reader) == 0)
				{
					SkipValue(column, _reader);
				}
				else if (column.Name.ToUpper() == Decode("", "Ýï\u0092ZÄ\u0099"))
				{
					attribute.___xxxx__x___x_xx_x_xx =
						BigEndianReader.ReadInt32(_reader);
				}
				else if (column.Name.ToUpper() == Decode("", ""))
				{
					attribute._x_xxxxx__x____xx_x__xxx =
						BigEndianReader.ReadInt32(_reader);
				}
				else if (column.Name.ToUpper() == Decode("", "CÔãÊÀT\u0017x\u00919"))
				{
					// How the value column is read depends on the attribute's runtime type: a date
					// for the first type, a string the length of the column for the second, and an
					// eight-byte double for the third.
					if ((object)attribute is ___x_x_xx_xx__x____x__x_)
					{
						((object)attribute as ___x_x_xx_xx__x____x__x_).___x____x__xx__xx___x_x
							=
								new DateTime?(
									BigEndianReader.ReadDateTime(_reader));
					}
					else if ((object)attribute is ___xxx_xx_xxx_xxx_x___x)
					{
						((object)attribute as ___xxx_xx_xxx_xxx_x___x).__xx__xxx_x___xxx_____
							= BigEndianReader.ReadString(_reader, column.Length);
					}
					else if ((object)attribute is ____xx_xxxx_xx_xxx___x__)
					{
						((object)attribute as ____xx_xxxx_xx_xxx___x__).
						                                               _xxx_x_x_x_x__xxxx_x_xx
							= BigEndianReader.ReadDouble(_reader);
					}
				}
				else
				{
					SkipValue(column, _reader);
				}
			}

			return attribute;
		}


		/// <summary>
		/// Builds the path and returns its FileInfo only when the file exists. Otherwise it logs
		/// the missing path and throws, so callers never get an absent file.
		/// </summary>
		private FileInfo GetExistingFile(string folder, string fileName)
		{
			string path = Path.Combine(folder, fileName);
			var file = new FileInfo(path);
			if (!file.Exists)
			{
				_x___xxxxx__xx_.__x_xxx______x____xxxxx_(
				                                         WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
				                                                                                                                                           Decode(
				                                                                                                                                                  "i%)><@\u0001\u0007\u0019\u0019£äþì¿ÀÂÁÕ¦é±£äÅ\u0097Ã\u0087",
				                                                                                                                                                  "£Á2¥ê\u0007qOµ"),
				                                                                                                                                           new object[] {path}),
				                                         481);
				throw new Exception(___x__xx_x___xxx_x__xxx_._x_xx___x_x___x_x__xxx_x(
				                                                                      Decode(
				                                                                             "¾\u0093vbfo\u000ClBEQ7\u000E!;\u0008\u0006&\u0018\u001BëÆûêÓÎÀÒ",
				                                                                             ""),
				                                                                      0,
				                                                                      false));
			}

			return file;
		}

		/// <summary>
		/// Reads the header: a big-endian 32-bit column count followed by that many column entries,
		/// in file order.
		/// </summary>
		private List<Column> ReadColumns(BinaryReader reader)
		{
			var columns = new List<Column>();
			try
			{
				int count = BigEndianReader.ReadInt32(reader);
				for (int i = 0; i < count; i++)
				{
					columns.Add(
					            Column.Read(
					                        reader));
				}
			}
			catch (Exception ex)
			{
				_x___xxxxx__xx_.__x_xxx______x____xxxxx_(
				                                         WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
				                                                                                                                                           Decode("\u009FÛ\u008F", ""),
				                                                                                                                                           new object[] {ex}), 497);
				if (Debugger.IsAttached)
					throw;
				return null;
			}
			return columns;
		}

		/// <summary>
		/// Adds up, for each column, the two-byte presence flag plus the value width for its type
		/// code. Example: an integer, a text column of length 20 and a timestamp give (2 + 4) + (2
		/// + 20) + (2 + 8) = 38.
		/// </summary>
		private int GetRecordSize(List<Column> columns)
		{
			int size = 0;
			foreach (Column column in columns)
			{
				// Every column carries the flag whether or not it holds a value, which is why
				// skipped and null columns still count.
				size += 2;
				switch (column.DataType)
				{
					case 4:
						size += 4;
						break;
					case 1:
						size += column.Length;
						break;
					case 12:
						size += column.Length;
						break;
					case 8:
					case 93:
						size += 8;
						break;
					// Codes -1 and 2005 take up only their flag inside the record.
					case -1:
						break;
					case -5:
						size += 4;
						break;
					case 2005:
						break;
					// An unknown type code is logged, and the whole table's width is reported as
					// -1.
					default:
						_x___xxxxx__xx_._x_x__xxx_x_xxx_____xxxx(
						                                         WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
						                                                                                                                                           Decode(
						                                                                                                                                                  "éÞÔÊ«£ô\u00A0Ò\u0094Ð\u009E\u008D&lz;WGCBN5#!.\u0004\u000CO\u0002\u0004ôî¨¹Û\u0096Ó",
						                                                                                                                                                  "\u000C»Å\u001D¨ª\u009A ®F"),
						                                                                                                                                           new object[]
						                                                                                                                                           	{
						                                                                                                                                           		column.Name.ToUpper(),
						                                                                                                                                           		column.DataType
						                                                                                                                                           	}), 536);
						return -1;
				}
			}
			return size;
		}

		/// <summary>
		/// Moves past one column value using the same widths as GetRecordSize, one for one. A
		/// change to either switch must be made in both, or record boundaries stop lining up.
		/// </summary>
		private void SkipValue(Column column,
		                       BinaryReader reader)
		{
			switch (column.DataType)
			{
				case 4:
					reader.BaseStream.Position += 4L;
					break;
				case 1:
					reader.BaseStream.Position += column.Length;
					break;
				case 12:
					reader.BaseStream.Position += column.Length;
					break;
				case 8:
				case 93:
					reader.BaseStream.Position += 8L;
					break;
				case -1:
					break;
				case -5:
					reader.BaseStream.Position += 4L;
					break;
				case 2005:
					break;
				// An unknown type is logged and the stream position is left where it is.
				default:
					_x___xxxxx__xx_._x_x__xxx_x_xxx_____xxxx(
					                                         WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
					                                                                                                                                           Decode("",
					                                                                                                                                                  "}þòdv\u00A0\u000E"),
					                                                                                                                                           new object[]
					                                                                                                                                           	{
					                                                                                                                                           		column.Name.ToUpper(),
					                                                                                                                                           		column.DataType
					                                                                                                                                           	}), 567);
					break;
			}
		}

		/// <summary>
		/// One entry of the table header: a name, a type code and a byte length used by text
		/// columns.
		/// </summary>
		private class Column
		{
			/// <summary>
			/// The codes match the java.sql.Types constants. The switches in GetRecordSize and
			/// SkipValue use the raw numbers rather than this enum.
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
				LongVarChar = -1,
			}

			public string Name { get; set; }

			public int DataType { get; set; }

			public int Length { get; set; }

			/// <summary>
			/// Each header entry takes 136 bytes: a 64-byte name field, another 64 bytes that are
			/// skipped, then the type code and the length as big-endian 32-bit integers.
			/// </summary>
			public static Column Read(
				BinaryReader reader)
			{
				var column = new Column
				             {
				             	Name =
				             		BigEndianReader.ReadString(
				             		                           reader, 64)
				             };
				reader.BaseStream.Position += 64L;
				column.DataType =
					BigEndianReader.ReadInt32(reader);
				column.Length =
					BigEndianReader.ReadInt32(reader);

				return column;
			}
		}

		/// <summary>
		/// Each method reads bytes in file order and reverses them before calling BitConverter,
		/// which expects the host's own byte order. The reversal is right on a little-endian host.
		/// </summary>
		private static class BigEndianReader
		{
			#region "Convertors"

			/// <summary>
			/// Returns the 16-bit value widened to int. Any nonzero flag, negative ones included,
			/// counts as present.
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

			/// <summary>
			/// The eight reversed bytes are read as an IEEE 754 double.
			/// </summary>
			public static double ReadDouble(BinaryReader reader)
			{
				byte[] bytes = reader.ReadBytes(8);
				Array.Reverse(bytes);
				return BitConverter.ToDouble(bytes, 0);
			}

			/// <summary>
			/// Reads length bytes two at a time, rounded up to an even count, and turns each pair
			/// into one UTF-16 character. NUL characters are dropped wherever they appear, not only
			/// at the end. Example: length 6 with pairs 00 41, 00 42, 00 00 gives AB.
			/// </summary>
			public static string ReadString(BinaryReader reader,
			                                int length)
			{
				var builder = new StringBuilder();
				for (int i = 0; i < length; i += 2)
				{
					byte[] bytes = reader.ReadBytes(2);
					Array.Reverse(bytes);
					char character = BitConverter.ToChar(bytes, 0);
					if (character != '\x0')
						builder.Append(character);
				}
				return builder.ToString();
			}

			/// <summary>
			/// Adds an eight-byte big-endian count of milliseconds to a base time held in a static
			/// member of the base class. Any exception is swallowed and DateTime.MinValue is
			/// returned, for example a sum outside DateTime's range, or fewer than eight bytes
			/// left, which makes BitConverter throw. The stream has still moved past whatever bytes
			/// were read.
			/// </summary>
			public static DateTime ReadDateTime(BinaryReader reader)
			{
				var dateTime = DateTime.MinValue;
				long milliseconds = 0;

				try
				{
					milliseconds = ReadInt64(reader);
					dateTime =
						_x_x_xx_xx____x_x_x_x_x.____xxxxxx________x_x.AddMilliseconds(milliseconds);
				}
				catch (Exception)
				{
				}

				return dateTime;
			}

			#endregion


			/// <summary>
			/// Trims the column text and passes it with brainId to the same helper the entity
			/// reader calls directly. The Guid returned is whatever that helper produces.
			/// </summary>
			public static Guid ReadGuid(Guid brainId,
			                            BinaryReader reader,
			                            int length)
			{
				string text =
					ReadString(reader, length).Trim();
				return WelreLio._xx_xx__xx__xxxxx_x_xx__.__xx_xxxxxxxxx_x__x__.___xxx___x___x__x_x__xx(brainId, text);
			}
		}
	}
}
