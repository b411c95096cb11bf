namespace MMAPclasses {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class TaskTimeCriteria : Value {
        
        private DateCriteria startDateCriteriaField;
        
        private DateCriteria endDateCriteriaField;
        
        private DurationUnit durationUnitField;
        
        private uint effortField;
        
        private bool effortFieldSpecified;
        
        private DurationUnit effortUnitField;
        
        private System.DateTime startFromDateField;
        
        private bool startFromDateFieldSpecified;
        
        private System.DateTime startToDateField;
        
        private bool startToDateFieldSpecified;
        
        private System.DateTime endFromDateField;
        
        private bool endFromDateFieldSpecified;
        
        private System.DateTime endToDateField;
        
        private bool endToDateFieldSpecified;
        
        private uint durationField;
        
        private bool durationFieldSpecified;
        
        private ComparisonCriteria durationComparisonCriteriaField;
        
        private bool durationComparisonCriteriaFieldSpecified;
        
        private ComparisonCriteria effortComparisonCriteriaField;
        
        private bool effortComparisonCriteriaFieldSpecified;
        
        private bool milestoneCriteriaField;
        
        private bool milestoneCriteriaFieldSpecified;
        
        private bool pastDueCriteriaField;
        
        private bool pastDueCriteriaFieldSpecified;
        
        private bool atRiskCriteriaField;
        
        private bool atRiskCriteriaFieldSpecified;
        
        private bool isCriticalCriteriaField;
        
        private bool isCriticalCriteriaFieldSpecified;
        
        public TaskTimeCriteria() {
            this.startDateCriteriaField = DateCriteria.urnmindjetNotUsed;
            this.endDateCriteriaField = DateCriteria.urnmindjetNotUsed;
            this.durationUnitField = MMAPclasses.DurationUnit.urnmindjetHour;
            this.effortUnitField = MMAPclasses.DurationUnit.urnmindjetHour;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(DateCriteria.urnmindjetNotUsed)]
        public DateCriteria StartDateCriteria {
            get {
                return this.startDateCriteriaField;
            }
            set {
                this.startDateCriteriaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(DateCriteria.urnmindjetNotUsed)]
        public DateCriteria EndDateCriteria {
            get {
                return this.endDateCriteriaField;
            }
            set {
                this.endDateCriteriaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(MMAPclasses.DurationUnit.urnmindjetHour)]
        public DurationUnit DurationUnit {
            get {
                return this.durationUnitField;
            }
            set {
                this.durationUnitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint Effort {
            get {
                return this.effortField;
            }
            set {
                this.effortField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EffortSpecified {
            get {
                return this.effortFieldSpecified;
            }
            set {
                this.effortFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(MMAPclasses.DurationUnit.urnmindjetHour)]
        public DurationUnit EffortUnit {
            get {
                return this.effortUnitField;
            }
            set {
                this.effortUnitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime StartFromDate {
            get {
                return this.startFromDateField;
            }
            set {
                this.startFromDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StartFromDateSpecified {
            get {
                return this.startFromDateFieldSpecified;
            }
            set {
                this.startFromDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime StartToDate {
            get {
                return this.startToDateField;
            }
            set {
                this.startToDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StartToDateSpecified {
            get {
                return this.startToDateFieldSpecified;
            }
            set {
                this.startToDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime EndFromDate {
            get {
                return this.endFromDateField;
            }
            set {
                this.endFromDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EndFromDateSpecified {
            get {
                return this.endFromDateFieldSpecified;
            }
            set {
                this.endFromDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime EndToDate {
            get {
                return this.endToDateField;
            }
            set {
                this.endToDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EndToDateSpecified {
            get {
                return this.endToDateFieldSpecified;
            }
            set {
                this.endToDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint Duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DurationSpecified {
            get {
                return this.durationFieldSpecified;
            }
            set {
                this.durationFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ComparisonCriteria DurationComparisonCriteria {
            get {
                return this.durationComparisonCriteriaField;
            }
            set {
                this.durationComparisonCriteriaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DurationComparisonCriteriaSpecified {
            get {
                return this.durationComparisonCriteriaFieldSpecified;
            }
            set {
                this.durationComparisonCriteriaFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ComparisonCriteria EffortComparisonCriteria {
            get {
                return this.effortComparisonCriteriaField;
            }
            set {
                this.effortComparisonCriteriaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EffortComparisonCriteriaSpecified {
            get {
                return this.effortComparisonCriteriaFieldSpecified;
            }
            set {
                this.effortComparisonCriteriaFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool MilestoneCriteria {
            get {
                return this.milestoneCriteriaField;
            }
            set {
                this.milestoneCriteriaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MilestoneCriteriaSpecified {
            get {
                return this.milestoneCriteriaFieldSpecified;
            }
            set {
                this.milestoneCriteriaFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool PastDueCriteria {
            get {
                return this.pastDueCriteriaField;
            }
            set {
                this.pastDueCriteriaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PastDueCriteriaSpecified {
            get {
                return this.pastDueCriteriaFieldSpecified;
            }
            set {
                this.pastDueCriteriaFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool AtRiskCriteria {
            get {
                return this.atRiskCriteriaField;
            }
            set {
                this.atRiskCriteriaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AtRiskCriteriaSpecified {
            get {
                return this.atRiskCriteriaFieldSpecified;
            }
            set {
                this.atRiskCriteriaFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsCriticalCriteria {
            get {
                return this.isCriticalCriteriaField;
            }
            set {
                this.isCriticalCriteriaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsCriticalCriteriaSpecified {
            get {
                return this.isCriticalCriteriaFieldSpecified;
            }
            set {
                this.isCriticalCriteriaFieldSpecified = value;
            }
        }
    }
}
