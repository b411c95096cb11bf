namespace WelreLio.Core.Data.Sqlite
{
    using FileSystem;
    using Model;
    using Sys.Logging;
    using SQLite;
    using System;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Represents an internal storage connection that can read and write data.
    /// </summary>
    public sealed class SqliteDataStoreConnection : IDataStoreConnection, IDisposable
    {
        private static readonly ILogger logger = LogManager.GetLogger("WelreLio.Core.Data.Sqlite.SqliteDataStoreConnection");

        /// <summary>
        /// Indicates if the connection is being locked.
        /// </summary>
        public bool RequiresLock => true;

        /// <summary>
        /// Indicate te database connection has brain database
        /// </summary>
        public bool HasPerBrainDb => true;

        /// <summary>
        /// Represents the ID of the current brain.
        /// </summary>
        public Guid BrainId { get; private set; }

        private SQLiteConnection conn;

        /// <summary>
        /// Represents the name of welreLio database.
        /// </summary>
        public const string BRAIN_DB_FILE = "Brain.db";

        /// <summary>
        /// Represents the directory of the Meta database.
        /// </summary>
        private const string META_DB_FOLDER = "MetaDB";

        /// <summary>
        /// Represents the name of the Meta database.
        /// </summary>
        private const string META_DB_FILE = "WelreLioMeta.db";

        /// <summary>
        /// Represents the name of the User Meta database.
        /// </summary>
        private const string USER_META_DB_FILE = "User.db";

        /// <remarks>
        /// The path on disk to the Meta database.
        /// </remarks>
        private readonly string metaDbFilePath;
        readonly IBrainFilePathResolverFactory brainFilePathResolverFactory;
        readonly SqliteDataStoreConnectionManager sqliteDataStoreConnectionManager;

        /// <summary>
        /// Initializes a new instance of <see cref="SqliteDataStoreConnection"/> class.
        /// </summary>
        /// <param name="coreConfiguration"><see cref="CoreConfiguration"/> value.</param>
        /// <param name="brainFilePathResolverFactory"><see cref="IBrainFilePathResolverFactory"/> value.</param>
        public SqliteDataStoreConnection(CoreConfiguration coreConfiguration, IBrainFilePathResolverFactory brainFilePathResolverFactory, SqliteDataStoreConnectionManager sqliteDataStoreConnectionManager)
        {
            this.brainFilePathResolverFactory = brainFilePathResolverFactory;
            this.sqliteDataStoreConnectionManager = sqliteDataStoreConnectionManager;

            metaDbFilePath = Path.Combine(coreConfiguration.ApplicationDataDirectory, META_DB_FOLDER, META_DB_FILE);
        }

        /// <summary>
        /// Prepare server database for connection and corresponding steps required for database say ensure database file exists.
        /// </summary>
        public void PrepareServerDb()
        {
        }

        /// <summary>
        /// Prepare meta database for connection and corresponding steps required for database say ensure database file exists.
        /// </summary>
        public void PrepareMetaDb()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(metaDbFilePath));
        }

        /// <summary>
        /// Prepare brain database for connection and corresponding steps required for database say ensure database file exists.
        /// </summary>
        public void PrepareBrainDb(AccessContext accessContext)
        {
            // if brain database not exists, creates named database
            var brainDbFilePath = GetBrainDbFile(accessContext);
            // An existing file is left untouched, so calling this again never truncates data.
            if (File.Exists(brainDbFilePath))
                return;

            Directory.CreateDirectory(Path.GetDirectoryName(brainDbFilePath));
            // An empty file is enough, since SQLite treats a zero-length file as a new database,
            // and the connection is opened without a Create flag, so the file must exist
            // beforehand.
            File.Create(brainDbFilePath).Close();
        }

        /// <summary>
        /// Check for some specific database say checking if thoughts are not empty
        /// </summary>
        /// <param name="accessContext">Access Context</param>
        /// <returns></returns>
        public BrainDatabaseState GetBrainDatabaseState(AccessContext accessContext)
        {
            var brainDbFilePath = GetBrainDbFile(accessContext);
            if (File.Exists(brainDbFilePath))
            {
                try
                {
                    // The connection comes from the shared manager and stays open afterwards, so
                    // later calls for the same file reuse it.
                    SQLiteConnection conn = GetSqliteConnection(brainDbFilePath);
                    // Any row in the Thought table counts as data; a file with no Thought rows,
                    // including an empty file from PrepareBrainDb, reports Empty.
                    return conn.Table<Thought>().Count() > 0 ? BrainDatabaseState.Exists : BrainDatabaseState.Empty;
                }
                catch (SQLiteException ex) when (ex.Result == SQLite3.Result.Corrupt)
                {
                    logger.Error(LogMessage.Create($"Exception caught while verifying data for [{brainDbFilePath}]: {ex}"));
                    return BrainDatabaseState.Damaged;
                }
            }
            else
            {
                return BrainDatabaseState.NotFound;
            }
        }

        private string GetBrainDbFile(AccessContext accessContext)
        {
            // The user meta context uses its own file name inside the same resolved brain
            // directory.
            var dbFileName = accessContext.IsUserMetaBrain ? USER_META_DB_FILE : BRAIN_DB_FILE;
            return Path.Combine(brainFilePathResolverFactory.ResolveBrainDirectory(accessContext), dbFileName);
         }

        /// <summary>
        /// Retrieves an underlying database connection of given type.
        /// </summary>
        /// <typeparam name="SQLiteConnection">Database connection type.</typeparam>
        /// <returns>Underline database connection.</returns>
        public SQLiteConnection GetUnderlyingConnection<SQLiteConnection>() where SQLiteConnection : class
        {
            // The type parameter shadows SQLite.SQLiteConnection, so this is a plain cast of the
            // current connection; it yields null when the requested type does not match or no
            // Create*Connection call has run yet.
            return conn as SQLiteConnection;
        }

        private SQLiteConnection GetSqliteConnection(string filePath)
        {
            if (!File.Exists(filePath))
            {
                // The connection is opened without SQLiteOpenFlags.Create, so a missing file is
                // reported here with its path instead of as a SQLite open error.
                throw new FileNotFoundException(String.Concat("Could not find file '", filePath, "'."));
            }
            return sqliteDataStoreConnectionManager.GetConnection(filePath);
        }

        /// <summary>
        /// Creates SqliteDataConnection for meta database
        /// </summary>
        public void CreateMetaConnection()
        {
            // Creates the folder and an empty file on first use, because the manager opens files
            // read-write only.
            if (!File.Exists(metaDbFilePath))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(metaDbFilePath));
                File.Create(metaDbFilePath).Close();
            }

            conn = GetSqliteConnection(metaDbFilePath);
        }

        /// <summary>
        /// Creates <see cref="IDataStoreConnection"/> for brain database file path.
        /// </summary>
        /// <param name="accessContext">Access Context</param>
        public void CreateBrainConnection(AccessContext accessContext)
        {
            BrainId = accessContext.BrainId;
            string filePath = GetBrainDbFile(accessContext);
            // Unlike the meta connection, a missing brain file is not created here; PrepareBrainDb
            // must have run, or a FileNotFoundException is thrown.
            conn = GetSqliteConnection(filePath);
        }

        /// <summary>
        /// Creates SqliteDataConnection for server storage (server installation)
        /// </summary>
        public void CreateServerConnection()
        {
            // Uses the same meta database file as CreateMetaConnection.
            if (!File.Exists(metaDbFilePath))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(metaDbFilePath));
                File.Create(metaDbFilePath).Close();
            }
            conn = GetSqliteConnection(metaDbFilePath);
        }

        /// <summary>
        /// Releases underline database connection.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Closes connection, saving any uncommited changes.
        /// </summary>
        public void Close()
        {
            // Closing goes through the manager, which closes the connection for every instance
            // holding the same path, not only this one; conn must have been set by a
            // Create*Connection call first.
            sqliteDataStoreConnectionManager.CloseConnection(conn.DatabasePath);
        }

        /// <summary>
        /// Commits changes to database.
        /// </summary>
        public void SaveChanges()
        {
        }
    }
}
