namespace MMAPclasses {
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ObjectsSetViewGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InkSketchViewGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImageViewGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BackgroundObjectViewGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BoundaryViewGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipViewGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicViewGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicUserSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MapViewGroup))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public abstract class ViewGroup : Group {
        
        private uint viewIndexField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint ViewIndex {
            get {
                return this.viewIndexField;
            }
            set {
                this.viewIndexField = value;
            }
        }
    }
}
