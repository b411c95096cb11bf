/*
 * Rows of a brain's own database. Every class here except SearchToken derives from SyncEntityBase;
 * a deletion is recorded as a Tombstone that names the deleted entity by id and class.
 */
using System;
using SQLite;

namespace WelreLio.Core.Model
{
    [Table("SyncPoints")]
    public class SyncPoint : SyncEntityBase
    {
        public static SyncPoint CreateNew(Guid id, Guid brainId, DateTime dateTime)
        {
            // Creation and modification time get the same given value, so a new sync point starts
            // unmodified.
            return new SyncPoint
            {
                Id = id,
                BrainId = brainId,
                CreationDateTime = dateTime,
                ModificationDateTime = dateTime
            };
        }
    }

    /// <summary>
    /// Marks an entity as deleted, so that a sync removes it elsewhere too.
    /// </summary>
    [Table("Tombstones")]
    public class Tombstone : SyncEntityBase
    {
        public Guid DeletedEntityId { get; set; }

        public string DeletedEntityType { get; set; }

        public static Tombstone CreateNew(SyncEntityBase deleted)
        {
            // DeletedEntityType is the runtime class name, for example "Attachment" for an
            // attachment, not its table name "Attachments".
            var tombstone = new Tombstone
            {
                BrainId = deleted.BrainId,
                DeletedEntityId = deleted.Id,
                DeletedEntityType = deleted.GetType().Name
            };
            // SetNew runs after the fields are copied and gives the tombstone its own random id,
            // distinct from DeletedEntityId.
            tombstone.SetNew(Guid.NewGuid());
            return tombstone;
        }
    }

    [Table("ModificationLogs")]
    public class ModificationLog : SyncEntityBase
    {
        public Guid SourceId { get; set; }

        public Guid ExtraAId { get; set; }

        public Guid ExtraBId { get; set; }

        [Column("ModType")]
        public int ModTypeInt { get; set; }

        public string OldValue { get; set; }

        public string NewValue { get; set; }
    }

    [Table("BrainUsers")]
    public class BrainUser : SyncEntityBase
    {
        public Guid UserId { get; set; }
    }

    [Table("FieldDefinitions")]
    public class FieldDefinition : SyncEntityBase
    {
    }

    [Table("FieldInstances")]
    public class FieldInstance : SyncEntityBase
    {
        public Guid SourceId { get; set; }

        public Guid FieldDefinitionId { get; set; }
    }

    /// <summary>
    /// One word of a thought's, link's or event's text, for the search by prefix.
    /// </summary>
    [Table("SearchTokens")]
    public class SearchToken
    {
        /// <summary>
        /// SearchToken declares no primary key; rows are found through the indexes on Term and
        /// SourceId.
        /// </summary>
        [Indexed]
        public string Term { get; set; }

        [Indexed]
        public Guid SourceId { get; set; }
    }
}
