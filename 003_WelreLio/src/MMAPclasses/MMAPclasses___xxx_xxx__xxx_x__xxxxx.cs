namespace MMAPclasses
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ObjectsSetViewGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SlideGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Slide))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ViewGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FilterGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BranchGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Bookmark))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Category))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Tag))]
    public abstract class IndexedDocumentObject : DocumentObject {

        private uint indexField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint Index {
            get {
                return this.indexField;
            }
            set {
                this.indexField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Core/2003")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NamedRuleGroups))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Topic))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TriggerGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Triggers))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SubTopics))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FloatingTopics))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Callouts))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Relationships))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Relationship))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RuleGroupBase))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NamedRuleGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Boundary))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Hyperlink))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NotesGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Task))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Image))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Attachments))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Attachment))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RuleCondition))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Color))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Offset))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicViewGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RuleActions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Properties))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StyleGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DefaultFormat))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicLayout))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OneTopic))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Marker))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MarkerGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MarkersSetGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Resources))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Resource))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Background))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Fill))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LineStyle))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Comments))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Comment))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomProperties))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomProperty))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PresentationSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IndexedDocumentObject))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ObjectsSetViewGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SlideGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Slide))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ViewGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FilterGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BranchGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Bookmark))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Category))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Tag))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Document))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DocumentGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Map))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Theme))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Priority))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Progress))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaskIcon))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Extension))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ExtensionGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Sharing))]
    public abstract class DocumentObject : CoreElement {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class ObjectsSetView : ViewDocumentObject {

        private ObjectsSetViewGroup[] objectsSetViewGroupField;

        private ObjectsSetFilter filterField;

        private ObjectsSetLayout layoutField;

        private ObjectsSetSelection selectionField;

        [System.Xml.Serialization.XmlElementAttribute("ObjectsSetViewGroup")]
        public ObjectsSetViewGroup[] ObjectsSetViewGroup {
            get {
                return this.objectsSetViewGroupField;
            }
            set {
                this.objectsSetViewGroupField = value;
            }
        }

        public ObjectsSetFilter Filter {
            get {
                return this.filterField;
            }
            set {
                this.filterField = value;
            }
        }

        public ObjectsSetLayout Layout {
            get {
                return this.layoutField;
            }
            set {
                this.layoutField = value;
            }
        }

        public ObjectsSetSelection Selection {
            get {
                return this.selectionField;
            }
            set {
                this.selectionField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class ObjectsSetViewGroup : IndexedDocumentObject {

        private ObjectReference objectReferenceField;

        public ObjectReference ObjectReference {
            get {
                return this.objectReferenceField;
            }
            set {
                this.objectReferenceField = value;
            }
        }
    }
}
