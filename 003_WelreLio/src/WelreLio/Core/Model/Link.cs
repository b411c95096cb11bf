/*
 * Link is a stored link between two thoughts of a brain, ThoughtIdA and ThoughtIdB. Its kind,
 * relation, meaning and colour are kept as integer columns, and typed properties that the mapper
 * ignores read and write them. CreateNew gives a link a fresh id and sets its creation and
 * modification times; the caller sets BrainId and both ends.
 */
using System;
using SQLite;
using WelreLio.Graphics;

namespace WelreLio.Core.Model
{
    [Table("Links")]
    public class Link : SyncEntityBase
    {
        /// <summary>
        /// The kind as the store reads it: a link of a thought pair, or a user-defined link type.
        /// </summary>
        public enum LinkKind
        {
            /// <summary>
            /// Normal takes its value from the model's LinkKind, so both read 0. UserDefined, 1,
            /// has no name there, so a row of kind 1 reads back through Kind as an unnamed value.
            /// </summary>
            Normal = Model.LinkKind.Normal,
            UserDefined = 1
        }

        [Indexed]
        public Guid ThoughtIdA { get; set; }

        [Indexed]
        public Guid ThoughtIdB { get; set; }

        public Guid? TypeId { get; set; }

        public string Name { get; set; }

        [Column("Kind")]
        public int KindInt { get; set; }

        /// <summary>
        /// The enum views only convert on access and have no column, so queries compare the Int
        /// columns, as SqlExpressions does.
        /// </summary>
        [Ignore]
        public Model.LinkKind Kind
        {
            get => (Model.LinkKind)KindInt;
            set => KindInt = (int)value;
        }

        [Column("Relation")]
        public int RelationInt { get; set; }

        [Ignore]
        public LinkRelation Relation
        {
            get => (LinkRelation)RelationInt;
            set => RelationInt = (int)value;
        }

        [Column("Meaning")]
        public int MeaningInt { get; set; }

        [Ignore]
        public LinkMeaning Meaning
        {
            get => (LinkMeaning)MeaningInt;
            set => MeaningInt = (int)value;
        }

        public int Direction { get; set; }

        public int Thickness { get; set; }

        [Column("Color")]
        public int? ColorArgb { get; set; }

        [Ignore]
        public Color? Color
        {
            // A null column reads as no colour. FromArgb keeps the integer unchanged, so writing
            // and reading back gives the same value.
            get => ColorArgb.HasValue ? Graphics.Color.FromArgb(ColorArgb.Value) : (Color?)null;
            set => ColorArgb = value?.Argb;
        }

        public static Link CreateNew()
        {
            var link = new Link();
            link.SetNew(Guid.NewGuid());
            return link;
        }
    }
}
