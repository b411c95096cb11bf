/*
 * Plain data records with no behaviour: links, thoughts, entries, pins and link entries. Most
 * carry an integer Index and refer to one another through integer index properties such as
 * FromIndex, ThoughtIndex and ParentIndex. Nothing here checks that those indexes point at an
 * existing record.
 */
using System;


namespace WelreLio.Win.DataExchange.Converters
{
    public class JavaLink
    {
        /// <summary>
        /// FromIndex/ToIndex and FromGuid/ToGuid are set separately, and nothing keeps the two
        /// pairs in step.
        /// </summary>
        public int           FromIndex           { get; set; }
        public int           ToIndex      { get; set; }
        public WelreLioClientNative.LinkMeaning Meaning { get; set; }
        public Guid          FromGuid     { get; set; }
        public Guid          ToGuid   { get; set; }
    }


    public class JavaThought
    {
        public int        Index        { get; set; }
        /// <summary>
        /// Id is a public field rather than a property, so code that binds only properties does not
        /// see it.
        /// </summary>
        public Guid       Id;
        public WelreLioClientNative.Thought Thought { get; set; }
        public DateTime?  CreationDate { get; set; }
        public bool       IsPinned      { get; set; }
    }


    public class JavaEntry
    {
        public int     Index     { get; set; }
        public int     ThoughtIndex       { get; set; }
        public int     ParentIndex         { get; set; }
        /// <summary>
        /// As in the record above, Id is a field, unlike the other members here.
        /// </summary>
        public Guid    Id;
        public WelreLioClientNative.EntryKind Kind { get; set; }
        public DateTime? ModificationDate { get; set; }
        public int       Width             { get; set; }
        public int       Height             { get; set; }
        public int       Order  { get; set; }
    }


    public class JavaPin
    {
        public int          ThoughtIndex   { get; set; }
        public int          Position        { get; set; }
    }


    public class JavaLinkEntry
    {
        public int                   Index  { get; set; }
        public Guid                  Id    { get; set; }
        public WelreLioClientNative.LinkDirection Direction { get; set; }
        public DateTime?  CreationDate       { get; set; }
        public string  Label           { get; set; }
    }
}
