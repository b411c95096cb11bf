namespace MMAPclasses {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class ___x__x_x_xxx_xxxx___x__ : _____xxx_____x_______x_x {
        
        private _xx__x_x_xx_xxx_x______x element1Field;
        
        private ____x______xxx___x__xx_x element2Field;
        
        public _xx__x_x_xx_xxx_x______x ____x_____xxxxx___xxxx {
            get {
                return this.element1Field;
            }
            set {
                this.element1Field = value;
            }
        }
        
        public ____x______xxx___x__xx_x ___xxx_xx_xxxxxxxxxx_x_ {
            get {
                return this.element2Field;
            }
            set {
                this.element2Field = value;
            }
        }
    }
}
