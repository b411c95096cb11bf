namespace MMAPclasses {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class _xxx_xx__xx_xx_x___xx__x : _____xxx_____x_______x_x {
        
        private __x_xxxxxx_x_xx_xxx_x_x element1Field;
        
        private ___x__xx__x_xxxx_xx___x[] notesDataField;
        
        private _x_xx_x__xxx_xxxxx_xx__ element2Field;
        
        private _xxx___xxx____x__x_x__ element3Field;
        
        public __x_xxxxxx_x_xx_xxx_x_x _xxx_x____xxxxx__xxx {
            get {
                return this.element1Field;
            }
            set {
                this.element1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("NotesData")]
        public ___x__xx__x_xxxx_xx___x[] ____xxxx__x_x___xx___x {
            get {
                return this.notesDataField;
            }
            set {
                this.notesDataField = value;
            }
        }
        
        public _x_xx_x__xxx_xxxxx_xx__ __x____x____xxx_xx__xxxx {
            get {
                return this.element2Field;
            }
            set {
                this.element2Field = value;
            }
        }
        
        public _xxx___xxx____x__x_x__ __xxxxxxx_x_xx_xx_x__x {
            get {
                return this.element3Field;
            }
            set {
                this.element3Field = value;
            }
        }
    }
}
