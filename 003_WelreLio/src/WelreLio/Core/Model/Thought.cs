/*
 * Thought is a stored node of a brain: its names, kind, type, times of forgetting and activation,
 * and colours. Kind and both colours are integer columns read through ignored typed properties.
 * ThoughtIconInfo is ignored as well, so it is not saved with the row. CreateNew sets the name, a
 * new id and both times.
 */
using System;
using SQLite;
using WelreLio.Core.Model.Transient;
using WelreLio.Graphics;

namespace WelreLio.Core.Model
{
    [Table("Thoughts")]
    public class Thought : SyncEntityBase
    {
        public string Name { get; set; }

        public string Label { get; set; }

        public string DisplayName { get; set; }

        public string CachedLabel { get; set; }

        [Column("Kind")]
        public int KindInt { get; set; }

        /// <summary>
        /// Kind reads KindInt as a ThoughtKind. Queries such as GetTypes compare KindInt, because
        /// this property has no column.
        /// </summary>
        [Ignore]
        public ThoughtKind Kind
        {
            get => (ThoughtKind)KindInt;
            set => KindInt = (int)value;
        }

        public Guid? TypeId { get; set; }

        /// <summary>
        /// A null ForgottenDateTime marks a thought that is not forgotten, and the forgotten
        /// filters in SqlExpressions test exactly that.
        /// </summary>
        public DateTime? ForgottenDateTime { get; set; }

        public DateTime? ActivationDateTime { get; set; }

        public DateTime? LinksModificationDateTime { get; set; }

        public int ACType { get; set; }

        [Column("BackgroundColor")]
        public int? BackgroundColorArgb { get; set; }

        [Ignore]
        public Color? BackgroundColor
        {
            // A null column gives no colour. Otherwise the stored ARGB integer is wrapped as it
            // is, and setting null clears the column.
            get => BackgroundColorArgb.HasValue ? Color.FromArgb(BackgroundColorArgb.Value) : (Color?)null;
            set => BackgroundColorArgb = value?.Argb;
        }

        [Column("ForegroundColor")]
        public int? ForegroundColorArgb { get; set; }

        [Ignore]
        public Color? ForegroundColor
        {
            get => ForegroundColorArgb.HasValue ? Color.FromArgb(ForegroundColorArgb.Value) : (Color?)null;
            set => ForegroundColorArgb = value?.Argb;
        }

        [Ignore]
        public ThoughtIconInfo ThoughtIconInfo { get; set; }

        public static Thought CreateNew(string name)
        {
            var thought = new Thought { Name = name };
            thought.SetNew(Guid.NewGuid());
            return thought;
        }
    }
}
