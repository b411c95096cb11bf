/*
 * Tables of the meta database: the brains listed, who may open them, this client's brains,
 * per-user lists and jobs, and name-value settings. The Create methods of the per-user tables draw
 * random ids from Guid.NewGuid. The pin and orphaned-attachments thoughts and each access entry
 * instead take ids derived by GuidUtility from the brain id and a fixed text, not drawn at random.
 */
using System;
using System.Linq;
using SQLite;
using WelreLio.Sys;

namespace WelreLio.Core.Model
{
    /// <summary>
    /// A brain as the meta database lists it.
    /// </summary>
    [Table("Brains")]
    public class Brain : EntityBase
    {
        public string Name { get; set; }

        /// <summary>
        /// The user who opened or owns the brain.
        /// </summary>
        public Guid UserId { get; set; }

        public DateTime CreationDateTime { get; set; }

        public static Guid GetPinThoughtId(Guid brainId)
        {
            return GuidUtility.Create(brainId, "PinThought");
        }

        public static Guid GetOrphanedAttachmentsThoughtId(Guid brainId)
        {
            return GuidUtility.Create(brainId, "OrphanedAttachmentsThought");
        }

        /// <summary>
        /// The thought that pinned thoughts are linked from.
        /// </summary>
        public static Thought CreatePinThought(Guid brainId)
        {
            return CreateSystemThought(GetPinThoughtId(brainId), brainId, "Pins");
        }

        /// <summary>
        /// The thought that attachments whose owner is gone are moved to.
        /// </summary>
        public static Thought CreateOrphanedAttachmentsThought(Guid brainId)
        {
            // The display name is a fixed English text and is not taken from Localization.
            return CreateSystemThought(GetOrphanedAttachmentsThoughtId(brainId), brainId, "Orphaned Attachments");
        }

        private static Thought CreateSystemThought(Guid id, Guid brainId, string name)
        {
            // Id and BrainId are set after Thought.CreateNew, so the derived id and the brain id
            // replace anything CreateNew sets.
            var thought = Thought.CreateNew(name);
            thought.Id = id;
            thought.BrainId = brainId;
            return thought;
        }
    }

    [Table("BrainAccessEntries")]
    public class BrainAccessEntry : EntityBase
    {
        /// <summary>
        /// The column is named "brainId" in lower camel case, unlike the property, so queries on
        /// the raw table must use that spelling.
        /// </summary>
        [Column("brainId")]
        public Guid BrainId { get; set; }

        public Guid AccessorId { get; set; }

        public AccessType AccessType { get; set; }

        public BrainAccessEntry()
        {
        }

        public BrainAccessEntry(Guid brainId, Guid accessorId, AccessType accessType)
        {
            // The id comes from the brain id and the accessor id's text, so an entry is named by
            // the pair rather than drawn at random as in the Create methods below.
            Id = GuidUtility.Create(brainId, accessorId.ToString());
            BrainId = brainId;
            AccessorId = accessorId;
            AccessType = accessType;
        }
    }

    [Table("Accounts")]
    public class Account : EntityBase
    {
        /// <summary>
        /// The user of a program that is not signed in to any account.
        /// </summary>
        public static readonly Guid LOCAL_USER_ID = new Guid("00000000-0000-0000-0000-000000000001");
    }

    /// <summary>
    /// A brain that this client has, for one user.
    /// </summary>
    [Table("ClientBrains")]
    public class ClientBrain : EntityBase
    {
        public Guid BrainId { get; set; }

        public Guid UserId { get; set; }

        public DateTime LastSyncDate { get; set; }

        public BrainStatus BrainStatus { get; set; }
    }

    [Table("MetaSettings")]
    public class MetaSetting
    {
        /// <summary>
        /// The setting name is itself the key, so MetaSetting needs no EntityBase id and each name
        /// holds one value.
        /// </summary>
        [PrimaryKey]
        public string Name { get; set; }

        public string Value { get; set; }

        public static MetaSetting Create(string name, string value)
        {
            return new MetaSetting { Name = name, Value = value };
        }
    }

    [Table("Endpoints")]
    public class Endpoint : EntityBase
    {
    }

    [Table("BrainPastThoughtsLists")]
    public class BrainPastThoughtsList : EntityBase
    {
        public Guid BrainId { get; set; }

        public Guid UserId { get; set; }

        /// <summary>
        /// The ids, comma-separated, as the column stores them.
        /// </summary>
        public string ThoughtIdsText { get; set; }

        [Ignore]
        public System.Collections.Generic.List<Guid> ThoughtIds
        {
            // Each get parses ThoughtIdsText anew, so changes to the returned list are lost unless
            // the list is assigned back; Guid.Parse throws on a piece that is not a GUID.
            get => string.IsNullOrEmpty(ThoughtIdsText)
                ? new System.Collections.Generic.List<Guid>()
                : ThoughtIdsText.Split(',').Select(Guid.Parse).ToList();
            // An empty list is stored as "", which the getter reads back as an empty list; two ids
            // are stored as "id1,id2", with no spaces.
            set => ThoughtIdsText = string.Join(",", value);
        }

        public static BrainPastThoughtsList Create(Guid brainId, Guid userId, System.Collections.Generic.List<Guid> thoughtIds)
        {
            // Assigning ThoughtIds turns the list into ThoughtIdsText as the object is created.
            return new BrainPastThoughtsList { Id = Guid.NewGuid(), BrainId = brainId, UserId = userId, ThoughtIds = thoughtIds };
        }
    }

    [Table("BrainActivations")]
    public class BrainActivation : EntityBase
    {
        public Guid BrainId { get; set; }

        public Guid UserId { get; set; }

        public DateTime Accessed { get; set; }

        public static BrainActivation Create(Guid brainId, Guid userId)
        {
            // Accessed is taken in UTC at creation.
            return new BrainActivation { Id = Guid.NewGuid(), BrainId = brainId, UserId = userId, Accessed = DateTime.UtcNow };
        }
    }

    [Table("BrainAutoSyncs")]
    public class BrainAutoSync : EntityBase
    {
        public Guid BrainId { get; set; }

        public Guid UserId { get; set; }

        public static BrainAutoSync Create(Guid brainId, Guid userId)
        {
            return new BrainAutoSync { Id = Guid.NewGuid(), BrainId = brainId, UserId = userId };
        }
    }

    [Table("AttachmentsToRevert")]
    public class AttachmentToRevert : EntityBase
    {
        public Guid BrainId { get; set; }

        public Guid UserId { get; set; }

        public Guid AttachmentId { get; set; }
    }

    [Table("PersistedClientSyncJobs")]
    public class PersistedClientSyncJob : EntityBase
    {
        public Guid BrainId { get; set; }
    }

    [Table("GoogleCalendarAssociations")]
    public class GoogleCalendarAssociation : EntityBase
    {
        public Guid OAuth2AuthorizationId { get; set; }

        public Guid BrainId { get; set; }

        public string CalendarId { get; set; }
    }
}
