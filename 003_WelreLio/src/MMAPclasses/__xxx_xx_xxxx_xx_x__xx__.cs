namespace MMAPclasses {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class __xxx_xx_xxxx_xx_x__xx__ : __xxxx_xxx__x_____xxxx__ {
        
        private _x_xxx_x_xx_x__x____xx__[] textLabelMarkersSetField;
        
        [System.Xml.Serialization.XmlElementAttribute("TextLabelMarkersSet")]
        public _x_xxx_x_xx_x__x____xx__[] TextLabelMarkersSet {
            get {
                return this.textLabelMarkersSetField;
            }
            set {
                this.textLabelMarkersSetField = value;
            }
        }
    }
}
