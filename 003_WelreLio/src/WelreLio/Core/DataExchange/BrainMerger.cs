/*
 * Imports the JSON entity files of an exchange folder into a brain. Each file is read and stamped
 * with the target brain id, then split into entities the brain lacks, which are inserted in
 * batches, and ones it has, which are updated only when keepExisting is false. Merge does this on
 * its own brain connection and closes it. It then moves the per-entity file folders into the
 * brain's folder and records the brain, its access entries and a client-brain row in the meta
 * database. Callers that hold a connection can call MergeEntities and then MoveFiles themselves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Core.Data;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Core.DataExchange
{
    /// <summary>
    /// The sync merge: loads the entity files of an exchange folder (what ConversionJob writes)
    /// into a brain's database, moves their note and attachment files into the brain's folder,
    /// and registers a new brain in the meta database.
    /// </summary>
    public class BrainMerger
    {
        private static readonly ILogger logger = LogManager.GetLogger("WelreLio.Core.DataExchange.BrainMerger");

        /// <summary>
        /// The number of entities per commit in each Batch call: 1,200 new thoughts are written in
        /// commits of 500, 500 and 200.
        /// </summary>
        private const int BatchSize = 500;

        private readonly IBrainDataStore brainDataStore;
        private readonly IMetaDataStore metaDataStore;
        private readonly IBrainFilePathResolverFactory brainFilePathResolverFactory;

        public BrainMerger(IBrainDataStore brainDataStore, IMetaDataStore metaDataStore,
            IBrainFilePathResolverFactory brainFilePathResolverFactory)
        {
            this.brainDataStore = brainDataStore;
            this.metaDataStore = metaDataStore;
            this.brainFilePathResolverFactory = brainFilePathResolverFactory;
        }

        /// <summary>
        /// Merges a converted folder into the brain, and registers the brain for the user when it
        /// is new.
        /// </summary>
        public ThoughtPasteResponseData Merge(string mergeDirectory, Guid brainId, Guid userId,
            List<BrainAccessEntry> brainAccessEntries)
        {
            var accessContext = new AccessContext(brainId, userId);
            ThoughtPasteResponseData counts;
            string brainName;
            var conn = DataStoreConnections.OpenBrain(brainDataStore, accessContext);
            try
            {
                // keepExisting is true here, so entities the brain has already stay unchanged and
                // only new ids are inserted.
                counts = MergeEntities(mergeDirectory, brainId, true, conn);
                // The name is read from the brain's settings after the merge, so settings from the
                // folder are already in the database when it is built.
                brainName = BrainSettings.Build(brainDataStore.GetBrainSettings(conn), brainId).BrainName;
            }
            finally
            {
                // The brain connection is closed before files are moved and the meta database is
                // opened, even when merging throws.
                conn.Close();
            }
            MoveFiles(mergeDirectory, accessContext);
            Register(brainId, userId, brainName, brainAccessEntries);
            return counts;
        }

        /// <summary>
        /// Adds the folder's entities to the open brain database under the brain's id. An entity
        /// whose id the brain holds already is kept as the brain has it, or replaced when
        /// keepExisting is false.
        /// </summary>
        public ThoughtPasteResponseData MergeEntities(string directory, Guid brainId, bool keepExisting,
            IDataStoreConnection conn)
        {
            // Only thoughts, links and attachments are counted; the other types below are merged,
            // but their counts are discarded.
            var counts = new ThoughtPasteResponseData
            {
                ThoughtCount = Add<Thought>(directory, "thoughts.json", brainId, keepExisting, conn),
                LinkCount = Add<Link>(directory, "links.json", brainId, keepExisting, conn),
                AttachmentCount = Add<Attachment>(directory, "attachments.json", brainId, keepExisting, conn)
            };
            Add<SyncPoint>(directory, "syncpoints.json", brainId, keepExisting, conn);
            Add<Tombstone>(directory, "tombstones.json", brainId, keepExisting, conn);
            Add<BrainSetting>(directory, "settings.json", brainId, keepExisting, conn);
            Add<ModificationLog>(directory, "modificationlogs.json", brainId, keepExisting, conn);
            Add<BrainUser>(directory, "brainusers.json", brainId, keepExisting, conn);
            Add<CalendarEvent>(directory, "calendarevents.json", brainId, keepExisting, conn);
            Add<FieldDefinition>(directory, "fielddefinitions.json", brainId, keepExisting, conn);
            Add<FieldInstance>(directory, "fieldinstances.json", brainId, keepExisting, conn);
            return counts;
        }

        private int Add<T>(string directory, string fileName, Guid brainId, bool keepExisting,
            IDataStoreConnection conn) where T : SyncEntityBase, new()
        {
            // Within one file a repeated id keeps its last occurrence. Records A1, B, A2 become A2
            // and B, in the order their ids first appear.
            var entities = JsonFileEntityStore.ReadEntities<T>(Path.Combine(directory, fileName))
                .GroupBy(e => e.Id).Select(g => g.Last()).ToList();
            // Every entity is moved to the target brain id before the existence check and the
            // writes.
            foreach (var entity in entities)
                entity.BrainId = brainId;
            // One query finds which of the file's ids the brain holds; this set splits the
            // entities into inserts and replacements.
            var existing = new HashSet<Guid>(brainDataStore.GetExistingEntityIds<T>(entities.Select(e => e.Id), conn));
            // A link is skipped when the brain already links its two thoughts under another id.
            // Since its own id is not present either, such a link is neither inserted nor
            // replaced.
            var added = entities.Where(e => !existing.Contains(e.Id) && !LinksPairThatIsLinked(e, conn)).ToList();
            brainDataStore.Batch(added, BatchSize, e => brainDataStore.Insert(e, conn), conn);
            if (!keepExisting)
            {
                var replaced = entities.Where(e => existing.Contains(e.Id)).ToList();
                // Replacements go through UpdateSyncable with its search-token flag set to true.
                brainDataStore.Batch(replaced, BatchSize, e => brainDataStore.UpdateSyncable(e, conn, true), conn);
            }
            // The count covers inserts only; replaced entities are not counted.
            return added.Count;
        }

        /// <summary>
        /// A link between two thoughts that the brain links already is not added again.
        /// </summary>
        private bool LinksPairThatIsLinked(SyncEntityBase entity, IDataStoreConnection conn)
        {
            return entity is Link link && brainDataStore.GetLink(link.ThoughtIdA, link.ThoughtIdB, conn) != null;
        }

        /// <summary>
        /// Moves the files of each entity (the folders named by an entity id) into the brain's
        /// folder. A file that the brain has already is left where it was.
        /// </summary>
        public void MoveFiles(string directory, AccessContext accessContext)
        {
            var brainDirectory = brainFilePathResolverFactory.ResolveBrainDirectory(accessContext);
            // Only subfolders whose name parses as a Guid are taken as entity folders. The JSON
            // files at the top and any other folders stay untouched.
            foreach (var entityDirectory in Directory.GetDirectories(directory))
            {
                if (!Guid.TryParse(Path.GetFileName(entityDirectory), out _))
                    continue;
                foreach (var file in Directory.GetFiles(entityDirectory, "*", SearchOption.AllDirectories))
                {
                    var target = Path.Combine(brainDirectory, Path.GetRelativePath(directory, file));
                    if (File.Exists(target))
                    {
                        logger.Warn(LogMessage.Create("The brain has the file {0} already; it is kept.", target));
                        continue;
                    }
                    FileManager.MoveOrCopyFile(file, target, true);
                }
            }
        }

        private void Register(Guid brainId, Guid userId, string brainName, List<BrainAccessEntry> brainAccessEntries)
        {
            var conn = DataStoreConnections.OpenMeta(metaDataStore);
            try
            {
                // A brain that is registered already keeps its meta record. Only a new one is
                // inserted, with the merged name and this user id.
                if (!metaDataStore.BrainExists(brainId, conn))
                {
                    metaDataStore.Insert(new Brain
                    {
                        Id = brainId,
                        Name = brainName,
                        UserId = userId,
                        CreationDateTime = DateTime.UtcNow
                    }, conn);
                }
                // known starts with the brain's current accessor ids. HashSet.Add returns false
                // for an id seen before, so an entry is inserted only if its accessor is neither
                // registered nor earlier in the list.
                var known = new HashSet<Guid>(metaDataStore.GetBrainAccessEntriesForBrain(brainId, conn).Select(e => e.AccessorId));
                foreach (var entry in brainAccessEntries.Where(e => known.Add(e.AccessorId)))
                {
                    // Each inserted entry is bound to this brain id, whatever it held before.
                    entry.BrainId = brainId;
                    metaDataStore.Insert(entry, conn);
                }
                // The id is derived from the brain id and the user id, so the same pair always
                // yields the same id and a repeated merge finds the existing row instead of adding
                // one.
                var clientBrainId = GuidUtility.Create(brainId, userId.ToString());
                if (metaDataStore.Get<ClientBrain>(clientBrainId, conn) == null)
                {
                    metaDataStore.Insert(new ClientBrain
                    {
                        Id = clientBrainId,
                        BrainId = brainId,
                        UserId = userId,
                        LastSyncDate = DateTime.MinValue
                    }, conn);
                }
            }
            finally
            {
                conn.Close();
            }
        }
    }
}
