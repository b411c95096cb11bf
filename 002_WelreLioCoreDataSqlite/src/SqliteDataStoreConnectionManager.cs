/*
 * Keeps one shared SQLite connection per database file, returning the same open connection to
 * every caller for that path until CloseConnection closes it and drops it from the map. Both
 * methods lock the same dictionary.
 */
using System.Collections.Generic;
using SQLite;

namespace WelreLio.Core.Data.Sqlite
{
    public sealed class SqliteDataStoreConnectionManager
    {
        /// <summary>
        /// Keys are lowercased paths, so "A.db" and "a.db" share one connection.
        /// </summary>
        private readonly Dictionary<string, SQLiteConnection> connections = new Dictionary<string, SQLiteConnection>();

        public SQLiteConnection GetConnection(string filePath)
        {
            lock (connections)
            {
                // database names are case insensitive, so convert to lower case before using as a key
                var key = filePath.ToLower();
                if (connections.ContainsKey(key))
                {
                    return connections[key];
                }
                else
                {
                    // ReadWrite without Create means the file must already exist. FullMutex
                    // serializes use of this shared connection across threads.
                    var conn = new SQLiteConnection(filePath, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.FullMutex, storeDateTimeAsTicks: true);
                    connections[key] = conn;
                    return conn;
                }
            }
        }

        public void CloseConnection(string filePath)
        {
            lock (connections)
            {
                // Lowercased as in GetConnection so the lookup matches. A path with no entry is
                // ignored.
                var key = filePath.ToLower();
                if (connections.ContainsKey(key))
                {
                    connections[key].Close();
                    connections.Remove(key);
                }
            }
        }
    }
}
