namespace MMAPclasses {
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NamedConditionalFormattingRuleGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NamedTopicFilterGroup))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class NamedGroup : Group {
        
        private Name groupNameField;
        
        private Id idField;
        
        private byte[] uniqueIndexField;
        
        public Name GroupName {
            get {
                return this.groupNameField;
            }
            set {
                this.groupNameField = value;
            }
        }
        
        public Id Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "base64Binary")]
        public byte[] UniqueIndex {
            get {
                return this.uniqueIndexField;
            }
            set {
                this.uniqueIndexField = value;
            }
        }
    }
}
