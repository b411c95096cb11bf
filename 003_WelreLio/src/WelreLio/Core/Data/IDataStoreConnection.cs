using System;

namespace WelreLio.Core.Data
{
    /// <summary>
    /// An open database of a data store: the meta database, a brain's database or the server's.
    /// </summary>
    public interface IDataStoreConnection : IDisposable
    {
        bool RequiresLock { get; }

        bool HasPerBrainDb { get; }

        /// <summary>
        /// The brain whose database is open; empty for the meta and server databases.
        /// </summary>
        Guid BrainId { get; }

        void PrepareServerDb();

        void PrepareMetaDb();

        void PrepareBrainDb(AccessContext accessContext);

        BrainDatabaseState GetBrainDatabaseState(AccessContext accessContext);

        T GetUnderlyingConnection<T>() where T : class;

        void CreateMetaConnection();

        void CreateBrainConnection(AccessContext accessContext);

        void CreateServerConnection();

        void Close();

        void SaveChanges();
    }
}
