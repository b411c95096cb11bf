#pragma warning disable 1591

namespace MMAPclasses {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(XhtmlData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NotesXhtmlData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PlainTextData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BinaryData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AttachmentData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InkData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NotesInkData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NotesData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImageData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ChartPreviewImage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReviewerIconData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicShape))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomTopicShape))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CalloutFloatingTopicShape))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LabelFloatingTopicShape))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SubTopicShape1))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomBusinessDataImage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomIconImageData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PreviewImageData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BackgroundImageData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Multiple))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Custom))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ConditionalFormattingOverrideSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ConditionalFormattingTopicsAutoSelectionSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ConditionalFormattingEffectType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ConditionalFormattingTriggerType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ConditionalFormattingIgnoreAll))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OptionalTaskResources))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OptionalCustomProperty))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OptionalIconMarker))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OptionalTextLabel))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OptionalTaskDate))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OptionalTaskPercentage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OptionalTaskPriority))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ElementsIndexOptions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MarkersIndexOptions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ResourceAvailability))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ExternalRoot))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ExternalRootStamp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ExternalRootCommand))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HasMatchingTag))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DocumentTag))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Transition))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ConditionalRules))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicFormulas))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Formulas))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NamedView))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FilterSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LoadingState))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VirusScan))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DocumentVersion))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IconMarkerCriteria))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MatchCriteria))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Duration))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ComparisonValue))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ComparisonDateCriteria))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ComparisonCriteria1))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomPropertyTypedName))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MatchOption1))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Shape))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Enabled))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReviewTimeCriteria))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaskTimeCriteria))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IndexView))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GanttView))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomPropertyCriteria))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicStyleCriteria))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Id))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DefaultNamedView))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NamedDefaultsId))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TemporaryStyle))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Owner))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Url))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Driver))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModificationStamp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NotesWindow))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SnapshotVersion))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InheritAccess))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Access))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Role))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SpaceId))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SharedLinkDeleted))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Deleted))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(New))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Hidden))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Archived))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Favorite))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Important))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Lock))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Locked))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LocalPresence))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CreationInfo))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Online))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Presence))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicBookmark))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicReview))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReviewerFormatting))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReviewOptions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReviewStatus))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomControlStripData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ChartAxesOptions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ChartSeriesShapesOptions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GeneralChartOptions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomBusinessData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomPropertiesBusinessData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TableBusinessViewData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TableBusinessData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BusinessData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Weight))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PublishStatus))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DocumentFilterSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LayoutOptions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HintsOptions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CrossPlatformOptions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DocumentSpellingOptions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ViewContext))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DocumentPath))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TextLabelMarkersSetOptions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IconMarkersSetOptions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InkScaleFactors))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PdfExportOptions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PrintingOptions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MetadataDefaults))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NotesDefaultFont))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InkRecognitionResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AdvancedStyle))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AttachmentsPermissions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NotesPermissions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SpellingOptions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FillColor))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TextColor))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaskPriority1))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TaskPercentage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OneStockIcon))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OneCustomIcon))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Name))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CommentsOptions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Comments))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VisibleRoot))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Connection))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PreviewOptions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SpacingStretchFactors))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HyperlinkOptions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Category))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModifiedProtected))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Company))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Keywords))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Description))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DateTimeStamps))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Statistics))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Bookmark))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicLayout))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Size))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImageSize))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Fillet))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Rotate))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Flip))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TableDimensions))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SwimlaneCount))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Orientation))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BackgroundObjectType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BoundaryShape))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Version))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VisibilityStyle))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ConnectionStyle))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SubTopicsVisibility))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SubTopicsShape))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ThreeDLook))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BackgroundFill))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EditMode))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ObjectsList))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicLocationList))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BelongsToBranchList))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Visibility))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Hyperlink))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IndexedHyperlink))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Task))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ScrollPosition))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Selection))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ZoomFactor))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Collapsed))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Language))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(User))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Structure))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TextLabelColor))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Color))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FontSettings))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Offset))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AutoRoute))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipLineShape))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LineStyle))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Table))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Swimlanes))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TextLabels))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Icons))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Text))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LinkType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Core/2003")]
    public abstract class Value : Property {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AttachmentData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InkData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NotesInkData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NotesData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImageData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ChartPreviewImage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReviewerIconData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicShape))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomTopicShape))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CalloutFloatingTopicShape))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LabelFloatingTopicShape))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SubTopicShape1))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomBusinessDataImage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomIconImageData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PreviewImageData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BackgroundImageData))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Core/2003")]
    public abstract class BinaryData : Value {

        private object itemField;

        private string scannedByProductField;

        private string scannedByVersionField;

        private System.DateTime scannedTimestampField;

        private bool scannedTimestampFieldSpecified;

        private string virusScanInfoField;

        private string externalBinaryLocationField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Base64", typeof(byte[]), DataType="base64Binary", IsNullable=true)]
        [System.Xml.Serialization.XmlElementAttribute("Uri", typeof(string), DataType="anyURI", IsNullable=true)]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ScannedByProduct {
            get {
                return this.scannedByProductField;
            }
            set {
                this.scannedByProductField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ScannedByVersion {
            get {
                return this.scannedByVersionField;
            }
            set {
                this.scannedByVersionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime ScannedTimestamp {
            get {
                return this.scannedTimestampField;
            }
            set {
                this.scannedTimestampField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ScannedTimestampSpecified {
            get {
                return this.scannedTimestampFieldSpecified;
            }
            set {
                this.scannedTimestampFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string VirusScanInfo {
            get {
                return this.virusScanInfoField;
            }
            set {
                this.virusScanInfoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ExternalBinaryLocation {
            get {
                return this.externalBinaryLocationField;
            }
            set {
                this.externalBinaryLocationField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class AttachmentData : BinaryData {

        private uint indexField;

        private bool indexFieldSpecified;

        private string fileNameField;

        private float fileSizeField;

        private bool fileSizeFieldSpecified;

        private System.DateTime fileCreatedField;

        private bool fileCreatedFieldSpecified;

        private System.DateTime fileModifiedField;

        private bool fileModifiedFieldSpecified;

        private AttachmentType typeField;

        private bool typeFieldSpecified;

        private byte[] attachmentIdField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint Index {
            get {
                return this.indexField;
            }
            set {
                this.indexField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IndexSpecified {
            get {
                return this.indexFieldSpecified;
            }
            set {
                this.indexFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float FileSize {
            get {
                return this.fileSizeField;
            }
            set {
                this.fileSizeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FileSizeSpecified {
            get {
                return this.fileSizeFieldSpecified;
            }
            set {
                this.fileSizeFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime FileCreated {
            get {
                return this.fileCreatedField;
            }
            set {
                this.fileCreatedField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FileCreatedSpecified {
            get {
                return this.fileCreatedFieldSpecified;
            }
            set {
                this.fileCreatedFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime FileModified {
            get {
                return this.fileModifiedField;
            }
            set {
                this.fileModifiedField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FileModifiedSpecified {
            get {
                return this.fileModifiedFieldSpecified;
            }
            set {
                this.fileModifiedFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public AttachmentType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified {
            get {
                return this.typeFieldSpecified;
            }
            set {
                this.typeFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="base64Binary")]
        public byte[] AttachmentId {
            get {
                return this.attachmentIdField;
            }
            set {
                this.attachmentIdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ChartPreviewImage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReviewerIconData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicShape))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomTopicShape))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CalloutFloatingTopicShape))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LabelFloatingTopicShape))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SubTopicShape1))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomBusinessDataImage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CustomIconImageData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PreviewImageData))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BackgroundImageData))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class ImageData : BinaryData {

        private ImageType imageTypeField;

        private bool imageTypeFieldSpecified;

        private string customImageTypeField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ImageType ImageType {
            get {
                return this.imageTypeField;
            }
            set {
                this.imageTypeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ImageTypeSpecified {
            get {
                return this.imageTypeFieldSpecified;
            }
            set {
                this.imageTypeFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CustomImageType {
            get {
                return this.customImageTypeField;
            }
            set {
                this.customImageTypeField = value;
            }
        }
    }

}

#pragma warning restore 1591
