namespace MMAPclasses {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="SubTopicShape", Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class SubTopicAlternateFloatingTopics : AlternateFloatingTopics {
        
        private SubTopicShape subTopicShapeField;
        
        private bool defaultField;
        
        private SubTopicShape mixinSubTopicShapeField;
        
        private bool mixinDefaultField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SubTopicShape SubTopicShape {
            get {
                return this.subTopicShapeField;
            }
            set {
                this.subTopicShapeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Default {
            get {
                return this.defaultField;
            }
            set {
                this.defaultField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SubTopicShape MixinSubTopicShape {
            get {
                return this.mixinSubTopicShapeField;
            }
            set {
                this.mixinSubTopicShapeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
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
