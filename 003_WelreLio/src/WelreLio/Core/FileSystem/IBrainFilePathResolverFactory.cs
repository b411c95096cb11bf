using WelreLio.Core.Data;

namespace WelreLio.Core.FileSystem
{
    public interface IBrainFilePathResolverFactory
    {
        BrainFilePathResolver CreateWithBaseDirectory(string baseDirectory);

        /// <summary>
        /// The folder of a brain: its database and its files.
        /// </summary>
        string ResolveBrainDirectory(AccessContext accessContext);
    }
}
