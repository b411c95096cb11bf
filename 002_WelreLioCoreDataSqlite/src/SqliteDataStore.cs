/*
 * Stores and queries the app's data in SQLite, using sqlite-net to reach a SQLite connection that
 * each IDataStoreConnection wraps. One class serves four store interfaces: a meta database of
 * brains, access entries, accounts and settings; per-brain databases of thoughts, links,
 * attachments, calendar events, logs and search tokens; and server tables such as tokens and short
 * URLs. Setup methods create or update each kind of schema before the query and command methods
 * are used on it. Long id lists are split into batches of at most MaxSQLiteArguments per query.
 * Multi-step writes lock the SQLite connection and run in one transaction, rolling back on any
 * exception.
 */
using SQLite;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Core.DataExchange;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Server;
using WelreLio.Core.Queries;
using WelreLio.Sys.Logging;

namespace WelreLio.Core.Data.Sqlite
{
	/// <summary>
	/// Every method takes the IDataStoreConnection to use, and most per-brain queries filter on
	/// conn.BrainId rather than on a parameter, so the caller picks the brain by picking the
	/// connection.
	/// </summary>
	public class SqliteDataStore :
		IMetaDataStore, IDataStore, IBrainDataStore, IServerDataStore
	{
		#region Variables

		/// <summary>
		/// Largest number of ids put into one query. GetThoughts, GetMany, GetActiveCalendarEvents
		/// and GetExistingEntityIds drain a queue in batches of this size, so 2000 ids become three
		/// queries of 975, 975 and 50 ids. GetThoughtsByEvent and GetDuplicateNameThoughts cap
		/// their batches the same way.
		/// </summary>
		private const int MaxSQLiteArguments = 975;

		private readonly IDependencyResolver dependencyResolver;
		private readonly CoreConfiguration coreConfiguration;
		private readonly IBrainFilePathResolverFactory brainFilePathResolverFactory;
		/// <summary>
		/// Shared by every connection this store creates; Register makes it a singleton.
		/// </summary>
		private readonly SqliteDataStoreConnectionManager sqliteDataStoreConnectionManager;

		#endregion

		public static void Register(TinyIoC.TinyIoCContainer iocContainer)
		{
			// One connection manager for the whole container, so all SqliteDataStoreConnection
			// objects made by CreateConnection share it.
			iocContainer.Register<SqliteDataStoreConnectionManager>().AsSingleton();
			iocContainer.Register<IMetaDataStore, SqliteDataStore>();
			// IBrainDataStore and IServerDataStore are not bound to a type of their own; they
			// resolve IMetaDataStore and cast it, so all three interfaces get whatever
			// SqliteDataStore instance the IMetaDataStore registration yields.
			iocContainer.Register<IBrainDataStore>((c, p) => c.Resolve<IMetaDataStore>() as IBrainDataStore);
			iocContainer.Register<IServerDataStore>((c, p) => c.Resolve<IMetaDataStore>() as IServerDataStore);
		}

		public string DatabaseFileName => "Brain.db";

		#region Constructors

		public SqliteDataStore(IDependencyResolver dependencyResolver, CoreConfiguration coreConfiguration, IBrainFilePathResolverFactory brainFilePathResolverFactory, SqliteDataStoreConnectionManager sqliteDataStoreConnectionManager)
		{
			this.dependencyResolver = dependencyResolver;
			this.coreConfiguration = coreConfiguration;
			this.brainFilePathResolverFactory = brainFilePathResolverFactory;
			this.sqliteDataStoreConnectionManager = sqliteDataStoreConnectionManager;
        }

		#endregion

		#region Commands

		public IDataStoreConnection CreateConnection()
		{
			// A new wrapper object is built on each call. The caller owns it and can release the
			// underlying SQLite connection through Dispose.
			SqliteDataStoreConnection conn = new SqliteDataStoreConnection(this.coreConfiguration, this.brainFilePathResolverFactory, this.sqliteDataStoreConnectionManager);
			return conn;
		}

		/// <summary>
		/// Runs action on each entity inside transactions that are committed every batchSize
		/// entities. For example, 2500 entities with batchSize 1000 commit after entities 1000 and
		/// 2000, and the last 500 are committed at the end. A batchSize of zero throws
		/// DivideByZeroException on the first entity, and that exception goes through the rollback
		/// path.
		/// </summary>
		public void Batch<T>(IEnumerable<T> entities, int batchSize, Action<T> action, IDataStoreConnection conn)
		{
			SQLiteConnection sqliteConn = conn.GetUnderlyingConnection<SQLiteConnection>();
			// The lock keeps two threads that share this SQLite connection from interleaving
			// BeginTransaction and Commit calls.
			lock (sqliteConn)
			{
				try
				{
					// When the caller already holds a transaction, no new one is begun here. The
					// periodic Commit calls then still commit the caller's transaction, and the
					// method ends with a transaction open for the caller to finish.
					bool isInTransaction = sqliteConn.IsInTransaction;
					if (!isInTransaction)
						sqliteConn.BeginTransaction();
					int insertCount = 0;
					foreach (T entity in entities)
					{
						action(entity);
						insertCount++;
						// Committing and reopening at each boundary keeps a single transaction
						// from growing over the whole input.
						if ((insertCount % batchSize) == 0)
						{
							sqliteConn.Commit();
							sqliteConn.BeginTransaction();
						}
					}
					if (!isInTransaction)
						sqliteConn.Commit();
				}
				catch
				{
					// Only work since the last batch commit is undone; batches already committed
					// stay in the database.
					if (sqliteConn.IsInTransaction)
						sqliteConn.Rollback();
					throw;
				}
			}
		}

		/// <summary>
		/// Builds the meta database tables. The client-only tables are created only when
		/// environmentType is Client. The method always returns true; failures surface as
		/// exceptions.
		/// </summary>
		public bool SetupMetaDb(IDataStoreConnection conn, EnvironmentType environmentType)
		{
			// sqlite-net CreateTable creates a missing table and adds columns the mapped type has
			// but the table lacks, so calling this on an existing database updates it in place.
			conn.GetUnderlyingConnection<SQLiteConnection>().CreateTable<Brain>();
			conn.GetUnderlyingConnection<SQLiteConnection>().CreateTable<BrainAccessEntry>();
			conn.GetUnderlyingConnection<SQLiteConnection>().CreateTable<MetaSetting>();

			if (environmentType == EnvironmentType.Client)
			{
				conn.GetUnderlyingConnection<SQLiteConnection>().CreateTable<ClientBrain>();
				conn.GetUnderlyingConnection<SQLiteConnection>().CreateTable<Endpoint>();
				conn.GetUnderlyingConnection<SQLiteConnection>().CreateTable<BrainPastThoughtsList>();
				conn.GetUnderlyingConnection<SQLiteConnection>().CreateTable<BrainActivation>();
				conn.GetUnderlyingConnection<SQLiteConnection>().CreateTable<BrainAutoSync>();
				conn.GetUnderlyingConnection<SQLiteConnection>().CreateTable<Account>();
				conn.GetUnderlyingConnection<SQLiteConnection>().CreateTable<AttachmentToRevert>();
				conn.GetUnderlyingConnection<SQLiteConnection>().CreateTable<PersistedClientSyncJob>();

				// Remove password from all accounts (skip this if the password column doesn't exist anymore)
				if (conn.GetUnderlyingConnection<SQLiteConnection>().GetTableInfo("Accounts").Any(c => c.Name == "Password"))
					conn.GetUnderlyingConnection<SQLiteConnection>().Execute("UPDATE [Accounts] SET [Password] = NULL");
			}

			return true;
		}

		public ShortUrlEntry GetShortUrlEntryByAssignedKey(IDataStoreConnection conn, int assignedKey)
		{
			// SingleOrDefault returns null when no entry has the key and throws when more than one
			// does.
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<ShortUrlEntry>().SingleOrDefault(e => e.AssignedKey == assignedKey);
		}

		public ShortUrlEntry GetShortUrlEntryByVanityKey(IDataStoreConnection conn, string vanityKey)
		{
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<ShortUrlEntry>().SingleOrDefault(e => e.VanityKey == vanityKey);
		}

		public ShortUrlEntry GetShortUrlEntry(IDataStoreConnection conn, Guid brainId, Guid? targetId)
		{
			// Matches the brain, the target (which may be null) and the vanity key together, so an
			// entry with a non-empty vanity key for the same target is not returned.
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<ShortUrlEntry>().SingleOrDefault(e => e.BrainId == brainId && e.TargetId == targetId && e.VanityKey == "");
		}

		public List<Invitation> GetInvitationsByBrainId(Guid brainId, IDataStoreConnection conn)
		{
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<Invitation>().Where(e => e.BrainId == brainId).ToList();
		}

		public List<Invitation> GetInvitationsByEmailAddress(string emailAddress, IDataStoreConnection conn)
		{
			// Both sides are lowercased, so the address match ignores letter case.
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<Invitation>().Where(e => e.EmailAddress.ToLower() == emailAddress.ToLower()).ToList();
		}

		/// <summary>
		/// Creates or updates welrelio schema in one transaction. It refuses to run inside an
		/// existing transaction, so the rollback can undo everything it did.
		/// </summary>
		public bool SetupBrainDb(IDataStoreConnection conn)
		{
			// Same lock and rollback pattern as Batch. The IsInTransaction check comes before
			// BeginTransaction so a caller's open transaction is refused with an exception instead
			// of being joined.
			SQLiteConnection sqliteConn = conn.GetUnderlyingConnection<SQLiteConnection>();
			lock (sqliteConn)
			{
				if (sqliteConn.IsInTransaction)
					throw new Exception("Cannot begin transaction when the connection is already in a transaction");
				try
				{
					sqliteConn.BeginTransaction();

					// Remove unnecessary index
					sqliteConn.Execute("drop index if exists Thoughts_Name");

					// Remove deprecated table
					sqliteConn.Execute("DROP TABLE IF EXISTS EntitySyncRecords");

					// Each CreateTable creates its table or adds missing columns, so this list
					// must grow whenever an entity type is added to the brain database.
					sqliteConn.CreateTable<Thought>();
					sqliteConn.CreateTable<Link>();
					sqliteConn.CreateTable<Attachment>();
					sqliteConn.CreateTable<Tombstone>();
					sqliteConn.CreateTable<BrainSetting>();
					sqliteConn.CreateTable<SyncPoint>();
					sqliteConn.CreateTable<ModificationLog>();
					sqliteConn.CreateTable<BrainUser>();
					sqliteConn.CreateTable<CalendarEvent>();
					sqliteConn.CreateTable<FieldDefinition>();
					sqliteConn.CreateTable<FieldInstance>();
					sqliteConn.CreateTable<SearchToken>();
					sqliteConn.Commit();
					return true;
				}
				catch
				{
					if (sqliteConn.IsInTransaction)
						sqliteConn.Rollback();
					throw;
				}
			}
		}

		/// <summary>
		/// Reports true when the SearchTokens table looks behind the Thoughts table. Tokens need
		/// rebuilding only if the highest token rowid is below the highest thought rowid and there
		/// are also fewer token rows than thought rows. For example, max rowids 120 and 150 with
		/// counts 80 and 100 give true; counts of 300 and 100 give false.
		/// </summary>
		public bool NeedsSearchTokensRebuilt(IDataStoreConnection conn)
		{
			try
			{
				// MAX over an empty table gives NULL, which reaches the code as 0, so an empty
				// Thoughts table never asks for a rebuild through this path.
				int maxSearchTokenId = conn.GetUnderlyingConnection<SQLiteConnection>().ExecuteScalar<int>("SELECT MAX(_ROWID_) FROM SearchTokens");
				int maxThoughtId = conn.GetUnderlyingConnection<SQLiteConnection>().ExecuteScalar<int>("SELECT MAX(_ROWID_) FROM Thoughts");
				if (maxSearchTokenId < maxThoughtId)
				{
					int numSearchTokenEntries = conn.GetUnderlyingConnection<SQLiteConnection>().ExecuteScalar<int>("SELECT COUNT(*) FROM SearchTokens");
					int numThoughtEntries = conn.GetUnderlyingConnection<SQLiteConnection>().ExecuteScalar<int>("SELECT COUNT(*) FROM Thoughts");
					if (numSearchTokenEntries < numThoughtEntries)
						return true;
					else
						return false;
				}
				else
				{
					return false;
				}
			}
			catch (Exception)
			{
				// SearchTokens table probably doesn't exist
				return true;
			}
		}

		/// <summary>
		/// Creates the server-only tables. Like SetupMetaDb it opens no transaction of its own and
		/// returns true unless a CreateTable throws.
		/// </summary>
		public bool SetupServerDb(IDataStoreConnection conn)
		{
			conn.GetUnderlyingConnection<SQLiteConnection>().CreateTable<VerificationCode>();
			conn.GetUnderlyingConnection<SQLiteConnection>().CreateTable<AuthenticationLogEntry>();
			conn.GetUnderlyingConnection<SQLiteConnection>().CreateTable<Organization>();
			conn.GetUnderlyingConnection<SQLiteConnection>().CreateTable<OAuth2Authorization>();
			conn.GetUnderlyingConnection<SQLiteConnection>().CreateTable<ShortUrlEntry>();
			conn.GetUnderlyingConnection<SQLiteConnection>().CreateTable<SyncRestriction>();
			conn.GetUnderlyingConnection<SQLiteConnection>().CreateTable<AuthenticationToken>();
			return true;
		}

		/// <summary>
		/// Reads the whole table with no brain filter; GetAllInBrain is the brain-scoped form.
		/// </summary>
		public List<T> GetAll<T>(IDataStoreConnection conn) where T : EntityBase, new()
		{
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<T>().ToList();
		}

		/// <summary>
		/// Inserts the tokens one by one with no transaction of its own, so callers that want
		/// atomic or faster bulk writes wrap it in one, as RebuildSearchTokens does.
		/// </summary>
		public void InsertSearchTokens(List<SearchToken> searchTokens, IDataStoreConnection conn)
		{
			SQLiteConnection sqliteConn = conn.GetUnderlyingConnection<SQLiteConnection>();
			foreach (SearchToken searchToken in searchTokens)
				sqliteConn.Insert(searchToken);
		}

		public void DeleteSearchTokens(Guid id, IDataStoreConnection conn)
		{
			// Removes every token whose SourceId is the given entity id. Delete calls it after
			// removing a Thought or Link.
			conn.GetUnderlyingConnection<SQLiteConnection>().Execute("delete from SearchTokens where SourceId = ?", new object[] { id });
		}

		public bool DeleteAllByBrainId<T>(Guid brainId, IDataStoreConnection conn) where T : SyncEntityBase
		{
			string tableName = EntityBase.GetTableName<T>();
			// The table name comes from EntityBase.GetTableName for T and is placed in brackets in
			// the SQL text; the brain id is bound as a string parameter.
			conn.GetUnderlyingConnection<SQLiteConnection>().Execute(string.Format("DELETE FROM [{0}] WHERE BrainId = ?", tableName), brainId.ToString());
			return true;
		}

		public List<Brain> GetBrains(IDataStoreConnection conn, List<Guid> brainIds)
		{
			// brainIds is turned into an IN list, so a long list becomes many query arguments.
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<Brain>().Where(b => brainIds.Contains(b.Id)).ToList();
		}

		public IEnumerable<T> GetEntitiesForDataExchange<T>(EntityQuery query, IDataStoreConnection conn) where T : SyncEntityBase, new()
		{
			// Returns the query itself, not a list. Rows are read only when the result is
			// enumerated, so the connection must stay open until then, and each enumeration runs
			// the query again.
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<T>().Where(SqlExpressions.GetEntitiesForSync<T>(query)).OrderBy(b => b.Id);
		}

		public List<Link> GetLinks(Guid thoughtId, IDataStoreConnection conn)
		{
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<Link>().Where(SqlExpressions.GetLinks(conn.BrainId, thoughtId)).ToList();
		}

		public Link GetLink(Guid thoughtIdA, Guid thoughtIdB, IDataStoreConnection conn)
		{
			// Only the A-to-B direction is matched; a link stored as B-to-A is not found by
			// swapping the arguments.
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<Link>().Where(l => l.BrainId == conn.BrainId && l.ThoughtIdA == thoughtIdA && l.ThoughtIdB == thoughtIdB).FirstOrDefault();
		}

		/// <summary>
		/// Removes the brain row and its access entries from the meta database only; the brain's
		/// own data is not touched here.
		/// </summary>
		public bool DeleteBrain(Guid id, IDataStoreConnection conn)
		{
			conn.GetUnderlyingConnection<SQLiteConnection>().Execute("DELETE FROM Brains WHERE Id = ?", id.ToString());
			conn.GetUnderlyingConnection<SQLiteConnection>().Execute("DELETE FROM BrainAccessEntries WHERE brainId = ?", id.ToString());
			return true;
		}

		public bool BrainExists(Guid brainId, IDataStoreConnection conn)
		{
			// SingleOrDefault throws if more than one Brain row has the same id.
			Brain brain = conn.GetUnderlyingConnection<SQLiteConnection>().Table<Brain>().Where(b => b.Id == brainId).SingleOrDefault();
			return brain != null;
		}

		/// <summary>
		/// Refuses to run inside an existing transaction, then runs the whole remap in a fresh one
		/// so a failure rolls back every row it touched.
		/// </summary>
		public bool ChangeBrainGuidInBrainDatabase(Guid brainId, Guid newId, IDataStoreConnection conn)
		{
			SQLiteConnection sqliteConn = conn.GetUnderlyingConnection<SQLiteConnection>();
			lock (sqliteConn)
			{
				if (sqliteConn.IsInTransaction)
					throw new Exception("Cannot change Brain GUID when the connection is already in a transaction");
				try
				{
					sqliteConn.BeginTransaction();
					ChangeBrainGuidInBrainDatabaseInternal(brainId, newId, conn);
					sqliteConn.Commit();
				}
				catch
				{
					if (sqliteConn.IsInTransaction)
						sqliteConn.Rollback();
					throw;
				}
			}
			return true;
		}

		/// <summary>
		/// Moves every row in welrelio database to newId. Ids are remapped through GuidTransformer
		/// so that references between rows stay consistent. It must run inside the transaction
		/// opened by ChangeBrainGuidInBrainDatabase, because each row is deleted and re-inserted
		/// under its new primary key. A failure part way through would otherwise leave some rows
		/// moved and others not.
		/// </summary>
		private void ChangeBrainGuidInBrainDatabaseInternal(Guid brainId, Guid newId, IDataStoreConnection conn)
		{
			// One transformer serves every table below, so any id seen in two tables maps to the
			// same new id in both.
			GuidTransformer guidTransformer = new GuidTransformer(brainId, newId);
			foreach (Thought thought in conn.GetUnderlyingConnection<SQLiteConnection>().Table<Thought>())
			{
				// The row is deleted under its old primary key before its fields change; Insert
				// then writes it under the new key. Updating in place would not work because the
				// key itself changes.
				conn.GetUnderlyingConnection<SQLiteConnection>().Delete(thought);
				thought.BrainId = newId;
				thought.Id = guidTransformer.GetGuid(thought.Id).Value;
				thought.TypeId = guidTransformer.GetGuid(thought.TypeId);
				// The three sync fields are cleared on every remapped entity, so after the move
				// none of them carries sync state from the old brain id.
				thought.SyncReceivedId = null;
				thought.SyncSentId = null;
				thought.SyncUpdateDateTime = null;
				conn.GetUnderlyingConnection<SQLiteConnection>().Insert(thought);
			}
			foreach (Link link in conn.GetUnderlyingConnection<SQLiteConnection>().Table<Link>())
			{
				conn.GetUnderlyingConnection<SQLiteConnection>().Delete(link);
				link.BrainId = newId;
				link.Id = guidTransformer.GetGuid(link.Id).Value;
				link.ThoughtIdA = guidTransformer.GetGuid(link.ThoughtIdA).Value;
				link.ThoughtIdB = guidTransformer.GetGuid(link.ThoughtIdB).Value;
				link.TypeId = guidTransformer.GetGuid(link.TypeId);
				link.SyncReceivedId = null;
				link.SyncSentId = null;
				link.SyncUpdateDateTime = null;
				conn.GetUnderlyingConnection<SQLiteConnection>().Insert(link);
			}
			foreach (Attachment attachment in conn.GetUnderlyingConnection<SQLiteConnection>().Table<Attachment>())
			{
				conn.GetUnderlyingConnection<SQLiteConnection>().Delete(attachment);
				attachment.BrainId = newId;
				attachment.Id = guidTransformer.GetGuid(attachment.Id).Value;
				attachment.SourceId = guidTransformer.GetGuid(attachment.SourceId).Value;
				attachment.SyncReceivedId = null;
				attachment.SyncSentId = null;
				attachment.SyncUpdateDateTime = null;
				// Photo files are renamed after the new attachment id, keeping the old extension.
				// A photo at "x.jpg" whose new id is N ends up with Location and Name both set to
				// "N.jpg".
				if (attachment.Type == AttachmentType.Photo)
				{
					string ext = Path.GetExtension(attachment.Location);
					attachment.Location = attachment.Name = attachment.Id.ToString() + ext;
				}
				conn.GetUnderlyingConnection<SQLiteConnection>().Insert(attachment);
			}
			foreach (CalendarEvent calEvent in conn.GetUnderlyingConnection<SQLiteConnection>().Table<CalendarEvent>())
			{
				conn.GetUnderlyingConnection<SQLiteConnection>().Delete(calEvent);
				calEvent.BrainId = newId;
				calEvent.Id = guidTransformer.GetGuid(calEvent.Id).Value;
				calEvent.SourceId = guidTransformer.GetGuid(calEvent.SourceId);
				calEvent.SyncReceivedId = null;
				calEvent.SyncSentId = null;
				calEvent.SyncUpdateDateTime = null;
				conn.GetUnderlyingConnection<SQLiteConnection>().Insert(calEvent);
			}
			foreach (ModificationLog log in conn.GetUnderlyingConnection<SQLiteConnection>().Table<ModificationLog>())
			{
				conn.GetUnderlyingConnection<SQLiteConnection>().Delete(log);
				log.BrainId = newId;
				log.Id = guidTransformer.GetGuid(log.Id).Value;
				log.SourceId = guidTransformer.GetGuid(log.SourceId).Value;
				log.ExtraAId = guidTransformer.GetGuid(log.ExtraAId).Value;
				log.ExtraBId = guidTransformer.GetGuid(log.ExtraBId).Value;
				log.SyncReceivedId = null;
				log.SyncSentId = null;
				log.SyncUpdateDateTime = null;
				conn.GetUnderlyingConnection<SQLiteConnection>().Insert(log);
			}
			// All search tokens are dropped instead of remapped; they are not rebuilt within this
			// method.
			conn.GetUnderlyingConnection<SQLiteConnection>().DeleteAll<SearchToken>();
			foreach (BrainSetting setting in conn.GetUnderlyingConnection<SQLiteConnection>().Table<BrainSetting>())
			{
				conn.GetUnderlyingConnection<SQLiteConnection>().Delete(setting);
				setting.BrainId = newId;
				// Setting ids are derived from welrelio id and a key, so the key is found by trying
				// every key below Default against the old brain id. If nothing matches, the
				// setting falls back to Default.
				BrainSettingKey key = BrainSettingKey.Default;
				// Tries keys 0 up to, but not including, Default. The first key whose id for the
				// old brain matches the row's id is kept; if none matches, the setting is stored
				// under Default for the new brain.
				for (int i = 0; i < (int)BrainSettingKey.Default; i++)
				{
					if (setting.Id == BrainSetting.GetId(brainId, (BrainSettingKey)i))
					{
						key = (BrainSettingKey)i;
						break;
					}
				}
				setting.Id = BrainSetting.GetId(newId, key);
				setting.SyncReceivedId = null;
				setting.SyncSentId = null;
				setting.SyncUpdateDateTime = null;

				// Transform any guids found in the value
				Guid valueGuid;
				// Only values that parse in the hyphenated "D" form are remapped. Any other value,
				// including an id in braces or without hyphens, is kept as is.
				if (Guid.TryParseExact(setting.Value, "D", out valueGuid))
					setting.Value = guidTransformer.GetGuid(valueGuid).Value.ToString();
				
				conn.GetUnderlyingConnection<SQLiteConnection>().Insert(setting);
			}
			// Sync points and tombstones are not remapped. Both tables are emptied, so the brain
			// keeps no sync history under either id.
			conn.GetUnderlyingConnection<SQLiteConnection>().Execute("DELETE FROM SyncPoints");
			conn.GetUnderlyingConnection<SQLiteConnection>().Execute("DELETE FROM Tombstones");
		}
		
		/// <summary>
		/// Moves one brain's rows in the meta database to newId, using the same delete-then-insert
		/// pattern as the brain database remap. This method opens no transaction of its own and
		/// always returns true.
		/// </summary>
		public bool ChangeBrainGuidInMetaDatabase(Guid brainId, Guid newId, IDataStoreConnection conn)
		{
			GuidTransformer guidTransformer = new GuidTransformer(brainId, newId);
			foreach (AttachmentToRevert attachment in conn.GetUnderlyingConnection<SQLiteConnection>().Table<AttachmentToRevert>().Where(o => o.BrainId == brainId))
			{
				conn.GetUnderlyingConnection<SQLiteConnection>().Delete(attachment);
				attachment.BrainId = newId;
				attachment.Id = guidTransformer.GetGuid(attachment.Id).Value;
				// AttachmentId is transformed as the brain database transforms the attachment's own id.
				attachment.AttachmentId = guidTransformer.GetGuid(attachment.AttachmentId).Value;
				conn.GetUnderlyingConnection<SQLiteConnection>().Insert(attachment);
			}
			foreach (BrainAccessEntry entry in conn.GetUnderlyingConnection<SQLiteConnection>().Table<BrainAccessEntry>().Where(o => o.BrainId == brainId))
			{
				conn.GetUnderlyingConnection<SQLiteConnection>().Delete(entry);
				entry.BrainId = newId;
				entry.Id = guidTransformer.GetGuid(entry.Id).Value;
				conn.GetUnderlyingConnection<SQLiteConnection>().Insert(entry);
			}
			// The Brain row is keyed by the brain id itself, so only its Id changes and no
			// transformer is needed.
			foreach (Brain brain in conn.GetUnderlyingConnection<SQLiteConnection>().Table<Brain>().Where(o => o.Id == brainId))
			{
				conn.GetUnderlyingConnection<SQLiteConnection>().Delete(brain);
				brain.Id = newId;
				conn.GetUnderlyingConnection<SQLiteConnection>().Insert(brain);
			}
			foreach (ClientBrain clientBrain in conn.GetUnderlyingConnection<SQLiteConnection>().Table<ClientBrain>().Where(o => o.BrainId == brainId))
			{
				conn.GetUnderlyingConnection<SQLiteConnection>().Delete(clientBrain);
				clientBrain.BrainId = newId;
				clientBrain.Id = guidTransformer.GetGuid(clientBrain.Id).Value;
				// The client record is reset to never synced and marked OutOfSync, so the next
				// sync treats welrelio as new.
				clientBrain.LastSyncDate = DateTime.MinValue;
				clientBrain.BrainStatus = BrainStatus.OutOfSync;
				conn.GetUnderlyingConnection<SQLiteConnection>().Insert(clientBrain);
			}
			return true;
		}

		public List<Link> GetLinks(HashSet<Guid> parents, LinkRelation direction, IDataStoreConnection conn)
		{
			// The ids in parents become query arguments, so a large set produces a large query;
			// this method does not batch them.
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<Link>().Where(SqlExpressions.GetLinksByParentsAndDirection(conn.BrainId, parents, direction)).ToList();
		}

		public List<Link> GetLinksByMeaning(LinkMeaning linkMeaning, IDataStoreConnection conn)
		{
			// The enum is compared through its stored integer column MeaningInt.
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<Link>().Where(l => l.BrainId == conn.BrainId && l.MeaningInt == (int)linkMeaning).ToList();
		}

		public List<Link> GetLinksByRelation(LinkRelation relation, IDataStoreConnection conn)
		{
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<Link>().Where(SqlExpressions.GetLinksByRelation(conn.BrainId, relation)).ToList();
		}

		public List<Attachment> GetAllAttachments(Guid sourceId, IDataStoreConnection conn)
		{
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<Attachment>().Where(SqlExpressions.GetAllAttachments(conn.BrainId, sourceId)).ToList();
		}

		public List<Attachment> GetAttachments(Guid sourceId, IDataStoreConnection conn)
		{
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<Attachment>().Where(SqlExpressions.GetAttachments(conn.BrainId, sourceId)).ToList();
		}

		public List<Attachment> GetAttachments(Guid sourceId, string name, IDataStoreConnection conn)
		{
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<Attachment>().Where(SqlExpressions.GetAttachments(conn.BrainId, sourceId, name)).ToList();
		}

		public List<Attachment> GetAttachments(AttachmentType type, string location, IDataStoreConnection conn)
		{
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<Attachment>().Where(SqlExpressions.GetAttachments(conn.BrainId, type, location)).ToList();
		}

		/// <summary>
		/// Finds the newest name-change log for the entity at or before dateTime and returns its
		/// new name. When that log has no NewValue, OldValue is returned instead. Returns null when
		/// the entity has no such log in range.
		/// </summary>
		public string GetHistoricalName(Guid entityId, DateTime dateTime, IDataStoreConnection conn)
		{
			// Only three modification types count as name changes: NameThought, NameLink and
			// NameTypeThought.
			ModificationLog log = conn.GetUnderlyingConnection<SQLiteConnection>().Table<ModificationLog>().Where(l => l.BrainId == conn.BrainId && l.SourceId == entityId && l.CreationDateTime <= dateTime && (l.ModTypeInt == (int)ModificationType.NameThought || l.ModTypeInt == (int)ModificationType.NameLink || l.ModTypeInt == (int)ModificationType.NameTypeThought)).OrderByDescending(l => l.CreationDateTime).FirstOrDefault();
			if (log != null)
			{
				if (log.NewValue == null)
					return log.OldValue;
				else
					return log.NewValue;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Loads thoughts in batches of at most MaxSQLiteArguments ids and keeps only those of kind
		/// Normal, Tag or Type. Ids with no row, or whose thought is filtered out, are simply
		/// missing from the result, so it can be shorter than thoughtIds.
		/// </summary>
		public List<Thought> GetThoughts(HashSet<Guid> thoughtIds, bool includeForgotten, IDataStoreConnection conn)
		{
			List<Thought> thoughts = new List<Thought>();
			Queue<Guid> queue = new Queue<Guid>(thoughtIds);
			while (queue.Count > 0)
			{
				HashSet<Guid> batch = new HashSet<Guid>();
				while (queue.Count > 0 && batch.Count < MaxSQLiteArguments)
				{
					batch.Add(queue.Dequeue());
				}
				List<Thought> batchThoughts = conn.GetUnderlyingConnection<SQLiteConnection>().Table<Thought>().Where(SqlExpressions.GetThoughts(conn.BrainId, batch, includeForgotten)).ToList();
				// The kind filter runs in memory after each batch is loaded, not in SQL.
				batchThoughts = batchThoughts.Where(t => t.Kind == ThoughtKind.Normal || t.Kind == ThoughtKind.Tag || t.Kind == ThoughtKind.Type).ToList();
				thoughts.AddRange(batchThoughts);
			}
			return thoughts;
		}

		public List<SearchToken> GetSearchTokens(string query, int skip, int maxResults, IDataStoreConnection conn)
		{
			// Prefix match on Term with paging through skip and maxResults. This query has no
			// brain filter.
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<SearchToken>().Where(st => st.Term.StartsWith(query)).Skip(skip).Take(maxResults).ToList();
		}

		/// <summary>
		/// Returns the ids of this brain's thoughts that are not in excludeThoughtIds, as decided
		/// by SqlExpressions.GetThoughtsExclude.
		/// </summary>
		public HashSet<Guid> GetThoughtsExclude(HashSet<Guid> excludeThoughtIds, IDataStoreConnection conn)
		{
			// If we have too many args, it's faster to fetch all ids and exclude locally, than to pass a long list of ids
			if (excludeThoughtIds.Count > MaxSQLiteArguments)
			{
				// Large exclusion sets are not sent to SQLite; an empty set is passed instead and
				// the exclusion is done with ExceptWith in memory. With 3000 ids to exclude, every
				// thought id is read and the 3000 are then removed locally.
				HashSet<Guid> ids = new HashSet<Guid>(conn.GetUnderlyingConnection<SQLiteConnection>().Table<Thought>().Where(SqlExpressions.GetThoughtsExclude(conn.BrainId, new HashSet<Guid>())).ToList().Select(s => s.Id));
				ids.ExceptWith(excludeThoughtIds);
				return ids;
			}
			else
			{
				return new HashSet<Guid>(conn.GetUnderlyingConnection<SQLiteConnection>().Table<Thought>().Where(SqlExpressions.GetThoughtsExclude(conn.BrainId, excludeThoughtIds)).ToList().Select(s => s.Id));
			}
		}

		public HashSet<Guid> GetUntypedThoughts(IDataStoreConnection conn)
		{
			return new HashSet<Guid>(conn.GetUnderlyingConnection<SQLiteConnection>().Table<Thought>().Where(SqlExpressions.GetUntypedThoughts(conn.BrainId)).ToList().Select(s => s.Id));
		}

		public HashSet<Guid> GetThoughtsByModification(DateTime start, DateTime end, bool includeNotForgotten, bool includeForgotten, IDataStoreConnection conn)
		{
			var expression = SqlExpressions.GetThoughtsByModification(conn.BrainId, start, end, includeNotForgotten, includeForgotten);
			// Markdown thoughts are dropped in memory after the SQL filter runs.
			return new HashSet<Guid>(conn.GetUnderlyingConnection<SQLiteConnection>().Table<Thought>().Where(expression).ToList().Where(t => t.Kind != ThoughtKind.Markdown).Select(t => t.Id));
		}

		public HashSet<Guid> GetThoughtsByCreation(DateTime start, DateTime end, bool includeNotForgotten, bool includeForgotten, IDataStoreConnection conn)
		{
			var expression = SqlExpressions.GetThoughtsByCreation(conn.BrainId, start, end, includeNotForgotten, includeForgotten);
			return new HashSet<Guid>(conn.GetUnderlyingConnection<SQLiteConnection>().Table<Thought>().Where(expression).ToList().Where(t => t.Kind != ThoughtKind.Markdown).Select(t => t.Id));
		}

		/// <summary>
		/// Collects the thoughts that are the source of calendar events in the range, filtered by
		/// forgotten state. Events are consumed in rounds of at most MaxSQLiteArguments thought
		/// ids, each round removing the events it has read. If the range has no events, the method
		/// returns an empty set without checking the two flags.
		/// </summary>
		public HashSet<Guid> GetThoughtsByEvent(DateTime start, DateTime end, bool includeNotForgotten, bool includeForgotten, IDataStoreConnection conn)
		{
			List<CalendarEvent> eventsInRange = GetCalendarEventsInRange(start, end, conn);
			HashSet<Guid> thoughtIds = new HashSet<Guid>();
			while (eventsInRange.Count > 0)
			{
				HashSet<Guid> nextIds = new HashSet<Guid>();
				HashSet<Guid> eventsToRemove = new HashSet<Guid>();
				int maxArgs = 0;
				foreach (var calEvent in eventsInRange)
				{
					// An event is marked as consumed even when it does not add an id, so events
					// that are not thought-sourced or have no SourceId cannot keep the loop
					// running.
					eventsToRemove.Add(calEvent.Id);
					if (calEvent.SourceType == CalendarEvent.EntityType.Thought)
					{
						if (calEvent.SourceId.HasValue)
						{
							nextIds.Add(calEvent.SourceId.Value);
							maxArgs++;
							// When the cap is reached, the rest of the list is left for the next
							// round. The event that hit the cap was already added to
							// eventsToRemove, so no event is read twice.
							if (maxArgs >= MaxSQLiteArguments)
							{
								break;
							}
						}
					}
				}
				eventsInRange.RemoveAll(e => eventsToRemove.Contains(e.Id));
				System.Linq.Expressions.Expression<Func<Thought, bool>> expression;
				// The flag check sits inside the loop, so it only runs once there is at least one
				// event to handle. The three branches then keep all matching thoughts, only those
				// with no ForgottenDateTime, or only forgotten ones.
				if (!includeForgotten && !includeNotForgotten)
					throw new Exception("Either or both includeForgotten or includeNotForgotten must be true");
				else if (includeForgotten && includeNotForgotten)
					expression = t => nextIds.Contains(t.Id);
				else if (includeNotForgotten)
					expression = t => nextIds.Contains(t.Id) && t.ForgottenDateTime == null;
				else
					expression = t => nextIds.Contains(t.Id) && t.ForgottenDateTime != null;
				var thoughts = conn.GetUnderlyingConnection<SQLiteConnection>().Table<Thought>().Where(expression).ToList();
				HashSet<Guid> thoughtIdsMatchingFilters = new HashSet<Guid>(thoughts.Select(t => t.Id));
				thoughtIds.UnionWith(thoughtIdsMatchingFilters);
			}
			return thoughtIds;
		}

		public HashSet<Guid> GetForgottenThoughts(IDataStoreConnection conn)
		{
			return new HashSet<Guid>(conn.GetUnderlyingConnection<SQLiteConnection>().Table<Thought>().Where(SqlExpressions.GetForgottenThoughts(conn.BrainId)).ToList().Select(t => t.Id));
		}

		/// <summary>
		/// Returns the ids of thoughts that own attachments matching the filter. Each filter sets
		/// the attachment types searched, a minimum data length or a minimum location length, where
		/// -1 turns that check off. Only the minLength the caller passes is used, and only for All
		/// and for Note, where it is raised to at least 1.
		/// </summary>
		public HashSet<Guid> GetThoughtsByAttachments(AttachmentFilterType attachmentsFilter, string query, int minLength, IDataStoreConnection conn)
		{
			// The query is trimmed and lowercased once here and compared with lowercased names and
			// locations below, so matching ignores letter case. A query that is empty after
			// trimming applies no text filter.
			query = query.Trim().ToLower();
			HashSet<int> aTypes = new HashSet<int>();
			int minLocationLength = -1;
			bool skipProjectNotes = false;
			bool onlyIdeaNotes = false;
			if (attachmentsFilter == AttachmentFilterType.All)
			{
				aTypes.Add((int)AttachmentType.InternalFile);
				aTypes.Add((int)AttachmentType.File);
				skipProjectNotes = true;
			}
			else if (attachmentsFilter == AttachmentFilterType.Link)
			{
				aTypes.Add((int)AttachmentType.Link);
				aTypes.Add((int)AttachmentType.InternalLink);
				minLength = -1;
			}
			else if (attachmentsFilter == AttachmentFilterType.Contact)
			{
				aTypes.Add((int)AttachmentType.Contact);
				minLength = -1;
			}
			else if (attachmentsFilter == AttachmentFilterType.Note)
			{
				aTypes.Add((int)AttachmentType.Note);
				aTypes.Add((int)AttachmentType.InternalFile);
				minLength = Math.Max(1, minLength);
				onlyIdeaNotes = true;
			}
			else if (attachmentsFilter == AttachmentFilterType.File)
			{
				aTypes.Add((int)AttachmentType.File);
				minLength = -1;
			}
			else if (attachmentsFilter == AttachmentFilterType.InternalLink)
			{
				aTypes.Add((int)AttachmentType.InternalLink);
				minLength = -1;
			}
			else if (attachmentsFilter == AttachmentFilterType.All_CanHaveSize)
			{
				aTypes.Add((int)AttachmentType.InternalFile);
				aTypes.Add((int)AttachmentType.File);
				aTypes.Add((int)AttachmentType.Text);
				aTypes.Add((int)AttachmentType.Image);
				// For this filter only attachments whose Location is longer than 150 characters
				// are kept; minLength is switched off in this branch.
				minLocationLength = 150;
				minLength = -1;
			}
			// The brain, type and thought-source conditions run in SQL. The variable is typed
			// IEnumerable, so every filter added after this line runs in memory on the rows read.
			IEnumerable<Attachment> attachments = conn.GetUnderlyingConnection<SQLiteConnection>().Table<Attachment>().Where(at => at.BrainId == conn.BrainId && aTypes.Contains(at.TypeInt) && at.SourceTypeInt == (int)Attachment.EntityType.Thought);

			// All leaves out attachments whose location is the idea notes file, while Note leaves
			// out InternalFile attachments stored anywhere else.
			string ideaFileName = FileManager.GetNotesFileName(NoteType.Idea);
			if (skipProjectNotes)
			{
				attachments = attachments.Except(attachments.Where(at => at.Location.Equals(ideaFileName, StringComparison.OrdinalIgnoreCase)));
			}
			else if (onlyIdeaNotes)
			{
				attachments = attachments.Except(attachments.Where(at => !at.Location.Equals(ideaFileName, StringComparison.OrdinalIgnoreCase) && at.TypeInt == (int)AttachmentType.InternalFile));
			}
			if (!string.IsNullOrEmpty(query))
			{
				attachments = attachments.Where(at => at.Name.ToLower().Contains(query) || at.Location.ToLower().Contains(query));
			}

			List<Guid> thoughtIds;
			// Exactly one size rule applies: the location length rule first, then the data length
			// rule, otherwise none.
			if (minLocationLength != -1)
			{
				thoughtIds = attachments.ToList().Where(at => at.Location.Length > minLocationLength).ToList().Select(at => at.SourceId).ToList();
			}
			else if (minLength != -1)
			{
				thoughtIds = attachments.ToList().Where(at => at.DataLength >= minLength).Select(at => at.SourceId).ToList();
			}
			else
			{
				thoughtIds = attachments.ToList().Select(at => at.SourceId).ToList();
			}
			// The HashSet removes repeats, so a thought with several matching attachments appears
			// once.
			return new HashSet<Guid>(thoughtIds);
		}

		/// <summary>
		/// Returns thoughts that are not the child of a non-forgotten parent through a
		/// Parent-relation link, leaving Tag and System meaning links out of the parent test. The
		/// candidate set depends on timeFilterType, and the child ids are then removed from it.
		/// </summary>
		public HashSet<Guid> GetParentlessThoughts(DateTime start, DateTime end, ReportTimeFilterType timeFilterType, IDataStoreConnection conn)
		{
			HashSet<Guid> childIds = new HashSet<Guid>();
			// The join on Links.ThoughtIdA means a child counts only while its parent thought
			// exists and is not forgotten. A child of a forgotten parent is therefore still
			// reported as parentless.
			foreach (var n in conn.GetUnderlyingConnection<SQLiteConnection>().Query<Wrapper<Guid>>(
				"SELECT Links.ThoughtIdB AS data FROM Links " +
				"JOIN Thoughts ON Thoughts.Id = Links.ThoughtIdA " +
				"WHERE Links.BrainId = ? AND " +
				"Links.Relation = ? AND " +
				"Links.Meaning != ? AND " +
				"Links.Meaning != ? AND " +
				"Thoughts.ForgottenDateTime IS NULL",
				new object[] { conn.BrainId, (int)LinkRelation.Parent, (int)LinkMeaning.Tag, (int)LinkMeaning.System }))
			{
				childIds.Add(n.data);
			}
			HashSet<Guid> result;
			// A start and end both equal to DateTime.MinValue are treated as no date filter. This
			// branch alone also limits the candidates to Normal thoughts.
			if (timeFilterType == ReportTimeFilterType.NotApplicable || (start == DateTime.MinValue && end == DateTime.MinValue))
			{
				result = new HashSet<Guid>(conn.GetUnderlyingConnection<SQLiteConnection>().Table<Thought>().Where(t =>
					t.ForgottenDateTime == null &&
					t.KindInt == (int)ThoughtKind.Normal
				).ToList().Select(t => t.Id));
			}
			else if (timeFilterType == ReportTimeFilterType.Modified)
			{
				// The Modified and Created branches filter only on forgotten state and the
				// inclusive date range, with no kind or brain condition.
				result = new HashSet<Guid>(conn.GetUnderlyingConnection<SQLiteConnection>().Table<Thought>().Where(t =>
					t.ForgottenDateTime == null &&
					t.ModificationDateTime >= start &&
					t.ModificationDateTime <= end
				).ToList().Select(t => t.Id));
			}
			else if (timeFilterType == ReportTimeFilterType.Created)
			{
				result = new HashSet<Guid>(conn.GetUnderlyingConnection<SQLiteConnection>().Table<Thought>().Where(t =>
					t.ForgottenDateTime == null &&
					t.CreationDateTime >= start &&
					t.CreationDateTime <= end
				).ToList().Select(t => t.Id));
			}
			else if (timeFilterType == ReportTimeFilterType.Event)
			{
				// The Event branch keeps only non-forgotten thoughts, as GetThoughtsByEvent is
				// called with includeNotForgotten true and includeForgotten false.
				result = GetThoughtsByEvent(start, end, true, false, conn);
			}
			else
				throw new Exception("Unsupported timeFilterType: " + timeFilterType.ToString());
			result.ExceptWith(childIds);
			return result;
		}

		/// <summary>
		/// Returns every thought whose name, ignoring case, is shared with another thought. The
		/// names are found first, then the thoughts are fetched in rounds of at most
		/// MaxSQLiteArguments names. Both steps read the whole Thoughts table with no brain filter.
		/// </summary>
		public HashSet<Guid> GetDuplicateNameThoughts(IDataStoreConnection conn)
		{
			HashSet<string> duplicateNames = new HashSet<string>(conn.GetUnderlyingConnection<SQLiteConnection>().Table<Thought>().GroupBy(t => t.Name.ToLower()).Where(grp => grp.Count() > 1).Select(grp => grp.Key));
			HashSet<Guid> ids = new HashSet<Guid>();
			while (duplicateNames.Count > 0)
			{
				HashSet<string> moreNames = new HashSet<string>();
				int maxArgs = 0;
				foreach (var name in duplicateNames)
				{
					moreNames.Add(name);
					maxArgs++;
					if (maxArgs >= MaxSQLiteArguments)
						break;
				}
				// Removing the round's names from the set is what ends the loop; it stops once
				// every name has been queried.
				duplicateNames.ExceptWith(moreNames);

				HashSet<Guid> thoughtIds = new HashSet<Guid>(conn.GetUnderlyingConnection<SQLiteConnection>().Table<Thought>().Where(t => moreNames.Contains(t.Name.ToLower())).ToList().Select(t => t.Id));
				ids.UnionWith(thoughtIds);
			}
			return ids;
		}

		public HashSet<Guid> GetOrphanThoughts(DateTime start, DateTime end, ReportTimeFilterType timeFilterType, IDataStoreConnection conn)
		{
			// A thought counts as connected if it sits at either end of any RelatedThought or
			// InstanceOf link. Both ends are collected, and the candidates left after removing
			// them are the orphans.
			List<Link> parentOrChildLinks = conn.GetUnderlyingConnection<SQLiteConnection>().Table<Link>().Where(SqlExpressions.GetLinksByMeaning(conn.BrainId, new HashSet<LinkMeaning>() { LinkMeaning.RelatedThought, LinkMeaning.InstanceOf })).ToList();
			HashSet<Guid> parentOrChildThoughtIds = new HashSet<Guid>(parentOrChildLinks.Select(l => l.ThoughtIdA));
			parentOrChildThoughtIds.UnionWith(new HashSet<Guid>(parentOrChildLinks.Select(l => l.ThoughtIdB)));
			HashSet<Guid> result;
			// Candidate selection matches GetParentlessThoughts branch for branch, including the
			// MinValue rule and the Event branch's non-forgotten filter.
			if (timeFilterType == ReportTimeFilterType.NotApplicable || (start == DateTime.MinValue && end == DateTime.MinValue))
			{
				result = new HashSet<Guid>(conn.GetUnderlyingConnection<SQLiteConnection>().Table<Thought>().Where(t =>
					t.ForgottenDateTime == null &&
					t.KindInt == (int)ThoughtKind.Normal
				).ToList().Select(t => t.Id));
			}
			else if (timeFilterType == ReportTimeFilterType.Modified)
			{
				result = new HashSet<Guid>(conn.GetUnderlyingConnection<SQLiteConnection>().Table<Thought>().Where(t =>
					t.ForgottenDateTime == null &&
					t.ModificationDateTime >= start &&
					t.ModificationDateTime <= end
				).ToList().Select(t => t.Id));
			}
			else if (timeFilterType == ReportTimeFilterType.Created)
			{
				result = new HashSet<Guid>(conn.GetUnderlyingConnection<SQLiteConnection>().Table<Thought>().Where(t =>
					t.ForgottenDateTime == null &&
					t.CreationDateTime >= start &&
					t.CreationDateTime <= end
				).ToList().Select(t => t.Id));
			}
			else if (timeFilterType == ReportTimeFilterType.Event)
			{
				result = GetThoughtsByEvent(start, end, true, false, conn);
			}
			else
				throw new Exception("Unsupported timeFilterType: " + timeFilterType.ToString());
			result.ExceptWith(parentOrChildThoughtIds);
			return result;
		}

		public List<Guid> GetSyncPointIds(int start, int max, IDataStoreConnection conn)
		{
			// Newest first; start is how many sync points to skip and max how many to return.
			return new List<Guid>(conn.GetUnderlyingConnection<SQLiteConnection>().Table<SyncPoint>().Where(e => e.BrainId == conn.BrainId).OrderByDescending(e => e.CreationDateTime).Skip(start).Take(max).ToList().Select(e => e.Id));
		}

		public bool CreateEndpoint(Endpoint endpoint, IDataStoreConnection conn)
		{
			// Goes through Insert, so endpoints share its path, though only Thought, Link and
			// CalendarEvent trigger search token updates there.
			return this.Insert<Endpoint>(endpoint, conn);
		}

		public Endpoint GetEndpoint(Guid endpointId, IDataStoreConnection conn)
		{
			// Count and then First run as two separate queries.
			TableQuery<Endpoint> query = conn.GetUnderlyingConnection<SQLiteConnection>().Table<Endpoint>().Where(e => e.Id == endpointId);
			if (query.Count() > 0)
				return query.First();
			else
				return null;
		}

		public bool DeleteEndpoint(Guid endpointId, IDataStoreConnection conn)
		{
			conn.GetUnderlyingConnection<SQLiteConnection>().Delete<Endpoint>(endpointId);
			return true;
		}

		public bool UpdateEndpoint(Endpoint endpoint, IDataStoreConnection conn)
		{
			conn.GetUnderlyingConnection<SQLiteConnection>().Update(endpoint);
			return true;
		}

		public string GetMetaSetting(string name, IDataStoreConnection conn)
		{
			if (string.IsNullOrEmpty(name))
				return null;

			// Names are matched exactly, including letter case. A null or empty name returns null
			// before any query runs.
			MetaSetting metaSetting = conn.GetUnderlyingConnection<SQLiteConnection>().Table<MetaSetting>().Where(e => e.Name == name).FirstOrDefault();
			if (metaSetting != null)
				return metaSetting.Value;
			else
				return null;
		}

		public bool SaveMetaSetting(string name, string val, IDataStoreConnection conn)
		{
			if (string.IsNullOrEmpty(name))
				return false;
			// InsertOrReplace replaces an existing row with the same primary key, so saving a name
			// again overwrites its value rather than adding a row.
			conn.GetUnderlyingConnection<SQLiteConnection>().InsertOrReplace(MetaSetting.Create(name, val));
			return false;
		}

		public HashSet<Guid> GetEntitiesModifiedOrSyncUpdatedAfterDateTime<T>(DateTime dateTime, IDataStoreConnection conn) where T : SyncEntityBase, new()
		{
			return new HashSet<Guid>(conn.GetUnderlyingConnection<SQLiteConnection>().Table<T>().Where(SqlExpressions.GetEntitiesModifiedOrSyncUpdatedAfterDateTime<T>(conn.BrainId, dateTime)).ToList().Select(e => e.Id));
		}

		public List<T> GetEntitiesModifiedSinceSyncStart<T>(EntityQuery query, IDataStoreConnection conn) where T : SyncEntityBase, new()
		{
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<T>().Where(SqlExpressions.GetEntitiesModifiedSinceSyncStart<T>(query)).ToList();
		}

		/// <summary>
		/// Search tokens are updated after the row is written, and only when the runtime type is
		/// exactly Thought, Link or CalendarEvent; a subclass of these does not match. The last
		/// argument false is passed because the entity is new.
		/// </summary>
		public bool Insert<T>(T entity, IDataStoreConnection conn) where T : EntityBase
		{
			conn.GetUnderlyingConnection<SQLiteConnection>().Insert(entity);

			// Update SearchTokens if needed
			if (entity.GetType() == typeof(Thought) || entity.GetType() == typeof(Link) || entity.GetType() == typeof(CalendarEvent))
				SearchTokenHelper.UpdateSearchTokens(entity, this, conn, false);

			return true;
		}

		/// <summary>
		/// Runs the insert synchronously and returns a completed task, so an exception is thrown
		/// from the call itself rather than from the returned task.
		/// </summary>
		public Task InsertAsync<T>(T entity, IDataStoreConnection conn) where T : EntityBase
		{
			this.Insert(entity, conn);
			return Task.CompletedTask;
		}

		/// <summary>
		/// Returns false when the insert breaks a constraint such as a duplicate key, and rethrows
		/// any other SQLite error. Unlike Insert, it never touches search tokens.
		/// </summary>
		public bool TryInsertWithConstraint<T>(T entity, IDataStoreConnection conn) where T : EntityBase
		{
			try
			{
				conn.GetUnderlyingConnection<SQLiteConnection>().Insert(entity);
				return true;
			}
			catch (SQLiteException ex)
			{
				if (ex.Result == SQLite3.Result.Constraint)
					return false;
				throw;
			}
		}

		/// <summary>
		/// With updateSearchTokens false the row changes but its search tokens are left as they
		/// were. Passing true, as in the call below, marks the tokens as already existing.
		/// </summary>
		public bool UpdateSyncable<T>(T entity, IDataStoreConnection conn, bool updateSearchTokens) where T : SyncEntityBase
		{
			conn.GetUnderlyingConnection<SQLiteConnection>().Update(entity);

			// Update SearchTokens if needed
			if (updateSearchTokens && (entity.GetType() == typeof(Thought) || entity.GetType() == typeof(Link) || entity.GetType() == typeof(CalendarEvent)))
				SearchTokenHelper.UpdateSearchTokens(entity, this, conn, true);

			return true;
		}

		public bool Update<T>(T entity, IDataStoreConnection conn) where T : EntityBase
		{
			// Sync entities are refused here and must use UpdateSyncable, so their search tokens
			// are handled on every update.
			if (entity is SyncEntityBase)
				throw new Exception("Call UpdateSyncable instead");

			conn.GetUnderlyingConnection<SQLiteConnection>().Update(entity);
			return true;
		}

		/// <summary>
		/// Refuses to start inside an existing transaction, then runs the whole rebuild in one
		/// transaction under the connection lock, so a failure leaves the old tokens in place.
		/// </summary>
		public void RebuildSearchTokens(Action<int, int, string> statusCallback, bool thoughts, bool links, bool calEvents, IDataStoreConnection conn)
		{
			SQLiteConnection sqliteConn = conn.GetUnderlyingConnection<SQLiteConnection>();
			lock (sqliteConn)
			{
				if (sqliteConn.IsInTransaction)
					throw new Exception("Cannot rebuild search tokens when the connection is already in a transaction");
				try
				{
					sqliteConn.BeginTransaction();
					RebuildSearchTokensInternal(statusCallback, thoughts, links, calEvents, conn);
					sqliteConn.Commit();
				}
				catch
				{
					if (sqliteConn.IsInTransaction)
						sqliteConn.Rollback();
					throw;
				}
			}
		}

        /// <summary>
        /// Shared by all instances; written to only by the search token rebuild.
        /// </summary>
        private static readonly ILogger logger = LogManager.GetLogger("WelreLio.Core.Data.Sqlite.SqliteDataStore");

        private void RebuildSearchTokensInternal(Action<int, int, string> statusCallback, bool thoughts, bool links, bool calEvents, IDataStoreConnection conn)
		{
			Stopwatch stopWatch = new Stopwatch();
			stopWatch.Start();

			logger.Info(LogMessage.Create("Rebuilding SearchTokens for brain " + conn.BrainId.ToString()));
			bool wantUpdatingExisting;
			// Only when all three kinds are rebuilt is the token table emptied first, which lets
			// UpdateSearchTokens treat every row as new. A partial rebuild keeps the other kinds'
			// tokens and updates existing ones instead.
			if (thoughts && links && calEvents)
			{
				conn.GetUnderlyingConnection<SQLiteConnection>().DeleteAll<SearchToken>();
				wantUpdatingExisting = false;
			}
			else
			{
				wantUpdatingExisting = true;
			}

			int numThoughts = 0;
			if (thoughts)
			{
				int total = conn.GetUnderlyingConnection<SQLiteConnection>().Table<Thought>().Count();
				foreach (Thought thought in conn.GetUnderlyingConnection<SQLiteConnection>().Table<Thought>())
				{
					SearchTokenHelper.UpdateSearchTokens(thought, this, conn, wantUpdatingExisting);
					numThoughts++;
					// Progress is reported every 1000 rows and again with total, total once the
					// kind is finished. For 2500 thoughts the callback receives 1000, 2000 and
					// then 2500.
					if (numThoughts % 1000 == 0)
					{
						statusCallback(numThoughts, total, "Thoughts");
						logger.Info(LogMessage.Create($"SearchTokens for {numThoughts} thoughts created."));
					}
				}
				statusCallback(total, total, "Thoughts");
			}

			int numLinks = 0;
			if (links)
			{
				int total = conn.GetUnderlyingConnection<SQLiteConnection>().Table<Link>().Count();
				foreach (Link link in conn.GetUnderlyingConnection<SQLiteConnection>().Table<Link>())
				{
					SearchTokenHelper.UpdateSearchTokens(link, this, conn, wantUpdatingExisting);
					numLinks++;
					if (numLinks % 1000 == 0)
					{
						statusCallback(numLinks, total, "Links");
						logger.Info(LogMessage.Create($"SearchTokens for {numLinks} links created."));
					}
				}
				statusCallback(total, total, "Links");
			}

			int numCalEvents = 0;
			if (calEvents)
			{
				int total = conn.GetUnderlyingConnection<SQLiteConnection>().Table<CalendarEvent>().Count();
				foreach (CalendarEvent calEvent in conn.GetUnderlyingConnection<SQLiteConnection>().Table<CalendarEvent>())
				{
					SearchTokenHelper.UpdateSearchTokens(calEvent, this, conn, wantUpdatingExisting);
					numCalEvents++;
					if (numCalEvents % 1000 == 0)
					{
						statusCallback(numCalEvents, total, "CalendarEvents");
                        logger.Info(LogMessage.Create($"SearchTokens for {numCalEvents} calendar events created."));
                    }
				}
				statusCallback(total, total, "CalendarEvents");
			}
			// The number logged is how many entities were processed, not how many token rows were
			// written.
			logger.Info(LogMessage.Create("Rebuilt " + (numThoughts + numLinks + numCalEvents).ToString() + " SearchTokens in " + stopWatch.ElapsedMilliseconds.ToString()));
			// Sent once after every selected kind has finished; -1, -1 and a null label mark the
			// end of the rebuild.
			statusCallback(-1, -1, null);
		}

		public bool Delete<T>(Guid objectId, IDataStoreConnection conn) where T : EntityBase, new()
		{
			conn.GetUnderlyingConnection<SQLiteConnection>().Delete<T>(objectId);
			// The check is on the type argument T, not the runtime type. Calendar events are not
			// in this check, so their tokens stay after deletion.
			if (typeof(T) == typeof(Thought) || typeof(T) == typeof(Link))
			{
				DeleteSearchTokens(objectId, conn);
			}
			return true;
		}

		public bool Delete<T>(T entity, IDataStoreConnection conn) where T : EntityBase
		{
			conn.GetUnderlyingConnection<SQLiteConnection>().Delete(entity);
			// Same compile-time check: an entity deleted through a base type argument such as
			// EntityBase keeps its tokens.
			if (typeof(T) == typeof(Thought) || typeof(T) == typeof(Link))
			{
				DeleteSearchTokens(entity.Id, conn);
			}
			return true;
		}

		/// <summary>
		/// Deletes one id at a time through Delete&lt;T&gt;(Guid), each as its own statement;
		/// callers can wrap the loop in Batch or a transaction.
		/// </summary>
		public bool Delete<T>(IEnumerable<Guid> entityIds, IDataStoreConnection conn) where T : EntityBase, new()
		{
			foreach (var id in entityIds)
			{
				this.Delete<T>(id, conn);
			}
			return true;
		}

		public bool Dispose(IDataStoreConnection conn)
		{
			// Disposes the SQLite connection itself; the connection should not be used after this
			// call.
			conn.GetUnderlyingConnection<SQLiteConnection>().Dispose();
			return true;
		}

		#endregion

		#region Queries

		public List<BrainSetting> GetBrainSettings(IDataStoreConnection conn)
		{
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<BrainSetting>().Where(s => s.BrainId == conn.BrainId).ToList();
		}

		public List<T> GetAllInBrain<T>(IDataStoreConnection conn) where T : SyncEntityBase, new()
		{
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<T>().Where(e => e.BrainId == conn.BrainId).ToList();
		}

		public T Get<T>(Guid id, IDataStoreConnection conn) where T : EntityBase, new()
		{
			// Matches on Id alone with no brain filter, so it can return an entity from any brain
			// in the same database.
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<T>().Where(e => e.Id == id).FirstOrDefault();
		}

		public List<Thought> GetTypes(IDataStoreConnection conn)
		{
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<Thought>().Where(SqlExpressions.GetTypes(conn.BrainId)).ToList();
		}

		public List<Thought> GetTags(IDataStoreConnection conn)
		{
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<Thought>().Where(SqlExpressions.GetTags(conn.BrainId)).ToList();
		}

		/// <summary>
		/// Returns links that point at a Type thought through InstanceOf or TypeOf, or at a Tag
		/// thought through Tag or SubTag, matched on ThoughtIdB. Any other kind throws.
		/// </summary>
		public List<Link> GetIncomingLinks(Guid thoughtId, ThoughtKind thoughtKind, IDataStoreConnection conn)
		{
			if (thoughtKind == ThoughtKind.Type)
			{
				return conn.GetUnderlyingConnection<SQLiteConnection>().Table<Link>().Where(l => l.BrainId == conn.BrainId && l.ThoughtIdB == thoughtId && (l.MeaningInt == (int)LinkMeaning.InstanceOf || l.MeaningInt == (int)LinkMeaning.TypeOf)).ToList();
			}
			else if (thoughtKind == ThoughtKind.Tag)
			{
				return conn.GetUnderlyingConnection<SQLiteConnection>().Table<Link>().Where(l => l.BrainId == conn.BrainId && l.ThoughtIdB == thoughtId && (l.MeaningInt == (int)LinkMeaning.Tag || l.MeaningInt == (int)LinkMeaning.SubTag)).ToList();
			}
			else
			{
				throw new Exception();
			}
		}

		public List<Thought> GetThoughtsByKind(ThoughtKind thoughtKind, IDataStoreConnection conn)
		{
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<Thought>().Where(t => t.BrainId == conn.BrainId && t.KindInt == (int)thoughtKind).ToList();
		}

		/// <summary>
		/// Upserts the activation row for a brain and user: an existing row gets its Accessed time
		/// set to UtcNow, and a missing one is created. More than one row for the pair makes
		/// SingleOrDefault throw.
		/// </summary>
		public bool LogBrainActivation(Guid brainId, Guid userId, IDataStoreConnection conn)
		{
			BrainActivation activation = conn.GetUnderlyingConnection<SQLiteConnection>().Table<BrainActivation>().SingleOrDefault(a => a.BrainId == brainId && a.UserId == userId);
			if (activation != null)
			{
				activation.Accessed = DateTime.UtcNow;
				conn.GetUnderlyingConnection<SQLiteConnection>().Update(activation);
			}
			else
			{
				activation = BrainActivation.Create(brainId, userId);
				conn.GetUnderlyingConnection<SQLiteConnection>().Insert(activation);
			}
			return true;
		}

		public List<BrainActivation> GetBrainActivations(Guid userId, IDataStoreConnection conn)
		{
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<BrainActivation>().Where(a => a.UserId == userId).ToList();
		}

		public BrainPastThoughtsList GetBrainPastThoughts(Guid brainId, Guid userId, IDataStoreConnection conn)
		{
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<BrainPastThoughtsList>().Where(e => e.BrainId == brainId && e.UserId == userId).SingleOrDefault();
		}

		/// <summary>
		/// Replaces the stored list for the brain and user with thoughtIds, or creates the row when
		/// there is none.
		/// </summary>
		public bool SaveBrainPastThoughts(Guid brainId, Guid userId, List<Guid> thoughtIds, IDataStoreConnection conn)
		{
			BrainPastThoughtsList list = conn.GetUnderlyingConnection<SQLiteConnection>().Table<BrainPastThoughtsList>().Where(l => l.BrainId == brainId && l.UserId == userId).SingleOrDefault();
			if (list != null)
			{
				list.ThoughtIds = thoughtIds;
				conn.GetUnderlyingConnection<SQLiteConnection>().Update(list);
			}
			else
			{
				list = BrainPastThoughtsList.Create(brainId, userId, thoughtIds);
				conn.GetUnderlyingConnection<SQLiteConnection>().Insert(list);
			}
			return true;
		}

		public List<Link> GetLinkTypes(IDataStoreConnection conn)
		{
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<Link>().Where(tl => tl.BrainId == conn.BrainId && tl.ThoughtIdA == Guid.Empty && tl.KindInt == (int)Link.LinkKind.UserDefined).ToList();
		}

		public List<Link> GetLinksOfLinkType(IDataStoreConnection conn, Guid linkTypeId)
		{
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<Link>().Where(l => l.BrainId == conn.BrainId && l.TypeId == linkTypeId).ToList();
		}

		public List<Organization> FindOrganization(string query, IDataStoreConnection conn)
		{
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<Organization>().Where(o => o.Name.Contains(query)).ToList();
		}

		public BrainAccessEntry GetBrainAccessEntry(Guid brainId, Guid accessorId, IDataStoreConnection conn)
		{
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<BrainAccessEntry>().Where(e => e.BrainId == brainId && e.AccessorId == accessorId).SingleOrDefault();
		}

		public List<BrainAccessEntry> GetBrainAccessEntriesForAccessor(Guid accessorId, IDataStoreConnection conn)
		{
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<BrainAccessEntry>().Where(e => e.AccessorId == accessorId).ToList();
		}

		/// <summary>
		/// Adds the brain and user pair only when it is not already stored, so repeated calls leave
		/// one row.
		/// </summary>
		public bool SaveAutoSyncBrain(Guid brainId, Guid userId, IDataStoreConnection conn)
		{
			BrainAutoSync autosyncBrain = conn.GetUnderlyingConnection<SQLiteConnection>().Table<BrainAutoSync>().SingleOrDefault(s => s.BrainId == brainId && s.UserId == userId);
			if (autosyncBrain == null)
			{
				autosyncBrain = BrainAutoSync.Create(brainId, userId);
				conn.GetUnderlyingConnection<SQLiteConnection>().Insert(autosyncBrain);
			}
			return true;
		}

		/// <summary>
		/// Removing a pair that is not stored does nothing and still returns true.
		/// </summary>
		public bool RemoveBrainAutoSync(Guid brainId, Guid userId, IDataStoreConnection conn)
		{
			BrainAutoSync autosyncBrain = conn.GetUnderlyingConnection<SQLiteConnection>().Table<BrainAutoSync>().SingleOrDefault(s => s.BrainId == brainId && s.UserId == userId);
			if (autosyncBrain != null)
			{
				conn.GetUnderlyingConnection<SQLiteConnection>().Delete(autosyncBrain);
			}
			return true;
		}

		public List<BrainAccessEntry> GetBrainAccessEntriesForBrain(Guid brainId, IDataStoreConnection conn)
		{
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<BrainAccessEntry>().Where(e => e.BrainId == brainId).ToList();
		}

		public List<AttachmentToRevert> GetAttachmentsToRevert(Guid userId, Guid brainId, IDataStoreConnection conn)
		{
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<AttachmentToRevert>().Where(a => a.UserId == userId && a.BrainId == brainId).ToList();
		}

		public int CountThoughts(IDataStoreConnection conn)
		{
			// Counts only thoughts of kind Normal that are not forgotten; CountForgottenThoughts
			// counts the forgotten ones of the same kind.
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<Thought>().Where(t => t.ForgottenDateTime == null && t.KindInt == (int)ThoughtKind.Normal && t.BrainId == conn.BrainId).Count();
		}

		public int CountForgottenThoughts(IDataStoreConnection conn)
		{
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<Thought>().Where(t => t.ForgottenDateTime != null && t.KindInt == (int)ThoughtKind.Normal && t.BrainId == conn.BrainId).Count();
		}

		public int CountLinks(IDataStoreConnection conn)
		{
			// Counts only Normal links whose meaning is RelatedThought.
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<Link>().Where(l => l.KindInt == (int)Link.LinkKind.Normal && l.MeaningInt == (int)LinkMeaning.RelatedThought && l.BrainId == conn.BrainId).Count();
		}

		public int CountAttachments(IDataStoreConnection conn, HashSet<AttachmentType> attachmentTypes)
		{
			// The stored TypeInt is cast back to AttachmentType and checked against the set.
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<Attachment>().Where(a => a.BrainId == conn.BrainId && attachmentTypes.Contains((AttachmentType)a.TypeInt)).Count();
		}

		public int CountNotesAttachments(IDataStoreConnection conn)
		{
			string noteFilename = FileManager.GetNotesFileName(NoteType.Idea);
			// A note counts if it has type Note, or if it is an InternalFile whose Name equals the
			// idea notes filename exactly, with case taken into account.
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<Attachment>().Where(a => a.BrainId == conn.BrainId && (a.TypeInt == (int)AttachmentType.Note || (a.TypeInt == (int)AttachmentType.InternalFile && a.Name == noteFilename))).Count();
		}

		public long GetInternalFilesSize(IDataStoreConnection conn)
		{
			// Adds up DataLength across InternalFile and Text attachments in this brain.
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<Attachment>().Where(a => a.BrainId == conn.BrainId && (a.TypeInt == (int)AttachmentType.InternalFile || a.TypeInt == (int)AttachmentType.Text)).Sum(a => a.DataLength);
		}

		public long GetIconFilesSize(IDataStoreConnection conn)
		{
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<Attachment>().Where(a => a.BrainId == conn.BrainId && a.TypeInt == (int)AttachmentType.Icon).Sum(a => a.DataLength);
		}

		public int GetEntityCountByBrainId<T>(IDataStoreConnection conn) where T : SyncEntityBase, new()
		{
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<T>().Where(e => e.BrainId == conn.BrainId).Count();
		}

		/// <summary>
		/// Returns the entity's logs newest first. maxLogs 1 fetches just the newest, -1 means no
		/// limit, and any other value caps the count through Take. With includeRelatedLogs, logs
		/// that name the id in ExtraAId or ExtraBId are included too. None of these queries filter
		/// by brain.
		/// </summary>
		public List<ModificationLog> GetModificationLogs(Guid id, int maxLogs, IDataStoreConnection conn, bool includeRelatedLogs)
		{
			if (maxLogs == 1)
			{
				ModificationLog log;
				if (!includeRelatedLogs)
				{
					log = conn.GetUnderlyingConnection<SQLiteConnection>().Table<ModificationLog>().Where(m => m.SourceId == id).OrderByDescending(m => m.CreationDateTime).FirstOrDefault();
				}
				else
				{
					log = conn.GetUnderlyingConnection<SQLiteConnection>().Table<ModificationLog>().Where(m => m.SourceId == id || m.ExtraAId == id || m.ExtraBId == id).OrderByDescending(m => m.CreationDateTime).FirstOrDefault();
				}
				List<ModificationLog> l = new List<ModificationLog>();
				if (log != null)
				{
					l.Add(log);
				}
				return l;
			}
			else
			{
				// -1 becomes int.MaxValue so that Take returns every matching row.
				if (maxLogs == -1)
					maxLogs = int.MaxValue;
				if (!includeRelatedLogs)
				{
					return conn.GetUnderlyingConnection<SQLiteConnection>().Table<ModificationLog>().Where(m => m.SourceId == id).OrderByDescending(m => m.CreationDateTime).Take(maxLogs).ToList();
				}
				else
				{
					return conn.GetUnderlyingConnection<SQLiteConnection>().Table<ModificationLog>().Where(m => m.SourceId == id || m.ExtraAId == id || m.ExtraBId == id).OrderByDescending(m => m.CreationDateTime).Take(maxLogs).ToList();
				}
			}
		}

		public List<ModificationLog> GetModificationLogs(DateTime startTime, DateTime endTime, int maxLogs, IDataStoreConnection conn)
		{
			if (maxLogs == -1)
				maxLogs = int.MaxValue;
			// Both bounds are inclusive and results are ordered by ModificationDateTime, newest
			// first; -1 again means no limit.
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<ModificationLog>().Where(m => m.ModificationDateTime >= startTime && m.ModificationDateTime <= endTime).OrderByDescending(m => m.ModificationDateTime).Take(maxLogs).ToList();
		}

		public BrainUser GetBrainUser(Guid userId, IDataStoreConnection conn)
		{
			// UserId and the connection's brain together pick the user row, so the same user can
			// have different rows in different brains.
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<BrainUser>().Where(u => u.UserId == userId && u.BrainId == conn.BrainId).FirstOrDefault();
		}

		public FieldInstance GetFieldInstanceFromSource(Guid sourceId, Guid fieldDefinitionId, IDataStoreConnection conn)
		{
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<FieldInstance>().Where(fi => fi.SourceId == sourceId && fi.FieldDefinitionId == fieldDefinitionId).FirstOrDefault();
		}

		public List<CalendarEvent> GetCalendarEventsByExternalId(IEnumerable<string> externalIds, IDataStoreConnection conn)
		{
			// The external ids are turned into query arguments in one query; this method does not
			// batch them.
			var calEvents = conn.GetUnderlyingConnection<SQLiteConnection>().Table<CalendarEvent>().Where(SqlExpressions.GetCalendarEventsByExternalId(conn.BrainId, externalIds));
			return calEvents.ToList();
		}

		public List<CalendarEvent> GetCalendarEventsInRange(DateTime startTime, DateTime endTime, IDataStoreConnection conn)
		{
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<CalendarEvent>().Where(SqlExpressions.GetCalendarEventsInRange(conn.BrainId, startTime, endTime)).ToList();
		}

		public List<CalendarEvent> GetCalendarEventsFor(Guid sourceId, IDataStoreConnection conn, bool onlyOriginal)
		{
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<CalendarEvent>().Where(SqlExpressions.GetCalendarEventsFor(conn.BrainId, sourceId, onlyOriginal)).ToList();
		}

		/// <summary>
		/// Fetches the active events for the given entity ids in batches of at most
		/// MaxSQLiteArguments ids and joins the results.
		/// </summary>
		public List<CalendarEvent> GetActiveCalendarEvents(HashSet<Guid> entityIds, IDataStoreConnection conn)
		{
			List<CalendarEvent> result = new List<CalendarEvent>();
			Queue<Guid> queue = new Queue<Guid>(entityIds);
			while (queue.Count > 0)
			{
				HashSet<Guid> batch = new HashSet<Guid>();
				while (queue.Count > 0 && batch.Count < MaxSQLiteArguments)
				{
					batch.Add(queue.Dequeue());
				}
				List<CalendarEvent> evs = conn.GetUnderlyingConnection<SQLiteConnection>().Table<CalendarEvent>().Where(SqlExpressions.GetActiveCalendarEvents(conn.BrainId, batch)).ToList();
				result.AddRange(evs);
			}
			return result;
		}

		public List<CalendarEvent> GetRecurringCalendarEvents(IDataStoreConnection conn)
		{
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<CalendarEvent>().Where(SqlExpressions.GetRecurringCalendarEvents(conn.BrainId)).ToList();
		}

		public List<Guid> GetRecurringInstancesForCalendarEvent(Guid eventId, IDataStoreConnection conn)
		{
			return new List<Guid>(conn.GetUnderlyingConnection<SQLiteConnection>().Table<CalendarEvent>().Where(SqlExpressions.GetRecurringInstancesForCalendarEvent(conn.BrainId, eventId)).ToList().Select(e => e.Id));
		}

		public OAuth2Authorization GetOAuth2Authorization(Guid userId, string externalUserId, OAuth2ProviderType providerType, IDataStoreConnection conn)
		{
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<OAuth2Authorization>().SingleOrDefault(e => e.UserId == userId && e.ExternalUserId == externalUserId && e.ProviderTypeInt == (int)providerType);
		}

		public List<OAuth2Authorization> GetOAuth2Authorizations(Guid userId, IDataStoreConnection conn)
		{
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<OAuth2Authorization>().Where(e => e.UserId == userId).ToList();
		}

		/// <summary>
		/// Loads entities by id in batches, so any size of id set stays within MaxSQLiteArguments
		/// per query. Ids with no row are left out.
		/// </summary>
		public List<T> GetMany<T>(HashSet<Guid> entityIds, IDataStoreConnection conn) where T : EntityBase, new()
		{
			List<T> result = new List<T>();
			Queue<Guid> queue = new Queue<Guid>(entityIds);
			while (queue.Count > 0)
			{
				HashSet<Guid> batch = new HashSet<Guid>();
				while (queue.Count > 0 && batch.Count < MaxSQLiteArguments)
				{
					batch.Add(queue.Dequeue());
				}
				List<T> evs = conn.GetUnderlyingConnection<SQLiteConnection>().Table<T>().Where(e => batch.Contains(e.Id)).ToList();
				result.AddRange(evs);
			}
			return result;
		}

		/// <summary>
		/// Returns those of the given ids that have a row in T's table, batching them like GetMany.
		/// </summary>
		public List<Guid> GetExistingEntityIds<T>(IEnumerable<Guid> entityIds, IDataStoreConnection conn) where T : EntityBase, new()
		{
			SQLiteConnection sqliteConn = conn.GetUnderlyingConnection<SQLiteConnection>();
			// The table name comes from the sqlite-net mapping of T, so the raw SQL below follows
			// the same naming that Table<T>() uses.
			TableMapping table = sqliteConn.GetMapping<T>();
			List<Guid> result = new List<Guid>();
			Queue<Guid> queue = new Queue<Guid>(entityIds);
			while (queue.Count > 0)
			{
				HashSet<Guid> batch = new HashSet<Guid>();
				while (queue.Count > 0 && batch.Count < MaxSQLiteArguments)
				{
					batch.Add(queue.Dequeue());
				}
				// One placeholder per id in the batch; a batch of three produces "IN (?,?,?)".
				// Repeated input ids fall into the HashSet once.
				string placeholders = string.Join(",", batch.Select(i => "?").ToArray());
				// Ids are bound as strings, the form in which the other raw queries in this class
				// pass Guid values.
				SQLiteCommand cmd = sqliteConn.CreateCommand($"SELECT [Id] as data FROM [{table.TableName}] WHERE [Id] IN ({placeholders})", batch.Select(i => (object)i.ToString()).ToArray());
				// Wrapper maps the single column named data, which is why the SQL aliases Id as
				// data.
				result.AddRange(cmd.ExecuteQuery<Wrapper<Guid>>().Select(w => w.data));
			}
			return result;
		}

		public SyncPoint GetMostRecentSyncPoint(Guid brainId, IDataStoreConnection conn)
		{
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<SyncPoint>().Where(e => e.BrainId == conn.BrainId).OrderByDescending(e => e.CreationDateTime).FirstOrDefault();
		}

		public List<GoogleCalendarAssociation> GetGoogleCalendarAssociationsByOAuth2AuthorizationId(Guid oAuth2AuthorizationId, IDataStoreConnection conn)
		{
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<GoogleCalendarAssociation>().Where(b => b.OAuth2AuthorizationId == oAuth2AuthorizationId).ToList();
		}

		public GoogleCalendarAssociation GetGoogleCalendarAssociation(Guid brainId, string calendarId, IDataStoreConnection conn)
		{
			// Looks up the association by brain and calendar id; more than one match makes
			// SingleOrDefault throw.
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<GoogleCalendarAssociation>().SingleOrDefault(a => a.BrainId == brainId && a.CalendarId == calendarId);
		}

		public HashSet<Tuple<Guid, string>> FindThoughtsNameContains(string find, bool ignoreCase, bool isRegex, IDataStoreConnection conn)
		{
			var result = new HashSet<Tuple<Guid, string>>();
			// Without isRegex the text is escaped, so it is matched literally. Matching happens in
			// memory over every thought in welrelio.
			String pattern = isRegex ? find : System.Text.RegularExpressions.Regex.Escape(find);
			// Only case sensitivity is chosen here; no other regex options or timeout are set.
			var opts = ignoreCase ? System.Text.RegularExpressions.RegexOptions.IgnoreCase : System.Text.RegularExpressions.RegexOptions.None;

			// Can't do this in SQL as SQLite REGEX support is broken
			foreach (Thought thought in conn.GetUnderlyingConnection<SQLiteConnection>().Table<Thought>().Where(t => t.BrainId == conn.BrainId))
			{
				if (System.Text.RegularExpressions.Regex.IsMatch(thought.Name, pattern, opts))
				{
					// Results pair each thought id with the text that matched, and the HashSet
					// keeps each pair only once.
					result.Add(new Tuple<Guid, string>(thought.Id, thought.Name));
				}
			}
			return result;
		}

		public HashSet<Tuple<Guid, string>> FindThoughtsLabelContains(string find, bool ignoreCase, bool isRegex, IDataStoreConnection conn)
		{
			var result = new HashSet<Tuple<Guid, string>>();
			String pattern = isRegex ? find : System.Text.RegularExpressions.Regex.Escape(find);
			var opts = ignoreCase ? System.Text.RegularExpressions.RegexOptions.IgnoreCase : System.Text.RegularExpressions.RegexOptions.None;

			// Can't do this in SQL as SQLite REGEX support is broken
			foreach (Thought thought in conn.GetUnderlyingConnection<SQLiteConnection>().Table<Thought>().Where(t => t.BrainId == conn.BrainId))
			{
				// Thoughts with no label are skipped before matching.
				if (thought.Label != null && System.Text.RegularExpressions.Regex.IsMatch(thought.Label, pattern, opts))
				{
					result.Add(new Tuple<Guid, string>(thought.Id, thought.Label));
				}
			}
			return result;
		}

		public HashSet<Tuple<Guid, string>> FindLinksLabelContains(string find, bool ignoreCase, bool isRegex, IDataStoreConnection conn)
		{
			var result = new HashSet<Tuple<Guid, string>>();
			String pattern = isRegex ? find : System.Text.RegularExpressions.Regex.Escape(find);
			var opts = ignoreCase ? System.Text.RegularExpressions.RegexOptions.IgnoreCase : System.Text.RegularExpressions.RegexOptions.None;

			// Can't do this in SQL as SQLite REGEX support is broken
			foreach (Link thought in conn.GetUnderlyingConnection<SQLiteConnection>().Table<Link>().Where(t => t.BrainId == conn.BrainId))
			{
				// The loop variable is a Link; links with a null Name are skipped.
				if (thought.Name != null && System.Text.RegularExpressions.Regex.IsMatch(thought.Name, pattern, opts))
				{
					result.Add(new Tuple<Guid, string>(thought.Id, thought.Name));
				}
			}
			return result;
		}

		public HashSet<Tuple<Guid, string>> FindAttachmentsLocationContains(string find, bool ignoreCase, bool isRegex, AttachmentType type, IDataStoreConnection conn)
		{
			var result = new HashSet<Tuple<Guid, string>>();
			String pattern = isRegex ? find : System.Text.RegularExpressions.Regex.Escape(find);
			var opts = ignoreCase ? System.Text.RegularExpressions.RegexOptions.IgnoreCase : System.Text.RegularExpressions.RegexOptions.None;

			System.Linq.Expressions.Expression<Func<Attachment, bool>> expression;
			// Asking for Link also matches InternalLink attachments; every other type matches only
			// itself.
			if (type == AttachmentType.Link)
				expression = a => a.BrainId == conn.BrainId && (a.TypeInt == (int)AttachmentType.Link || a.TypeInt == (int)AttachmentType.InternalLink);
			else
				expression = a => a.BrainId == conn.BrainId && a.TypeInt == (int)type;

			// Can't do this in SQL as SQLite REGEX support is broken
			foreach (Attachment attachment in conn.GetUnderlyingConnection<SQLiteConnection>().Table<Attachment>().Where(expression))
			{
				if (System.Text.RegularExpressions.Regex.IsMatch(attachment.Location, pattern, opts))
				{
					result.Add(new Tuple<Guid, string>(attachment.Id, attachment.Location));
				}
			}
			return result;
		}

        public Task<List<Guid>> GetSyncPointIdsAsync(int start, int max, IDataStoreConnection conn)
        {
            // Like the other async members below, it runs synchronously and wraps the result in a
            // completed task.
            return Task.FromResult(this.GetSyncPointIds(start, max, conn));
        }

        public Task<T> GetAsync<T>(Guid id, IDataStoreConnection conn) where T : EntityBase, new()
        {
            return Task.FromResult(this.Get<T>(id, conn));
        }

        public Task<bool> GetAnyEntitiesForDataExchangeAsync<T>(EntityQuery query, IDataStoreConnection conn) where T : SyncEntityBase, new()
        {
            // Any turns into a query that checks whether at least one row exists, without loading
            // the matching entities.
            return Task.FromResult(conn.GetUnderlyingConnection<SQLiteConnection>().Table<T>().Where(SqlExpressions.GetEntitiesForSync<T>(query)).Any());
        }

        public Task<List<T>> GetAllAsync<T>(IDataStoreConnection conn) where T : EntityBase, new()
        {
            return Task.FromResult(this.GetAll<T>(conn));
        }

        public Task<List<BrainAccessEntry>> GetBrainAccessEntriesForBrainAsync(Guid brainId, IDataStoreConnection conn)
        {
            return Task.FromResult(this.GetBrainAccessEntriesForBrain(brainId, conn));
        }

        public List<AuthenticationToken> GetAuthenticationTokensByUserId(IDataStoreConnection conn, Guid userId)
		{
			// Returns every token row stored for the user.
			return conn.GetUnderlyingConnection<SQLiteConnection>().Table<AuthenticationToken>().Where(e => e.UserId == userId).ToList();
		}

        #endregion
    }
}
