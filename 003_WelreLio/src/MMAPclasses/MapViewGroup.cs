namespace MMAPclasses
{
    using System.Xml.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class MapViewGroup : ViewGroup {
        
        private ZoomFactor zoomFactorField;
        
        private Selection selectionField;
        
        private ScrollPosition scrollPositionField;
        
        private VisibleRoot visibleRootField;
        
        private GanttView ganttViewField;
        
        private IndexView indexViewField;
        
        private uint rowIndexField;
        
        private uint columnIndexField;
        
        private float splitterRatioField;
        
        private bool splitterRatioFieldSpecified;
        
        private ViewContext1 viewContextField;
        
        public MapViewGroup() {
            this.viewContextField = ViewContext1.urnmindjetNone;
        }
        
        public ZoomFactor ZoomFactor {
            get {
                return this.zoomFactorField;
            }
            set {
                this.zoomFactorField = value;
            }
        }
        
        public Selection Selection {
            get {
                return this.selectionField;
            }
            set {
                this.selectionField = value;
            }
        }
        
        public ScrollPosition ScrollPosition {
            get {
                return this.scrollPositionField;
            }
            set {
                this.scrollPositionField = value;
            }
        }
        
        public VisibleRoot VisibleRoot {
            get {
                return this.visibleRootField;
            }
            set {
                this.visibleRootField = value;
            }
        }
        
        public GanttView GanttView {
            get {
                return this.ganttViewField;
            }
            set {
                this.ganttViewField = value;
            }
        }
        
        public IndexView IndexView {
            get {
                return this.indexViewField;
            }
            set {
                this.indexViewField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint RowIndex {
            get {
                return this.rowIndexField;
            }
            set {
                this.rowIndexField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint ColumnIndex {
            get {
                return this.columnIndexField;
            }
            set {
                this.columnIndexField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float SplitterRatio {
            get {
                return this.splitterRatioField;
            }
            set {
                this.splitterRatioField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SplitterRatioSpecified {
            get {
                return this.splitterRatioFieldSpecified;
            }
            set {
                this.splitterRatioFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(ViewContext1.urnmindjetNone)]
        public ViewContext1 ViewContext {
            get {
                return this.viewContextField;
            }
            set {
                this.viewContextField = value;
            }
        }
    }
}
