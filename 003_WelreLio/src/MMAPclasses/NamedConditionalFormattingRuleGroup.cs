namespace MMAPclasses {
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class NamedConditionalFormattingRuleGroup : NamedGroup {
        
        private Enabled enabledField;
        
        private ConditionalFormattingTriggersGroup triggersGroupField;
        
        private ConditionalFormattingEffectsGroup effectsGroupField;
        
        private ConditionalFormattingOverrideSettings overrideSettingsField;
        
        private ConditionalFormattingTopicsAutoSelectionSettings autoSelectionSettingsField;
        
        public Enabled Enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
            }
        }
        
        public ConditionalFormattingTriggersGroup TriggersGroup {
            get {
                return this.triggersGroupField;
            }
            set {
                this.triggersGroupField = value;
            }
        }
        
        public ConditionalFormattingEffectsGroup EffectsGroup {
            get {
                return this.effectsGroupField;
            }
            set {
                this.effectsGroupField = value;
            }
        }
        
        public ConditionalFormattingOverrideSettings OverrideSettings {
            get {
                return this.overrideSettingsField;
            }
            set {
                this.overrideSettingsField = value;
            }
        }
        
        public ConditionalFormattingTopicsAutoSelectionSettings AutoSelectionSettings {
            get {
                return this.autoSelectionSettingsField;
            }
            set {
                this.autoSelectionSettingsField = value;
            }
        }
    }
}
