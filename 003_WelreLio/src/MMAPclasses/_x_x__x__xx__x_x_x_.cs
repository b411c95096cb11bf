namespace MMAPclasses {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003", IsNullable=false)]
    public class _x_x__x__xx__x_x_x_ : ___x___x______xx__x__x {
        
        private _xx___x__x____x_xxxx_xxx elementField;
        
        private float floatAttributeField;
        
        private bool floatAttributeSpecifiedField;
        
        private bool boolAttributeField;
        
        private bool boolAttributeSpecifiedField;
        
        public _xx___x__x____x_xxxx_xxx _____x_x____xx_x_xxxx__ {
            get {
                return this.elementField;
            }
            set {
                this.elementField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float __x__xx_xx_x__xxxx_x__x {
            get {
                return this.floatAttributeField;
            }
            set {
                this.floatAttributeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool _xx_x___xx_x__xx__x____ {
            get {
                return this.floatAttributeSpecifiedField;
            }
            set {
                this.floatAttributeSpecifiedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool __xxx__xx__x_xx_x_x_xx_ {
            get {
                return this.boolAttributeField;
            }
            set {
                this.boolAttributeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ___xx__x_x____xxxxxx_x__ {
            get {
                return this.boolAttributeSpecifiedField;
            }
            set {
                this.boolAttributeSpecifiedField = value;
            }
        }
    }
}
