namespace MMAPclasses {
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003", IsNullable=false)]
    public class __x_xx_xx___xx_xx_xx__xx : _____xxx_____x_______x_x {
        
        private __xx_xx_x____x_x_____x__ element1Field;
        
        private __x_x_xxx_xx____x__xx___[] rootSubTopicDefaultsGroupField;
        
        private __xx_xx_x____x_x_____x__ element3Field;
        
        private __x_x_xxx_xx____x__xx___[] calloutSubTopicDefaultsGroupField;
        
        private __xx_xx_x____x_x_____x__ element5Field;
        
        private __x_x_xxx_xx____x__xx___[] labelSubTopicDefaultsGroupField;
        
        private __xx_xx_x____x_x_____x__ element7Field;
        
        private __x_x_xxx_xx____x__xx___[] orgChartSubTopicDefaultsGroupField;
        
        private _xx_x_x____x__xxx_xx__x_ element9Field;
        
        private _xxx_xxx_xx_x_x_x_x_x_x element10Field;
        
        private __xxxx_x_x_xx___xxx_x element11Field;
        
        private __x_____xx__xxx_x_x_xx_x element12Field;
        
        private ____xx_x_xx______xxxxx element13Field;
        
        private ____xx__xx_xxxxxx______x element14Field;
        
        private _x_xx_____xx__x__x__xxx element15Field;
        
        private _x__x__xx__xx_x___x_xxxx element16Field;
        
        private _x_x_x_x____xx__xxxx_xx element17Field;
        
        private __xx_x_x__xx_x_xx_x_x_x_ element18Field;
        
        private ____xx__xx_xxxxxx______x element19Field;
        
        private __x_____x_xxxx_x_[] topicNamedDefaultsGroupField;
        
        private _x_x_x__xxxx_xx_x____x_x[] relationshipNamedDefaultsGroupField;
        
        private _xx__xx___xx_x__xx___xx_[] boundaryNamedDefaultsGroupField;
        
        private _xxxx_xx_______x___x__xx element23Field;
        
        private __x_x_xxx_xx____x__xx___[] timelineSubTopicDefaultsGroupField;
        
        private __xx_xxx_xx_xx___xxxxxx_ element25Field;
        
        private __xx_xxx_xx_xx___xxxxxx_ element26Field;
        
        private _xx__xx_x_x_xx___xx_x__x element27Field;
        
        private _______xxxx_x_x_x_x____ element28Field;
        
        public __xx_xx_x____x_x_____x__ _xxxx_x___xx_xxx_x_x {
            get {
                return this.element1Field;
            }
            set {
                this.element1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("RootSubTopicDefaultsGroup")]
        public __x_x_xxx_xx____x__xx___[] RootSubTopicDefaultsGroup {
            get {
                return this.rootSubTopicDefaultsGroupField;
            }
            set {
                this.rootSubTopicDefaultsGroupField = value;
            }
        }

        public __xx_xx_x____x_x_____x__ __x__xxx__xx_x_x__x__ {
            get {
                return this.element3Field;
            }
            set {
                this.element3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("CalloutSubTopicDefaultsGroup")]
        public __x_x_xxx_xx____x__xx___[] CalloutSubTopicDefaultsGroup {
            get {
                return this.calloutSubTopicDefaultsGroupField;
            }
            set {
                this.calloutSubTopicDefaultsGroupField = value;
            }
        }
        
        public __xx_xx_x____x_x_____x__ _x__x_xx_xx____xxxxx__x {
            get {
                return this.element5Field;
            }
            set {
                this.element5Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("LabelSubTopicDefaultsGroup")]
        public __x_x_xxx_xx____x__xx___[] LabelSubTopicDefaultsGroup {
            get {
                return this.labelSubTopicDefaultsGroupField;
            }
            set {
                this.labelSubTopicDefaultsGroupField = value;
            }
        }
        
        public __xx_xx_x____x_x_____x__ ___xxx___xx___xx__x__xxx {
            get {
                return this.element7Field;
            }
            set {
                this.element7Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("OrgChartSubTopicDefaultsGroup")]
        public __x_x_xxx_xx____x__xx___[] OrgChartSubTopicDefaultsGroup {
            get {
                return this.orgChartSubTopicDefaultsGroupField;
            }
            set {
                this.orgChartSubTopicDefaultsGroupField = value;
            }
        }
        
        public _xx_x_x____x__xxx_xx__x_ _xx___x__xx__x______xx__ {
            get {
                return this.element9Field;
            }
            set {
                this.element9Field = value;
            }
        }
        
        public _xxx_xxx_xx_x_x_x_x_x_x _xxxxxxx_x__xxxx___x {
            get {
                return this.element10Field;
            }
            set {
                this.element10Field = value;
            }
        }
        
        public __xxxx_x_x_xx___xxx_x _x_____xxx__xxx______x {
            get {
                return this.element11Field;
            }
            set {
                this.element11Field = value;
            }
        }
        
        public __x_____xx__xxx_x_x_xx_x _x___x_xx_xx_x__x_xx_xx_ {
            get {
                return this.element12Field;
            }
            set {
                this.element12Field = value;
            }
        }
        
        public ____xx_x_xx______xxxxx _xxxx__xx__xxxx_xx_xxxxx {
            get {
                return this.element13Field;
            }
            set {
                this.element13Field = value;
            }
        }
        
        public ____xx__xx_xxxxxx______x _x__xxxxx_xxxxx_x_xxxxx {
            get {
                return this.element14Field;
            }
            set {
                this.element14Field = value;
            }
        }
        
        public _x_xx_____xx__x__x__xxx _x_xx__xx________xx__xx {
            get {
                return this.element15Field;
            }
            set {
                this.element15Field = value;
            }
        }
        
        public _x__x__xx__xx_x___x_xxxx _x_x___xxx_xxx___x__xx_ {
            get {
                return this.element16Field;
            }
            set {
                this.element16Field = value;
            }
        }
        
        public _x_x_x_x____xx__xxxx_xx _x___x_x___xx____x_x {
            get {
                return this.element17Field;
            }
            set {
                this.element17Field = value;
            }
        }
        
        public __xx_x_x__xx_x_xx_x_x_x_ _x_x_xxx_x_xx_xx_xx_x__x {
            get {
                return this.element18Field;
            }
            set {
                this.element18Field = value;
            }
        }
        
        public ____xx__xx_xxxxxx______x _xx___x_x__x__xx__x_x__ {
            get {
                return this.element19Field;
            }
            set {
                this.element19Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TopicNamedDefaultsGroup")]
        public __x_____x_xxxx_x_[] TopicNamedDefaultsGroup {
            get {
                return this.topicNamedDefaultsGroupField;
            }
            set {
                this.topicNamedDefaultsGroupField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("RelationshipNamedDefaultsGroup")]
        public _x_x_x__xxxx_xx_x____x_x[] RelationshipNamedDefaultsGroup {
            get {
                return this.relationshipNamedDefaultsGroupField;
            }
            set {
                this.relationshipNamedDefaultsGroupField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("BoundaryNamedDefaultsGroup")]
        public _xx__xx___xx_x__xx___xx_[] BoundaryNamedDefaultsGroup {
            get {
                return this.boundaryNamedDefaultsGroupField;
            }
            set {
                this.boundaryNamedDefaultsGroupField = value;
            }
        }
        
        public _xxxx_xx_______x___x__xx _x_xxx__xxxx_xxx____x_xx {
            get {
                return this.element23Field;
            }
            set {
                this.element23Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TimelineSubTopicDefaultsGroup")]
        public __x_x_xxx_xx____x__xx___[] TimelineSubTopicDefaultsGroup {
            get {
                return this.timelineSubTopicDefaultsGroupField;
            }
            set {
                this.timelineSubTopicDefaultsGroupField = value;
            }
        }
        
        public __xx_xxx_xx_xx___xxxxxx_ _x_xxxxxxx__x_x_x_x__x_ {
            get {
                return this.element25Field;
            }
            set {
                this.element25Field = value;
            }
        }
        
        public __xx_xxx_xx_xx___xxxxxx_ _xxx___xx_xxxxxx_____x_x {
            get {
                return this.element26Field;
            }
            set {
                this.element26Field = value;
            }
        }
        
        public _xx__xx_x_x_xx___xx_x__x _xx__xx_xxxx_x___x___xxx {
            get {
                return this.element27Field;
            }
            set {
                this.element27Field = value;
            }
        }
        
        public _______xxxx_x_x_x_x____ ___xxxxx_xxx_____xx__x_x {
            get {
                return this.element28Field;
            }
            set {
                this.element28Field = value;
            }
        }
    }
}
