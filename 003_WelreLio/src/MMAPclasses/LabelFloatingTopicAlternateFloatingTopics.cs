namespace MMAPclasses {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class LabelFloatingTopicAlternateFloatingTopics : AlternateFloatingTopics {
        
        private LabelFloatingTopicShape labelFloatingTopicShapeField;
        
        private bool defaultField;
        
        private LabelFloatingTopicShape mixinLabelFloatingTopicShapeField;
        
        private bool mixinDefaultField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("LabelFloatingTopicShape")]
        public LabelFloatingTopicShape LabelFloatingTopicShape {
            get {
                return this.labelFloatingTopicShapeField;
            }
            set {
                this.labelFloatingTopicShapeField = value;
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
        public LabelFloatingTopicShape MixinLabelFloatingTopicShape {
            get {
                return this.mixinLabelFloatingTopicShapeField;
            }
            set {
                this.mixinLabelFloatingTopicShapeField = value;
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
