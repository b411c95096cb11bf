using System;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio.Core.Data;
using WelreLio.Core.DataExchange;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using WelreLio.Core.Response;

namespace WelreLio.Client
{
    /// <summary>
    /// An open brain with its active thought: the brain's database connection and what is done
    /// on it.
    /// </summary>
    public sealed class BrainContext : IDisposable
    {
        private readonly IBrainDataStore brainDataStore;
        private readonly CoreFilePathResolver coreFilePathResolver;
        private readonly BrainMerger brainMerger;
        private readonly IDataStoreConnection conn;

        public Brain Brain { get; }

        public Thought ActiveThought { get; private set; }

        /// <summary>
        /// The open connection to the brain's database.
        /// </summary>
        public IDataStoreConnection Connection => conn;

        private BrainContext(IBrainDataStore brainDataStore, CoreFilePathResolver coreFilePathResolver,
            BrainMerger brainMerger, Brain brain, IDataStoreConnection conn)
        {
            this.brainDataStore = brainDataStore;
            this.coreFilePathResolver = coreFilePathResolver;
            this.brainMerger = brainMerger;
            this.conn = conn;
            Brain = brain;
        }

        /// <summary>
        /// Opens a brain of the meta database with the given thought active. Returns an error
        /// when the brain or the thought is unknown.
        /// </summary>
        public static GenericResponse<BrainContext> Open(IMetaDataStore metaDataStore, IBrainDataStore brainDataStore,
            CoreFilePathResolver coreFilePathResolver, BrainMerger brainMerger, Guid brainId, Guid userId,
            Guid activeThoughtId)
        {
            Brain brain;
            var metaConn = DataStoreConnections.OpenMeta(metaDataStore);
            try
            {
                brain = metaDataStore.Get<Brain>(brainId, metaConn);
            }
            finally
            {
                metaConn.Close();
            }
            if (brain == null)
                return Response<GenericResponse<BrainContext>>.CreateError(new[] { $"There is no brain {brainId}." });
            brain.UserId = userId;
            var conn = DataStoreConnections.OpenBrain(brainDataStore, new AccessContext(brainId, userId));
            var context = new BrainContext(brainDataStore, coreFilePathResolver, brainMerger, brain, conn);
            context.ActiveThought = brainDataStore.Get<Thought>(activeThoughtId, conn);
            if (context.ActiveThought == null)
            {
                context.Dispose();
                return Response<GenericResponse<BrainContext>>.CreateError(new[] { $"The brain has no thought {activeThoughtId}." });
            }
            return GenericResponse<BrainContext>.CreateSuccess(context);
        }

        /// <summary>
        /// The thought of the brain with this name (ignoring case), or null.
        /// </summary>
        public Thought GetThoughtByNameOrNull(string name)
        {
            var match = brainDataStore.FindThoughtsNameContains("^" + Regex.Escape(name) + "$", true, true, conn)
                .Select(t => brainDataStore.Get<Thought>(t.Item1, conn))
                .FirstOrDefault(t => t != null && t.ForgottenDateTime == null);
            return match;
        }

        /// <summary>
        /// The thoughts that an import job wrote for the given brain id, ready to paste.
        /// </summary>
        public ThoughtClipboardBundle CreateThoughtClipboardBundle(Guid jobId, Guid brainId)
        {
            return new ThoughtClipboardBundle(coreFilePathResolver.GetSyncMergeDir(jobId), brainId);
        }

        /// <summary>
        /// Adds the bundle's thoughts, with their links, notes and attachments, to this brain. A
        /// thought the brain holds already is kept as it is, or replaced when keepExisting is false.
        /// </summary>
        public GenericResponse<ThoughtPasteResponseData> PasteThoughts(Guid thoughtId, ThoughtClipboardBundle bundle,
            bool keepExisting)
        {
            if (brainDataStore.Get<Thought>(thoughtId, conn) == null)
                return Response<GenericResponse<ThoughtPasteResponseData>>.CreateError(new[] { $"The brain has no thought {thoughtId}." });
            var data = brainMerger.MergeEntities(bundle.SourceDirectory, Brain.Id, keepExisting, conn);
            brainMerger.MoveFiles(bundle.SourceDirectory, new AccessContext(Brain.Id, Brain.UserId));
            return GenericResponse<ThoughtPasteResponseData>.CreateSuccess(data);
        }

        /// <summary>
        /// A name as a link text may hold it: letters, digits, '-' and '_'; white space becomes '-'
        /// and anything else is removed.
        /// </summary>
        public static string MakeHumanReadable(string name)
        {
            var dashed = Regex.Replace(name.Trim(), @"\s+", "-");
            return Regex.Replace(dashed, @"[^\p{L}\p{N}\-_]", "");
        }

        public void Dispose()
        {
            conn.Close();
        }
    }
}
