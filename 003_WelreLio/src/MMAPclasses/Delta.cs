namespace MMAPclasses {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Delta/2003")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GroupDelta))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ChangeGroupDelta))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ChangePropertyDelta))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RemoveObjectDelta))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AddObjectDelta))]
    public abstract class Delta {
        private byte[] deIdField;
        private bool foreignField;
        private uint issuingUserIdField;
        private bool issuingUserIdFieldSpecified;
        private string wildcatIssuingUserIdField;

        public Delta() {
            this.foreignField = false;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="base64Binary")]
        public byte[] DeId {
            get {
                return this.deIdField;
            }
            set {
                this.deIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Foreign {
            get {
                return this.foreignField;
            }
            set {
                this.foreignField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint IssuingUserId {
            get {
                return this.issuingUserIdField;
            }
            set {
                this.issuingUserIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IssuingUserIdSpecified {
            get {
                return this.issuingUserIdFieldSpecified;
            }
            set {
                this.issuingUserIdFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string WildcatIssuingUserId {
            get {
                return this.wildcatIssuingUserIdField;
            }
            set {
                this.wildcatIssuingUserIdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Delta/2003")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Delta/2003", IsNullable=false)]
    public class GroupDelta : Delta {
        private Delta[] delta1Field;
        private string descriptionField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Delta")]
        public Delta[] Delta1 {
            get {
                return this.delta1Field;
            }
            set {
                this.delta1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Delta/2003")]
    public class ChangeGroupDelta : Delta {
        
        private PropertyReference changedPropertyReferenceField;
        
        private ObjectReference changedObjectReferenceField;
        
        private Group beforeChangeGroupField;
        
        private Group afterChangeGroupField;
        
        /// <remarks/>
        public PropertyReference ChangedPropertyReference {
            get {
                return this.changedPropertyReferenceField;
            }
            set {
                this.changedPropertyReferenceField = value;
            }
        }
        
        /// <remarks/>
        public ObjectReference ChangedObjectReference {
            get {
                return this.changedObjectReferenceField;
            }
            set {
                this.changedObjectReferenceField = value;
            }
        }
        
        /// <remarks/>
        public Group BeforeChangeGroup {
            get {
                return this.beforeChangeGroupField;
            }
            set {
                this.beforeChangeGroupField = value;
            }
        }
        
        /// <remarks/>
        public Group AfterChangeGroup {
            get {
                return this.afterChangeGroupField;
            }
            set {
                this.afterChangeGroupField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Delta/2003")]
    public class ChangePropertyDelta : Delta {
        
        private PropertyReference changedPropertyReferenceField;
        
        private ObjectReference changedObjectReferenceField;
        
        private Value beforeChangeValueField;
        
        private Value afterChangeValueField;
        
        /// <remarks/>
        public PropertyReference ChangedPropertyReference {
            get {
                return this.changedPropertyReferenceField;
            }
            set {
                this.changedPropertyReferenceField = value;
            }
        }
        
        /// <remarks/>
        public ObjectReference ChangedObjectReference {
            get {
                return this.changedObjectReferenceField;
            }
            set {
                this.changedObjectReferenceField = value;
            }
        }
        
        /// <remarks/>
        public Value BeforeChangeValue {
            get {
                return this.beforeChangeValueField;
            }
            set {
                this.beforeChangeValueField = value;
            }
        }
        
        /// <remarks/>
        public Value AfterChangeValue {
            get {
                return this.afterChangeValueField;
            }
            set {
                this.afterChangeValueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Delta/2003")]
    public class AddObjectDelta : Delta {

        private ObjectReference parentObjectReferenceField;
        
        private PropertyReference containingPropertyReferenceField;
        
        private Object toAddObjectField;
        
        private uint indexInPropertyField;
        
        private bool indexInPropertyFieldSpecified;
        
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
        public Object ToAddObject {
            get {
                return this.toAddObjectField;
            }
            set {
                this.toAddObjectField = value;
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
