namespace MMAPclasses {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class __xxx_x___x_xx_x__x_x_ : _____xxx_____x_______x_x {
        
        private ___x__xxxxxx_x___xx__ element1Field;
        
        private _x___xx___xx_x_x_x__xx_ element2Field;
        
        private _x_x__x__xx__x_x_x_ element3Field;
        
        private _x__xx____x_xxxxxx__xxxx element4Field;
        
        public ___x__xxxxxx_x___xx__ _xx_x__x____x_____x_x_xx {
            get {
                return this.element1Field;
            }
            set {
                this.element1Field = value;
            }
        }
        
        public _x___xx___xx_x_x_x__xx_ _xx____________xxxx___x {
            get {
                return this.element2Field;
            }
            set {
                this.element2Field = value;
            }
        }
        
        public _x_x__x__xx__x_x_x_ _x___x___x___x__x_xx___x {
            get {
                return this.element3Field;
            }
            set {
                this.element3Field = value;
            }
        }
        
        public _x__xx____x_xxxxxx__xxxx _xx_x_x____xxx___xx__x_ {
            get {
                return this.element4Field;
            }
            set {
                this.element4Field = value;
            }
        }
    }
}
