namespace WelreLio.Core
{
    /// <summary>
    /// Where the program keeps its data.
    /// </summary>
    public class CoreConfiguration
    {
        public string ApplicationDataDirectory { get; }

        public CoreConfiguration(string applicationDataDirectory)
        {
            ApplicationDataDirectory = applicationDataDirectory;
        }
    }

    /// <summary>
    /// Resolves the program's services; handed to the parts that create others on demand.
    /// </summary>
    public interface IDependencyResolver
    {
    }
}
