namespace MMAPclasses {
    using System.Xml.Serialization;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class MetadataDefaults : Value {
        
        private byte[] textColorField;
        
        private byte[] fillColorField;
        
        private byte[] textLabelColorField;
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="hexBinary")]
        public byte[] TextColor {
            get {
                return this.textColorField;
            }
            set {
                this.textColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="hexBinary")]
        public byte[] FillColor {
            get {
                return this.fillColorField;
            }
            set {
                this.fillColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="hexBinary")]
        public byte[] TextLabelColor {
            get {
                return this.textLabelColorField;
            }
            set {
                this.textLabelColorField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003", IsNullable=false)]
    public partial class Comment {
        
        private string textField;
        
        private System.DateTime dateTimeField;
        
        private string authorNameField;
        
        private string authorEmailField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime DateTime {
            get {
                return this.dateTimeField;
            }
            set {
                this.dateTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AuthorName {
            get {
                return this.authorNameField;
            }
            set {
                this.authorNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AuthorEmail {
            get {
                return this.authorEmailField;
            }
            set {
                this.authorEmailField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class Connection : Value {
        
        private ObjectReference objectReferenceField;
        
        private float cxField;
        
        private bool cxFieldSpecified;
        
        private float cyField;
        
        private bool cyFieldSpecified;
        
        private byte[] connectionIdField;
        
        public ObjectReference ObjectReference {
            get {
                return this.objectReferenceField;
            }
            set {
                this.objectReferenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float CX {
            get {
                return this.cxField;
            }
            set {
                this.cxField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CXSpecified {
            get {
                return this.cxFieldSpecified;
            }
            set {
                this.cxFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float CY {
            get {
                return this.cyField;
            }
            set {
                this.cyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CYSpecified {
            get {
                return this.cyFieldSpecified;
            }
            set {
                this.cyFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="base64Binary")]
        public byte[] ConnectionId {
            get {
                return this.connectionIdField;
            }
            set {
                this.connectionIdField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class ModifiedProtected : Value {
        
        private string passwordField;

        private bool isContributorModeEnabledField;
        
        private bool canAddCommentsField;
        
        private bool canEditIconsField;
        
        private bool canEditTextLabelsField;
        
        private bool canEditTaskPercentageField;
        
        private bool canEditTaskPriorityField;
        
        private bool canEditTaskDatesField;
        
        private bool canEditResourcesField;
        
        private bool canEditPropertiesField;
        
        private bool canAddHyperlinksField;
        
        private bool canAddAttachmentsField;
        
        private bool canEditNotesField;

        public ModifiedProtected() {
            this.isContributorModeEnabledField = false;
            this.canAddCommentsField = false;
            this.canEditIconsField = false;
            this.canEditTextLabelsField = false;
            this.canEditTaskPercentageField = false;
            this.canEditTaskPriorityField = false;
            this.canEditTaskDatesField = false;
            this.canEditResourcesField = false;
            this.canEditPropertiesField = false;
            this.canAddHyperlinksField = false;
            this.canAddAttachmentsField = false;
            this.canEditNotesField = false;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool IsContributorModeEnabled {
            get {
                return this.isContributorModeEnabledField;
            }
            set {
                this.isContributorModeEnabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool CanAddComments {
            get {
                return this.canAddCommentsField;
            }
            set {
                this.canAddCommentsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool CanEditIcons {
            get {
                return this.canEditIconsField;
            }
            set {
                this.canEditIconsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool CanEditTextLabels {
            get {
                return this.canEditTextLabelsField;
            }
            set {
                this.canEditTextLabelsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool CanEditTaskPercentage {
            get {
                return this.canEditTaskPercentageField;
            }
            set {
                this.canEditTaskPercentageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool CanEditTaskPriority {
            get {
                return this.canEditTaskPriorityField;
            }
            set {
                this.canEditTaskPriorityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool CanEditTaskDates {
            get {
                return this.canEditTaskDatesField;
            }
            set {
                this.canEditTaskDatesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool CanEditResources {
            get {
                return this.canEditResourcesField;
            }
            set {
                this.canEditResourcesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool CanEditProperties {
            get {
                return this.canEditPropertiesField;
            }
            set {
                this.canEditPropertiesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool CanAddHyperlinks {
            get {
                return this.canAddHyperlinksField;
            }
            set {
                this.canAddHyperlinksField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool CanAddAttachments {
            get {
                return this.canAddAttachmentsField;
            }
            set {
                this.canAddAttachmentsField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool CanEditNotes {
            get {
                return this.canEditNotesField;
            }
            set {
                this.canEditNotesField = value;
            }
        }
    }
}
