#pragma warning disable 1591

namespace MMAPclasses {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class MarkerCriteriaGroup : Group {
        
        private FillColor[] fillColorField;
        
        private TextColor[] textColorField;
        
        private TextLabels textLabelsField;
        
        private IconMarkerCriteria[] iconMarkerCriteriaField;
        
        [System.Xml.Serialization.XmlElementAttribute("FillColor")]
        public FillColor[] FillColor {
            get {
                return this.fillColorField;
            }
            set {
                this.fillColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TextColor")]
        public TextColor[] TextColor {
            get {
                return this.textColorField;
            }
            set {
                this.textColorField = value;
            }
        }
        
        public TextLabels TextLabels {
            get {
                return this.textLabelsField;
            }
            set {
                this.textLabelsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("IconMarkerCriteria")]
        public IconMarkerCriteria[] IconMarkerCriteria {
            get {
                return this.iconMarkerCriteriaField;
            }
            set {
                this.iconMarkerCriteriaField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class TaskCriteriaGroup : Group {
        
        private TaskPriority1[] taskPriorityField;
        
        private TaskPercentage[] taskPercentageField;
        
        private Name[] taskResourceNameField;
        
        private Name[] taskCategoryNameField;
        
        private TaskTimeCriteria taskTimeCriteriaField;
        
        [System.Xml.Serialization.XmlElementAttribute("TaskPriority")]
        public TaskPriority1[] TaskPriority {
            get {
                return this.taskPriorityField;
            }
            set {
                this.taskPriorityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TaskPercentage")]
        public TaskPercentage[] TaskPercentage {
            get {
                return this.taskPercentageField;
            }
            set {
                this.taskPercentageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TaskResourceName")]
        public Name[] TaskResourceName {
            get {
                return this.taskResourceNameField;
            }
            set {
                this.taskResourceNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TaskCategoryName")]
        public Name[] TaskCategoryName {
            get {
                return this.taskCategoryNameField;
            }
            set {
                this.taskCategoryNameField = value;
            }
        }
        
        public TaskTimeCriteria TaskTimeCriteria {
            get {
                return this.taskTimeCriteriaField;
            }
            set {
                this.taskTimeCriteriaField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class ConditionalFormattingSettingsGroup : Group {
        
        private ConditionalFormattingIgnoredRulesGroup ignoredRulesGroupField;
        
        private ConditionalFormattingEffectsGroup previousEffectsGroupField;
        
        private ConditionalFormattingEffectsGroup overriddenEffectsGroupField;
        
        private ConditionalFormattingEffectsSettingsGroup effectsSettingsGroupField;
        
        public ConditionalFormattingIgnoredRulesGroup IgnoredRulesGroup {
            get {
                return this.ignoredRulesGroupField;
            }
            set {
                this.ignoredRulesGroupField = value;
            }
        }
        
        public ConditionalFormattingEffectsGroup PreviousEffectsGroup {
            get {
                return this.previousEffectsGroupField;
            }
            set {
                this.previousEffectsGroupField = value;
            }
        }
        
        public ConditionalFormattingEffectsGroup OverriddenEffectsGroup {
            get {
                return this.overriddenEffectsGroupField;
            }
            set {
                this.overriddenEffectsGroupField = value;
            }
        }
        
        public ConditionalFormattingEffectsSettingsGroup EffectsSettingsGroup {
            get {
                return this.effectsSettingsGroupField;
            }
            set {
                this.effectsSettingsGroupField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class ChartBusinessDataGroup : Group {
        
        private GeneralChartOptions generalChartOptionsField;
        
        private ChartAxesOptions chartXAxesOptionsField;
        
        private ChartAxesOptions chartYAxesOptionsField;
        
        private ChartSeriesShapesOptions chartSeriesShapesOptionsField;
        
        private ChartPreviewImage chartPreviewImageField;
        
        public GeneralChartOptions GeneralChartOptions {
            get {
                return this.generalChartOptionsField;
            }
            set {
                this.generalChartOptionsField = value;
            }
        }
        
        public ChartAxesOptions ChartXAxesOptions {
            get {
                return this.chartXAxesOptionsField;
            }
            set {
                this.chartXAxesOptionsField = value;
            }
        }
        
        public ChartAxesOptions ChartYAxesOptions {
            get {
                return this.chartYAxesOptionsField;
            }
            set {
                this.chartYAxesOptionsField = value;
            }
        }
        
        public ChartSeriesShapesOptions ChartSeriesShapesOptions {
            get {
                return this.chartSeriesShapesOptionsField;
            }
            set {
                this.chartSeriesShapesOptionsField = value;
            }
        }
        
        public ChartPreviewImage ChartPreviewImage {
            get {
                return this.chartPreviewImageField;
            }
            set {
                this.chartPreviewImageField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003", IsNullable=false)]
    public class TableBusinessData : Value {
        
        private CellRange chartXAxisLabelsRangeField;
        
        private CellRange chartDataRangeField;
        
        private Column[] columnField;
        
        private Row[] rowField;
        
        private CellFontRange[] cellFontRangeField;
        
        private CellDataFormatRange[] cellDataFormatRangeField;
        
        private CellTextAlignmentRange[] cellTextAlignmentRangeField;
        
        private CellFillColorRange[] cellFillColorRangeField;
        
        private CellBorderRange[] cellBorderRangeField;
        
        private uint numberOfRowsField;
        
        private bool numberOfRowsFieldSpecified;
        
        private uint numberOfColumnsField;

        private bool numberOfColumnsFieldSpecified;
        
        private bool sortRowField;
        
        private bool sortRowFieldSpecified;
        
        private bool sortColumnField;
        
        private bool sortColumnFieldSpecified;
        
        private bool enableRowHeaderField;
        
        private bool enableRowHeaderFieldSpecified;
        
        private bool enableColumnHeaderField;
        
        private bool enableColumnHeaderFieldSpecified;
        
        private byte[] alternateRowColorField;
        
        private bool isTableChartViewField;
        
        private bool isTableChartViewFieldSpecified;
        
        private float rowHeadersWidthField;
        
        private bool rowHeadersWidthFieldSpecified;
        
        private bool chartXAxisLabelsRangeAutoGenerateField;
        
        private bool chartXAxisLabelsRangeAutoGenerateFieldSpecified;
        
        public CellRange ChartXAxisLabelsRange {
            get {
                return this.chartXAxisLabelsRangeField;
            }
            set {
                this.chartXAxisLabelsRangeField = value;
            }
        }
        
        public CellRange ChartDataRange {
            get {
                return this.chartDataRangeField;
            }
            set {
                this.chartDataRangeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Column")]
        public Column[] Column {
            get {
                return this.columnField;
            }
            set {
                this.columnField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Row")]
        public Row[] Row {
            get {
                return this.rowField;
            }
            set {
                this.rowField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CellFontRange")]
        public CellFontRange[] CellFontRange {
            get {
                return this.cellFontRangeField;
            }
            set {
                this.cellFontRangeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CellDataFormatRange")]
        public CellDataFormatRange[] CellDataFormatRange {
            get {
                return this.cellDataFormatRangeField;
            }
            set {
                this.cellDataFormatRangeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CellTextAlignmentRange")]
        public CellTextAlignmentRange[] CellTextAlignmentRange {
            get {
                return this.cellTextAlignmentRangeField;
            }
            set {
                this.cellTextAlignmentRangeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CellFillColorRange")]
        public CellFillColorRange[] CellFillColorRange {
            get {
                return this.cellFillColorRangeField;
            }
            set {
                this.cellFillColorRangeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CellBorderRange")]
        public CellBorderRange[] CellBorderRange {
            get {
                return this.cellBorderRangeField;
            }
            set {
                this.cellBorderRangeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint NumberOfRows {
            get {
                return this.numberOfRowsField;
            }
            set {
                this.numberOfRowsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfRowsSpecified {
            get {
                return this.numberOfRowsFieldSpecified;
            }
            set {
                this.numberOfRowsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint NumberOfColumns {
            get {
                return this.numberOfColumnsField;
            }
            set {
                this.numberOfColumnsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfColumnsSpecified {
            get {
                return this.numberOfColumnsFieldSpecified;
            }
            set {
                this.numberOfColumnsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool SortRow {
            get {
                return this.sortRowField;
            }
            set {
                this.sortRowField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SortRowSpecified {
            get {
                return this.sortRowFieldSpecified;
            }
            set {
                this.sortRowFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool SortColumn {
            get {
                return this.sortColumnField;
            }
            set {
                this.sortColumnField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SortColumnSpecified {
            get {
                return this.sortColumnFieldSpecified;
            }
            set {
                this.sortColumnFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool EnableRowHeader {
            get {
                return this.enableRowHeaderField;
            }
            set {
                this.enableRowHeaderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnableRowHeaderSpecified {
            get {
                return this.enableRowHeaderFieldSpecified;
            }
            set {
                this.enableRowHeaderFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool EnableColumnHeader {
            get {
                return this.enableColumnHeaderField;
            }
            set {
                this.enableColumnHeaderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnableColumnHeaderSpecified {
            get {
                return this.enableColumnHeaderFieldSpecified;
            }
            set {
                this.enableColumnHeaderFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="hexBinary")]
        public byte[] AlternateRowColor {
            get {
                return this.alternateRowColorField;
            }
            set {
                this.alternateRowColorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsTableChartView {
            get {
                return this.isTableChartViewField;
            }
            set {
                this.isTableChartViewField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsTableChartViewSpecified {
            get {
                return this.isTableChartViewFieldSpecified;
            }
            set {
                this.isTableChartViewFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float RowHeadersWidth {
            get {
                return this.rowHeadersWidthField;
            }
            set {
                this.rowHeadersWidthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RowHeadersWidthSpecified {
            get {
                return this.rowHeadersWidthFieldSpecified;
            }
            set {
                this.rowHeadersWidthFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ChartXAxisLabelsRangeAutoGenerate {
            get {
                return this.chartXAxisLabelsRangeAutoGenerateField;
            }
            set {
                this.chartXAxisLabelsRangeAutoGenerateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ChartXAxisLabelsRangeAutoGenerateSpecified {
            get {
                return this.chartXAxisLabelsRangeAutoGenerateFieldSpecified;
            }
            set {
                this.chartXAxisLabelsRangeAutoGenerateFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003", IsNullable=false)]
    public class CustomPropertiesBusinessData : Value {
        
        private CustomPropertyGroup customPropertyGroupField;
        
        private float customPropertyNameWidthField;
        
        private bool customPropertyNameWidthFieldSpecified;
        
        private bool shortFormField;
        
        private bool shortFormFieldSpecified;
        
        public CustomPropertyGroup CustomPropertyGroup {
            get {
                return this.customPropertyGroupField;
            }
            set {
                this.customPropertyGroupField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float CustomPropertyNameWidth {
            get {
                return this.customPropertyNameWidthField;
            }
            set {
                this.customPropertyNameWidthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CustomPropertyNameWidthSpecified {
            get {
                return this.customPropertyNameWidthFieldSpecified;
            }
            set {
                this.customPropertyNameWidthFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ShortForm {
            get {
                return this.shortFormField;
            }
            set {
                this.shortFormField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShortFormSpecified {
            get {
                return this.shortFormFieldSpecified;
            }
            set {
                this.shortFormFieldSpecified = value;
            }
        }
    }
}

#pragma warning restore 1591
