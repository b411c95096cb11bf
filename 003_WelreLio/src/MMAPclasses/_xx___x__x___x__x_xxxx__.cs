namespace MMAPclasses {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class _xx___x__x___x__x_xxxx__ : _____xxx_____x_______x_x {
        
        private _x__xxxx_x_x__xxxxxx__x_ elementField;
        
        private __x__x_xxx_x__xx__xxx[] customIconImageDataField;
        
        public _x__xxxx_x_x__xxxxxx__x_ _xx____x_x______x_xxxx_ {
            get {
                return this.elementField;
            }
            set {
                this.elementField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CustomIconImageData")]
        public __x__x_xxx_x__xx__xxx[] _x_x__xx_xx____xx_ {
            get {
                return this.customIconImageDataField;
            }
            set {
                this.customIconImageDataField = value;
            }
        }
    }
}
