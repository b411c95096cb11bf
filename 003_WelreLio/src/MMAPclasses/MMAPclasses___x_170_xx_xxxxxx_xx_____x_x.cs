namespace MMAPclasses
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class SwimlanesGroup : ApplicationDocumentObject
    {
        private Swimlane[] swimlaneField;

        [System.Xml.Serialization.XmlElementAttribute("Swimlane")]
        public Swimlane[] Swimlane {
            get {
                return this.swimlaneField;
            }
            set {
                this.swimlaneField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class TextLabelsGroup : ApplicationDocumentObject
    {
        private TextLabel[] textLabelField;

        [System.Xml.Serialization.XmlElementAttribute("TextLabel")]
        public TextLabel[] TextLabel {
            get {
                return this.textLabelField;
            }
            set {
                this.textLabelField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class IconsGroup : ApplicationDocumentObject
    {
        private Icon[] iconField;

        [System.Xml.Serialization.XmlElementAttribute("Icon")]
        public Icon[] Icon {
            get {
                return this.iconField;
            }
            set {
                this.iconField = value;
            }
        }
    }
}
