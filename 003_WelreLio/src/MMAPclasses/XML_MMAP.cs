using System.Xml.Serialization;

#pragma warning disable 1591

namespace MMAPclasses
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class ElementsIndexOptions : Value
    {
        private bool showTopicCountsField;
        private IndexSortOrder indexSortOrderField;
        private bool showHyperlinksField;
        private bool showAttachmentsField;
        private bool showNotesField;
        private bool showImagesField;
        private bool showSlidesField;
        private bool showTopicStylesField;
        private bool showTopicPropertiesField;
        private bool showBusinessTopicsField;
        private bool showFormulasField;
        private bool showSmartFillField;
        private bool showIgnoredByFiltersField;
        private bool showZappedTopicsField;
        private bool showZapReceivedTopicsField;
        private bool showBackgroundObjectsField;
        private bool showObjectsSetsField;
        private bool showCommentsField;

        public ElementsIndexOptions() {
            this.showTopicCountsField = true;
            this.indexSortOrderField = IndexSortOrder.urnmindjetMap;
            this.showHyperlinksField = true;
            this.showAttachmentsField = true;
            this.showNotesField = true;
            this.showImagesField = true;
            this.showSlidesField = true;
            this.showTopicStylesField = true;
            this.showTopicPropertiesField = true;
            this.showBusinessTopicsField = true;
            this.showFormulasField = true;
            this.showSmartFillField = true;
            this.showIgnoredByFiltersField = true;
            this.showZappedTopicsField = true;
            this.showZapReceivedTopicsField = true;
            this.showBackgroundObjectsField = true;
            this.showObjectsSetsField = true;
            this.showCommentsField = true;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ShowTopicCounts
        {
            get
            {
                return this.showTopicCountsField;
            }

            set
            {
                this.showTopicCountsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(IndexSortOrder.urnmindjetMap)]
        public IndexSortOrder IndexSortOrder
        {
            get
            {
                return this.indexSortOrderField;
            }

            set
            {
                this.indexSortOrderField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ShowHyperlinks
        {
            get
            {
                return this.showHyperlinksField;
            }

            set
            {
                this.showHyperlinksField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ShowAttachments
        {
            get
            {
                return this.showAttachmentsField;
            }

            set
            {
                this.showAttachmentsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ShowNotes
        {
            get
            {
                return this.showNotesField;
            }

            set
            {
                this.showNotesField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ShowImages
        {
            get
            {
                return this.showImagesField;
            }

            set
            {
                this.showImagesField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ShowSlides
        {
            get
            {
                return this.showSlidesField;
            }

            set
            {
                this.showSlidesField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ShowTopicStyles
        {
            get
            {
                return this.showTopicStylesField;
            }

            set
            {
                this.showTopicStylesField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ShowTopicProperties
        {
            get
            {
                return this.showTopicPropertiesField;
            }

            set
            {
                this.showTopicPropertiesField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ShowBusinessTopics
        {
            get
            {
                return this.showBusinessTopicsField;
            }

            set
            {
                this.showBusinessTopicsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ShowFormulas
        {
            get
            {
                return this.showFormulasField;
            }

            set
            {
                this.showFormulasField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ShowSmartFill
        {
            get
            {
                return this.showSmartFillField;
            }

            set
            {
                this.showSmartFillField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ShowIgnoredByFilters
        {
            get
            {
                return this.showIgnoredByFiltersField;
            }

            set
            {
                this.showIgnoredByFiltersField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ShowZappedTopics
        {
            get
            {
                return this.showZappedTopicsField;
            }

            set
            {
                this.showZappedTopicsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ShowZapReceivedTopics
        {
            get
            {
                return this.showZapReceivedTopicsField;
            }

            set
            {
                this.showZapReceivedTopicsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ShowBackgroundObjects
        {
            get
            {
                return this.showBackgroundObjectsField;
            }

            set
            {
                this.showBackgroundObjectsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ShowObjectsSets
        {
            get
            {
                return this.showObjectsSetsField;
            }

            set
            {
                this.showObjectsSetsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ShowComments
        {
            get
            {
                return this.showCommentsField;
            }

            set
            {
                this.showCommentsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class MarkersIndexOptions : Value
    {
        private bool showTopicsField;
        private bool showTopicCountsField;
        private bool hideUnusedMarkersField;
        private IndexSortOrder indexSortOrderField;
        private bool hideCompletedTopicsField;

        public MarkersIndexOptions() {
            this.showTopicsField = true;
            this.showTopicCountsField = true;
            this.hideUnusedMarkersField = false;
            this.indexSortOrderField = IndexSortOrder.urnmindjetMap;
            this.hideCompletedTopicsField = false;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ShowTopics {
            get {
                return this.showTopicsField;
            }
            set {
                this.showTopicsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ShowTopicCounts {
            get {
                return this.showTopicCountsField;
            }
            set {
                this.showTopicCountsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool HideUnusedMarkers {
            get {
                return this.hideUnusedMarkersField;
            }
            set {
                this.hideUnusedMarkersField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(IndexSortOrder.urnmindjetMap)]
        public IndexSortOrder IndexSortOrder {
            get {
                return this.indexSortOrderField;
            }
            set {
                this.indexSortOrderField = value;
            }
        }


        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool HideCompletedTopics {
          get {
            return this.hideCompletedTopicsField;
          }
          set {
            this.hideCompletedTopicsField = value;
          }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class ExternalRoot : Value
    {
        private ExternalRootType typeField;
        private bool typeFieldSpecified;
        private string resourceField;
        private string userNameField;
        private string passwordField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ExternalRootType Type {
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
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Resource {
            get {
                return this.resourceField;
            }
            set {
                this.resourceField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class ExternalRootStamp : Value
    {
        private string value1Field;
        private uint tNumField;
        private bool tNumFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("Value")]
        public string Value1 {
            get {
                return this.value1Field;
            }
            set {
                this.value1Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint TNum {
            get {
                return this.tNumField;
            }
            set {
                this.tNumField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TNumSpecified {
            get {
                return this.tNumFieldSpecified;
            }
            set {
                this.tNumFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class NamedView : Value
    {
        private string viewNameField;
        private uint viewIndexField;
        private bool viewIndexFieldSpecified;
        private byte[] idField;
        private float printBoxOffsetXField;
        private bool printBoxOffsetXFieldSpecified;
        private float printBoxOffsetYField;
        private bool printBoxOffsetYFieldSpecified;
        private float printBoxScaleField;
        private bool printBoxScaleFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ViewName {
            get {
                return this.viewNameField;
            }
            set {
                this.viewNameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint ViewIndex {
            get {
                return this.viewIndexField;
            }
            set {
                this.viewIndexField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ViewIndexSpecified {
            get {
                return this.viewIndexFieldSpecified;
            }
            set {
                this.viewIndexFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="base64Binary")]
        public byte[] Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float PrintBoxOffsetX {
            get {
                return this.printBoxOffsetXField;
            }
            set {
                this.printBoxOffsetXField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrintBoxOffsetXSpecified {
            get {
                return this.printBoxOffsetXFieldSpecified;
            }
            set {
                this.printBoxOffsetXFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float PrintBoxOffsetY {
            get {
                return this.printBoxOffsetYField;
            }
            set {
                this.printBoxOffsetYField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrintBoxOffsetYSpecified {
            get {
                return this.printBoxOffsetYFieldSpecified;
            }
            set {
                this.printBoxOffsetYFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float PrintBoxScale {
            get {
                return this.printBoxScaleField;
            }
            set {
                this.printBoxScaleField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrintBoxScaleSpecified {
            get {
                return this.printBoxScaleFieldSpecified;
            }
            set {
                this.printBoxScaleFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class LoadingState : Value
    {
        private bool isLoadedField;
        private uint relationshipCountField;
        private bool relationshipCountFieldSpecified;

        public LoadingState() {
            this.isLoadedField = true;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool IsLoaded {
            get {
                return this.isLoadedField;
            }
            set {
                this.isLoadedField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint RelationshipCount {
            get {
                return this.relationshipCountField;
            }
            set {
                this.relationshipCountField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RelationshipCountSpecified {
            get {
                return this.relationshipCountFieldSpecified;
            }
            set {
                this.relationshipCountFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class VirusScan : Value
    {
        private string scannedByProductField;
        private string scannedByVersionField;
        private System.DateTime scannedTimestampField;
        private bool scannedTimestampFieldSpecified;
        private string virusScanInfoField;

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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class DocumentVersion : Value
    {
        private uint majorField;
        private uint minorField;
        private bool minorFieldSpecified;

        public DocumentVersion() {
            this.majorField = ((uint)(0));
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(uint), "0")]
        public uint Major {
            get {
                return this.majorField;
            }
            set {
                this.majorField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint Minor {
            get {
                return this.minorField;
            }
            set {
                this.minorField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MinorSpecified {
            get {
                return this.minorFieldSpecified;
            }
            set {
                this.minorFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class IconMarkerCriteria : Value
    {
        private bool useStockIconField;
        private bool useStockIconFieldSpecified;
        private IconType stockIconTypeField;
        private bool stockIconTypeFieldSpecified;
        private byte[] iconSignatureField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool UseStockIcon {
            get {
                return this.useStockIconField;
            }
            set {
                this.useStockIconField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UseStockIconSpecified {
            get {
                return this.useStockIconFieldSpecified;
            }
            set {
                this.useStockIconFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public IconType StockIconType {
            get {
                return this.stockIconTypeField;
            }
            set {
                this.stockIconTypeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StockIconTypeSpecified {
            get {
                return this.stockIconTypeFieldSpecified;
            }
            set {
                this.stockIconTypeFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="base64Binary")]
        public byte[] IconSignature {
            get {
                return this.iconSignatureField;
            }
            set {
                this.iconSignatureField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class MatchCriteria : Value
    {
        private MatchOption topicPropertyMatchOptionField;
        private uint topicPropertyCriteriaField;
        private MatchOption mapMarkerMatchOptionField;
        private bool expandMatchesField;
        private string topicTextField;
        private bool removeFilterField;
        private bool exactMatchesField;
        private bool fadeTopicsField;
        private MatchOption customPropertyMatchOptionField;

        public MatchCriteria() {
            this.topicPropertyMatchOptionField = MatchOption.urnmindjetMatchAny;
            this.topicPropertyCriteriaField = ((uint)(0));
            this.mapMarkerMatchOptionField = MatchOption.urnmindjetMatchAny;
            this.expandMatchesField = true;
            this.topicTextField = "";
            this.removeFilterField = false;
            this.exactMatchesField = false;
            this.fadeTopicsField = false;
            this.customPropertyMatchOptionField = MatchOption.urnmindjetMatchAny;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(MatchOption.urnmindjetMatchAny)]
        public MatchOption TopicPropertyMatchOption {
            get {
                return this.topicPropertyMatchOptionField;
            }
            set {
                this.topicPropertyMatchOptionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(uint), "0")]
        public uint TopicPropertyCriteria {
            get {
                return this.topicPropertyCriteriaField;
            }
            set {
                this.topicPropertyCriteriaField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(MatchOption.urnmindjetMatchAny)]
        public MatchOption MapMarkerMatchOption {
            get {
                return this.mapMarkerMatchOptionField;
            }
            set {
                this.mapMarkerMatchOptionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ExpandMatches {
            get {
                return this.expandMatchesField;
            }
            set {
                this.expandMatchesField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string TopicText {
            get {
                return this.topicTextField;
            }
            set {
                this.topicTextField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool RemoveFilter {
            get {
                return this.removeFilterField;
            }
            set {
                this.removeFilterField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool ExactMatches {
            get {
                return this.exactMatchesField;
            }
            set {
                this.exactMatchesField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool FadeTopics {
            get {
                return this.fadeTopicsField;
            }
            set {
                this.fadeTopicsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(MatchOption.urnmindjetMatchAny)]
        public MatchOption CustomPropertyMatchOption {
            get {
                return this.customPropertyMatchOptionField;
            }
            set {
                this.customPropertyMatchOptionField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class Duration : Value
    {
        private DurationUnit durationUnitField;
        private uint duration1Field;
        private bool duration1FieldSpecified;

        public Duration() {
            this.durationUnitField = DurationUnit.urnmindjetHour;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(DurationUnit.urnmindjetHour)]
        public DurationUnit DurationUnit {
            get {
                return this.durationUnitField;
            }
            set {
                this.durationUnitField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("Duration")]
        public uint Duration1 {
            get {
                return this.duration1Field;
            }
            set {
                this.duration1Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Duration1Specified {
            get {
                return this.duration1FieldSpecified;
            }
            set {
                this.duration1FieldSpecified = value;
            }
        }
    }
}

#pragma warning restore 1591
