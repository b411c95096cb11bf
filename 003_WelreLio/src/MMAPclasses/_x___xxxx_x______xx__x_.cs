namespace MMAPclasses {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class _x___xxxx_x______xx__x_ : _____xxx_____x_______x_x {
        
        private _____xx_x_x__xxxx__x_[] alternateImagesField;
        
        [System.Xml.Serialization.XmlElementAttribute("AlternateImages")]
        public _____xx_x_x__xxxx__x_[] ______xxxxxx_x___x__x {
            get {
                return this.alternateImagesField;
            }
            set {
                this.alternateImagesField = value;
            }
        }
    }
}
