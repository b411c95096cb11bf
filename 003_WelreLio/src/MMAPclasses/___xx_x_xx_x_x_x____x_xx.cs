namespace MMAPclasses {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class ___xx_x_xx_x_x_x____x_xx : _____xxx_____x_______x_x {
        
        private ___x_xxx_x____xxxxxxxx element1Field;
        
        private _xxx____xx_xxxx______xx element2Field;
        
        private _x__x__xxx__xx_x__xxx element3Field;
        
        private uint attributeValueField;
        
        private bool attributeValueSpecifiedField;
        
        public ___x_xxx_x____xxxxxxxx __x_xxx_xx_xxxxx_xx_xxx {
            get {
                return this.element1Field;
            }
            set {
                this.element1Field = value;
            }
        }
        
        public _xxx____xx_xxxx______xx ____x_xx_x_xx_x_xxx_x_ {
            get {
                return this.element2Field;
            }
            set {
                this.element2Field = value;
            }
        }
        
        public _x__x__xxx__xx_x__xxx _x_x____x__xx__x___x____ {
            get {
                return this.element3Field;
            }
            set {
                this.element3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint ____x_x__xx_x__xx_xxx___ {
            get {
                return this.attributeValueField;
            }
            set {
                this.attributeValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool _x_____xxx_x_xxx__ {
            get {
                return this.attributeValueSpecifiedField;
            }
            set {
                this.attributeValueSpecifiedField = value;
            }
        }
    }
}
