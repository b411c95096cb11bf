/*
 * Data holder tying a file's integer id and Guid to an attachment object, with an optional
 * modification date and a location string.
 */
namespace WelreLio.Core.DataExchange.Converters
{
    public class JavaFileEntry
    {
        public int Id { get; set; }

        public System.Guid FileGuid { get; set; }

        public WelreLio.Core.Brain.Attachment Attachment { get; set; }

        public System.Nullable<System.DateTime> ModificationDate { get; set; }

        public string Location { get; set; }
    }
}
