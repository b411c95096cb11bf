/*
 * Turns a brain's BrainSetting rows into a BrainSettings object and back. Each setting lives in
 * its own row, whose id GetId derives from the brain id and a key. Build finds rows by computing
 * those ids again, and Update finds or adds rows the same way. The colours travel as one JSON
 * object from colour field name to ARGB int, built by reflection over the fields of BrainColors.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using WelreLio.Graphics;

namespace WelreLio.Core.Model
{
    /// <summary>
    /// The settings of a brain, read from and written to its BrainSetting rows.
    /// </summary>
    public class BrainSettings
    {
        public string BrainName { get; set; }

        public Guid HomeThoughtId { get; set; }

        public DateTime ThumbnailDate { get; set; }

        public BrainColors Colors { get; } = new BrainColors();

        /// <summary>
        /// Reads the settings of a brain from its rows; a missing row leaves the default.
        /// </summary>
        public static BrainSettings Build(List<BrainSetting> entities, Guid brainId)
        {
            var settings = new BrainSettings();
            // ToDictionary throws if two rows share an id; rows of other keys are never looked up.
            var values = entities.ToDictionary(e => e.Id, e => e.Value);
            if (values.TryGetValue(BrainSetting.GetId(brainId, BrainSettingKey.BrainName), out var name))
                settings.BrainName = name;
            if (values.TryGetValue(BrainSetting.GetId(brainId, BrainSettingKey.HomeThoughtId), out var home))
                settings.HomeThoughtId = Guid.TryParse(home, out var homeId) ? homeId : Guid.Empty;
            // RoundtripKind keeps the DateTimeKind of the "O" text that Update writes; for
            // example, a trailing Z reads back as UTC.
            if (values.TryGetValue(BrainSetting.GetId(brainId, BrainSettingKey.ThumbnailDate), out var date)
                && DateTime.TryParse(date, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var thumbnailDate))
                settings.ThumbnailDate = thumbnailDate;
            if (values.TryGetValue(BrainSetting.GetId(brainId, BrainSettingKey.Colors), out var colors) && !string.IsNullOrEmpty(colors))
                settings.Colors.Read(JsonSerializer.Deserialize<Dictionary<string, int>>(colors));
            return settings;
        }

        /// <summary>
        /// Writes the settings into the rows of the brain: a row that the list holds is changed,
        /// a missing one is added.
        /// </summary>
        public static void Update(List<BrainSetting> entities, BrainSettings s, Guid brainId)
        {
            Set(entities, brainId, BrainSettingKey.BrainName, s.BrainName);
            Set(entities, brainId, BrainSettingKey.HomeThoughtId, s.HomeThoughtId.ToString("D"));
            // The "O" round-trip format with the invariant culture keeps the text readable by
            // Build whatever the user's culture is.
            Set(entities, brainId, BrainSettingKey.ThumbnailDate, s.ThumbnailDate.ToString("O", CultureInfo.InvariantCulture));
            var colors = s.Colors.Write();
            if (colors.Count > 0)
                Set(entities, brainId, BrainSettingKey.Colors, JsonSerializer.Serialize(colors));
        }

        private static void Set(List<BrainSetting> entities, Guid brainId, BrainSettingKey key, string value)
        {
            var id = BrainSetting.GetId(brainId, key);
            // SingleOrDefault throws if two rows share the id.
            var entity = entities.SingleOrDefault(e => e.Id == id);
            if (entity == null)
            {
                entity = new BrainSetting { Id = id, BrainId = brainId, CreationDateTime = DateTime.UtcNow };
                entities.Add(entity);
            }
            entity.Value = value;
            // ModificationDateTime is set on every call, even when the value is unchanged;
            // CreationDateTime is set only for a new row.
            entity.ModificationDateTime = DateTime.UtcNow;
        }
    }

    /// <summary>
    /// The colours a brain is drawn with; an unset colour keeps the program's default.
    /// </summary>
    public class BrainColors
    {
        public Color? PlexBackgroundCenter;
        public Color? PlexBackgroundTopBottom;
        public Color? ThoughtText;
        public Color? ThoughtActiveOutline;
        public Color? ThoughtHighlightOutline;
        public Color? GateNormal;
        public Color? GateHighlighted;
        public Color? LinkNormal;
        public Color? LinkHighlighted;
        public Color? ThoughtActiveRotatingIndicator;
        public Color? ThoughtActiveResizeCircle;
        public Color? ScrollBarFill;
        public Color? ScrollBarOutline;
        public Color? ScrollBarHighlighted;
        public Color? ThoughtSelectionOutline;
        public Color? ThoughtTextShadow;
        public Color? ThoughtBackground;

        internal Dictionary<string, int> Write()
        {
            // Null colours are left out, so a brain with only ThoughtText set writes
            // {"ThoughtText": argb}. The field names are the JSON keys, so renaming a field loses
            // its stored colour.
            return GetType().GetFields()
                .Where(f => f.GetValue(this) != null)
                .ToDictionary(f => f.Name, f => ((Color)f.GetValue(this)).Argb);
        }

        internal void Read(Dictionary<string, int> colors)
        {
            foreach (var field in GetType().GetFields())
            {
                // Keys without a matching field are ignored, and fields without a key keep their
                // current value.
                if (colors.TryGetValue(field.Name, out var argb))
                    field.SetValue(this, (Color?)Color.FromArgb(argb));
            }
        }
    }
}
