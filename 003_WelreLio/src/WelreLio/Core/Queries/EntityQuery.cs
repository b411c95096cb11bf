using System;

namespace WelreLio.Core.Queries
{
    /// <summary>
    /// Which entities of a brain a data exchange takes: all of them, or those changed after a
    /// time.
    /// </summary>
    public class EntityQuery
    {
        public Guid BrainId { get; set; }

        /// <summary>
        /// Entities modified or sync-updated after this time; null for all entities.
        /// </summary>
        public DateTime? ModifiedAfter { get; set; }

        /// <summary>
        /// When the running sync started.
        /// </summary>
        public DateTime SyncStartDateTime { get; set; }
    }

    public enum ReportTimeFilterType
    {
        NotApplicable,
        Modified,
        Created,
        Event
    }

    public enum AttachmentFilterType
    {
        All,
        Link,
        Contact,
        Note,
        File,
        InternalLink,
        All_CanHaveSize
    }
}
