/*
 * Builds the program's shared parts on one data folder. A TinyIoC container first gets the
 * configuration, this Services object and a brain path-resolver factory. SqliteDataStore.Register
 * then adds the data stores, and the constructor resolves the factory and both stores back out of
 * the container. The merger and the conversion manager are built by hand from those resolved
 * instances, so they work on the same stores and factory as the container. CreateConverters is
 * static and separate from the container: it builds a new set of converters on each call.
 */
using TinyIoC;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Data.Sqlite;
using WelreLio.Core.DataExchange;
using WelreLio.Core.DataExchange.Converters;
using WelreLio.Core.FileSystem;

namespace WelreLio.App
{
    /// <summary>
    /// The program's parts, set up on one data folder: the SQLite data store (registered by
    /// SqliteDataStore.Register), the path resolvers, the importers and the sync merge.
    /// </summary>
    public sealed class Services : IDependencyResolver
    {
        /// <summary>
        /// Holds only the registrations made in the constructor and lives as long as this object.
        /// </summary>
        private readonly TinyIoCContainer container = new TinyIoCContainer();

        public CoreFilePathResolver CoreFilePathResolver { get; }

        public IBrainFilePathResolverFactory BrainFilePathResolverFactory { get; }

        public IMetaDataStore MetaDataStore { get; }

        public IBrainDataStore BrainDataStore { get; }

        public BrainMerger BrainMerger { get; }

        public ConversionManager ConversionManager { get; }

        public Services(string dataDirectory)
        {
            var configuration = new CoreConfiguration(dataDirectory);
            container.Register(configuration);
            // Lets parts built by the container resolve IDependencyResolver and get back this
            // Services object.
            container.Register<IDependencyResolver>(this);
            container.Register<IBrainFilePathResolverFactory>(new BrainFilePathResolverFactory(configuration));
            // Must come after the registrations above and before the Resolve calls below.
            // Resolving IMetaDataStore or IBrainDataStore before this line would find no
            // registration, and TinyIoC throws when an interface is not registered.
            SqliteDataStore.Register(container);

            CoreFilePathResolver = new CoreFilePathResolver(configuration);
            // Resolved rather than built anew, so the property holds the same factory instance
            // that was registered above.
            BrainFilePathResolverFactory = container.Resolve<IBrainFilePathResolverFactory>();
            MetaDataStore = container.Resolve<IMetaDataStore>();
            BrainDataStore = container.Resolve<IBrainDataStore>();
            // The merger gets the resolved store instances, not new ones, so merges go through the
            // same stores the rest of the program uses.
            BrainMerger = new BrainMerger(BrainDataStore, MetaDataStore, BrainFilePathResolverFactory);
            ConversionManager = new ConversionManager(CoreFilePathResolver, BrainFilePathResolverFactory,
                new ClientLogic(MetaDataStore));
        }

        /// <summary>
        /// The converters that the start offers.
        /// </summary>
        public static ConverterBase[] CreateConverters()
        {
            // Each call returns a new array of new converter objects, so separate callers never
            // share converter state.
            return new ConverterBase[]
            {
                new PlainTextConverter(),
                new BRZConverter(),
                new JavaBrainConverter(),
                new BrainXMLConverter(),
                new FreeMindConverter(),
                new MmapConverter(),
                new FolderConverter(),
                new XMindConverter(),
                new OpmlConverter(),
                new MarkdownFilesConverter(),
                new ObsidianVaultConverter()
            };
        }
    }
}
