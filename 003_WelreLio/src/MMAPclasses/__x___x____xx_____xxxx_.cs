namespace MMAPclasses {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class __x___x____xx_____xxxx_ : _____xxx_____x_______x_x {
        
        private ___xx_x_xx_x_x_x____x_xx[] reviewerSettingsGroupField;
        
        private __xx_xx___xxx___xx__x__ element1Field;
        
        private _x_x__x____xx__x_x_ element2Field;
        
        [System.Xml.Serialization.XmlElementAttribute("ReviewerSettingsGroup")]
        public ___xx_x_xx_x_x_x____x_xx[] _x_xx_x_____xxx____x_xx_ {
            get {
                return this.reviewerSettingsGroupField;
            }
            set {
                this.reviewerSettingsGroupField = value;
            }
        }
        
        public __xx_xx___xxx___xx__x__ _x_xxxx_xx_xx____xxxx_x_ {
            get {
                return this.element1Field;
            }
            set {
                this.element1Field = value;
            }
        }
        
        public _x_x__x____xx__x_x_ ____xx__xxxx_x__xx_x_ {
            get {
                return this.element2Field;
            }
            set {
                this.element2Field = value;
            }
        }
    }
}
