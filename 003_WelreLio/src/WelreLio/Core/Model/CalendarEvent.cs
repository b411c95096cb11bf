using System;
using SQLite;

namespace WelreLio.Core.Model
{
    [Table("CalendarEvents")]
    public class CalendarEvent : SyncEntityBase
    {
        public enum EntityType
        {
            Thought = 0,
            Link = 1
        }

        public Guid? SourceId { get; set; }

        [Column("SourceType")]
        public int SourceTypeInt { get; set; }

        [Ignore]
        public EntityType SourceType
        {
            get => (EntityType)SourceTypeInt;
            set => SourceTypeInt = (int)value;
        }

        public string Summary { get; set; }

        public string Description { get; set; }

        public string Location { get; set; }

        public DateTime StartDateTime { get; set; }

        public DateTime EndDateTime { get; set; }

        public bool IsAllDay { get; set; }

        public int? ReminderMinutes { get; set; }

        /// <summary>
        /// The serialized RecurrenceModel of a recurring event; null for a single event.
        /// </summary>
        public string RecurrenceData { get; set; }

        /// <summary>
        /// The id that an outside calendar gives the event.
        /// </summary>
        public string ExternalId { get; set; }

        /// <summary>
        /// For one changed occurrence of a recurring event: the recurring event's id.
        /// </summary>
        public Guid? OriginalEventId { get; set; }

        public static CalendarEvent CreateNew(Guid id, Guid brainId)
        {
            var calendarEvent = new CalendarEvent { BrainId = brainId };
            calendarEvent.SetNew(id);
            return calendarEvent;
        }
    }
}
