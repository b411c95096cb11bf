namespace MMAPclasses {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class CalloutFloatingTopicAlternateFloatingTopics : AlternateFloatingTopics {
        private CalloutFloatingTopicShape calloutFloatingTopicShapeField;

        private bool defaultField;

        private CalloutFloatingTopicShape mixinCalloutFloatingTopicShapeField;

        private bool mixinDefaultField;

        /// <remarks/>
        [XmlAttribute("CalloutFloatingTopicShape")]
        public CalloutFloatingTopicShape CalloutFloatingTopicShape {
            get {
                return this.calloutFloatingTopicShapeField;
            }
            set {
                this.calloutFloatingTopicShapeField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool Default {
            get {
                return this.defaultField;
            }
            set {
                this.defaultField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public CalloutFloatingTopicShape MixinCalloutFloatingTopicShape {
            get {
                return this.mixinCalloutFloatingTopicShapeField;
            }
            set {
                this.mixinCalloutFloatingTopicShapeField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool MixinDefault {
            get {
                return this.mixinDefaultField;
            }
            set {
                this.mixinDefaultField = value;
            }
        }
    }
}
