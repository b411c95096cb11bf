namespace MMAPclasses
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class NamedRuleGroups : DocumentObject {

        private NamedRuleGroup[] namedRuleGroupField;

        [System.Xml.Serialization.XmlElementAttribute("NamedRuleGroup")]
        public NamedRuleGroup[] NamedRuleGroup {
            get {
                return this.namedRuleGroupField;
            }
            set {
                this.namedRuleGroupField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class NamedRuleGroup : RuleGroupBase {

        private RuleName nameField;

        private Triggers triggersField;

        private RuleActions actionsField;

        private RuleScope scopeField;

        private RuleSchedule scheduleField;

        public RuleName Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        public Triggers Triggers {
            get {
                return this.triggersField;
            }
            set {
                this.triggersField = value;
            }
        }

        public RuleActions Actions {
            get {
                return this.actionsField;
            }
            set {
                this.actionsField = value;
            }
        }

        public RuleScope Scope {
            get {
                return this.scopeField;
            }
            set {
                this.scopeField = value;
            }
        }

        public RuleSchedule Schedule {
            get {
                return this.scheduleField;
            }
            set {
                this.scheduleField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class Triggers : DocumentObject
    {

        private TriggerOperator operatorField;

        private TriggerGroup[] triggerGroupField;

        public TriggerOperator Operator {
            get {
                return this.operatorField;
            }
            set {
                this.operatorField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("TriggerGroup")]
        public TriggerGroup[] TriggerGroup {
            get {
                return this.triggerGroupField;
            }
            set {
                this.triggerGroupField = value;
            }
        }
    }
}
