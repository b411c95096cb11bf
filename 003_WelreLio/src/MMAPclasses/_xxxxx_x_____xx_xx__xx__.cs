namespace MMAPclasses {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class _xxxxx_x_____xx_xx__xx__ : __xxxx_xxx__x_____xxxx__ {
        
        private ___x_x_xx___xxx__x____[] iconMarkersSetField;
        
        [System.Xml.Serialization.XmlElementAttribute("IconMarkersSet")]
        public ___x_x_xx___xxx__x____[] IconMarkersSet {
            get {
                return this.iconMarkersSetField;
            }
            set {
                this.iconMarkersSetField = value;
            }
        }
    }
}
