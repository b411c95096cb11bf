namespace MMAPclasses {
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class DocumentFilterSettings : Value {
        
        private bool excludeFilteredFromFormulasField;
        
        private bool excludeFilteredFromNumberingField;
        
        private bool excludeFilteredFromConditionalFormattingField;
        
        public DocumentFilterSettings() {
            this.excludeFilteredFromFormulasField = true;
            this.excludeFilteredFromNumberingField = true;
            this.excludeFilteredFromConditionalFormattingField = true;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ExcludeFilteredFromFormulas {
            get {
                return this.excludeFilteredFromFormulasField;
            }
            set {
                this.excludeFilteredFromFormulasField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ExcludeFilteredFromNumbering {
            get {
                return this.excludeFilteredFromNumberingField;
            }
            set {
                this.excludeFilteredFromNumberingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ExcludeFilteredFromConditionalFormatting {
            get {
                return this.excludeFilteredFromConditionalFormattingField;
            }
            set {
                this.excludeFilteredFromConditionalFormattingField = value;
            }
        }
    }
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class HintsOptions : Value {
        
        private bool showRemoteActionHintsField;
        
        private bool showRemoteSelectionHintsField;
        
        private bool showTimestampHintsField;
        
        private TimestampHintsFrom timestampHintsFromField;
        
        private bool timestampHintsDisplayRelativeField;
        
        private uint timestampHintsIntervalField;
        
        public HintsOptions() {
            this.showRemoteActionHintsField = true;
            this.showRemoteSelectionHintsField = true;
            this.showTimestampHintsField = true;
            this.timestampHintsFromField = TimestampHintsFrom.urnmindjetOtherUsers;
            this.timestampHintsDisplayRelativeField = true;
            this.timestampHintsIntervalField = ((uint)(60));
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ShowRemoteActionHints {
            get {
                return this.showRemoteActionHintsField;
            }
            set {
                this.showRemoteActionHintsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ShowRemoteSelectionHints {
            get {
                return this.showRemoteSelectionHintsField;
            }
            set {
                this.showRemoteSelectionHintsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ShowTimestampHints {
            get {
                return this.showTimestampHintsField;
            }
            set {
                this.showTimestampHintsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(TimestampHintsFrom.urnmindjetOtherUsers)]
        public TimestampHintsFrom TimestampHintsFrom {
            get {
                return this.timestampHintsFromField;
            }
            set {
                this.timestampHintsFromField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool TimestampHintsDisplayRelative {
            get {
                return this.timestampHintsDisplayRelativeField;
            }
            set {
                this.timestampHintsDisplayRelativeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(uint), "60")]
        public uint TimestampHintsInterval {
            get {
                return this.timestampHintsIntervalField;
            }
            set {
                this.timestampHintsIntervalField = value;
            }
        }
    }
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class CrossPlatformOptions : Value {
        
        private bool saveAlternateImagesField;
        
        private bool saveChartPreviewImagesField;
        
        public CrossPlatformOptions() {
            this.saveAlternateImagesField = true;
            this.saveChartPreviewImagesField = true;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool SaveAlternateImages {
            get {
                return this.saveAlternateImagesField;
            }
            set {
                this.saveAlternateImagesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool SaveChartPreviewImages {
            get {
                return this.saveChartPreviewImagesField;
            }
            set {
                this.saveChartPreviewImagesField = value;
            }
        }
    }
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class TextLabelMarkersSetOptions : Value {
        
        private bool mutuallyExclusiveField;
        
        private bool readOnlyField;
        
        private bool assignDisabledField;
        
        public TextLabelMarkersSetOptions() {
            this.mutuallyExclusiveField = false;
            this.readOnlyField = false;
            this.assignDisabledField = false;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool MutuallyExclusive {
            get {
                return this.mutuallyExclusiveField;
            }
            set {
                this.mutuallyExclusiveField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool ReadOnly {
            get {
                return this.readOnlyField;
            }
            set {
                this.readOnlyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool AssignDisabled {
            get {
                return this.assignDisabledField;
            }
            set {
                this.assignDisabledField = value;
            }
        }
    }
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class IconMarkersSetOptions : Value {
        
        private bool mutuallyExclusiveField;
        
        private bool readOnlyField;
        
        public IconMarkersSetOptions() {
            this.mutuallyExclusiveField = true;
            this.readOnlyField = false;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool MutuallyExclusive {
            get {
                return this.mutuallyExclusiveField;
            }
            set {
                this.mutuallyExclusiveField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool ReadOnly {
            get {
                return this.readOnlyField;
            }
            set {
                this.readOnlyField = value;
            }
        }
    }
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class InkScaleFactors : Value {
        
        private float horizontalInkScaleFactorField;
        
        private bool horizontalInkScaleFactorFieldSpecified;
        
        private float verticalInkScaleFactorField;
        
        private bool verticalInkScaleFactorFieldSpecified;


        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float HorizontalInkScaleFactor {
            get {
                return this.horizontalInkScaleFactorField;
            }
            set {
                this.horizontalInkScaleFactorField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HorizontalInkScaleFactorSpecified {
            get {
                return this.horizontalInkScaleFactorFieldSpecified;
            }
            set {
                this.horizontalInkScaleFactorFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float VerticalInkScaleFactor {
            get {
                return this.verticalInkScaleFactorField;
            }
            set {
                this.verticalInkScaleFactorField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VerticalInkScaleFactorSpecified {
            get {
                return this.verticalInkScaleFactorFieldSpecified;
            }
            set {
                this.verticalInkScaleFactorFieldSpecified = value;
            }
        }
    }
}
