namespace MMAPclasses {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003", IsNullable=false)]
    public class _xx_xx____xx_____xx__x : ___x___x______xx__x__x {
        
        private _xxxxxx___xx_x___x_x_x_x[] formulaField;
        
        [System.Xml.Serialization.XmlElementAttribute("Formula")]
        public _xxxxxx___xx_x___x_x_x_x[] Formula {
            get {
                return this.formulaField;
            }
            set {
                this.formulaField = value;
            }
        }
    }
}
