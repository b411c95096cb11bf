namespace MMAPclasses {
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LinkType : Value {
        
        private string extensionField;
        
        private DocumentLinkType documentLinkTypeField;
        
        private bool documentLinkTypeFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DocumentLinkType DocumentLinkType {
            get {
                return this.documentLinkTypeField;
            }
            set {
                this.documentLinkTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DocumentLinkTypeSpecified {
            get {
                return this.documentLinkTypeFieldSpecified;
            }
            set {
                this.documentLinkTypeFieldSpecified = value;
            }
        }
    }
}
