namespace MMAPclasses {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Core/2003")]
    public class ClipObject {
        
        private Object objectField;
        
        private ObjectReference parentObjectReferenceField;
        
        private PropertyReference containingPropertyReferenceField;
        
        private uint indexInPropertyField;
        
        private bool indexInPropertyFieldSpecified;
        
        /// <remarks/>
        public Object Object {
            get {
                return this.objectField;
            }
            set {
                this.objectField = value;
            }
        }
        
        /// <remarks/>
        public ObjectReference ParentObjectReference {
            get {
                return this.parentObjectReferenceField;
            }
            set {
                this.parentObjectReferenceField = value;
            }
        }
        
        /// <remarks/>
        public PropertyReference ContainingPropertyReference {
            get {
                return this.containingPropertyReferenceField;
            }
            set {
                this.containingPropertyReferenceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint IndexInProperty {
            get {
                return this.indexInPropertyField;
            }
            set {
                this.indexInPropertyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IndexInPropertySpecified {
            get {
                return this.indexInPropertyFieldSpecified;
            }
            set {
                this.indexInPropertyFieldSpecified = value;
            }
        }
    }
}
