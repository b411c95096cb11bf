using System.Collections.Generic;
using WelreLio.Core.Data;
using WelreLio.Core.Model;

namespace WelreLio.Client
{
    /// <summary>
    /// The client's view of its brains, read from the meta database.
    /// </summary>
    public class ClientLogic
    {
        private readonly IMetaDataStore metaDataStore;

        public ClientLogic(IMetaDataStore metaDataStore)
        {
            this.metaDataStore = metaDataStore;
        }

        /// <summary>
        /// The brains this client has, one entry for each user of a brain.
        /// </summary>
        public List<ClientBrain> ClientBrains
        {
            get
            {
                var conn = DataStoreConnections.OpenMeta(metaDataStore);
                try
                {
                    return metaDataStore.GetAll<ClientBrain>(conn);
                }
                finally
                {
                    conn.Close();
                }
            }
        }
    }
}
