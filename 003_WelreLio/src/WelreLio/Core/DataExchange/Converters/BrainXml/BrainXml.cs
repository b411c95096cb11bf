namespace WelreLio.Core.DataExchange.Converters.BrainXml {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BrainData {
        
        private Source sourceField;
        
        private Attribute[] attributesField;
        
        private Thought[] thoughtsField;
        
        private Link[] linksField;
        
        private AttributeData[] attributeDatasField;
        
        private Entry[] entriesField;
        
        private Attachment[] attachmentsField;

        public Source Source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Attribute", IsNullable=false)]
        public Attribute[] Attributes {
            get {
                return this.attributesField;
            }
            set {
                this.attributesField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Thought", IsNullable=false)]
        public Thought[] Thoughts {
            get {
                return this.thoughtsField;
            }
            set {
                this.thoughtsField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Link", IsNullable=false)]
        public Link[] Links {
            get {
                return this.linksField;
            }
            set {
                this.linksField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("AttributeData", IsNullable=false)]
        public AttributeData[] AttributeDatas {
            get {
                return this.attributeDatasField;
            }
            set {
                this.attributeDatasField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Entry", IsNullable=false)]
        public Entry[] Entries {
            get {
                return this.entriesField;
            }
            set {
                this.entriesField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Attachment", IsNullable=false)]
        public Attachment[] Attachments {
            get {
                return this.attachmentsField;
            }
            set {
                this.attachmentsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Source {
        
        private string guidField;
        
        private string nameField;
        
        private string personalBrainVersionField;
        
        private string telepathyVersionField;
        
        private string fileRootField;
        
        private string generatedDateTimeField;
        
        private string homeThoughtGuidField;
        
        private string brainXmlSettingsField;
        
        private string modificationDateTimeField;

        public string guid {
            get {
                return this.guidField;
            }
            set {
                this.guidField = value;
            }
        }

        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        public string personalBrainVersion {
            get {
                return this.personalBrainVersionField;
            }
            set {
                this.personalBrainVersionField = value;
            }
        }

        public string telepathyVersion {
            get {
                return this.telepathyVersionField;
            }
            set {
                this.telepathyVersionField = value;
            }
        }

        public string fileRoot {
            get {
                return this.fileRootField;
            }
            set {
                this.fileRootField = value;
            }
        }

        public string generatedDateTime {
            get {
                return this.generatedDateTimeField;
            }
            set {
                this.generatedDateTimeField = value;
            }
        }

        public string homeThoughtGuid {
            get {
                return this.homeThoughtGuidField;
            }
            set {
                this.homeThoughtGuidField = value;
            }
        }

        public string brainXmlSettings {
            get {
                return this.brainXmlSettingsField;
            }
            set {
                this.brainXmlSettingsField = value;
            }
        }

        public string modificationDateTime {
            get {
                return this.modificationDateTimeField;
            }
            set {
                this.modificationDateTimeField = value;
            }
        }
    }
}
