namespace MMAPclasses
{
	using System.Xml.Serialization;
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003", IsNullable=false)]
	public class BackgroundObject : Object
	{
		
		private BackgroundObjectViewGroup[] backgroundObjectViewGroupField;
		
		private BackgroundObjectType backgroundObjectTypeField;
		
		private Orientation orientationField;
		
		private Color colorField;
		
		private LineStyle lineStyleField;
		
		private Offset positionField;
		
		private Size sizeField;
		
		private Text textField;
		
		private InkGroup inkGroupField;
		
		private ImageData imageDataField;
		
		private AlternateImageData alternateImageDataField;
		
		private SwimlaneCount swimlaneCountField;
		
		private Swimlanes swimlanesField;
		
		private Lock lockField;
		
		private Name nameField;
		
		private Flip flipField;
		
		private Rotate rotateField;
		
		private Fillet filletField;
		
		private TableDimensions tableDimensionsField;
		
		private Table tableField;
		
		[System.Xml.Serialization.XmlElementAttribute("BackgroundObjectViewGroup")]
		public BackgroundObjectViewGroup[] BackgroundObjectViewGroup
		{
			get
			{
				return this.backgroundObjectViewGroupField;
			}
			set
			{
				this.backgroundObjectViewGroupField = value;
			}
		}
		
		public BackgroundObjectType BackgroundObjectType
		{
			get
			{
				return this.backgroundObjectTypeField;
			}
			set
			{
				this.backgroundObjectTypeField = value;
			}
		}
		
		public Orientation Orientation
		{
			get
			{
				return this.orientationField;
			}
			set
			{
				this.orientationField = value;
			}
		}
		
		public Color Color
		{
			get
			{
				return this.colorField;
			}
			set
			{
				this.colorField = value;
			}
		}
		
		public LineStyle LineStyle
		{
			get
			{
				return this.lineStyleField;
			}
			set
			{
				this.lineStyleField = value;
			}
		}
		
		public Offset Position
		{
			get
			{
				return this.positionField;
			}
			set
			{
				this.positionField = value;
			}
		}
		
		public Size Size
		{
			get
			{
				return this.sizeField;
			}
			set
			{
				this.sizeField = value;
			}
		}
		
		public Text Text
		{
			get
			{
				return this.textField;
			}
			set
			{
				this.textField = value;
			}
		}
		
		public InkGroup InkGroup
		{
			get
			{
				return this.inkGroupField;
			}
			set
			{
				this.inkGroupField = value;
			}
		}
		
		public ImageData ImageData
		{
			get
			{
				return this.imageDataField;
			}
			set
			{
				this.imageDataField = value;
			}
		}
		
		public AlternateImageData AlternateImageData
		{
			get
			{
				return this.alternateImageDataField;
			}
			set
			{
				this.alternateImageDataField = value;
			}
		}
		
		public SwimlaneCount SwimlaneCount
		{
			get
			{
				return this.swimlaneCountField;
			}
			set
			{
				this.swimlaneCountField = value;
			}
		}
		
		public Swimlanes Swimlanes
		{
			get
			{
				return this.swimlanesField;
			}
			set
			{
				this.swimlanesField = value;
			}
		}
		
		public Lock Lock
		{
			get
			{
				return this.lockField;
			}
			set
			{
				this.lockField = value;
			}
		}
		
		public Name Name
		{
			get
			{
				return this.nameField;
			}
			set
			{
				this.nameField = value;
			}
		}
		
		public Flip Flip
		{
			get
			{
				return this.flipField;
			}
			set
			{
				this.flipField = value;
			}
		}
		
		public Rotate Rotate
		{
			get
			{
				return this.rotateField;
			}
			set
			{
				this.rotateField = value;
			}
		}
		
		public Fillet Fillet
		{
			get
			{
				return this.filletField;
			}
			set
			{
				this.filletField = value;
			}
		}
		
		public TableDimensions TableDimensions
		{
			get
			{
				return this.tableDimensionsField;
			}
			set
			{
				this.tableDimensionsField = value;
			}
		}
		
		public Table Table
		{
			get
			{
				return this.tableField;
			}
			set
			{
				this.tableField = value;
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003", IsNullable=false)]
	public class StyleGroup : Group
	{
		
		private TopicDefaultsGroup rootTopicDefaultsGroupField;
		
		private TopicAtLevelDefaultsGroup[] rootSubTopicDefaultsGroupField;
		
		private TopicDefaultsGroup calloutTopicDefaultsGroupField;
		
		private TopicAtLevelDefaultsGroup[] calloutSubTopicDefaultsGroupField;
		
		private TopicDefaultsGroup labelTopicDefaultsGroupField;
		
		private TopicAtLevelDefaultsGroup[] labelSubTopicDefaultsGroupField;
		
		private TopicDefaultsGroup orgChartTopicDefaultsGroupField;
		
		private TopicAtLevelDefaultsGroup[] orgChartSubTopicDefaultsGroupField;
		
		private RelationshipDefaultsGroup relationshipDefaultsGroupField;
		
		private BoundaryDefaultsGroup boundaryDefaultsGroupField;
		
		private ImageDefaultsGroup imageDefaultsGroupField;
		
		private Structure structureField;
		
		private BackgroundFill backgroundFillField;
		
		private BackgroundImageData backgroundImageDataField;
		
		private ThreeDLook threeDLookField;
		
		private VisibilityStyle visibilityStyleField;
		
		private SpacingStretchFactors spacingStretchFactorsField;
		
		private NotesDefaultFont notesDefaultFontField;
		
		private BackgroundImageData notesInkBackgroundImageDataField;
		
		private TopicNamedDefaultsGroup[] topicNamedDefaultsGroupField;
		
		private RelationshipNamedDefaultsGroup[] relationshipNamedDefaultsGroupField;
		
		private BoundaryNamedDefaultsGroup[] boundaryNamedDefaultsGroupField;
		
		private MetadataDefaults metadataDefaultsField;

		private TopicAtLevelDefaultsGroup[] timelineSubTopicDefaultsGroupField;

		private BackgroundObjectDefaultsGroup backgroundObjectDefaultsGroupField;
		
		private BackgroundObjectDefaultsGroup newBackgroundObjectDefaultsGroupField;
		
		private Name appliedStyleNameField;
		
		private AdvancedStyle advancedStyleField;
		
		public TopicDefaultsGroup RootTopicDefaultsGroup
		{
			get
			{
				return this.rootTopicDefaultsGroupField;
			}
			set
			{
				this.rootTopicDefaultsGroupField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("RootSubTopicDefaultsGroup")]
		public TopicAtLevelDefaultsGroup[] RootSubTopicDefaultsGroup
		{
			get
			{
				return this.rootSubTopicDefaultsGroupField;
			}
			set
			{
				this.rootSubTopicDefaultsGroupField = value;
			}
		}
		
		public TopicDefaultsGroup CalloutTopicDefaultsGroup
		{
			get
			{
				return this.calloutTopicDefaultsGroupField;
			}
			set
			{
				this.calloutTopicDefaultsGroupField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("CalloutSubTopicDefaultsGroup")]
		public TopicAtLevelDefaultsGroup[] CalloutSubTopicDefaultsGroup
		{
			get
			{
				return this.calloutSubTopicDefaultsGroupField;
			}
			set
			{
				this.calloutSubTopicDefaultsGroupField = value;
			}
		}
		
		public TopicDefaultsGroup LabelTopicDefaultsGroup
		{
			get
			{
				return this.labelTopicDefaultsGroupField;
			}
			set
			{
				this.labelTopicDefaultsGroupField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("LabelSubTopicDefaultsGroup")]
		public TopicAtLevelDefaultsGroup[] LabelSubTopicDefaultsGroup
		{
			get
			{
				return this.labelSubTopicDefaultsGroupField;
			}
			set
			{
				this.labelSubTopicDefaultsGroupField = value;
			}
		}
		
		public TopicDefaultsGroup OrgChartTopicDefaultsGroup
		{
			get
			{
				return this.orgChartTopicDefaultsGroupField;
			}
			set
			{
				this.orgChartTopicDefaultsGroupField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("OrgChartSubTopicDefaultsGroup")]
		public TopicAtLevelDefaultsGroup[] OrgChartSubTopicDefaultsGroup
		{
			get
			{
				return this.orgChartSubTopicDefaultsGroupField;
			}
			set
			{
				this.orgChartSubTopicDefaultsGroupField = value;
			}
		}
		
		public RelationshipDefaultsGroup RelationshipDefaultsGroup
		{
			get
			{
				return this.relationshipDefaultsGroupField;
			}
			set
			{
				this.relationshipDefaultsGroupField = value;
			}
		}
		
		public BoundaryDefaultsGroup BoundaryDefaultsGroup
		{
			get
			{
				return this.boundaryDefaultsGroupField;
			}
			set
			{
				this.boundaryDefaultsGroupField = value;
			}
		}
		
		public ImageDefaultsGroup ImageDefaultsGroup
		{
			get
			{
				return this.imageDefaultsGroupField;
			}
			set
			{
				this.imageDefaultsGroupField = value;
			}
		}
		
		public Structure Structure
		{
			get
			{
				return this.structureField;
			}
			set
			{
				this.structureField = value;
			}
		}
		
		public BackgroundFill BackgroundFill
		{
			get
			{
				return this.backgroundFillField;
			}
			set
			{
				this.backgroundFillField = value;
			}
		}
		
		public BackgroundImageData BackgroundImageData
		{
			get
			{
				return this.backgroundImageDataField;
			}
			set
			{
				this.backgroundImageDataField = value;
			}
		}
		
		public ThreeDLook ThreeDLook
		{
			get
			{
				return this.threeDLookField;
			}
			set
			{
				this.threeDLookField = value;
			}
		}
		
		public VisibilityStyle VisibilityStyle
		{
			get
			{
				return this.visibilityStyleField;
			}
			set
			{
				this.visibilityStyleField = value;
			}
		}
		
		public SpacingStretchFactors SpacingStretchFactors
		{
			get
			{
				return this.spacingStretchFactorsField;
			}
			set
			{
				this.spacingStretchFactorsField = value;
			}
		}
		
		public NotesDefaultFont NotesDefaultFont
		{
			get
			{
				return this.notesDefaultFontField;
			}
			set
			{
				this.notesDefaultFontField = value;
			}
		}
		
		public BackgroundImageData NotesInkBackgroundImageData
		{
			get
			{
				return this.notesInkBackgroundImageDataField;
			}
			set
			{
				this.notesInkBackgroundImageDataField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("TopicNamedDefaultsGroup")]
		public TopicNamedDefaultsGroup[] TopicNamedDefaultsGroup
		{
			get
			{
				return this.topicNamedDefaultsGroupField;
			}
			set
			{
				this.topicNamedDefaultsGroupField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("RelationshipNamedDefaultsGroup")]
		public RelationshipNamedDefaultsGroup[] RelationshipNamedDefaultsGroup
		{
			get
			{
				return this.relationshipNamedDefaultsGroupField;
			}
			set
			{
				this.relationshipNamedDefaultsGroupField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("BoundaryNamedDefaultsGroup")]
		public BoundaryNamedDefaultsGroup[] BoundaryNamedDefaultsGroup
		{
			get
			{
				return this.boundaryNamedDefaultsGroupField;
			}
			set
			{
				this.boundaryNamedDefaultsGroupField = value;
			}
		}
		
		public MetadataDefaults MetadataDefaults
		{
			get
			{
				return this.metadataDefaultsField;
			}
			set
			{
				this.metadataDefaultsField = value;
			}
		}

		[System.Xml.Serialization.XmlElementAttribute("TimelineSubTopicDefaultsGroup")]
		public TopicAtLevelDefaultsGroup[] TimelineSubTopicDefaultsGroup
		{
			get
			{
				return this.timelineSubTopicDefaultsGroupField;
			}
			set
			{
				this.timelineSubTopicDefaultsGroupField = value;
			}
		}

		public BackgroundObjectDefaultsGroup BackgroundObjectDefaultsGroup
		{
			get
			{
				return this.backgroundObjectDefaultsGroupField;
			}
			set
			{
				this.backgroundObjectDefaultsGroupField = value;
			}
		}
		
		public BackgroundObjectDefaultsGroup NewBackgroundObjectDefaultsGroup
		{
			get
			{
				return this.newBackgroundObjectDefaultsGroupField;
			}
			set
			{
				this.newBackgroundObjectDefaultsGroupField = value;
			}
		}
		
		public Name AppliedStyleName
		{
			get
			{
				return this.appliedStyleNameField;
			}
			set
			{
				this.appliedStyleNameField = value;
			}
		}
		
		public AdvancedStyle AdvancedStyle
		{
			get
			{
				return this.advancedStyleField;
			}
			set
			{
				this.advancedStyleField = value;
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003", IsNullable=false)]
	public class MarkersSetGroup : Group
	{
		
		private IconMarkersSets iconMarkersSetsField;
		
		private Name iconMarkersNameField;
		
		private IconMarkers iconMarkersField;
		
		private Name fillColorMarkersNameField;
		
		private FillColorMarkers fillColorMarkersField;
		
		private Name textColorMarkersNameField;
		
		private TextColorMarkers textColorMarkersField;
		
		private Name taskPercentageMarkersNameField;
		
		private TaskPercentageMarkers taskPercentageMarkersField;
		
		private Name taskPriorityMarkersNameField;
		
		private TaskPriorityMarkers taskPriorityMarkersField;
		
		private Name taskCategoryMarkersNameField;
		
		private TaskCategoryMarkers taskCategoryMarkersField;
		
		private Name taskResourceMarkersNameField;
		
		private TaskResourceMarkers taskResourceMarkersField;
		
		private TextLabelMarkersSets textLabelMarkersSetsField;
		
		private Name textLabelMarkersNameField;
		
		private TextLabelMarkers textLabelMarkersField;
		
		public IconMarkersSets IconMarkersSets
		{
			get
			{
				return this.iconMarkersSetsField;
			}
			set
			{
				this.iconMarkersSetsField = value;
			}
		}
		
		public Name IconMarkersName
		{
			get
			{
				return this.iconMarkersNameField;
			}
			set
			{
				this.iconMarkersNameField = value;
			}
		}
		
		public IconMarkers IconMarkers
		{
			get
			{
				return this.iconMarkersField;
			}
			set
			{
				this.iconMarkersField = value;
			}
		}
		
		public Name FillColorMarkersName
		{
			get
			{
				return this.fillColorMarkersNameField;
			}
			set
			{
				this.fillColorMarkersNameField = value;
			}
		}
		
		public FillColorMarkers FillColorMarkers
		{
			get
			{
				return this.fillColorMarkersField;
			}
			set
			{
				this.fillColorMarkersField = value;
			}
		}
		
		public Name TextColorMarkersName
		{
			get
			{
				return this.textColorMarkersNameField;
			}
			set
			{
				this.textColorMarkersNameField = value;
			}
		}
		
		public TextColorMarkers TextColorMarkers
		{
			get
			{
				return this.textColorMarkersField;
			}
			set
			{
				this.textColorMarkersField = value;
			}
		}
		
		public Name TaskPercentageMarkersName
		{
			get
			{
				return this.taskPercentageMarkersNameField;
			}
			set
			{
				this.taskPercentageMarkersNameField = value;
			}
		}
		
		public TaskPercentageMarkers TaskPercentageMarkers
		{
			get
			{
				return this.taskPercentageMarkersField;
			}
			set
			{
				this.taskPercentageMarkersField = value;
			}
		}
		
		public Name TaskPriorityMarkersName
		{
			get
			{
				return this.taskPriorityMarkersNameField;
			}
			set
			{
				this.taskPriorityMarkersNameField = value;
			}
		}
		
		public TaskPriorityMarkers TaskPriorityMarkers
		{
			get
			{
				return this.taskPriorityMarkersField;
			}
			set
			{
				this.taskPriorityMarkersField = value;
			}
		}
		
		public Name TaskCategoryMarkersName
		{
			get
			{
				return this.taskCategoryMarkersNameField;
			}
			set
			{
				this.taskCategoryMarkersNameField = value;
			}
		}
		
		public TaskCategoryMarkers TaskCategoryMarkers
		{
			get
			{
				return this.taskCategoryMarkersField;
			}
			set
			{
				this.taskCategoryMarkersField = value;
			}
		}
		
		public Name TaskResourceMarkersName
		{
			get
			{
				return this.taskResourceMarkersNameField;
			}
			set
			{
				this.taskResourceMarkersNameField = value;
			}
		}
		
		public TaskResourceMarkers TaskResourceMarkers
		{
			get
			{
				return this.taskResourceMarkersField;
			}
			set
			{
				this.taskResourceMarkersField = value;
			}
		}
		
		public TextLabelMarkersSets TextLabelMarkersSets
		{
			get
			{
				return this.textLabelMarkersSetsField;
			}
			set
			{
				this.textLabelMarkersSetsField = value;
			}
		}
		
		public Name TextLabelMarkersName
		{
			get
			{
				return this.textLabelMarkersNameField;
			}
			set
			{
				this.textLabelMarkersNameField = value;
			}
		}
		
		public TextLabelMarkers TextLabelMarkers
		{
			get
			{
				return this.textLabelMarkersField;
			}
			set
			{
				this.textLabelMarkersField = value;
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003", IsNullable=false)]
	public class MapUserSettings : Object
	{
		
		private MapViewGroup[] mapViewGroupField;
		
		private TopicUserSettings[] topicUserSettingsField;
		
		private PrintingOptions printingOptionsField;
		
		private PdfExportOptions pdfExportOptionsField;
		
		private DocumentSpellingOptions documentSpellingOptionsField;
		
		private VisibilityStyle visibilityStyleField;
		
		private HintsOptions hintsOptionsField;
		
		private PrintingOptions sheetsPrintingOptionsField;
		
		private PrintingOptions ganttPrintingOptionsField;
		
		private GanttView ganttViewField;
		
		private MarkersIndexOptions markersIndexOptionsField;
		
		private ElementsIndexOptions elementsIndexOptionsField;
		
		[System.Xml.Serialization.XmlElementAttribute("MapViewGroup")]
		public MapViewGroup[] MapViewGroup
		{
			get
			{
				return this.mapViewGroupField;
			}
			set
			{
				this.mapViewGroupField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("TopicUserSettings")]
		public TopicUserSettings[] TopicUserSettings
		{
			get
			{
				return this.topicUserSettingsField;
			}
			set
			{
				this.topicUserSettingsField = value;
			}
		}
		
		public PrintingOptions PrintingOptions
		{
			get
			{
				return this.printingOptionsField;
			}
			set
			{
				this.printingOptionsField = value;
			}
		}
		
		public PdfExportOptions PdfExportOptions
		{
			get
			{
				return this.pdfExportOptionsField;
			}
			set
			{
				this.pdfExportOptionsField = value;
			}
		}
		
		public DocumentSpellingOptions DocumentSpellingOptions
		{
			get
			{
				return this.documentSpellingOptionsField;
			}
			set
			{
				this.documentSpellingOptionsField = value;
			}
		}
		
		public VisibilityStyle VisibilityStyle
		{
			get
			{
				return this.visibilityStyleField;
			}
			set
			{
				this.visibilityStyleField = value;
			}
		}
		
		public HintsOptions HintsOptions
		{
			get
			{
				return this.hintsOptionsField;
			}
			set
			{
				this.hintsOptionsField = value;
			}
		}
		
		public PrintingOptions SheetsPrintingOptions
		{
			get
			{
				return this.sheetsPrintingOptionsField;
			}
			set
			{
				this.sheetsPrintingOptionsField = value;
			}
		}
		
		public PrintingOptions GanttPrintingOptions
		{
			get
			{
				return this.ganttPrintingOptionsField;
			}
			set
			{
				this.ganttPrintingOptionsField = value;
			}
		}
		
		public GanttView GanttView
		{
			get
			{
				return this.ganttViewField;
			}
			set
			{
				this.ganttViewField = value;
			}
		}
		
		public MarkersIndexOptions MarkersIndexOptions
		{
			get
			{
				return this.markersIndexOptionsField;
			}
			set
			{
				this.markersIndexOptionsField = value;
			}
		}
		
		public ElementsIndexOptions ElementsIndexOptions
		{
			get
			{
				return this.elementsIndexOptionsField;
			}
			set
			{
				this.elementsIndexOptionsField = value;
			}
		}
	}
}
