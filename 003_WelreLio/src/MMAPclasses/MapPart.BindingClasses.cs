namespace MMAPclasses {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003", IsNullable=false)]
    public class MapPart : Object {
        
        private OneTopic oneTopicField;
        
        private Relationships relationshipsField;
        
        private DocumentGroup documentGroupField;
        
        /// <remarks/>
        public OneTopic OneTopic {
            get {
                return this.oneTopicField;
            }
            set {
                this.oneTopicField = value;
            }
        }
        
        /// <remarks/>
        public Relationships Relationships {
            get {
                return this.relationshipsField;
            }
            set {
                this.relationshipsField = value;
            }
        }
        
        /// <remarks/>
        public DocumentGroup DocumentGroup {
            get {
                return this.documentGroupField;
            }
            set {
                this.documentGroupField = value;
            }
        }
    }
}
