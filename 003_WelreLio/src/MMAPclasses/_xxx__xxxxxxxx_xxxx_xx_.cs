namespace MMAPclasses {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class _xxx__xxxxxxxx_xxxx_xx_ : __xxxx_xxx__x_____xxxx__ {
        
        private __xxx_x__x_xx__xxxx____x[] taskPriorityMarkerField;
        
        [System.Xml.Serialization.XmlElementAttribute("TaskPriorityMarker")]
        public __xxx_x__x_xx__xxxx____x[] TaskPriorityMarker {
            get {
                return this.taskPriorityMarkerField;
            }
            set {
                this.taskPriorityMarkerField = value;
            }
        }
    }
}
