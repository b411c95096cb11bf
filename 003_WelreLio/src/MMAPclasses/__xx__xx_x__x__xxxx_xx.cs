namespace MMAPclasses {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class __xx__xx_x__x__xxxx_xx : __xxxx_xxx__x_____xxxx__ {
        
        private _xx__x____x_x_x_x__x___[] relationshipField;
        
        [System.Xml.Serialization.XmlElementAttribute("Relationship")]
        public _xx__x____x_x_x_x__x___[] Relationship {
            get {
                return this.relationshipField;
            }
            set {
                this.relationshipField = value;
            }
        }
    }
}
