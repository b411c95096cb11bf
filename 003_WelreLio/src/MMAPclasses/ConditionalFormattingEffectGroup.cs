namespace MMAPclasses {
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ConditionalFormattingEffectGroup : Group {
        
        private Id idField;
        
        private ConditionalFormattingEffectType effectTypeField;
        
        private Color colorField;
        
        private Shape shapeField;
        
        private FontSettings fontField;
        
        private OptionalIconMarker iconMarkerField;
        
        private Name nameField;
        
        private OptionalTextLabel textLabelField;
        
        private OptionalTaskPriority taskPriorityField;
        
        private OptionalTaskDate taskDateField;
        
        private OptionalTaskPercentage taskPercentageField;
        
        private CustomTopicShape customTopicShapeField;
        
        private Id ruleIdField;
        
        private OptionalCustomProperty customPropertyDataField;
        
        private OptionalTaskResources taskResourceField;
        
        public Id Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public ConditionalFormattingEffectType EffectType {
            get {
                return this.effectTypeField;
            }
            set {
                this.effectTypeField = value;
            }
        }
        
        public Color Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        public Shape Shape {
            get {
                return this.shapeField;
            }
            set {
                this.shapeField = value;
            }
        }
        
        public FontSettings Font {
            get {
                return this.fontField;
            }
            set {
                this.fontField = value;
            }
        }
        
        public OptionalIconMarker IconMarker {
            get {
                return this.iconMarkerField;
            }
            set {
                this.iconMarkerField = value;
            }
        }
        
        public Name Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public OptionalTextLabel TextLabel {
            get {
                return this.textLabelField;
            }
            set {
                this.textLabelField = value;
            }
        }
        
        public OptionalTaskPriority TaskPriority {
            get {
                return this.taskPriorityField;
            }
            set {
                this.taskPriorityField = value;
            }
        }
        
        public OptionalTaskDate TaskDate {
            get {
                return this.taskDateField;
            }
            set {
                this.taskDateField = value;
            }
        }
        
        public OptionalTaskPercentage TaskPercentage {
            get {
                return this.taskPercentageField;
            }
            set {
                this.taskPercentageField = value;
            }
        }
        
        public CustomTopicShape CustomTopicShape {
            get {
                return this.customTopicShapeField;
            }
            set {
                this.customTopicShapeField = value;
            }
        }
        
        public Id RuleId {
            get {
                return this.ruleIdField;
            }
            set {
                this.ruleIdField = value;
            }
        }
        
        public OptionalCustomProperty CustomPropertyData {
            get {
                return this.customPropertyDataField;
            }
            set {
                this.customPropertyDataField = value;
            }
        }
        
        public OptionalTaskResources TaskResource {
            get {
                return this.taskResourceField;
            }
            set {
                this.taskResourceField = value;
            }
        }
    }
}
