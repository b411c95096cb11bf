namespace MMclasses {
    using System.Xml.Serialization;

    // The FreeMind map (.mm) root and the node parts that MM12BindingClasses.cs names. Only the
    // members the converter reads are declared; other attributes are skipped on reading.

    [XmlType(AnonymousType = true)]
    [XmlRoot("map", Namespace = "", IsNullable = false)]
    public class map {
        public node node { get; set; }

        [XmlAttribute]
        public string version { get; set; }
    }

    [XmlType(AnonymousType = true)]
    public class arrowlink {
    }

    [XmlType(AnonymousType = true)]
    public class cloud {
    }

    [XmlType(AnonymousType = true)]
    public class edge {
    }

    [XmlType(AnonymousType = true)]
    public class hook {
    }

    [XmlType(AnonymousType = true)]
    public class icon {
    }

    [XmlType(AnonymousType = true)]
    public enum fontBOLD {
        @true,
    }

    [XmlType(AnonymousType = true)]
    public enum fontITALIC {
        @true,
    }

    [XmlType(AnonymousType = true)]
    public enum nodeFOLDED {
        @true,
        @false,
    }

    [XmlType(AnonymousType = true)]
    public enum nodePOSITION {
        left,
        right,
    }
}
