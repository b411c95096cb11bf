/*
 * RecurrenceModel holds how an event repeats: frequency, interval, end rule, start, and an end
 * date or count. It writes itself as JSON with System.Text.Json. ConvertFromBrain8 fills it from a
 * rule string and sets only the fields whose parts parse.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace WelreLio.Core.Model
{
    /// <summary>
    /// How a calendar event repeats. It is kept in CalendarEvent.RecurrenceData as JSON.
    /// </summary>
    public class RecurrenceModel
    {
        public CalendarEventFrequency Frequency { get; set; }

        /// <summary>
        /// Interval defaults to 1, and that value stays when a rule has no INTERVAL part.
        /// </summary>
        public int Interval { get; set; } = 1;

        public CalendarEventRecurrenceEndType EndType { get; set; }

        public DateTime StartsOn { get; set; }

        public DateTime? Until { get; set; }

        public int? Count { get; set; }

        public string Serialize()
        {
            return JsonSerializer.Serialize(this);
        }

        /// <summary>
        /// Reads a Brain 8 recurrence rule, an iCalendar RRULE such as
        /// "FREQ=WEEKLY;INTERVAL=2;UNTIL=20240101T000000Z" or "FREQ=DAILY;COUNT=5".
        /// </summary>
        public void ConvertFromBrain8(string value)
        {
            // A null or empty rule leaves every field as it was.
            if (string.IsNullOrEmpty(value))
                return;
            var parts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // A leading "RRULE:" is dropped, and each part splits at its first '=', so
            // "FREQ=WEEKLY" gives key FREQ and value WEEKLY. Parts without '=' are skipped, a
            // repeated key keeps its last value, and keys match in any case.
            foreach (var part in value.Replace("RRULE:", "").Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                var pair = part.Split('=', 2);
                if (pair.Length == 2)
                    parts[pair[0].Trim()] = pair[1].Trim();
            }
            // FREQ is parsed by enum name in any case, so WEEKLY becomes Weekly. A value that
            // names no member leaves Frequency unchanged.
            if (parts.TryGetValue("FREQ", out var frequency)
                && Enum.TryParse<CalendarEventFrequency>(frequency, true, out var parsed))
                Frequency = parsed;
            if (parts.TryGetValue("INTERVAL", out var interval) && int.TryParse(interval, out var i))
                Interval = i;
            if (parts.TryGetValue("COUNT", out var count) && int.TryParse(count, out var c))
            {
                Count = c;
                EndType = CalendarEventRecurrenceEndType.AfterOccurrences;
            }
            // UNTIL is tried as a UTC date-time, then as a zoneless date-time taken as UTC, then
            // as a bare date. This runs after COUNT, so a rule with both parts keeps both values
            // and ends as OnSpecificDate.
            if (parts.TryGetValue("UNTIL", out var until) && DateTime.TryParseExact(until,
                    new[] { "yyyyMMdd'T'HHmmss'Z'", "yyyyMMdd'T'HHmmss", "yyyyMMdd" }, CultureInfo.InvariantCulture,
                    DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var u))
            {
                Until = u;
                EndType = CalendarEventRecurrenceEndType.OnSpecificDate;
            }
        }
    }
}
