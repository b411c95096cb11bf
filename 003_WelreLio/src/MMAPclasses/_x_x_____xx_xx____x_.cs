namespace MMAPclasses {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class _x_x_____xx_xx____x_ : _____xxx_____x_______x_x {
        
        private _xxx__x__x____x__xx_xx_ element1Field;
        
        private __x_x_x__xxx__x_x_x_xx element2Field;
        
        private uint attributeValueField;
        
        public _xxx__x__x____x__xx_xx_ _xx_x_xxx_x_xx_xx____xx_ {
            get {
                return this.element1Field;
            }
            set {
                this.element1Field = value;
            }
        }
        
        public __x_x_x__xxx__x_x_x_xx __x_xxxxx_x_xx_xxxx____x {
            get {
                return this.element2Field;
            }
            set {
                this.element2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint _xxx___xxx_x_xx_xxx_____ {
            get {
                return this.attributeValueField;
            }
            set {
                this.attributeValueField = value;
            }
        }
    }
}
