namespace MMAPclasses {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class IndexView : Value {
        
        private IndexViewLegend[] columnSettingsField;
        
        private System.DateTime beginDateField;
        
        private bool beginDateFieldSpecified;
        
        private TimeScale timeScaleField;
        
        private float columnWidthField;
        
        private Location horizontalLegendLocationField;
        
        private Location verticalLegendLocationField;
        
        private bool showUncategorizedField;
        
        private bool dockLegendField;
        
        private IndexType horizontalAxisTypeField;
        
        private bool horizontalAxisTypeFieldSpecified;
        
        private IndexType verticalAxisTypeField;
        
        private bool verticalAxisTypeFieldSpecified;
        
        private bool hideWeekendsField;
        
        private bool showTopicFormattingField;
        
        private IndexSortOrder indexSortOrderField;
        
        private bool hideEmptyColumnsField;
        
        private bool showSubtopicsIconField;
        
        private bool hideTopicDatesField;
        
        private byte[] horizontalMarkerSetIdField;
        
        private System.DateTime endDateField;
        
        private bool endDateFieldSpecified;
        
        private bool addDurationsField;
        
        private bool hideTopicTagsField;
        
        private bool dockUncategorizedField;
        
        private bool hideCentralTopicField;
        
        private bool hideTopicIconsField;
        
        private bool isInitializedField;
        
        public IndexView() {
            this.timeScaleField = MMAPclasses.TimeScale.urnmindjetDays;
            this.columnWidthField = 50F;
            this.horizontalLegendLocationField = MMAPclasses.Location.urnmindjetTop;
            this.verticalLegendLocationField = MMAPclasses.Location.urnmindjetLeft;
            this.showUncategorizedField = true;
            this.dockLegendField = true;
            this.hideWeekendsField = true;
            this.showTopicFormattingField = true;
            this.indexSortOrderField = MMAPclasses.IndexSortOrder.urnmindjetMap;
            this.hideEmptyColumnsField = false;
            this.showSubtopicsIconField = false;
            this.hideTopicDatesField = true;
            this.addDurationsField = false;
            this.hideTopicTagsField = true;
            this.dockUncategorizedField = true;
            this.hideCentralTopicField = true;
            this.hideTopicIconsField = false;
            this.isInitializedField = false;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ColumnSettings")]
        public IndexViewLegend[] ColumnSettings {
            get {
                return this.columnSettingsField;
            }
            set {
                this.columnSettingsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime BeginDate {
            get {
                return this.beginDateField;
            }
            set {
                this.beginDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BeginDateSpecified {
            get {
                return this.beginDateFieldSpecified;
            }
            set {
                this.beginDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(MMAPclasses.TimeScale.urnmindjetDays)]
        public TimeScale TimeScale {
            get {
                return this.timeScaleField;
            }
            set {
                this.timeScaleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(float), "50")]
        public float ColumnWidth {
            get {
                return this.columnWidthField;
            }
            set {
                this.columnWidthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(MMAPclasses.Location.urnmindjetTop)]
        public Location HorizontalLegendLocation {
            get {
                return this.horizontalLegendLocationField;
            }
            set {
                this.horizontalLegendLocationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(MMAPclasses.Location.urnmindjetLeft)]
        public Location VerticalLegendLocation {
            get {
                return this.verticalLegendLocationField;
            }
            set {
                this.verticalLegendLocationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ShowUncategorized {
            get {
                return this.showUncategorizedField;
            }
            set {
                this.showUncategorizedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool DockLegend {
            get {
                return this.dockLegendField;
            }
            set {
                this.dockLegendField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public IndexType HorizontalAxisType {
            get {
                return this.horizontalAxisTypeField;
            }
            set {
                this.horizontalAxisTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HorizontalAxisTypeSpecified {
            get {
                return this.horizontalAxisTypeFieldSpecified;
            }
            set {
                this.horizontalAxisTypeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public IndexType VerticalAxisType {
            get {
                return this.verticalAxisTypeField;
            }
            set {
                this.verticalAxisTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VerticalAxisTypeSpecified {
            get {
                return this.verticalAxisTypeFieldSpecified;
            }
            set {
                this.verticalAxisTypeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool HideWeekends {
            get {
                return this.hideWeekendsField;
            }
            set {
                this.hideWeekendsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ShowTopicFormatting {
            get {
                return this.showTopicFormattingField;
            }
            set {
                this.showTopicFormattingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(MMAPclasses.IndexSortOrder.urnmindjetMap)]
        public IndexSortOrder IndexSortOrder {
            get {
                return this.indexSortOrderField;
            }
            set {
                this.indexSortOrderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool HideEmptyColumns {
            get {
                return this.hideEmptyColumnsField;
            }
            set {
                this.hideEmptyColumnsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool ShowSubtopicsIcon {
            get {
                return this.showSubtopicsIconField;
            }
            set {
                this.showSubtopicsIconField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool HideTopicDates {
            get {
                return this.hideTopicDatesField;
            }
            set {
                this.hideTopicDatesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="base64Binary")]
        public byte[] HorizontalMarkerSetId {
            get {
                return this.horizontalMarkerSetIdField;
            }
            set {
                this.horizontalMarkerSetIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime EndDate {
            get {
                return this.endDateField;
            }
            set {
                this.endDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EndDateSpecified {
            get {
                return this.endDateFieldSpecified;
            }
            set {
                this.endDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool AddDurations {
            get {
                return this.addDurationsField;
            }
            set {
                this.addDurationsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool HideTopicTags {
            get {
                return this.hideTopicTagsField;
            }
            set {
                this.hideTopicTagsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool DockUncategorized {
            get {
                return this.dockUncategorizedField;
            }
            set {
                this.dockUncategorizedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool HideCentralTopic {
            get {
                return this.hideCentralTopicField;
            }
            set {
                this.hideCentralTopicField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool HideTopicIcons {
            get {
                return this.hideTopicIconsField;
            }
            set {
                this.hideTopicIconsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool IsInitialized {
            get {
                return this.isInitializedField;
            }
            set {
                this.isInitializedField = value;
            }
        }
    }
}
