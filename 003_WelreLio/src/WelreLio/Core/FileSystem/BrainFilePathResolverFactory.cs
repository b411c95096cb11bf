using System.IO;
using WelreLio.Core.Data;

namespace WelreLio.Core.FileSystem
{
    /// <summary>
    /// Brains lie in "Brains/&lt;brain id&gt;" under the application data folder; the user meta
    /// brain of a user in "Users/&lt;user id&gt;".
    /// </summary>
    public class BrainFilePathResolverFactory : IBrainFilePathResolverFactory
    {
        private readonly CoreConfiguration coreConfiguration;

        public BrainFilePathResolverFactory(CoreConfiguration coreConfiguration)
        {
            this.coreConfiguration = coreConfiguration;
        }

        public BrainFilePathResolver CreateWithBaseDirectory(string baseDirectory)
        {
            return new BrainFilePathResolver(baseDirectory);
        }

        public string ResolveBrainDirectory(AccessContext accessContext)
        {
            return accessContext.IsUserMetaBrain
                ? Path.Combine(coreConfiguration.ApplicationDataDirectory, "Users", accessContext.UserId.ToString())
                : Path.Combine(coreConfiguration.ApplicationDataDirectory, "Brains", accessContext.BrainId.ToString());
        }
    }
}
