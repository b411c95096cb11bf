/*
 * Data holder for a link between two thoughts given by integer ids, with its meaning, optional
 * modification date, integer direction, strength and type id; LinkGuid is a public field rather
 * than a property.
 */
namespace WelreLio.Core.DataExchange.Converters
{
    using System;

    public class JavaLink
    {
        public int ThoughtAId { get; set; }

        public int ThoughtBId { get; set; }

        public WelreLio.Core.Brain.LinkMeaning Meaning { get; set; }

        public System.Nullable<System.DateTime> ModificationDate { get; set; }

        public int Direction { get; set; }

        public int Strength { get; set; }

        public int TypeId { get; set; }

        public System.Guid LinkGuid;

        public int Id { get; set; }
    }
}
