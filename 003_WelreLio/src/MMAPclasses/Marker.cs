namespace MMAPclasses
{
    using System.Xml.Serialization;

    
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FillColorMarker))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TextColorMarker))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaskTimeMarker))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaskResourceMarker))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaskCategoryMarker))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaskPriorityMarker))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaskPercentageMarker))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TextLabelMarker))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IconMarker))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomIconMarker))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StockIconMarker))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public abstract class Marker : Object {
        
        private Name nameField;
        
        public Name Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
}
