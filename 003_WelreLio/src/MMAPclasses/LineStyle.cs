namespace MMAPclasses {
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class LineStyle : Value {
        
        private LineDashStyle lineDashStyleField;
        
        private bool lineDashStyleFieldSpecified;
        
        private float lineWidthField;
        
        private bool lineWidthFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public LineDashStyle LineDashStyle {
            get {
                return this.lineDashStyleField;
            }
            set {
                this.lineDashStyleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LineDashStyleSpecified {
            get {
                return this.lineDashStyleFieldSpecified;
            }
            set {
                this.lineDashStyleFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float LineWidth {
            get {
                return this.lineWidthField;
            }
            set {
                this.lineWidthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LineWidthSpecified {
            get {
                return this.lineWidthFieldSpecified;
            }
            set {
                this.lineWidthFieldSpecified = value;
            }
        }
    }
}
