/*
 * Plain data holder that pairs an attachment's integer id and kind with the integer and Guid ids
 * of the attachment and its owning thought.
 */
namespace WelreLio.Core.DataExchange.Converters
{
    public class JavaAttachment
    {
        public int Id { get; set; }

        public int ThoughtId { get; set; }

        public WelreLio.Core.Brain.Attachment.AttachmentKind Kind { get; set; }

        public System.Guid AttachmentGuid { get; set; }

        public System.Guid ThoughtGuid { get; set; }
    }
}
