using System;
using System.Collections.Generic;
using WelreLio.Core.Model;

namespace WelreLio.Core.Data
{
    /// <summary>
    /// A data store: it opens connections to its databases and reads and writes their entities.
    /// </summary>
    public interface IDataStore
    {
        string DatabaseFileName { get; }

        IDataStoreConnection CreateConnection();

        /// <summary>
        /// Runs the action on each entity in one transaction, committing every batchSize entities.
        /// </summary>
        void Batch<T>(IEnumerable<T> entities, int batchSize, Action<T> action, IDataStoreConnection conn);

        bool Insert<T>(T entity, IDataStoreConnection conn) where T : EntityBase;

        T Get<T>(Guid id, IDataStoreConnection conn) where T : EntityBase, new();

        List<T> GetAll<T>(IDataStoreConnection conn) where T : EntityBase, new();

        List<Guid> GetExistingEntityIds<T>(IEnumerable<Guid> entityIds, IDataStoreConnection conn) where T : EntityBase, new();

        bool Dispose(IDataStoreConnection conn);
    }

    /// <summary>
    /// The databases of the brains.
    /// </summary>
    public interface IBrainDataStore : IDataStore
    {
        bool SetupBrainDb(IDataStoreConnection conn);

        List<BrainSetting> GetBrainSettings(IDataStoreConnection conn);

        List<Link> GetLinks(Guid thoughtId, IDataStoreConnection conn);

        Link GetLink(Guid thoughtIdA, Guid thoughtIdB, IDataStoreConnection conn);

        List<Attachment> GetAllAttachments(Guid sourceId, IDataStoreConnection conn);

        List<Thought> GetThoughts(HashSet<Guid> thoughtIds, bool includeForgotten, IDataStoreConnection conn);

        HashSet<Tuple<Guid, string>> FindThoughtsNameContains(string find, bool ignoreCase, bool isRegex, IDataStoreConnection conn);

        List<SearchToken> GetSearchTokens(string query, int skip, int maxResults, IDataStoreConnection conn);

        void InsertSearchTokens(List<SearchToken> searchTokens, IDataStoreConnection conn);

        void DeleteSearchTokens(Guid id, IDataStoreConnection conn);

        bool UpdateSyncable<T>(T entity, IDataStoreConnection conn, bool updateSearchTokens) where T : SyncEntityBase;

        int GetEntityCountByBrainId<T>(IDataStoreConnection conn) where T : SyncEntityBase, new();
    }

    /// <summary>
    /// The meta database: the brains that this program has, and who may use them.
    /// </summary>
    public interface IMetaDataStore : IDataStore
    {
        bool SetupMetaDb(IDataStoreConnection conn, EnvironmentType environmentType);

        bool BrainExists(Guid brainId, IDataStoreConnection conn);

        List<Brain> GetBrains(IDataStoreConnection conn, List<Guid> brainIds);

        List<BrainAccessEntry> GetBrainAccessEntriesForBrain(Guid brainId, IDataStoreConnection conn);
    }

    /// <summary>
    /// The server's tables in the meta database.
    /// </summary>
    public interface IServerDataStore : IDataStore
    {
        bool SetupServerDb(IDataStoreConnection conn);
    }
}
