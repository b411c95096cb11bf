namespace MMAPclasses {
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ConditionalFormattingTriggerGroup : Group {
        
        private Id idField;
        
        private ConditionalFormattingTriggerType triggerTypeField;
        
        private ConditionalFormattingTriggersGroup subTriggersGroupField;
        
        private ComparisonCriteria1 comparisonCriteriaField;
        
        private ComparisonDateCriteria comparisonDateCriteriaField;
        
        private ComparisonValue comparisonValueField;
        
        private CustomPropertyTypedName customPropertyField;
        
        private IconMarkerCriteria iconMarkerField;
        
        private Task taskField;
        
        private Name textLabelMarkersSetNameField;
        
        private BelongsToBranchList belongsToBranchField;
        
        private TopicLocationList topicLocationField;
        
        public Id Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public ConditionalFormattingTriggerType TriggerType {
            get {
                return this.triggerTypeField;
            }
            set {
                this.triggerTypeField = value;
            }
        }
        
        public ConditionalFormattingTriggersGroup SubTriggersGroup {
            get {
                return this.subTriggersGroupField;
            }
            set {
                this.subTriggersGroupField = value;
            }
        }
        
        public ComparisonCriteria1 ComparisonCriteria {
            get {
                return this.comparisonCriteriaField;
            }
            set {
                this.comparisonCriteriaField = value;
            }
        }
        
        public ComparisonDateCriteria ComparisonDateCriteria {
            get {
                return this.comparisonDateCriteriaField;
            }
            set {
                this.comparisonDateCriteriaField = value;
            }
        }
        
        public ComparisonValue ComparisonValue {
            get {
                return this.comparisonValueField;
            }
            set {
                this.comparisonValueField = value;
            }
        }
        
        public CustomPropertyTypedName CustomProperty {
            get {
                return this.customPropertyField;
            }
            set {
                this.customPropertyField = value;
            }
        }
        
        public IconMarkerCriteria IconMarker {
            get {
                return this.iconMarkerField;
            }
            set {
                this.iconMarkerField = value;
            }
        }
        
        public Task Task {
            get {
                return this.taskField;
            }
            set {
                this.taskField = value;
            }
        }
        
        public Name TextLabelMarkersSetName {
            get {
                return this.textLabelMarkersSetNameField;
            }
            set {
                this.textLabelMarkersSetNameField = value;
            }
        }
        
        public BelongsToBranchList BelongsToBranch {
            get {
                return this.belongsToBranchField;
            }
            set {
                this.belongsToBranchField = value;
            }
        }
        
        public TopicLocationList TopicLocation {
            get {
                return this.topicLocationField;
            }
            set {
                this.topicLocationField = value;
            }
        }
    }
}
