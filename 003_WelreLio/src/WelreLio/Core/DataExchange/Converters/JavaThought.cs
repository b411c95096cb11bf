/*
 * Data holder pairing a thought's integer id and Guid with the thought object, an optional
 * modification date and a forgotten flag.
 */
namespace WelreLio.Core.DataExchange.Converters
{
    using System;

    public class JavaThought
    {
        public int Id { get; set; }

        public System.Guid ThoughtGuid;

        public WelreLio.Core.Brain.Thought Thought { get; set; }

        public System.Nullable<System.DateTime> ModificationDate { get; set; }

        public bool IsForgotten { get; set; }
    }
}
