/*
 * Maps the rows of a brain XML export to classes that XmlSerializer fills by element name. Records
 * point at each other only through id strings, such as a link's idA and idB or an attachment's
 * objectID.
 */
namespace WelreLio.Core.DataExchange.Converters.BrainXml {
    using System.Xml.Serialization;

    // The items of the BrainData XML export (see BrainXml.cs). Every value is kept as the text
    // the file holds; BrainXMLConverter parses it.

    public class Thought {
        /// <summary>
        /// Like every member here, this is null when its element is missing, since no default is
        /// set.
        /// </summary>
        public string guid { get; set; }
        public string name { get; set; }
        public string label { get; set; }
        public string color { get; set; }
        public string isType { get; set; }
        public string creationDateTime { get; set; }
        public string realModificationDateTime { get; set; }
        public string forgottenDateTime { get; set; }
    }

    public class Link {
        public string guid { get; set; }
        /// <summary>
        /// The two link ends are stored as raw text; nothing here checks that they name a thought
        /// in the same file.
        /// </summary>
        public string idA { get; set; }
        public string idB { get; set; }
        public string dir { get; set; }
        public string isBackward { get; set; }
        public string isType { get; set; }
        public string meaning { get; set; }
        public string linkTypeID { get; set; }
        public string name { get; set; }
        public string color { get; set; }
        public string strength { get; set; }
        public string thickness { get; set; }
        public string creationDateTime { get; set; }
        public string modificationDateTime { get; set; }
    }

    public class Attachment {
        public string guid { get; set; }
        public string objectID { get; set; }
        public string name { get; set; }
        public string attachmentType { get; set; }
        public string location { get; set; }
        public string format { get; set; }
        public string dataLength { get; set; }
        public string creationDateTime { get; set; }
        public string modificationDateTime { get; set; }
    }

    public class Entry {
        public string guid { get; set; }
        public string body { get; set; }

        /// <summary>
        /// The items are read from an EntryObjects wrapper element holding EntryObject children.
        /// IsNullable = false means null items are left out when writing instead of written as nil
        /// elements.
        /// </summary>
        [XmlArrayItem("EntryObject", IsNullable = false)]
        public EntryObject[] EntryObjects { get; set; }
    }

    public class EntryObject {
        public string objectID { get; set; }
    }

    /// <summary>
    /// Inside this namespace the name Attribute resolves to this class rather than
    /// System.Attribute, so code using both must qualify one.
    /// </summary>
    public class Attribute {
        public string guid { get; set; }
        public string name { get; set; }
    }

    /// <summary>
    /// Each row ties one attribute, by attributeID, to one object, by objectID, with the value as
    /// text.
    /// </summary>
    public class AttributeData {
        public string objectID { get; set; }
        public string attributeID { get; set; }
        public string value { get; set; }
    }
}
