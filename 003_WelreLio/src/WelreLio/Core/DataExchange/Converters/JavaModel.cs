using System;
using WelreLio.Core.Model;

namespace WelreLio.Core.DataExchange.Converters
{
    /// <summary>
    /// Wraps a Thought with values read alongside it from the Java data: its Java id, deletion time
    /// and notes flag.
    /// </summary>
    public class JavaThought
    {
        public Guid OriginalGuid;

        /// <summary>
        /// The Id of the thought in the old Java application. 
        /// Need to save it to be able to retrieve the entry_id for attachments.
        /// </summary>
        public int JavaId { get; set; }
        public Thought Thought { get; set; }
        public DateTime? DeletedDateTime { get; set; }
        public bool HasNotes { get; set; }
    }

    /// <summary>
    /// Wraps a Link with the Java values stored with it: ends IdA and IdB, direction, type id and
    /// strength. IsBackward is kept as an int, not a bool.
    /// </summary>
    public class JavaLink
    {
        public Guid OriginalGuid;

        /// <summary>
        /// The Id of the link in the old Java application. 
        /// </summary>
        public int JavaId { get; set; }
        public int IdA { get; set; }
        public int IdB { get; set; }
        public Link Link { get; set; }
        public DateTime? DeletedDateTime { get; set; }
        public int IsBackward { get; set; }
        public int LinkTypeId { get; set; }
        public int Strength { get; set; }
    }



    public class JavaAttachmentToEntry
    {
        public int attId { get; set; }
        public int entId { get; set; }
    }

    public class JavaAttachment
    {
        public int JavaId { get; set; }
        public Guid OriginalSourceId { get; set; }
        public WelreLio.Core.Model.Attachment Attachment { get; set; }
        public DateTime? DeletedDateTime { get; set; }
        public string OriginalLocationValue { get; set; }
    }

    public class JavaAttribute
    {
        public int JavaThoughtId { get; set; }
        public int AttributeId { get; set; }
    }
    /// <summary>
    /// There is one subclass per stored value type, and all share the thought id and attribute id
    /// from JavaAttribute.
    /// </summary>
    public class JavaAttributeDoubleData : JavaAttribute
    {
        public double DataValue { get; set; }
    }

    public class JavaAttributeTimeStampData : JavaAttribute
    {
        /// <summary>
        /// This value is nullable, unlike the double one, so a missing timestamp stays distinct
        /// from any date.
        /// </summary>
        public DateTime? DataValue { get; set; }
    }

    public class JavaAttributeStringData : JavaAttribute
    {
        public string DataValue { get; set; }
    }
}
