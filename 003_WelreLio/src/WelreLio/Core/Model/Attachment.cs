/*
 * An attachment row of the Attachments table that ties a file, path or URL to the thought, link or
 * brain named by SourceId. Its two enum properties are views over int columns, so the table stores
 * plain numbers.
 */
using System;
using SQLite;

namespace WelreLio.Core.Model
{
    [Table("Attachments")]
    public class Attachment : SyncEntityBase
    {
        /// <summary>
        /// The kind of entity an attachment belongs to.
        /// </summary>
        public enum EntityType
        {
            /// <summary>
            /// These numbers are what the SourceType column holds, so changing one would change the
            /// meaning of rows already stored.
            /// </summary>
            Thought = 0,
            Link = 1,
            Brain = 2
        }

        [Indexed]
        public Guid SourceId { get; set; }

        [Column("SourceType")]
        public int SourceTypeInt { get; set; }

        [Ignore]
        public EntityType SourceType
        {
            // The cast does not check range: a stored 3 reads back as an EntityType with no named
            // member.
            get => (EntityType)SourceTypeInt;
            set => SourceTypeInt = (int)value;
        }

        public string Name { get; set; }

        /// <summary>
        /// A file name under the source's folder for a file kept in the brain, else a path or URL.
        /// </summary>
        public string Location { get; set; }

        public long DataLength { get; set; }

        [Column("Type")]
        public int TypeInt { get; set; }

        [Ignore]
        public AttachmentType Type
        {
            get => (AttachmentType)TypeInt;
            set => TypeInt = (int)value;
        }

        public string Format { get; set; }

        public DateTime? FileModificationDateTime { get; set; }

        public bool IsIcon { get; set; }

        public Attachment()
        {
        }

        public Attachment(Guid brainId, Guid sourceId, EntityType sourceType, string name, string location,
            long size, DateTime? fileModificationDateTime, AttachmentType type)
        {
            // Format and IsIcon are not set here and keep null and false.
            SetNew(Guid.NewGuid());
            BrainId = brainId;
            SourceId = sourceId;
            SourceType = sourceType;
            Name = name;
            Location = location;
            DataLength = size;
            FileModificationDateTime = fileModificationDateTime;
            Type = type;
        }
    }
}
