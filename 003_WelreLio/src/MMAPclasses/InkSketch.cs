namespace MMAPclasses
{
    using System.Xml.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003", IsNullable=false)]
    public class InkSketch : Object {
        
        private InkSketchViewGroup[] inkSketchViewGroupField;
        
        private InkData inkDataField;
        
        private InkScaleFactors inkScaleFactorsField;
        
        [System.Xml.Serialization.XmlElementAttribute("InkSketchViewGroup")]
        public InkSketchViewGroup[] InkSketchViewGroup {
            get {
                return this.inkSketchViewGroupField;
            }
            set {
                this.inkSketchViewGroupField = value;
            }
        }
        
        public InkData InkData {
            get {
                return this.inkDataField;
            }
            set {
                this.inkDataField = value;
            }
        }
        
        public InkScaleFactors InkScaleFactors {
            get {
                return this.inkScaleFactorsField;
            }
            set {
                this.inkScaleFactorsField = value;
            }
        }
    }
}
