/*
 * Reads a brain's H2 database over JDBC and turns its rows into transient import objects:
 * thoughts, links, attachments, entries, sync points and attributes, with ids derived from the
 * given brain id. The connector is stateful. InitConnector opens the single connection,
 * ConnectToTable replaces the shared cursor and row count, and each Next* method advances that
 * cursor by one row, returning null once no row is left. A caller therefore connects to a table,
 * drains it with the matching Next* method, and calls Disconnect at the end. GetEntryText runs its
 * own query and leaves the shared cursor alone, while GetEntryIds replaces the cursor and reads it
 * to the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using java.sql;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Attachment = WelreLio.Core.Model.Attachment;

namespace WelreLio.Core.DataExchange.Converters
{
	public class H2Connector : Brain8DataConnectorBase, IBrain8DataConnector
	{
		private static readonly ILogger logger = LogManager.GetLogger("WelreLio.Core.DataExchange.Converters.H2Connector");

		/// <summary>
		/// Opened by InitConnector; stays null if the database file is missing or opening fails.
		/// </summary>
		private Connection conn;
		/// <summary>
		/// Set only by ConnectToTable from a COUNT query, so it gives the table size at connect
		/// time, not the number of rows still unread.
		/// </summary>
		private int numberOfRows;
		/// <summary>
		/// Shared cursor read by every Next* method and by GetEntryIds; ConnectToTable replaces it,
		/// so switching tables loses the position in the previous one.
		/// </summary>
		private ResultSet resultSet;
		/// <summary>
		/// Decides in NextThought whether the COLOR column goes to a thought's background or
		/// foreground color; set it before reading thoughts.
		/// </summary>
		private bool applyThoughtBackgroundColor;

		public void SetApplyThoughtBackgroundColor(bool value)
		{
			applyThoughtBackgroundColor = value;
		}

		private string GetDatabaseFilePath(string brainDataDirectory)
		{
			// Base path without extension, e.g. "data" gives data/brain_db/brain with the platform
			// separator; the existence check appends ".h2.db" or ".mv.db" to it.
			return Path.Combine(brainDataDirectory, "brain_db", "brain");
		}

		public bool DoesDatabaseFileExist(string brainDataDirectory)
		{
			string dbFilePath = GetDatabaseFilePath(brainDataDirectory);
			// The JDBC URL uses the base path without extension, so a file in either storage
			// format lets the connection open.
			return File.Exists(dbFilePath + ".h2.db") || File.Exists(dbFilePath + ".mv.db");
		}

		/// <summary>
		/// Set up the database connection
		/// </summary>
		/// <returns>True is successful</returns>		
		public bool InitConnector(string brainDataDirectory)
		{
			// H2 in file mode by default creates a new empty database for a missing path, so this
			// check makes a missing file report false instead.
			if (!DoesDatabaseFileExist(brainDataDirectory))
			{
				return false;
			}

			try
			{
				string dbFilePath = GetDatabaseFilePath(brainDataDirectory);

				// Registers the H2 driver so DriverManager can resolve the jdbc:h2 URL below.
				org.h2.Driver.load();
				string jdbcString = "jdbc:h2:file:" + dbFilePath + ";LOCK_MODE=3;USER=sa;PASSWORD=YOUR_DB_PASSWORD";
				conn = DriverManager.getConnection(jdbcString);
			}
			catch (Exception ex)
			{
				// Failures are logged and turned into a false return instead of an exception, so
				// callers only need to check the result.
				logger.Error(LogMessage.Create("Failed to open database. Exception: " + ex.Message), 45);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Counts the rows of a table and selects all of its rows
		/// </summary>		
		public void ConnectToTable(string tableName)
		{
			// Get the number of rows in the table
			string sql = "SELECT COUNT (*) AS NumberOfRows FROM " + tableName;
			PreparedStatement ps = conn.prepareStatement(sql, 1);
			resultSet = ps.executeQuery();
			// The COUNT query yields one row; the loop keeps the last value it reads.
			while (resultSet.next())
			{
				numberOfRows = resultSet.getInt("NumberOfRows");
			}

			// Select all columns in the table
			sql = "SELECT * FROM " + tableName;
			// This second query replaces the cursor, which starts before the first row, so the
			// first Next* call reads row one.
			ps = conn.prepareStatement(sql, 1);
			resultSet = ps.executeQuery();
		}

		/// <summary>
		/// Close the connection
		/// </summary>
		public void Disconnect()
		{
			// The null check lets Disconnect run even after InitConnector returned false.
			if (conn != null)
			{
				conn.close();
			}
		}

		/// <summary>
		/// Gets the number of rows contained in the executed statement
		/// </summary>
		/// <returns>Int representing the number of rows</returns>
		public int GetRowsCount()
		{
			return numberOfRows;
		}

		/// <summary>
		/// Returns an Object containing the entry id and object id
		/// </summary>
		/// <returns>Java Entry to Object</returns>
		public JavaEntryToObject NextEntryToObject()
		{
			JavaEntryToObject returnedObj = null;

			// Each call consumes exactly one row; a null result means the cursor is exhausted.
			if (resultSet.next())
			{
				returnedObj = new JavaEntryToObject();

				int otype = resultSet.getInt("OBJECTTYPE");
				// Only 0 and 1 are mapped; any other value leaves ObjectType at its default.
				switch (otype)
				{
					case 0:
						returnedObj.ObjectType = Attachment.EntityType.Thought;
						break;
					case 1:
						returnedObj.ObjectType = Attachment.EntityType.Link;
						break;
				}

				returnedObj.ObjectId = resultSet.getInt("OBJECTID");
				returnedObj.EntryId = resultSet.getInt("ENTRYID");
			}

			return returnedObj;
		}

		/// <summary>
		/// Gets the data for each Thought row
		/// </summary>
		/// <returns>JavaThought object</returns>
		public JavaThought NextThought(Guid brainId)
		{
			JavaThought returnedObj = null;

			if (resultSet.next())
			{
				returnedObj = new JavaThought();
				returnedObj.Thought = new Thought();
				var iconType = ThoughtIconType.Normal;

				returnedObj.JavaId = resultSet.getInt("ID");

				Guid inputBrainThoughtGuid;
				// OriginalGuid is set only when the GUID column parses as a Guid, but the Thought
				// id below is derived from the raw string either way.
				if (Guid.TryParse(resultSet.getString("GUID"), out inputBrainThoughtGuid))
				{
					returnedObj.OriginalGuid = inputBrainThoughtGuid;
				}

				returnedObj.Thought.Id = GuidUtility.Create(brainId, resultSet.getString("GUID"));
				// A row whose derived id equals the default Guid yields null, and the cursor has
				// already moved past that row.
				if (returnedObj.Thought.Id == new Guid())
				{
					return null;
				}

				returnedObj.Thought.Name = resultSet.getString("NAME");
				returnedObj.Thought.CreationDateTime = TimeStampToDateTime(resultSet.getTimestamp("CREATIONDATETIME"));
				// Thoughts take their modification time from REALMODIFICATIONDATETIME, whereas
				// links, attachments and entries read MODIFICATIONDATETIME.
				returnedObj.Thought.ModificationDateTime = TimeStampToDateTime(resultSet.getTimestamp("REALMODIFICATIONDATETIME"));
				returnedObj.Thought.SyncUpdateDateTime = TimeStampToDateTimeNullable(resultSet.getTimestamp("SYNCUPDATEDATETIME"));
				returnedObj.Thought.ForgottenDateTime = TimeStampToDateTimeNullable(resultSet.getTimestamp("FORGOTTENDATETIME"));
				returnedObj.DeletedDateTime = TimeStampToDateTimeNullable(resultSet.getTimestamp("DELETEDDATETIME"));
				returnedObj.Thought.ActivationDateTime = TimeStampToDateTimeNullable(resultSet.getTimestamp("ACTIVATIONDATETIME"));
				returnedObj.Thought.LinksModificationDateTime = TimeStampToDateTimeNullable(resultSet.getTimestamp("LINKSMODIFICATIONDATETIME"));
				returnedObj.Thought.ACType = resultSet.getInt("ACTYPE");

				returnedObj.Thought.Kind = TranslateThoughtType(resultSet.getInt("ISTYPE"));

				// Any non-empty ICONPATH marks the icon as Web; the path itself is not carried
				// over.
				string iconPath = resultSet.getString("ICONPATH");
				if (!string.IsNullOrEmpty(iconPath))
				{
					iconType = ThoughtIconType.Web;
				}

				returnedObj.Thought.Label = resultSet.getString("LABEL");

				if (this.applyThoughtBackgroundColor)
				{
					returnedObj.Thought.BackgroundColor = TranslateColor(resultSet.getInt("COLOR"));
				}
				else
				{
					returnedObj.Thought.ForegroundColor = TranslateColor(resultSet.getInt("COLOR"));
				}

				// Only a positive cached count sets HasNotes, which also feeds the icon info built
				// below.
				returnedObj.HasNotes = resultSet.getInt("CACHEDNOTESCOUNT") > 0;

				// TimeStampToDateTime returns DateTime.MinValue for a null timestamp, so a missing
				// modification time falls back to the creation time.
				if (returnedObj.Thought.ModificationDateTime == DateTime.MinValue)
				{
					returnedObj.Thought.ModificationDateTime = returnedObj.Thought.CreationDateTime;
				}

				returnedObj.Thought.ThoughtIconInfo = new ThoughtIconInfo(iconType, string.Empty, 0, returnedObj.HasNotes, false, 0);
			}

			return returnedObj;
		}

		/// <summary>
		/// Get the data for each link row
		/// </summary>
		/// <returns>JavaLink object</returns>
		public JavaLink NextLink(Guid brainId)
		{
			JavaLink returnedObj = null;

			if (resultSet.next())
			{
				returnedObj = new JavaLink();
				returnedObj.Link = new Link();

				returnedObj.JavaId = resultSet.getInt("ID");

				Guid brain7Lguid;
				if (Guid.TryParse(resultSet.getString("GUID"), out brain7Lguid))
				{
					returnedObj.OriginalGuid = brain7Lguid;
				}

				returnedObj.Link.Id = GuidUtility.Create(brainId, resultSet.getString("GUID"));
				if (returnedObj.Link.Id == new Guid())
				{
					return null;
				}

				// The endpoint ids are kept as raw integer row ids and are not turned into Guids
				// here.
				returnedObj.IdA = resultSet.getInt("IDA");
				returnedObj.IdB = resultSet.getInt("IDB");
				returnedObj.Link.CreationDateTime = TimeStampToDateTime(resultSet.getTimestamp("CREATIONDATETIME"));
				returnedObj.Link.ModificationDateTime = TimeStampToDateTime(resultSet.getTimestamp("MODIFICATIONDATETIME"));
				returnedObj.Link.SyncUpdateDateTime = TimeStampToDateTimeNullable(resultSet.getTimestamp("SYNCUPDATEDATETIME"));
				returnedObj.DeletedDateTime = TimeStampToDateTimeNullable(resultSet.getTimestamp("DELETEDDATETIME"));

				returnedObj.Link.Kind = TranslateLinkType(resultSet.getInt("ISTYPE"));
				returnedObj.Link.Relation = TranslateLinkDirection(resultSet.getInt("DIR"));
				// ISBACKWARD is copied as a raw integer, not translated like DIR or MEANING.
				returnedObj.IsBackward = resultSet.getInt("ISBACKWARD");
				returnedObj.Link.Meaning = TranslateLinkMeaning(resultSet.getInt("MEANING"));                
				returnedObj.LinkTypeId = resultSet.getInt("LINKTYPE");
				returnedObj.Link.Name = resultSet.getString("NAME");
				returnedObj.Link.Color = TranslateColor(resultSet.getInt("COLOR"));
				returnedObj.Link.Thickness = resultSet.getInt("THICKNESS");
				returnedObj.Strength = resultSet.getInt("STRENGTH");

				if (returnedObj.Link.ModificationDateTime == DateTime.MinValue)
				{
					returnedObj.Link.ModificationDateTime = returnedObj.Link.CreationDateTime;
				}
			}

			return returnedObj;
		}

		/// <summary>
		/// Get the data for each attachment to entry mapping
		/// </summary>
		/// <returns>JavaAttachmentToEntry object</returns>
		public JavaAttachmentToEntry NextAttachmentToEntry()
		{
			JavaAttachmentToEntry returnedObj = null;

			if (resultSet.next())
			{
				returnedObj = new JavaAttachmentToEntry();
				returnedObj.entId = resultSet.getInt("ENTRYID");
				returnedObj.attId = resultSet.getInt("ATTACHMENTID");
			}

			return returnedObj;
		}

		/// <summary>
		/// Get the data for each Attachment row
		/// </summary>
		/// <returns>JavaAttachment object</returns>
		public JavaAttachment NextAttachment(Guid brainId)
		{
			JavaAttachment returnedObj = null;

			if (resultSet.next())
			{
				returnedObj = new JavaAttachment();
				returnedObj.Attachment = new Attachment();

				returnedObj.JavaId = resultSet.getInt("ID");

				returnedObj.Attachment.Id = GuidUtility.Create(brainId, resultSet.getString("GUID"));
				if (returnedObj.Attachment.Id == new Guid())
				{
					return null;
				}

				returnedObj.Attachment.Name = resultSet.getString("NAME");
				returnedObj.Attachment.CreationDateTime = TimeStampToDateTime(resultSet.getTimestamp("CREATIONDATETIME"));
				returnedObj.Attachment.ModificationDateTime = TimeStampToDateTime(resultSet.getTimestamp("MODIFICATIONDATETIME"));
				returnedObj.Attachment.FileModificationDateTime = TimeStampToDateTimeNullable(resultSet.getTimestamp("FILEMODIFICATIONDATETIME"));
				returnedObj.DeletedDateTime = TimeStampToDateTimeNullable(resultSet.getTimestamp("DELETEDDATETIME"));
				returnedObj.Attachment.SyncUpdateDateTime = TimeStampToDateTimeNullable(resultSet.getTimestamp("SYNCUPDATEDATETIME"));

				returnedObj.Attachment.Type = TranslateAttachmentType(resultSet.getInt("ATTACHMENTTYPE"));

				returnedObj.OriginalLocationValue = resultSet.getString("LOCATION");

				if (returnedObj.OriginalLocationValue != null)
				{
					// Backslashes become forward slashes before translation, and
					// OriginalLocationValue keeps this normalized form rather than the raw column
					// value.
					returnedObj.OriginalLocationValue = returnedObj.OriginalLocationValue.Replace('\\', '/');
					returnedObj.Attachment.Location = TranslateAttachmentLocation(returnedObj.OriginalLocationValue, null);
				}

				returnedObj.Attachment.DataLength = resultSet.getInt("DATALENGTH");
				returnedObj.Attachment.Format = resultSet.getString("FORMAT");

				// Keep only the name after the last / or \ of a file location
				if (returnedObj.Attachment.Type == AttachmentType.File && returnedObj.Attachment.Location != null)
				{
					// LastIndexOfAny returns -1 when there is no separator, so adding 1 gives 0
					// and the whole location is kept; for "docs/a/b.txt" it gives 7, leaving
					// "b.txt".
					var indexOfLastSlash = returnedObj.Attachment.Location.LastIndexOfAny(new char[] { '/', '\\' }) + 1;
					var fileNameFromLocation = returnedObj.Attachment.Location.Substring(indexOfLastSlash);
					returnedObj.Attachment.Location = fileNameFromLocation;
				}

				// The DIRECTORY format turns File into Directory and Url into DropBoxDirectory,
				// leaving other types unchanged; this runs after the trim above, so a directory
				// also keeps only its last path part.
				if (returnedObj.Attachment.Format == "DIRECTORY")
				{
					if (returnedObj.Attachment.Type == AttachmentType.File)
					{
						returnedObj.Attachment.Type = AttachmentType.Directory;
					}
					else if (returnedObj.Attachment.Type == AttachmentType.Url)
					{
						returnedObj.Attachment.Type = AttachmentType.DropBoxDirectory;
					}
				}

				if (returnedObj.Attachment.ModificationDateTime == DateTime.MinValue)
				{
					returnedObj.Attachment.ModificationDateTime = returnedObj.Attachment.CreationDateTime;
				}
			}

			return returnedObj;
		}

		/// <summary>
		/// Gets the IDs of all Entry rows that have a body
		/// </summary>
		/// <returns>Set of entry IDs</returns>
		public HashSet<int> GetEntryIds()
		{
			HashSet<int> allRelevantEntryIds = new HashSet<int>();
			// Replaces the shared cursor and reads it to the end, so ConnectToTable must be called
			// again before any Next* method.
			this.ConnectToTable("ENTRIES");
			while (resultSet.next())
			{
				var body = resultSet.getString("BODY");
				// Rows with a null or empty BODY are left out, and the HashSet ignores any
				// repeated ID.
				if (!string.IsNullOrEmpty(body))
				{
					allRelevantEntryIds.Add(resultSet.getInt("ID"));
				}
			}
			return allRelevantEntryIds;
		}

		/// <summary>
		/// Get the data for each Entry row
		/// </summary>
		/// <returns>JavaAttachment object</returns>
		public JavaAttachment NextEntry(Guid brainId)
		{
			// Entries reuse the attachment wrapper but fill only the id and time fields; name,
			// type and location stay unset.
			JavaAttachment returnedObj = null;

			if (resultSet.next())
			{
				returnedObj = new JavaAttachment();
				returnedObj.Attachment = new Attachment();

				returnedObj.JavaId = resultSet.getInt("ID");

				returnedObj.Attachment.Id = GuidUtility.Create(brainId, resultSet.getString("GUID"));
				if (returnedObj.Attachment.Id == new Guid())
				{
					return null;
				}

				returnedObj.Attachment.CreationDateTime = TimeStampToDateTime(resultSet.getTimestamp("CREATIONDATETIME"));
				returnedObj.Attachment.ModificationDateTime = TimeStampToDateTime(resultSet.getTimestamp("MODIFICATIONDATETIME"));
				returnedObj.DeletedDateTime = TimeStampToDateTimeNullable(resultSet.getTimestamp("DELETEDDATETIME"));
				returnedObj.Attachment.SyncUpdateDateTime = TimeStampToDateTimeNullable(resultSet.getTimestamp("SYNCUPDATEDATETIME"));

				if (returnedObj.Attachment.ModificationDateTime == DateTime.MinValue)
				{
					returnedObj.Attachment.ModificationDateTime = returnedObj.Attachment.CreationDateTime;
				}
			}

			return returnedObj;
		}

		/// <summary>
		/// Get the text of an Entry row given its ID
		/// </summary>
		/// <param name="entryId">The ID of the Entry row</param>
		/// <returns>The body text, or null if not found</returns>
		public string GetEntryText(int entryId)
		{
			string sql = "SELECT BODY FROM ENTRIES WHERE ID = ?";
			// Uses its own statement and result set, so the shared cursor keeps its position; the
			// nested finally blocks close both even if the read throws.
			PreparedStatement ps = conn.prepareStatement(sql, 1);
			try
			{
				// JDBC parameter indexes start at 1.
				ps.setInt(1, entryId);
				ResultSet res = ps.executeQuery();
				string result = null;
				try
				{
					if (res.next())
					{
						// The result is null both when no row has this ID and when BODY is SQL
						// NULL.
						result = res.getString("BODY");
					}
				}
				finally
				{
					res.close();
				}
				return result;
			}
			finally
			{
				ps.close();
			}
		}

		public SyncPoint NextSyncPoint(Guid brainId)
		{
			SyncPoint returnedObj = null;

			if (resultSet.next())
			{
				// The GUID string is combined with the brain id, and SYNCDATETIME supplies both
				// the creation and the modification time.
				Guid? guid = GuidUtility.Create(brainId, resultSet.getString("GUID"));
				DateTime? dateTime = TimeStampToDateTime(resultSet.getTimestamp("SYNCDATETIME"));

				if (guid.HasValue && dateTime.HasValue)
				{
					returnedObj = new SyncPoint();
					returnedObj.Id = (Guid)guid;
					returnedObj.CreationDateTime = (DateTime)dateTime;
					returnedObj.ModificationDateTime = (DateTime)dateTime;
				}
			}

			return returnedObj;
		}

		/// <summary>
		/// The caller passes the typed attribute; it is filled in place and returned, so reusing
		/// one instance across calls overwrites the previous row's values.
		/// </summary>
		public JavaAttribute NextAttribute(JavaAttribute attr)
		{
			if (!resultSet.next())
			{
				return null;
			}

			attr.JavaThoughtId = resultSet.getInt("THOUGHTID");
			attr.AttributeId = resultSet.getInt("ATTRIBUTEID");

			// Switch the dataValue type
			if (attr is JavaAttributeTimeStampData)
			{
				(attr as JavaAttributeTimeStampData).DataValue = TimeStampToDateTime(resultSet.getTimestamp("DATAVALUE"));
			}
			else if (attr is JavaAttributeStringData)
			{
				(attr as JavaAttributeStringData).DataValue = resultSet.getString("DATAVALUE");
			}
			else if (attr is JavaAttributeDoubleData)
			{
				(attr as JavaAttributeDoubleData).DataValue = resultSet.getDouble("DATAVALUE");
			}

			// For a subtype other than the three handled above, the ids are updated but DataValue
			// keeps its previous value.
			return attr;
		}

		/// <summary>
		/// Converts Java TimeStamp to a C# DateTime
		/// </summary>
		/// <param name="ts">Timestamp</param>
		/// <returns>DateTime</returns>
		private DateTime TimeStampToDateTime(Timestamp ts)
		{
			// A null timestamp maps to DateTime.MinValue, which the Next* methods test to fall
			// back from modification time to creation time.
			DateTime dt = DateTime.MinValue;
			long tsTime = 0;

			if ((object)ts != null)
			{
				tsTime = ts.getTime();
				// getTime gives milliseconds since the Unix epoch, which are added to EPOCH; e.g.
				// 1500 yields EPOCH plus 1.5 seconds.
				dt = EPOCH.AddMilliseconds(tsTime);
			}

			return dt;
		}

		private DateTime? TimeStampToDateTimeNullable(Timestamp ts)
		{
			// Unlike TimeStampToDateTime, a missing timestamp stays null, so optional dates remain
			// unset.
			if ((object)ts == null)
			{
				return null;
			}
			else
			{
				long tsTime = ts.getTime();
				return EPOCH.AddMilliseconds(tsTime);
			}
		}
	}
}
