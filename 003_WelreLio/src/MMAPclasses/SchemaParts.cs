namespace MMAPclasses {
    using System.Xml;
    using System.Xml.Serialization;

    // The MindManager schema types that the importer reads (MmapConverter), with the members it
    // reads. The types this folder names and nothing reads are in SchemaTypes.cs.

    /// <summary>
    /// The base of the map's objects: each has an object id, 16 bytes in base64.
    /// </summary>
    [XmlType(Namespace = "http://schemas.mindjet.com/MindManager/Core/2003")]
    public class Object {
        [XmlAttribute(DataType = "base64Binary")]
        public byte[] OId { get; set; }
    }

    [XmlType(Namespace = "http://schemas.mindjet.com/MindManager/Application/2003")]
    public class OneTopic {
        public Topic Topic { get; set; }
    }

    [XmlType(Namespace = "http://schemas.mindjet.com/MindManager/Application/2003")]
    public class SubTopics : Topics {
    }

    [XmlType(Namespace = "http://schemas.mindjet.com/MindManager/Application/2003")]
    public class FloatingTopics : Topics {
    }

    [XmlType(Namespace = "http://schemas.mindjet.com/MindManager/Application/2003")]
    public class Relationships {
        [XmlElement("Relationship")]
        public Relationship[] Relationship { get; set; }
    }

    /// <summary>
    /// A link between two topics: its two connection groups hold the topics' ids.
    /// </summary>
    [XmlType(Namespace = "http://schemas.mindjet.com/MindManager/Application/2003")]
    public class Relationship : Object {
        [XmlElement("ConnectionGroup")]
        public ConnectionGroup[] ConnectionGroup { get; set; }
    }

    [XmlType(Namespace = "http://schemas.mindjet.com/MindManager/Application/2003")]
    public class ConnectionGroup {
        public Connection Connection { get; set; }
    }

    [XmlType(Namespace = "http://schemas.mindjet.com/MindManager/Core/2003")]
    public class ObjectReference {
        [XmlAttribute(DataType = "base64Binary")]
        public byte[] OIdRef { get; set; }
    }

    [XmlType(Namespace = "http://schemas.mindjet.com/MindManager/Application/2003")]
    public class NotesGroup {
        public NotesXhtmlData NotesXhtmlData { get; set; }
    }

    /// <summary>
    /// A note as XHTML: the html element it holds.
    /// </summary>
    [XmlType(Namespace = "http://schemas.mindjet.com/MindManager/Application/2003")]
    public class NotesXhtmlData {
        [XmlAnyElement]
        public XmlElement Any { get; set; }
    }

    [XmlType(Namespace = "http://schemas.mindjet.com/MindManager/Application/2003")]
    public class Hyperlink {
        [XmlAttribute]
        public string Url { get; set; }

        [XmlAttribute]
        public string Name { get; set; }
    }

    [XmlType(Namespace = "http://schemas.mindjet.com/MindManager/Application/2003")]
    public class AttachmentGroup {
        [XmlElement("AttachmentData")]
        public AttachmentData[] AttachmentData { get; set; }
    }

    [XmlType(Namespace = "http://schemas.mindjet.com/MindManager/Application/2003")]
    public class OneImage {
        public Image Image { get; set; }
    }

    /// <summary>
    /// Colours are four bytes, alpha, red, green and blue, written in hex.
    /// </summary>
    [XmlType(Namespace = "http://schemas.mindjet.com/MindManager/Application/2003")]
    public class Font {
        [XmlAttribute(DataType = "hexBinary")]
        public byte[] Color { get; set; }
    }

    [XmlType(Namespace = "http://schemas.mindjet.com/MindManager/Application/2003")]
    public class Color {
        [XmlAttribute(DataType = "hexBinary")]
        public byte[] FillColor { get; set; }
    }
}
