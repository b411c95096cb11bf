namespace MMAPclasses {
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class NamedTopicFilterGroup : NamedGroup {
        
        private MarkerCriteriaGroup markerCriteriaGroupField;
        
        private TaskCriteriaGroup taskCriteriaGroupField;
        
        private ReviewCriteriaGroup reviewCriteriaGroupField;
        
        private MatchCriteria matchCriteriaField;
        
        private NamedStyleCriteriaGroup namedStyleCriteriaGroupField;
        
        private CustomPropertyCriteriaGroup customPropertyCriteriaGroupField;
        
        public MarkerCriteriaGroup MarkerCriteriaGroup {
            get {
                return this.markerCriteriaGroupField;
            }
            set {
                this.markerCriteriaGroupField = value;
            }
        }
        
        public TaskCriteriaGroup TaskCriteriaGroup {
            get {
                return this.taskCriteriaGroupField;
            }
            set {
                this.taskCriteriaGroupField = value;
            }
        }
        
        public ReviewCriteriaGroup ReviewCriteriaGroup {
            get {
                return this.reviewCriteriaGroupField;
            }
            set {
                this.reviewCriteriaGroupField = value;
            }
        }
        
        public MatchCriteria MatchCriteria {
            get {
                return this.matchCriteriaField;
            }
            set {
                this.matchCriteriaField = value;
            }
        }
        
        public NamedStyleCriteriaGroup NamedStyleCriteriaGroup {
            get {
                return this.namedStyleCriteriaGroupField;
            }
            set {
                this.namedStyleCriteriaGroupField = value;
            }
        }
        
        public CustomPropertyCriteriaGroup CustomPropertyCriteriaGroup {
            get {
                return this.customPropertyCriteriaGroupField;
            }
            set {
                this.customPropertyCriteriaGroupField = value;
            }
        }
    }
}
