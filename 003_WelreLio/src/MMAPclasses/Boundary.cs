namespace MMAPclasses
{
    using System.Xml.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003", IsNullable=false)]
    public class Boundary : Object {
        
        private BoundaryViewGroup[] boundaryViewGroupField;
        
        private Color colorField;
        
        private LineStyle lineStyleField;
        
        private BoundaryShape boundaryShapeField;
        
        private OneSummaryTopic oneSummaryTopicField;
        
        private LoadingState loadingStateField;
        
        private NamedDefaultsId namedDefaultsIdField;
        
        [System.Xml.Serialization.XmlElementAttribute("BoundaryViewGroup")]
        public BoundaryViewGroup[] BoundaryViewGroup {
            get {
                return this.boundaryViewGroupField;
            }
            set {
                this.boundaryViewGroupField = value;
            }
        }
        
        public Color Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        public LineStyle LineStyle {
            get {
                return this.lineStyleField;
            }
            set {
                this.lineStyleField = value;
            }
        }
        
        public BoundaryShape BoundaryShape {
            get {
                return this.boundaryShapeField;
            }
            set {
                this.boundaryShapeField = value;
            }
        }
        
        public OneSummaryTopic OneSummaryTopic {
            get {
                return this.oneSummaryTopicField;
            }
            set {
                this.oneSummaryTopicField = value;
            }
        }
        
        public LoadingState LoadingState {
            get {
                return this.loadingStateField;
            }
            set {
                this.loadingStateField = value;
            }
        }
        
        public NamedDefaultsId NamedDefaultsId {
            get {
                return this.namedDefaultsIdField;
            }
            set {
                this.namedDefaultsIdField = value;
            }
        }
    }
}
