using System;
using System.IO;

namespace WelreLio.Core.FileSystem
{
    /// <summary>
    /// The program's working folders under the application data folder.
    /// </summary>
    public class CoreFilePathResolver
    {
        private readonly CoreConfiguration coreConfiguration;

        public CoreFilePathResolver(CoreConfiguration coreConfiguration)
        {
            this.coreConfiguration = coreConfiguration;
        }

        /// <summary>
        /// Where a job's converted entity files are written, ready to be merged into a brain.
        /// </summary>
        public string GetSyncMergeDir(Guid jobId)
        {
            return Path.Combine(coreConfiguration.ApplicationDataDirectory, "Sync", jobId.ToString(), "Merge");
        }

        /// <summary>
        /// A job's working folder, where a converter unpacks its source.
        /// </summary>
        public string GetSyncImportDir(Guid jobId)
        {
            return Path.Combine(coreConfiguration.ApplicationDataDirectory, "Sync", jobId.ToString(), "Import");
        }

        public string GetTempFilePath()
        {
            var directory = Path.Combine(coreConfiguration.ApplicationDataDirectory, "Temp");
            Directory.CreateDirectory(directory);
            return Path.Combine(directory, Guid.NewGuid().ToString("N") + ".tmp");
        }
    }
}
