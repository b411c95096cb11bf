namespace MMAPclasses
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class Text : ApplicationDocumentObject
    {

        private Font fontField;

        private FontRange[] fontRangeField;

        private IgnoreSpellingRange[] ignoreSpellingRangeField;

        private string plainTextField;

        private TextAlignment textAlignmentField;

        private bool textAlignmentFieldSpecified;

        private TextDirection textDirectionField;

        private bool textDirectionFieldSpecified;

        private TextCapitalization textCapitalizationField;

        private bool textCapitalizationFieldSpecified;

        private bool readOnlyField;

        public Text() {
            this.readOnlyField = false;
        }

        public Font Font {
            get {
                return this.fontField;
            }
            set {
                this.fontField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("FontRange")]
        public FontRange[] FontRange {
            get {
                return this.fontRangeField;
            }
            set {
                this.fontRangeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("IgnoreSpellingRange")]
        public IgnoreSpellingRange[] IgnoreSpellingRange {
            get {
                return this.ignoreSpellingRangeField;
            }
            set {
                this.ignoreSpellingRangeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PlainText {
            get {
                return this.plainTextField;
            }
            set {
                this.plainTextField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TextAlignment TextAlignment {
            get {
                return this.textAlignmentField;
            }
            set {
                this.textAlignmentField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TextAlignmentSpecified {
            get {
                return this.textAlignmentFieldSpecified;
            }
            set {
                this.textAlignmentFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TextDirection TextDirection {
            get {
                return this.textDirectionField;
            }
            set {
                this.textDirectionField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TextDirectionSpecified {
            get {
                return this.textDirectionFieldSpecified;
            }
            set {
                this.textDirectionFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TextCapitalization TextCapitalization {
            get {
                return this.textCapitalizationField;
            }
            set {
                this.textCapitalizationField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TextCapitalizationSpecified {
            get {
                return this.textCapitalizationFieldSpecified;
            }
            set {
                this.textCapitalizationFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool ReadOnly {
            get {
                return this.readOnlyField;
            }
            set {
                this.readOnlyField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class IconMarker : ApplicationDocumentObject
    {

        private string iconSignatureField;

        private IconType iconTypeField;

        private bool iconTypeFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string IconSignature {
            get {
                return this.iconSignatureField;
            }
            set {
                this.iconSignatureField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public IconType IconType {
            get {
                return this.iconTypeField;
            }
            set {
                this.iconTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IconTypeSpecified {
            get {
                return this.iconTypeFieldSpecified;
            }
            set {
                this.iconTypeFieldSpecified = value;
            }
        }
    }
}
