/*
 * Reads a binary table file, whose header lists typed columns and whose body holds fixed-size
 * big-endian records, and turns one record per call into note, link, data file, reference or
 * attribute objects. SetStoragePath fixes the folder. Open then reads the header into the shared
 * columns list, leaves the shared reader at the first record and computes entryCount. Each Import
 * method consumes exactly one record from that reader, so repeated calls walk the records in file
 * order. Every Import method goes through the columns in header order, reads a 2-byte presence
 * flag per column, and either decodes the value into the matching property or passes over its slot
 * with SkipValue. The nested BigEndian helpers turn raw bytes into numbers, strings, times and
 * ids, and Column describes one header entry.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using WelreLio;
using WelreLio.Sys;
using WelreLio.Sys.Text;
using WelreLio.Core.Model;
using WelreLio.Core.Diagnostics;
using WelreLio.Client;
using WelreLio.Import;
using WelreLio.Import.Java;

namespace WelreLio.Core.DataExchange.Converters {
	/// <summary>
	/// Imports data into <see cref="JavaBrain"/>.
	/// </summary>
	public class JavaBrainImporter: JavaImporterBase {
		/// <summary>
		/// Compared against each decoded character so that NUL padding is left out of strings.
		/// </summary>
		private const Char NullChar = (Char) 0;
		/// <summary>
		/// Passed to the BinaryReader, though every value here is decoded from raw bytes by the
		/// BigEndian helpers.
		/// </summary>
		private static readonly Encoding TextEncoding = Encoding.BigEndianUnicode;

		/// <summary>
		/// Shared by all Import methods; its position must sit at a record boundary before each
		/// call.
		/// </summary>
		private BinaryReader reader;
		private String storagePath;
		/// <summary>
		/// Filled by Open from the file header; its order is the order in which every record's
		/// column slots follow one another.
		/// </summary>
		private List<Column> columns;
		private Int32 entryCount;
		private Boolean useNoteModificationTimes;

		/// <summary>
		/// Sets a value indicating whether to use Notes&apos; modification times for DataFiles.
		/// </summary>
		/// <param name="value"><c>true</c> to use Notes&apos; modification times for DataFiles; otherwise, <c>false</c>.</param>
		public void SetUseNoteModificationTimes( Boolean value ) {
			// Read only by ImportNote, in the column converted with ConvertColor: when true the
			// value goes to AlternateColor instead of Color.
			useNoteModificationTimes = value;
		}

		/// <summary>
		/// Gets the entry count.
		/// </summary>
		/// <returns>The number of the records the opened data container holds.</returns>
		public Int32 GetEntryCount() {
			// Set by Open; it counts only whole records, so a partial record at the end of the
			// file is not included.
			return entryCount;
		}

		/// <summary>
		/// Sets the path to storage.
		/// </summary>
		/// <param name="location">Data location</param>
		public Boolean SetStoragePath( String location ) {
			// The location is joined with a fixed subfolder name, nothing checks that it exists,
			// and the result is always true. Open, GetFileNumbers and ReadTextFile all build paths
			// from storagePath, so this must run first.
			storagePath = Path.Combine( location, DecodeString( "\u0098phyyAFHQX", "OºÄ,À\u0005ôâW" ) );
			return true;
		}

		/// <summary>
		/// Opens the specified data storage.
		/// </summary>
		/// <param name="packetName">The name of the data container (packet) to open.</param>
		public void Open( String packetName ) {
			// Releases the reader from a previous Open before a new one takes its place.
			Close();
			// GetFile throws if the packet file, the packet name plus a fixed suffix, is missing,
			// so no reader is created in that case.
			FileInfo file = GetFile( storagePath, packetName + DecodeString( "s\u0010\t\u001E", "" ) );
			// The file is opened read-only with FileShare.Read, so other readers can still open it
			// while it is held here.
			reader = new BinaryReader( File.Open( file.FullName, FileMode.Open, FileAccess.Read, FileShare.Read ), TextEncoding );
			// ReadColumns leaves the stream right after the header, so the position taken next is
			// where the first record begins.
			columns = ReadColumns( reader );
			Int64 dataStart = reader.BaseStream.Position;
			Int32 recordSize = GetRecordSize( columns );
			// Every record has the same size, so the count is the body length divided by it,
			// truncated. Example: columns Integer, VarChar of length 20 and Timestamp give 6 + 22
			// + 10 = 38-byte records and a 4 + 3 × 136 = 412-byte header; a 1,172-byte file then
			// holds 760 / 38 = 20 entries.
			entryCount = (Int32) ( ( file.Length - dataStart ) / recordSize );
		}

		/// <summary>
		/// Imports the attribute definition record.
		/// </summary>
		/// <returns>Imported data.</returns>
		public AttributeDefinitionRecord ImportAttributeDefinition() {

			AttributeDefinitionRecord record = new AttributeDefinitionRecord();
			// Both indexes start at -1 so a caller can tell an absent or empty column from a real
			// index 0.
			record.ParentIndex = -1;
			record.Index = -1;
			foreach ( Column column in columns ) {
				// Every column slot starts with a 2-byte flag. Zero means no value, but the slot's
				// bytes still follow and must be skipped to keep the stream aligned on the next
				// column.
				if ( BigEndian.ReadInt16( reader ) == 0 ) {
					SkipValue( column, reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "", "°7\u009A%\u0090n©" ) ) {
					record.Type = ConvertAttributeType( BigEndian.ReadInt32( reader ) );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "", "\u009BÖPùhRN$@\u008BxzÄ" ) ) {
					record.ParentIndex = BigEndian.ReadInt32( reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "ÈÚÏððùó", "Äµ¡q\rä\u0082¤l\u009B}é" ) ) {
					record.Index = BigEndian.ReadInt32( reader );
					continue;
				}
				// Columns not matched above are stepped over by type, so the reader ends at the
				// start of the next record.
				SkipValue( column, reader );
			}
			return record;
		}

		/// <summary>
		/// Imports the note&apos;s <see cref="KzNote"/> object.
		/// </summary>
		/// <param name="brainId">Identifier the ids of the imported objects are derived from.</param>
		/// <returns>Imported note of <c>null</c> if there was a problem during import.</returns>
		public NoteRecord ImportNote( Guid brainId ) {

			NoteRecord record = new NoteRecord();
			record.Note = new KzNote();
			// Stays Note unless the column checked further down holds non-empty text.
			KzReferenceType referenceType = KzReferenceType.Note;
			foreach ( Column column in columns ){
				if ( BigEndian.ReadInt16( reader ) == 0 ) {
					SkipValue( column, reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "\u0083\u0095", "\u007FR\u0008ðc4·ê«" ) ) {
					record.Index = BigEndian.ReadInt32( reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "", "î¢&\u000F|o\u00952\\ß0," ) ) {
					// The trimmed text is turned into the note id with GuidUtils.FromName and
					// brainId, and is also kept as OriginalId when it already parses as a Guid.
					String text = BigEndian.ReadString( reader, column.Length ).Trim();
					record.Note.Id = GuidUtils.FromName( brainId, text );
					Guid originalId;
					if ( Guid.TryParse( text, out originalId ) ) {
						record.OriginalId = originalId;
					}
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "w\u0001\n\u000B", "^e#RÂ~ü!ç" ) ) {
					record.Note.Name = BigEndian.ReadString( reader, column.Length );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "", ")¹ª$ÒØòsæn" ) ) {
					record.Note.CreationDateTime = BigEndian.ReadDateTime( reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "xtys\u000B\u0002\u0010\u0012$ 36*ÌÃÝÞàüêâô\u0089\u008E", "Ï\u0018Æ{\u00825æ|Q" ) ) {
					record.Note.ModificationDateTime = BigEndian.ReadDateTime( reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "XKWcr~q}\u0017\u000F\u0015\u0019\u000B#9=6Ç", "åPÅ\u000F\u008DÓ" ) ) {
					record.Note.SyncUpdateDateTime = BigEndian.ReadDateTime( reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "hzn\u0004\u0005\u0005\u000C\u001A()5/ÇÝÙÚÛ", "ß\r\u0007:ÔæÔò¶v\u0093Ä\u0017" ) ) {
					record.Note.ForgottenDateTime = BigEndian.ReadDateTime( reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "\u0012\u0018(.&<ÄÃÏÁÙ÷ãüý", "×\u0007Ê¬?" ) ) {
					record.VisitDateTime = BigEndian.ReadDateTime( reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "", "ÛÉä\u0085\u0015P~ú" ) ) {
					record.Note.ActivationDateTime = BigEndian.ReadDateTime( reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "", "ç¾ÛÎ3\u0081\u0012ÙI¾" ) ) {
					record.Note.LinksModificationDateTime = BigEndian.ReadDateTime( reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "\u0019\u001C24$>", "ud^ " ) ) {
					record.Note.ACType = BigEndian.ReadInt32( reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "", "" ) ) {
					record.Note.Kind = ConvertNoteKind( BigEndian.ReadInt32( reader ) );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "#271ÖÌÀÓ", "ÏÄV\u007F/9" ) ) {
					// Only whether the text is non-empty matters; the text itself is discarded.
					if ( !String.IsNullOrEmpty( BigEndian.ReadString( reader, column.Length ) ) ) {
						referenceType = KzReferenceType.Url;
					}
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "", "" ) ) {
					record.Note.Label = BigEndian.ReadString( reader, column.Length );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "af|xl", "" ) ) {
					// When the flag is set the converted value lands in AlternateColor and Color
					// is left unset.
					if ( useNoteModificationTimes ) {
						record.Note.AlternateColor = ConvertColor( BigEndian.ReadInt32( reader ) );
					} else {
						record.Note.Color = ConvertColor( BigEndian.ReadInt32( reader ) );
					}
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "hsz\u0008\u0002\n\u001B\u00137/\";0ÓÃÀ", "" ) ) {
					// Any positive value counts as private; zero and negatives do not.
					record.IsPrivate = BigEndian.ReadInt32( reader ) > 0;
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "¦\u00AD°²GMYTQk|rn\t", "Ï§Ò\u009Bú)R\u008DG?X2" ) ) {
					// These columns are recognised but passed over the same way as unmatched ones.
					SkipValue( column, reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "´¿EEQ_nhrrr", "" ) ) {
					SkipValue( column, reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "", "" ) ) {
					SkipValue( column, reader );
					continue;
				}
				SkipValue( column, reader );
			}
			// Without an id the caller gets null; the stream has still advanced past the whole
			// record, so the next call reads the next record.
			if ( record.Note.Id == default( Guid ) ) {
				return null;
			}
			// MinValue means the column was absent, flagged empty or unreadable, since
			// ReadDateTime returns MinValue on failure, so the creation time stands in.
			if ( record.Note.ModificationDateTime == DateTime.MinValue ) {
				record.Note.ModificationDateTime = record.Note.CreationDateTime;
			}

			// The content info carries the reference type decided above and the privacy flag; the
			// other arguments are fixed.
			record.Note.ContentInfo = new KzContent.Info( referenceType, "", 0, record.IsPrivate, false, 0, null );
			return record;
		}

		/// <summary>
		/// Imports the link&apos;s <see cref="KzLink"/> object.
		/// </summary>
		/// <param name="brainId">Identifier the ids of the imported objects are derived from.</param>
		/// <returns>Imported link or <c>null</c> if there was a problem during import.</returns>
		public LinkRecord ImportLink( Guid brainId ) {

			LinkRecord record = new LinkRecord();
			record.Link = new KzLink();
			foreach ( Column column in columns ) {
				if ( BigEndian.ReadInt16( reader ) == 0 ) {
					SkipValue( column, reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "t\0", "áeÂ3ÆM" ) ) {
					record.Index = BigEndian.ReadInt32( reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "ÌÇÐä", "8<BÔäô" ) ) {
					// Link ids come from ReadGuid, so they are derived from brainId and the stored
					// text rather than parsed.
					record.Link.Id = BigEndian.ReadGuid( brainId, reader, column.Length );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "áë÷", "" ) ) {
					// FromIndex and ToIndex are stored as read; nothing here checks them against
					// other records.
					record.FromIndex = BigEndian.ReadInt32( reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "", "öTÅ²;bJ\rqV" ) ) {
					record.ToIndex = BigEndian.ReadInt32( reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "\u001A2\"/!5ÌÄÕÙËãùýö\u0087", "÷\u000F\u00AD¤Ð Æ\u0017" ) ) {
					record.Link.CreationDateTime = BigEndian.ReadDateTime( reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "", "ö7ÌÔ\r\u0093{4ù\u007F%ç" ) ) {
					record.Link.ModificationDateTime = BigEndian.ReadDateTime( reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "", "@/JXP\u0002þ`Â\u009F" ) ) {
					record.Link.SyncUpdateDateTime = BigEndian.ReadDateTime( reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "", "" ) ) {
					record.VisitDateTime = BigEndian.ReadDateTime( reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "ÙÔÑëüòî\u0089", "" ) ) {
					SkipValue( column, reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "mxf`\u0010\u0002", "¡C\u0095©õed\u0095¿LE" ) ) {
					record.Link.Kind = ConvertLinkKind( BigEndian.ReadInt32( reader ) );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "", "ú<c&·|\u009B<\u001B\u001FVw" ) ) {
					record.Link.Relation = ConvertLinkRelation( BigEndian.ReadInt32( reader ) );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "¹¤¼GN_Lc{t", ",r´\u009Du?½" ) ) {
					record.TypeIndex = BigEndian.ReadInt32( reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "6ÇÈÞÞÐâ", "" ) ) {
					record.Link.Meaning = ConvertLinkMeaning( BigEndian.ReadInt32( reader ) );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "", "" ) ) {
					record.Direction = BigEndian.ReadInt32( reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "", "" ) ) {
					record.Link.Name = BigEndian.ReadString( reader, column.Length );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "", "ÈS#s\"S¦_" ) ) {
					record.Link.Color = ConvertColor( BigEndian.ReadInt32( reader ) );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "ATjizvz\u0015\u001E", "L1ÐÆ¤\u0014" ) ) {
					record.Link.Thickness = BigEndian.ReadInt32( reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "zde{\u000B\u000B\u0007\u0012", "" ) ) {
					record.Style = BigEndian.ReadInt32( reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "", "P®\r§/" ) ) {
					SkipValue( column, reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "\u001C'.<>ÆÇÑÚÛ", "!\u0096g@\u0082" ) ) {
					SkipValue( column, reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "", "\u0017\u0086©ÚÍ«|Ë" ) ) {
					SkipValue( column, reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "", "\u001F\u0089¥;Â>" ) ) {
					SkipValue( column, reader );
					continue;
				}
				SkipValue( column, reader );
			}
			// A record that set no id is dropped as null after its bytes have been consumed.
			if ( record.Link.Id == default( Guid ) ) {
				return null;
			}
			// Same fallback as for notes: a missing or unreadable modification time takes the
			// creation time.
			if ( record.Link.ModificationDateTime == DateTime.MinValue ) {
				record.Link.ModificationDateTime = record.Link.CreationDateTime;
			}
			return record;
		}

		/// <summary>
		/// Imports the record that ties a data file to a note.
		/// </summary>
		/// <returns>Imported data.</returns>
		public DataFileLinkRecord ImportDataFileLink() {

			DataFileLinkRecord record = new DataFileLinkRecord();
			// Both indexes start at -1 so an absent column cannot be mistaken for index 0.
			record.NoteIndex = -1;
			record.FileIndex = -1;
			foreach ( Column column in columns ) {
				if ( BigEndian.ReadInt16( reader ) == 0 ) {
					SkipValue( column, reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "\n\u0018\t62;=", "Ðý\u000Fq¡\t" ) ) {
					record.FileIndex = BigEndian.ReadInt32( reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "±£ªGN\\Vggd~z", "" ) ) {
					record.NoteIndex = BigEndian.ReadInt32( reader );
					continue;
				}
				SkipValue( column, reader );
			}
			return record;
		}

		/// <summary>
		/// Closes imported <see cref="DataPacket"/>.
		/// </summary>
		public void Close() {
			// Does nothing when no packet has been opened; the field keeps the closed reader until
			// the next Open replaces it.
			if ( reader != null ) {
				reader.Close();
			}
		}

		/// <summary>
		/// Imports the data file&apos;s <see cref="KzDataFile"/> object.
		/// </summary>
		/// <param name="brainId">Identifier the ids of the imported objects are derived from.</param>
		/// <returns>Imported data file or <c>null</c> if there was a problem during import.</returns>
		public DataFileRecord ImportDataFile( Guid brainId ) {

			DataFileRecord record = new DataFileRecord();
			record.DataFile = new KzDataFile();
			foreach ( Column column in columns ) {
				if ( BigEndian.ReadInt16( reader ) == 0 ) {
					SkipValue( column, reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "\t\u0003", "" ) ) {
					record.Index = BigEndian.ReadInt32( reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "áøýÿ", "ØbxòN×\u008B¸mU" ) ) {
					// The id is derived from brainId and the trimmed text through ReadGuid.
					record.DataFile.Id = BigEndian.ReadGuid( brainId, reader, column.Length );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "\u0018\u001C).", "2M\u0083Só\u001D?Í" ) ) {
					record.DataFile.Name = BigEndian.ReadString( reader, column.Length );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "$<0=×ÃÞÖÛçùñï\u008B\u0084\u0095", "" ) ) {
					record.DataFile.CreationDateTime = BigEndian.ReadDateTime( reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "", "Òùì\u0019¹Ü:Ì#z" ) ) {
					record.DataFile.ModificationDateTime = BigEndian.ReadDateTime( reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "Zjftup\u0002\u0004\u0012\u0012!($>1ËÈÒÎäüæûø", "" ) ) {
					record.DataFile.FileModificationDateTime = BigEndian.ReadDateTime( reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "MU[[qiw~\0\u001C\n\u0002\u0014).", "" ) ) {
					record.AccessDateTime = BigEndian.ReadDateTime( reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "21!5(ÔÏÓÍåãïáù\u0097\u0083\u009C\u009D", "³©\u000Bøà¼" ) ) {
					record.DataFile.SyncUpdateDateTime = BigEndian.ReadDateTime( reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "", "" ) ) {
					record.DataFile.Type = ConvertDataFileType( BigEndian.ReadInt32( reader ) );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "\u009B\u0091¦\u00AD§³MG", "¼\u0097f\u001D/£.¨e4ØÊ\u0091" ) ) {
					// Backslashes become forward slashes before ConvertLocation, and
					// OriginalLocation keeps this normalised form.
					record.OriginalLocation = BigEndian.ReadString( reader, column.Length );
					record.OriginalLocation = record.OriginalLocation.Replace( '\\', '/' );
					record.DataFile.Location = ConvertLocation( record.OriginalLocation, null );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "", "\u0083\u0093*nÉ" ) ) {
					record.DataFile.DataLength = BigEndian.ReadInt32( reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "!!'1ÂÞ", "Íõ×Ë\u0017\u00AD£ðÛ" ) ) {
					record.DataFile.Format = BigEndian.ReadString( reader, column.Length );
					continue;
				}
				SkipValue( column, reader );
			}
			if ( record.DataFile.Id == default( Guid ) ) {
				return null;
			}
			// Internal files keep only what follows the first separator. With no separator,
			// IndexOfAny gives -1, start is 0 and the path is unchanged. Example: "store/a.txt"
			// becomes "a.txt".
			if ( record.DataFile.Type == KzDataFileType.Internal && record.DataFile.Location != null ) {
				Int32 start = record.DataFile.Location.IndexOfAny( new [] { '/', '\\' } ) + 1;
				String location = record.DataFile.Location.Substring( start );
				record.DataFile.Location = location;
			}
			// A matching format turns the type into its shortcut variant. This runs after the
			// trimming above, so internal shortcuts keep the trimmed location too.
			if ( record.DataFile.Format == DecodeString( "", "OQ2ÍÇÃ" ) ) {
				if ( record.DataFile.Type == KzDataFileType.Internal ) {
					record.DataFile.Type = KzDataFileType.InternalShortcut;
				} else if ( record.DataFile.Type == KzDataFileType.External ) {
					record.DataFile.Type = KzDataFileType.ExternalShortcut;
				}
			}
			// A missing or unreadable modification time falls back to the creation time.
			if ( record.DataFile.ModificationDateTime == DateTime.MinValue ) {
				record.DataFile.ModificationDateTime = record.DataFile.CreationDateTime;
			}
			return record;
		}

		/// <remarks>Debug only function.</remarks>
		public HashSet<Int32> GetFileNumbers() {
			String[] files;
			// Only the storage folder itself is searched, not its subfolders.
			files = Directory.GetFiles( storagePath, DecodeString( "", "O&áf¾*Ág" ), SearchOption.TopDirectoryOnly );
			HashSet<Int32> numbers = new HashSet<Int32>();
			foreach ( String file in files ) {
				// The number is the text that starts 13 characters after the first marker and ends
				// before the second marker. Names that do not parse as an Int32 are left out, and
				// repeated numbers collapse in the set.
				String text = file.Substring( file.IndexOf( DecodeString( "", "à.}=Ô" ) ) + 13 );
				text = text.Substring( 0, text.IndexOf( DecodeString( "°ÆÀÑ", "À\u0002æôä£Øe:\u000C2\u001A[ô\u0088" ) ) );
				Int32 number;
				if ( Int32.TryParse( text, out number ) ) {
					numbers.Add( number );
				}
			}
			return numbers;
		}

		/// <summary>
		/// Imports the storage for DataFiles&apos; <see cref="KzDataFile"/> object.
		/// </summary>
		/// <param name="brainId">Identifier the ids of the imported objects are derived from.</param>
		/// <returns>Imported data file or <c>null</c> if there was a problem during import.</returns>
		public DataFileRecord ImportStorage( Guid brainId ) {

			// Fills the same record type as ImportDataFile but only with index, id and timestamps;
			// name, type and location stay unset.
			DataFileRecord record = new DataFileRecord();
			record.DataFile = new KzDataFile();
			foreach ( Column column in columns ) {
				if ( BigEndian.ReadInt16( reader ) == 0 ) {
					SkipValue( column, reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "¤°", "" ) ) {
					record.Index = BigEndian.ReadInt32( reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "Ypew", "" ) ) {
					record.DataFile.Id = BigEndian.ReadGuid( brainId, reader, column.Length );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "", "æ§\\Ëkâ\u008Eä" ) ) {
					record.DataFile.CreationDateTime = BigEndian.ReadDateTime( reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "", "" ) ) {
					record.DataFile.ModificationDateTime = BigEndian.ReadDateTime( reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "", "%§Í+\u008BK\u008C" ) ) {
					record.AccessDateTime = BigEndian.ReadDateTime( reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "DGkofj\u0005\t\u001B\u0013\u0019%?7-ÉÊË", "" ) ) {
					record.DataFile.SyncUpdateDateTime = BigEndian.ReadDateTime( reader );
					continue;
				}
				SkipValue( column, reader );
			}
			// A record that set no id is returned as null, with the stream already past it.
			if ( record.DataFile.Id == default( Guid ) ) {
				return null;
			}
			if ( record.DataFile.ModificationDateTime == DateTime.MinValue ) {
				record.DataFile.ModificationDateTime = record.DataFile.CreationDateTime;
			}
			return record;
		}

		/// <summary>
		/// Each character is XORed with (seed + i * 7) % 255, where seed is the sum of the key's
		/// first four characters cut to a Char. Applying it twice with the same key gives back the
		/// input. Example: with seed 10, index 0 uses 10 and index 1 uses 17.
		/// </summary>
		private static String DecodeString( String text, String key ) {
			Char seed = (Char) ( key[0] + key[1] + key[2] + key[3] );
			Char[] chars = text.ToCharArray();
			for ( Int32 i = 0; i < chars.Length; i++ ) {
				chars[i] = (Char) ( chars[i] ^ ( ( seed + i * 7 ) % 255 ) );
			}
			return new String( chars );
		}

		public String ReadTextFile( Int32 number ) {
			// Reads one numbered text file from the storage folder with File.ReadAllText, which
			// throws if the file is missing; the shared reader is not involved.
			return File.ReadAllText( Path.Combine( storagePath, DecodeString( "\u0015\u0019\n7%6)¬ÊÀÒÄ\u0089", "" ) + number.ToString() + DecodeString( "C\u0017\u0017à", "\næÑªat" ) ) );
		}

		/// <summary>
		/// Imports the <see cref="KzReference"/> object.
		/// </summary>
		/// <param name="brainId">Identifier the ids of the imported objects are derived from.</param>
		/// <returns>Imported reference or <c>null</c> if its identifier or creation time is missing.</returns>
		public KzReference ImportReference( Guid brainId ) {
			// Nullable locals record whether each column was seen with a value at all.
			Guid? id;
			id = null;
			DateTime? creationDateTime;
			creationDateTime = null;
			foreach ( Column column in columns ) {
				if ( BigEndian.ReadInt16( reader ) == 0 ) {
					SkipValue( column, reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "¼¸", "" ) ) {
					SkipValue( column, reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( ",'=ÊÄØÜ", "ùôõ\u0089³\u009AäYF\u001E(û?" ) ) {
					SkipValue( column, reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "mdq{", "±\u009EììL×Å\\Q\u0012ó>ö" ) ) {
					id = BigEndian.ReadGuid( brainId, reader, column.Length );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "", "-\u001F+Ñ«" ) ) {
					creationDateTime = BigEndian.ReadDateTime( reader );
					continue;
				}
				SkipValue( column, reader );
			}
			// Both must have been read. A creation time that failed to decode is MinValue but
			// still counts as present.
			if ( id != null && creationDateTime != null ) {
				KzReference reference = new KzReference();
				reference.Id = (Guid) id;
				reference.CreationDateTime = (DateTime) creationDateTime;
				// A new reference has the same modification and creation times.
				reference.ModificationDateTime = (DateTime) creationDateTime;
				return reference;
			}
			return null;
		}


		/// <summary>
		/// Imports the value of a <see cref="JavaAttribute"/> object.
		/// </summary>
		/// <param name="attribute">JavaAttribute to store data in.</param>
		/// <returns>The given attribute filled with the imported data.</returns>
		public JavaAttribute ImportAttributeValue( JavaAttribute attribute ) {
			// Fills the given object in place and returns the same instance.
			foreach ( Column column in columns ) {
				if ( BigEndian.ReadInt16( reader ) == 0 ) {
					SkipValue( column, reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "\u000C\u0017)833ÖÀÔ", "Aªj\u0002Ìý\u0083" ) ) {
					attribute.NoteIndex = BigEndian.ReadInt32( reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "", "" ) ) {
					attribute.AttributeIndex = BigEndian.ReadInt32( reader );
					continue;
				}
				if ( column.Name.ToUpper() == DecodeString( "", "6·'+\u008Aèî÷" ) ) {
					// The value column is decoded by the attribute's runtime type: a date, text of
					// the column's length, or an 8-byte double.
					if ( attribute is JavaDateAttribute ) {
						( attribute as JavaDateAttribute ).DateValue = BigEndian.ReadDateTime( reader );
					} else if ( attribute is JavaTextAttribute ) {
						( attribute as JavaTextAttribute ).TextValue = BigEndian.ReadString( reader, column.Length );
					} else if ( attribute is JavaNumberAttribute ) {
						( attribute as JavaNumberAttribute ).NumberValue = BigEndian.ReadDouble( reader );
					}
					continue;
				}
				SkipValue( column, reader );
			}
			return attribute;
		}

		private FileInfo GetFile( String directory, String fileName ) {
			String path = Path.Combine( directory, fileName );
			FileInfo file = new FileInfo( path );
			// Missing files are logged with the full path before the exception.
			if ( !file.Exists ) {
				Log.Error(
					WelreLio.Sys.Text.StringFormatter.Format( DecodeString( "", "u;\u0002\u0012Ô)e¬\r" ), new [] { path }
					)
				);
				// A plain Exception with localized text is thrown, so Open fails before any reader
				// exists.
				throw new Exception( WelreLio.Core.Localizer.GetText( DecodeString( "_pTD@Mn\u0002<'3\u0011(\u0003\u0019\u0016èÄúýÍäÙÄÍ¬¢´", "@Þ×\u001FÛ\r°c\u0019;\u001D9Ú" ), 0, false ) );
			}
			return file;
		}

		private List<Column> ReadColumns( BinaryReader source ) {
			List<Column> result = new List<Column>();
			try {
				// The header is a big-endian Int32 column count followed by one 136-byte entry per
				// column, as Column.Read lays out.
				Int32 count = BigEndian.ReadInt32( source );
				for ( Int32 i = 0; i < count; i++ ) {
					result.Add( Column.Read( source ) );
				}
			}
			catch ( Exception exception ) {
				Log.Error(
					WelreLio.Sys.Text.StringFormatter.Format( DecodeString( "¬î\u0098", "" ), new [] { exception }
					)
				);
				// With a debugger attached the original exception propagates; otherwise the caller
				// receives null.
				if ( Debugger.IsAttached ) throw;
				return null;
			}
			return result;
		}

		private Int32 GetRecordSize( List<Column> recordColumns ) {
			Int32 size = 0;
			foreach ( Column column in recordColumns ) {
				// Two bytes for every column's presence flag, then the same value width SkipValue
				// uses. The two switches must stay in step, or entryCount and record alignment
				// drift apart.
				size += 2;
				switch ( (Column.SqlType) column.Type ) {
					case Column.SqlType.BigInt:
					case Column.SqlType.Integer:
						size += 4;
						break;
					case Column.SqlType.Char:
					case Column.SqlType.VarChar:
						size += column.Length;
						break;
					case Column.SqlType.Double:
					case Column.SqlType.Timestamp:
						size += 8;
						break;
					case Column.SqlType.LongVarChar:
					case Column.SqlType.Clob:
						// These types add no bytes to the record slot.
						break;
					default:
						Log.Warning(
							WelreLio.Sys.Text.StringFormatter.Format( DecodeString( "", "" ), new Object[] { column.Name.ToUpper(), column.Type }
							)
						);
						// An unknown type yields -1 instead of a size.
						return -1;
				}
			}
			return size;
		}

		private void SkipValue( Column column, BinaryReader source ) {
			// Moves the stream by the column's fixed width without reading it, with the same
			// widths as GetRecordSize. Unknown types are only logged and move nothing.
			switch ( (Column.SqlType) column.Type ) {
				case Column.SqlType.BigInt:
				case Column.SqlType.Integer:
					source.BaseStream.Position += 4;
					break;
				case Column.SqlType.Char:
				case Column.SqlType.VarChar:
					source.BaseStream.Position += column.Length;
					break;
				case Column.SqlType.Double:
				case Column.SqlType.Timestamp:
					source.BaseStream.Position += 8;
					break;
				case Column.SqlType.LongVarChar:
				case Column.SqlType.Clob:
					break;
				default:
					Log.Warning(
						WelreLio.Sys.Text.StringFormatter.Format( DecodeString( "", "½+\u0003ó¡" ), new Object[] { column.Name.ToUpper(), column.Type }
						)
					);
					break;
			}
		}

		private class Column {

			/// <summary>
			/// The values match the type codes of java.sql.Types; column.Type is cast to this enum
			/// in the switches.
			/// </summary>
			public enum SqlType: Int32 {
				Integer = 4,
				BigInt = -5,
				Timestamp = 93,
				Double = 8,
				Char = 1,
				VarChar = 12,
				Clob = 2005,
				LongVarChar = -1,
			}

			public String Name { get; set; }
			public Int32 Type { get; set; }
			public Int32 Length { get; set; }

			public static Column Read( BinaryReader source ) {

				// The name is read from a 64-byte slot (32 UTF-16 characters). Another 64 bytes
				// are then passed over, followed by the type and the length as big-endian Int32
				// values, 136 bytes per column in all.
				Column column = new Column {
					Name = BigEndian.ReadString( source, 0x40 ),
				};
				source.BaseStream.Position += 0x40U;
				column.Type = BigEndian.ReadInt32( source );
				column.Length = BigEndian.ReadInt32( source );
				return column;
			}
		}

		/// <summary>
		/// Each helper reads bytes in file order and reverses them, so that BitConverter on a
		/// little-endian machine sees the big-endian value correctly.
		/// </summary>
		private static class BigEndian {

			public static Int32 ReadInt16( BinaryReader source ) {
				Byte[] bytes = source.ReadBytes( 2 );
				Array.Reverse( bytes );
				// The 16-bit value is sign-extended into the returned Int32.
				return BitConverter.ToInt16( bytes, 0 );
			}

			public static Int32 ReadInt32( BinaryReader source ) {
				Byte[] bytes = source.ReadBytes( 4 );
				Array.Reverse( bytes );
				return BitConverter.ToInt32( bytes, 0 );
			}

			public static Int64 ReadInt64( BinaryReader source ) {
				Byte[] bytes = source.ReadBytes( 8 );
				Array.Reverse( bytes );
				return BitConverter.ToInt64( bytes, 0 );
			}

			public static Double ReadDouble( BinaryReader source ) {
				Byte[] bytes = source.ReadBytes( 8 );
				Array.Reverse( bytes );
				return BitConverter.ToDouble( bytes, 0 );
			}

			public static String ReadString( BinaryReader source, Int32 byteCount ) {

				StringBuilder text = new StringBuilder();
				// Each pass takes two bytes as one UTF-16 code unit. NUL characters are dropped
				// wherever they appear, which strips fixed-width padding, so a 20-byte slot yields
				// at most 10 characters.
				for ( Int32 i = 0; i < byteCount; i += 2 ) {
					Byte[] bytes = source.ReadBytes( 2 );
					Array.Reverse( bytes );
					Char character = BitConverter.ToChar( bytes, 0 );
					if ( character != NullChar ) {
						text.Append( character );
					}
				}
				return text.ToString();
			}

			public static DateTime ReadDateTime( BinaryReader source ) {
				DateTime result = DateTime.MinValue;
				Int64 milliseconds = 0;
				// Any failure, including a value outside DateTime's range, leaves result at
				// MinValue, which the Import methods treat as missing.
				try {
					milliseconds = ReadInt64( source );
					result = JavaImporterBase.Epoch.AddMilliseconds( milliseconds );
				}
				catch ( Exception ) {
				}
				return result;
			}

			public static Guid ReadGuid( Guid brainId, BinaryReader source, Int32 byteCount ) {
				// The trimmed text and brainId go to GuidUtils.FromName; the text is not parsed as
				// a Guid here.
				String text = ReadString( source, byteCount ).Trim();
				return GuidUtils.FromName( brainId, text );
			}
		}
	}
}
