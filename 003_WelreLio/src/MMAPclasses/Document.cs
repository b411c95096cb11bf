namespace MMAPclasses {
    using System.Xml.Serialization;
    


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class DocumentGroup : Group {
        
        private Language languageField;
        
        private User creatorField;
        
        private User lastModificatorField;
        
        private User authorField;
        
        private User managerField;
        
        private Version versionField;
        
        private Statistics statisticsField;
        
        private DateTimeStamps dateTimeStampsField;
        
        private Description descriptionField;
        
        private Keywords keywordsField;
        
        private Company creatorCompanyField;
        
        private Category categoryField;
        
        private ModifiedProtected modifiedProtectedField;
        
        private PreviewImageData previewImageDataField;
        
        private HyperlinkOptions hyperlinkOptionsField;
        
        private PreviewOptions previewOptionsField;
        
        private CommentsOptions commentsOptionsField;
        
        private PrintingOptions printingOptionsField;
        
        private PdfExportOptions pdfExportOptionsField;
        
        private DocumentPath documentPathField;
        
        private DocumentSpellingOptions documentSpellingOptionsField;
        
        private VisibilityStyle visibilityStyleField;
        
        private CrossPlatformOptions crossPlatformOptionsField;
        
        private HintsOptions hintsOptionsField;
        
        private TemporaryStyle temporaryStyleField;
        
        private PrintingOptions sheetsPrintingOptionsField;
        
        private PrintingOptions ganttPrintingOptionsField;
        
        private MarkersIndexOptions markersIndexOptionsField;
        
        private ElementsIndexOptions elementsIndexOptionsField;
        
        private LayoutOptions layoutOptionsField;
        
        private PublishStatus publishStatusField;
        
        private DocumentFilterSettings documentFilterSettingsField;
        
        private ViewContext viewContextField;
        
        /// <remarks/>
        public Language Language {
            get {
                return this.languageField;
            }
            set {
                this.languageField = value;
            }
        }
        
        /// <remarks/>
        public User Creator {
            get {
                return this.creatorField;
            }
            set {
                this.creatorField = value;
            }
        }
        
        /// <remarks/>
        public User LastModificator {
            get {
                return this.lastModificatorField;
            }
            set {
                this.lastModificatorField = value;
            }
        }
        
        /// <remarks/>
        public User Author {
            get {
                return this.authorField;
            }
            set {
                this.authorField = value;
            }
        }
        
        /// <remarks/>
        public User Manager {
            get {
                return this.managerField;
            }
            set {
                this.managerField = value;
            }
        }
        
        /// <remarks/>
        public Version Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <remarks/>
        public Statistics Statistics {
            get {
                return this.statisticsField;
            }
            set {
                this.statisticsField = value;
            }
        }
        
        /// <remarks/>
        public DateTimeStamps DateTimeStamps {
            get {
                return this.dateTimeStampsField;
            }
            set {
                this.dateTimeStampsField = value;
            }
        }
        
        /// <remarks/>
        public Description Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public Keywords Keywords {
            get {
                return this.keywordsField;
            }
            set {
                this.keywordsField = value;
            }
        }
        
        /// <remarks/>
        public Company CreatorCompany {
            get {
                return this.creatorCompanyField;
            }
            set {
                this.creatorCompanyField = value;
            }
        }
        
        /// <remarks/>
        public Category Category {
            get {
                return this.categoryField;
            }
            set {
                this.categoryField = value;
            }
        }
        
        /// <remarks/>
        public ModifiedProtected ModifiedProtected {
            get {
                return this.modifiedProtectedField;
            }
            set {
                this.modifiedProtectedField = value;
            }
        }
        
        /// <remarks/>
        public PreviewImageData PreviewImageData {
            get {
                return this.previewImageDataField;
            }
            set {
                this.previewImageDataField = value;
            }
        }
        
        /// <remarks/>
        public HyperlinkOptions HyperlinkOptions {
            get {
                return this.hyperlinkOptionsField;
            }
            set {
                this.hyperlinkOptionsField = value;
            }
        }
        
        /// <remarks/>
        public PreviewOptions PreviewOptions {
            get {
                return this.previewOptionsField;
            }
            set {
                this.previewOptionsField = value;
            }
        }
        
        /// <remarks/>
        public CommentsOptions CommentsOptions {
            get {
                return this.commentsOptionsField;
            }
            set {
                this.commentsOptionsField = value;
            }
        }
        
        /// <remarks/>
        public PrintingOptions PrintingOptions {
            get {
                return this.printingOptionsField;
            }
            set {
                this.printingOptionsField = value;
            }
        }
        
        /// <remarks/>
        public PdfExportOptions PdfExportOptions {
            get {
                return this.pdfExportOptionsField;
            }
            set {
                this.pdfExportOptionsField = value;
            }
        }
        
        /// <remarks/>
        public DocumentPath DocumentPath {
            get {
                return this.documentPathField;
            }
            set {
                this.documentPathField = value;
            }
        }
        
        /// <remarks/>
        public DocumentSpellingOptions DocumentSpellingOptions {
            get {
                return this.documentSpellingOptionsField;
            }
            set {
                this.documentSpellingOptionsField = value;
            }
        }
        
        /// <remarks/>
        public VisibilityStyle VisibilityStyle {
            get {
                return this.visibilityStyleField;
            }
            set {
                this.visibilityStyleField = value;
            }
        }
        
        /// <remarks/>
        public CrossPlatformOptions CrossPlatformOptions {
            get {
                return this.crossPlatformOptionsField;
            }
            set {
                this.crossPlatformOptionsField = value;
            }
        }
        
        /// <remarks/>
        public HintsOptions HintsOptions {
            get {
                return this.hintsOptionsField;
            }
            set {
                this.hintsOptionsField = value;
            }
        }
        
        /// <remarks/>
        public TemporaryStyle TemporaryStyle {
            get {
                return this.temporaryStyleField;
            }
            set {
                this.temporaryStyleField = value;
            }
        }
        
        /// <remarks/>
        public PrintingOptions SheetsPrintingOptions {
            get {
                return this.sheetsPrintingOptionsField;
            }
            set {
                this.sheetsPrintingOptionsField = value;
            }
        }
        
        /// <remarks/>
        public PrintingOptions GanttPrintingOptions {
            get {
                return this.ganttPrintingOptionsField;
            }
            set {
                this.ganttPrintingOptionsField = value;
            }
        }
        
        /// <remarks/>
        public MarkersIndexOptions MarkersIndexOptions {
            get {
                return this.markersIndexOptionsField;
            }
            set {
                this.markersIndexOptionsField = value;
            }
        }
        
        /// <remarks/>
        public ElementsIndexOptions ElementsIndexOptions {
            get {
                return this.elementsIndexOptionsField;
            }
            set {
                this.elementsIndexOptionsField = value;
            }
        }
        
        /// <remarks/>
        public LayoutOptions LayoutOptions {
            get {
                return this.layoutOptionsField;
            }
            set {
                this.layoutOptionsField = value;
            }
        }
        
        /// <remarks/>
        public PublishStatus PublishStatus {
            get {
                return this.publishStatusField;
            }
            set {
                this.publishStatusField = value;
            }
        }
        
        /// <remarks/>
        public DocumentFilterSettings DocumentFilterSettings {
            get {
                return this.documentFilterSettingsField;
            }
            set {
                this.documentFilterSettingsField = value;
            }
        }
        
        /// <remarks/>
        public ViewContext ViewContext {
            get {
                return this.viewContextField;
            }
            set {
                this.viewContextField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImageDefaultsGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BackgroundObjectDefaultsGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BoundaryDefaultsGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BoundaryNamedDefaultsGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipDefaultsGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationshipNamedDefaultsGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicDefaultsGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicNamedDefaultsGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicAtLevelDefaultsGroup))]
    public abstract class DefaultsGroup : Group {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class BackgroundObjectDefaultsGroup : DefaultsGroup {
        
        private Color defaultColorField;
        
        private LineStyle defaultLineStyleField;
        
        private BackgroundObjectType defaultBackgroundObjectTypeField;
        
        private Text defaultTextField;
        
        private Size defaultRectangleSizeField;
        
        private Size defaultCircleSizeField;
        
        private Size defaultHorizontalDividerSizeField;
        
        private Size defaultVerticalDividerSizeField;
        
        private Size defaultTextSizeField;
        
        private Size defaultHorizontalSwimlanesSizeField;
        
        private Size defaultVerticalSwimlanesSizeField;
        
        private SwimlaneCount defaultHorizontalSwimlaneCountField;
        
        private SwimlaneCount defaultVerticalSwimlaneCountField;
        
        private Fillet defaultFilletField;
        
        private Size defaultIsoscelesTriangleSizeField;
        
        private Size defaultRightAngleTriangleSizeField;
        
        private Size defaultRightArrowSizeField;
        
        private Size defaultExplosionSizeField;
        
        private Size defaultStar4SizeField;
        
        private Size defaultStar5SizeField;
        
        private Size defaultCurlyBracketSizeField;
        
        private Size defaultTextBubbleSizeField;
        
        private Size defaultTableSizeField;
        
        private TableDimensions defaultTableDimensionsField;
        
        private Size defaultHorizontalFunnelSizeField;
        
        private Size defaultVerticalFunnelSizeField;
        
        private SwimlaneCount defaultHorizontalFunnelLaneCountField;
        
        private SwimlaneCount defaultVerticalFunnelLaneCountField;
        
        /// <remarks/>
        public Color DefaultColor {
            get {
                return this.defaultColorField;
            }
            set {
                this.defaultColorField = value;
            }
        }
        
        /// <remarks/>
        public LineStyle DefaultLineStyle {
            get {
                return this.defaultLineStyleField;
            }
            set {
                this.defaultLineStyleField = value;
            }
        }
        
        /// <remarks/>
        public BackgroundObjectType DefaultBackgroundObjectType {
            get {
                return this.defaultBackgroundObjectTypeField;
            }
            set {
                this.defaultBackgroundObjectTypeField = value;
            }
        }
        
        /// <remarks/>
        public Text DefaultText {
            get {
                return this.defaultTextField;
            }
            set {
                this.defaultTextField = value;
            }
        }
        
        /// <remarks/>
        public Size DefaultRectangleSize {
            get {
                return this.defaultRectangleSizeField;
            }
            set {
                this.defaultRectangleSizeField = value;
            }
        }
        
        /// <remarks/>
        public Size DefaultCircleSize {
            get {
                return this.defaultCircleSizeField;
            }
            set {
                this.defaultCircleSizeField = value;
            }
        }
        
        /// <remarks/>
        public Size DefaultHorizontalDividerSize {
            get {
                return this.defaultHorizontalDividerSizeField;
            }
            set {
                this.defaultHorizontalDividerSizeField = value;
            }
        }
        
        /// <remarks/>
        public Size DefaultVerticalDividerSize {
            get {
                return this.defaultVerticalDividerSizeField;
            }
            set {
                this.defaultVerticalDividerSizeField = value;
            }
        }
        
        /// <remarks/>
        public Size DefaultTextSize {
            get {
                return this.defaultTextSizeField;
            }
            set {
                this.defaultTextSizeField = value;
            }
        }
        
        /// <remarks/>
        public Size DefaultHorizontalSwimlanesSize {
            get {
                return this.defaultHorizontalSwimlanesSizeField;
            }
            set {
                this.defaultHorizontalSwimlanesSizeField = value;
            }
        }
        
        /// <remarks/>
        public Size DefaultVerticalSwimlanesSize {
            get {
                return this.defaultVerticalSwimlanesSizeField;
            }
            set {
                this.defaultVerticalSwimlanesSizeField = value;
            }
        }
        
        /// <remarks/>
        public SwimlaneCount DefaultHorizontalSwimlaneCount {
            get {
                return this.defaultHorizontalSwimlaneCountField;
            }
            set {
                this.defaultHorizontalSwimlaneCountField = value;
            }
        }
        
        /// <remarks/>
        public SwimlaneCount DefaultVerticalSwimlaneCount {
            get {
                return this.defaultVerticalSwimlaneCountField;
            }
            set {
                this.defaultVerticalSwimlaneCountField = value;
            }
        }
        
        /// <remarks/>
        public Fillet DefaultFillet {
            get {
                return this.defaultFilletField;
            }
            set {
                this.defaultFilletField = value;
            }
        }
        
        /// <remarks/>
        public Size DefaultIsoscelesTriangleSize {
            get {
                return this.defaultIsoscelesTriangleSizeField;
            }
            set {
                this.defaultIsoscelesTriangleSizeField = value;
            }
        }
        
        /// <remarks/>
        public Size DefaultRightAngleTriangleSize {
            get {
                return this.defaultRightAngleTriangleSizeField;
            }
            set {
                this.defaultRightAngleTriangleSizeField = value;
            }
        }
        
        /// <remarks/>
        public Size DefaultRightArrowSize {
            get {
                return this.defaultRightArrowSizeField;
            }
            set {
                this.defaultRightArrowSizeField = value;
            }
        }
        
        /// <remarks/>
        public Size DefaultExplosionSize {
            get {
                return this.defaultExplosionSizeField;
            }
            set {
                this.defaultExplosionSizeField = value;
            }
        }
        
        /// <remarks/>
        public Size DefaultStar4Size {
            get {
                return this.defaultStar4SizeField;
            }
            set {
                this.defaultStar4SizeField = value;
            }
        }
        
        /// <remarks/>
        public Size DefaultStar5Size {
            get {
                return this.defaultStar5SizeField;
            }
            set {
                this.defaultStar5SizeField = value;
            }
        }
        
        /// <remarks/>
        public Size DefaultCurlyBracketSize {
            get {
                return this.defaultCurlyBracketSizeField;
            }
            set {
                this.defaultCurlyBracketSizeField = value;
            }
        }
        
        /// <remarks/>
        public Size DefaultTextBubbleSize {
            get {
                return this.defaultTextBubbleSizeField;
            }
            set {
                this.defaultTextBubbleSizeField = value;
            }
        }
        
        /// <remarks/>
        public Size DefaultTableSize {
            get {
                return this.defaultTableSizeField;
            }
            set {
                this.defaultTableSizeField = value;
            }
        }
        
        /// <remarks/>
        public TableDimensions DefaultTableDimensions {
            get {
                return this.defaultTableDimensionsField;
            }
            set {
                this.defaultTableDimensionsField = value;
            }
        }
        
        /// <remarks/>
        public Size DefaultHorizontalFunnelSize {
            get {
                return this.defaultHorizontalFunnelSizeField;
            }
            set {
                this.defaultHorizontalFunnelSizeField = value;
            }
        }
        
        /// <remarks/>
        public Size DefaultVerticalFunnelSize {
            get {
                return this.defaultVerticalFunnelSizeField;
            }
            set {
                this.defaultVerticalFunnelSizeField = value;
            }
        }
        
        /// <remarks/>
        public SwimlaneCount DefaultHorizontalFunnelLaneCount {
            get {
                return this.defaultHorizontalFunnelLaneCountField;
            }
            set {
                this.defaultHorizontalFunnelLaneCountField = value;
            }
        }
        
        /// <remarks/>
        public SwimlaneCount DefaultVerticalFunnelLaneCount {
            get {
                return this.defaultVerticalFunnelLaneCountField;
            }
            set {
                this.defaultVerticalFunnelLaneCountField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicNamedDefaultsGroup))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicAtLevelDefaultsGroup))]
    public class TopicDefaultsGroup : DefaultsGroup {
        
        private Color defaultColorField;
        
        private Text defaultTextField;
        
        private SubTopicShape1 defaultSubTopicShapeField;
        
        private LabelFloatingTopicShape defaultLabelFloatingTopicShapeField;
        
        private CalloutFloatingTopicShape defaultCalloutFloatingTopicShapeField;
        
        private TopicLayout defaultTopicLayoutField;
        
        private SubTopicsShape defaultSubTopicsShapeField;
        
        private SubTopicsVisibility defaultSubTopicsVisibilityField;
        
        /// <remarks/>
        public Color DefaultColor {
            get {
                return this.defaultColorField;
            }
            set {
                this.defaultColorField = value;
            }
        }
        
        /// <remarks/>
        public Text DefaultText {
            get {
                return this.defaultTextField;
            }
            set {
                this.defaultTextField = value;
            }
        }
        
        /// <remarks/>
        public SubTopicShape1 DefaultSubTopicShape {
            get {
                return this.defaultSubTopicShapeField;
            }
            set {
                this.defaultSubTopicShapeField = value;
            }
        }
        
        /// <remarks/>
        public LabelFloatingTopicShape DefaultLabelFloatingTopicShape {
            get {
                return this.defaultLabelFloatingTopicShapeField;
            }
            set {
                this.defaultLabelFloatingTopicShapeField = value;
            }
        }
        
        /// <remarks/>
        public CalloutFloatingTopicShape DefaultCalloutFloatingTopicShape {
            get {
                return this.defaultCalloutFloatingTopicShapeField;
            }
            set {
                this.defaultCalloutFloatingTopicShapeField = value;
            }
        }
        
        /// <remarks/>
        public TopicLayout DefaultTopicLayout {
            get {
                return this.defaultTopicLayoutField;
            }
            set {
                this.defaultTopicLayoutField = value;
            }
        }
        
        /// <remarks/>
        public SubTopicsShape DefaultSubTopicsShape {
            get {
                return this.defaultSubTopicsShapeField;
            }
            set {
                this.defaultSubTopicsShapeField = value;
            }
        }
        
        /// <remarks/>
        public SubTopicsVisibility DefaultSubTopicsVisibility {
            get {
                return this.defaultSubTopicsVisibilityField;
            }
            set {
                this.defaultSubTopicsVisibilityField = value;
            }
        }
    }
}
