namespace WelreLio.Core.Data
{
    /// <summary>
    /// Opens the databases of a data store, creating and setting up a database that is new.
    /// </summary>
    public static class DataStoreConnections
    {
        public static IDataStoreConnection OpenMeta(IMetaDataStore store)
        {
            var conn = store.CreateConnection();
            conn.PrepareMetaDb();
            conn.CreateMetaConnection();
            store.SetupMetaDb(conn, EnvironmentType.Client);
            return conn;
        }

        public static IDataStoreConnection OpenBrain(IBrainDataStore store, AccessContext accessContext)
        {
            var conn = store.CreateConnection();
            conn.PrepareBrainDb(accessContext);
            conn.CreateBrainConnection(accessContext);
            store.SetupBrainDb(conn);
            return conn;
        }
    }
}
