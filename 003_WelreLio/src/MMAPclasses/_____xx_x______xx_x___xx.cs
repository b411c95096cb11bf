namespace MMAPclasses {
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class _____xx_x______xx_x___xx : __xxxx_xxx__x_____xxxx__ {
        
        private ___xx_x__xx__xx_x______x[] taskPercentageMarkerField;
        
        [System.Xml.Serialization.XmlElementAttribute("TaskPercentageMarker")]
        public ___xx_x__xx__xx_x______x[] TaskPercentageMarker {
            get {
                return this.taskPercentageMarkerField;
            }
            set {
                this.taskPercentageMarkerField = value;
            }
        }
    }
}
