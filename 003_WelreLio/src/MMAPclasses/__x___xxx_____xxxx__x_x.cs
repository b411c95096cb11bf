namespace MMAPclasses {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class __x___xxx_____xxxx__x_x : _____xxx_____x_______x_x {
        
        private _x__x_x_x____xx____xx[] attachmentDataField;
        
        private ______xx_xxxx_x______x_ elementField;
        
        [System.Xml.Serialization.XmlElementAttribute("AttachmentData")]
        public _x__x_x_x____xx____xx[] _xx__xxx_x_xx_x__x_x_xx_ {
            get {
                return this.attachmentDataField;
            }
            set {
                this.attachmentDataField = value;
            }
        }
        
        public ______xx_xxxx_x______x_ ____xx_xx_xxx__x_xxxxxxx {
            get {
                return this.elementField;
            }
            set {
                this.elementField = value;
            }
        }
    }
}
