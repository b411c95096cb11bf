namespace MMAPclasses
{
    using System.Xml.Serialization;

    
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicUserSettings))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class TopicViewGroup : ViewGroup {
        
        private Collapsed collapsedField;
        
        private Visibility visibilityField;
        
        private Collapsed dataContainerVisibilityField;
        
        private Weight indexViewWeightField;
        
        private Weight indexViewWeightColumnField;
        
        public Collapsed Collapsed {
            get {
                return this.collapsedField;
            }
            set {
                this.collapsedField = value;
            }
        }
        
        public Visibility Visibility {
            get {
                return this.visibilityField;
            }
            set {
                this.visibilityField = value;
            }
        }
        
        public Collapsed DataContainerVisibility {
            get {
                return this.dataContainerVisibilityField;
            }
            set {
                this.dataContainerVisibilityField = value;
            }
        }
        
        public Weight IndexViewWeight {
            get {
                return this.indexViewWeightField;
            }
            set {
                this.indexViewWeightField = value;
            }
        }
        
        public Weight IndexViewWeightColumn {
            get {
                return this.indexViewWeightColumnField;
            }
            set {
                this.indexViewWeightColumnField = value;
            }
        }
    }
}
