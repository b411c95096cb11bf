namespace MMAPclasses {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CalloutLocation))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(associate))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AlternateFloatingTopics))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicAlternateFloatingTopics))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CalloutFloatingTopicAlternateFloatingTopics))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LabelFloatingTopicAlternateFloatingTopics))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SubTopicAlternateFloatingTopics))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CalloutImageAlternateFloatingTopics))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Image))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LabelImageAlternateFloatingTopics))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HyperlinkImage))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class AlternateImage : PseudoTopic {

        private Metrics metricsField;

        private bool repositionField;

        private string styleField;

        /// <remarks/>
        [XmlAttribute("Metrics")]
        public Metrics Metrics {
            get {
                return this.metricsField;
            }
            set {
                this.metricsField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool Reposition {
            get {
                return this.repositionField;
            }
            set {
                this.repositionField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public string Style {
            get {
                return this.styleField;
            }
            set {
                this.styleField = value;
            }
        }
    }
}
