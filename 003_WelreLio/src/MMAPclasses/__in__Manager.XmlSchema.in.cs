namespace MMAPclasses
{
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class MapOptions : MapElement {

        private bool option1Field;

        private bool option2Field;

        private bool option3Field;

        private bool option4Field;

        private bool option5Field;

        private bool option6Field;

        private bool option7Field;

        private bool option8Field;

        private bool option9Field;

        private bool option10Field;

        private bool option11Field;

        private bool option12Field;

        private bool option13Field;

        private bool option14Field;

        private bool option15Field;

        private bool option16Field;

        private bool option17Field;

        private bool option18Field;

        private bool option19Field;

        private bool option20Field;

        private bool option21Field;

        private bool option22Field;

        private bool option23Field;

        private bool option24Field;

        private bool option25Field;

        private bool option26Field;

        public MapOptions() {
            this.option1Field = false;
            this.option2Field = false;
            this.option3Field = false;
            this.option4Field = false;
            this.option5Field = false;
            this.option6Field = false;
            this.option7Field = true;
            this.option8Field = true;
            this.option9Field = false;
            this.option10Field = false;
            this.option11Field = false;
            this.option12Field = false;
            this.option13Field = false;
            this.option14Field = false;
            this.option15Field = false;
            this.option16Field = false;
            this.option17Field = false;
            this.option18Field = false;
            this.option19Field = false;
            this.option20Field = false;
            this.option21Field = false;
            this.option22Field = true;
            this.option23Field = false;
            this.option24Field = false;
            this.option25Field = false;
            this.option26Field = false;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Option1 {
            get {
                return this.option1Field;
            }
            set {
                this.option1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Option2 {
            get {
                return this.option2Field;
            }
            set {
                this.option2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Option3 {
            get {
                return this.option3Field;
            }
            set {
                this.option3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Option4 {
            get {
                return this.option4Field;
            }
            set {
                this.option4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Option5 {
            get {
                return this.option5Field;
            }
            set {
                this.option5Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Option6 {
            get {
                return this.option6Field;
            }
            set {
                this.option6Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool Option7 {
            get {
                return this.option7Field;
            }
            set {
                this.option7Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool Option8 {
            get {
                return this.option8Field;
            }
            set {
                this.option8Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Option9 {
            get {
                return this.option9Field;
            }
            set {
                this.option9Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Option10 {
            get {
                return this.option10Field;
            }
            set {
                this.option10Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Option11 {
            get {
                return this.option11Field;
            }
            set {
                this.option11Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Option12 {
            get {
                return this.option12Field;
            }
            set {
                this.option12Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Option13 {
            get {
                return this.option13Field;
            }
            set {
                this.option13Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Option14 {
            get {
                return this.option14Field;
            }
            set {
                this.option14Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Option15 {
            get {
                return this.option15Field;
            }
            set {
                this.option15Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Option16 {
            get {
                return this.option16Field;
            }
            set {
                this.option16Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Option17 {
            get {
                return this.option17Field;
            }
            set {
                this.option17Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Option18 {
            get {
                return this.option18Field;
            }
            set {
                this.option18Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Option19 {
            get {
                return this.option19Field;
            }
            set {
                this.option19Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Option20 {
            get {
                return this.option20Field;
            }
            set {
                this.option20Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Option21 {
            get {
                return this.option21Field;
            }
            set {
                this.option21Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool Option22 {
            get {
                return this.option22Field;
            }
            set {
                this.option22Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Option23 {
            get {
                return this.option23Field;
            }
            set {
                this.option23Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Option24 {
            get {
                return this.option24Field;
            }
            set {
                this.option24Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Option25 {
            get {
                return this.option25Field;
            }
            set {
                this.option25Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Option26 {
            get {
                return this.option26Field;
            }
            set {
                this.option26Field = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class ElementReference : MapElement {

        private ElementKind kindField;

        private bool kindFieldSpecified;

        private uint indexField;

        private bool indexFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ElementKind Kind {
            get {
                return this.kindField;
            }
            set {
                this.kindField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool KindSpecified {
            get {
                return this.kindFieldSpecified;
            }
            set {
                this.kindFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint Index {
            get {
                return this.indexField;
            }
            set {
                this.indexField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IndexSpecified {
            get {
                return this.indexFieldSpecified;
            }
            set {
                this.indexFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class GroupSettings : MapElement {

        private bool enabledField;

        private bool enabledFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnabledSpecified {
            get {
                return this.enabledFieldSpecified;
            }
            set {
                this.enabledFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class TopicLayout : MapElement {

        private float heightField;

        private bool heightFieldSpecified;

        private float widthField;

        private bool widthFieldSpecified;

        private float xField;

        private bool xFieldSpecified;

        private float yField;

        private bool yFieldSpecified;

        private SubTopicsShapeKind subTopicsShapeField;

        private bool subTopicsShapeFieldSpecified;

        private float subTopicSpacingField;

        private bool subTopicSpacingFieldSpecified;

        private uint idField;

        private bool idFieldSpecified;

        private TopicShapeKind branchShapeField;

        private bool branchShapeFieldSpecified;

        private TopicShapeKind topicShapeField;

        private bool topicShapeFieldSpecified;

        private HyperlinkKind hyperlinkField;

        private bool hyperlinkFieldSpecified;

        private TextAlignmentKind textAlignmentField;

        private bool textAlignmentFieldSpecified;

        private StructureKind structureField;

        private bool structureFieldSpecified;

        private TaskKind taskField;

        private bool taskFieldSpecified;

        private EndPointKind branchEndField;

        private bool branchEndFieldSpecified;

        private EndPointKind subTopicBranchEndField;

        private bool subTopicBranchEndFieldSpecified;

        private LineVisibilityKind parentLineField;

        private bool parentLineFieldSpecified;

        private LineVisibilityKind childLineField;

        private bool childLineFieldSpecified;

        private EndPointKind styleEndPointField;

        private bool styleEndPointFieldSpecified;

        private EndPointKind relationshipEndPointField;

        private bool relationshipEndPointFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HeightSpecified {
            get {
                return this.heightFieldSpecified;
            }
            set {
                this.heightFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WidthSpecified {
            get {
                return this.widthFieldSpecified;
            }
            set {
                this.widthFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float X {
            get {
                return this.xField;
            }
            set {
                this.xField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool XSpecified {
            get {
                return this.xFieldSpecified;
            }
            set {
                this.xFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Y {
            get {
                return this.yField;
            }
            set {
                this.yField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool YSpecified {
            get {
                return this.yFieldSpecified;
            }
            set {
                this.yFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute("SubTopicsShape")]
        public SubTopicsShapeKind SubTopicsShape {
            get {
                return this.subTopicsShapeField;
            }
            set {
                this.subTopicsShapeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SubTopicsShapeSpecified {
            get {
                return this.subTopicsShapeFieldSpecified;
            }
            set {
                this.subTopicsShapeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float SubTopicSpacing {
            get {
                return this.subTopicSpacingField;
            }
            set {
                this.subTopicSpacingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SubTopicSpacingSpecified {
            get {
                return this.subTopicSpacingFieldSpecified;
            }
            set {
                this.subTopicSpacingFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IdSpecified {
            get {
                return this.idFieldSpecified;
            }
            set {
                this.idFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TopicShapeKind BranchShape {
            get {
                return this.branchShapeField;
            }
            set {
                this.branchShapeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BranchShapeSpecified {
            get {
                return this.branchShapeFieldSpecified;
            }
            set {
                this.branchShapeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TopicShapeKind TopicShape {
            get {
                return this.topicShapeField;
            }
            set {
                this.topicShapeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TopicShapeSpecified {
            get {
                return this.topicShapeFieldSpecified;
            }
            set {
                this.topicShapeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public HyperlinkKind Hyperlink {
            get {
                return this.hyperlinkField;
            }
            set {
                this.hyperlinkField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HyperlinkSpecified {
            get {
                return this.hyperlinkFieldSpecified;
            }
            set {
                this.hyperlinkFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TextAlignmentKind TextAlignment {
            get {
                return this.textAlignmentField;
            }
            set {
                this.textAlignmentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TextAlignmentSpecified {
            get {
                return this.textAlignmentFieldSpecified;
            }
            set {
                this.textAlignmentFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public StructureKind Structure {
            get {
                return this.structureField;
            }
            set {
                this.structureField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StructureSpecified {
            get {
                return this.structureFieldSpecified;
            }
            set {
                this.structureFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TaskKind Task {
            get {
                return this.taskField;
            }
            set {
                this.taskField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TaskSpecified {
            get {
                return this.taskFieldSpecified;
            }
            set {
                this.taskFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public EndPointKind BranchEnd {
            get {
                return this.branchEndField;
            }
            set {
                this.branchEndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BranchEndSpecified {
            get {
                return this.branchEndFieldSpecified;
            }
            set {
                this.branchEndFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public EndPointKind SubTopicBranchEnd {
            get {
                return this.subTopicBranchEndField;
            }
            set {
                this.subTopicBranchEndField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SubTopicBranchEndSpecified {
            get {
                return this.subTopicBranchEndFieldSpecified;
            }
            set {
                this.subTopicBranchEndFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public LineVisibilityKind ParentLine {
            get {
                return this.parentLineField;
            }
            set {
                this.parentLineField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ParentLineSpecified {
            get {
                return this.parentLineFieldSpecified;
            }
            set {
                this.parentLineFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public LineVisibilityKind ChildLine {
            get {
                return this.childLineField;
            }
            set {
                this.childLineField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ChildLineSpecified {
            get {
                return this.childLineFieldSpecified;
            }
            set {
                this.childLineFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public EndPointKind StyleEndPoint {
            get {
                return this.styleEndPointField;
            }
            set {
                this.styleEndPointField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StyleEndPointSpecified {
            get {
                return this.styleEndPointFieldSpecified;
            }
            set {
                this.styleEndPointFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public EndPointKind RelationshipEndPoint {
            get {
                return this.relationshipEndPointField;
            }
            set {
                this.relationshipEndPointField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RelationshipEndPointSpecified {
            get {
                return this.relationshipEndPointFieldSpecified;
            }
            set {
                this.relationshipEndPointFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class ValueTriple : MapElement {

        private float firstField;

        private bool firstFieldSpecified;

        private float secondField;

        private bool secondFieldSpecified;

        private float thirdField;

        private bool thirdFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float First {
            get {
                return this.firstField;
            }
            set {
                this.firstField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FirstSpecified {
            get {
                return this.firstFieldSpecified;
            }
            set {
                this.firstFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Second {
            get {
                return this.secondField;
            }
            set {
                this.secondField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SecondSpecified {
            get {
                return this.secondFieldSpecified;
            }
            set {
                this.secondFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float Third {
            get {
                return this.thirdField;
            }
            set {
                this.thirdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ThirdSpecified {
            get {
                return this.thirdFieldSpecified;
            }
            set {
                this.thirdFieldSpecified = value;
            }
        }
    }
}
