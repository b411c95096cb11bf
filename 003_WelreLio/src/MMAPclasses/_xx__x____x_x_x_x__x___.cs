namespace MMAPclasses {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003", IsNullable=false)]
    public class _xx__x____x_x_x_x__x___ : _xxx__x_x_xx____x_____x {
        
        private _x_x_____xx_xx____x_[] connectionGroupField;
        
        private ____xx_x_xx___x_x_x____ element2Field;
        
        private _xxxx_x__xx_x____x_x_x_[] relationshipViewGroupField;
        
        private _xxx______xx__xx____x__ element4Field;
        
        private _xxx_x_______xx_xxx_xxxx element5Field;
        
        private ___x_xxxxxx__x__x__xx__ element6Field;
        
        private _x_xxxx_x____x__xx_xxxx_ element7Field;
        
        private ___xxx__x_xxxxx____xx__x element8Field;
        
        private ___xxx__xxx_____x__x_x_ element9Field;
        
        [System.Xml.Serialization.XmlElementAttribute("ConnectionGroup")]
        public _x_x_____xx_xx____x_[] ConnectionGroup {
            get {
                return this.connectionGroupField;
            }
            set {
                this.connectionGroupField = value;
            }
        }
        
        public ____xx_x_xx___x_x_x____ __x_xx__xx_x_xxx_xxx__x_ {
            get {
                return this.element2Field;
            }
            set {
                this.element2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("RelationshipViewGroup")]
        public _xxxx_x__xx_x____x_x_x_[] RelationshipViewGroup {
            get {
                return this.relationshipViewGroupField;
            }
            set {
                this.relationshipViewGroupField = value;
            }
        }
        
        public _xxx______xx__xx____x__ _xx__x_____x_xxxxxxx__xx {
            get {
                return this.element4Field;
            }
            set {
                this.element4Field = value;
            }
        }

        public _xxx_x_______xx_xxx_xxxx _x_x____x_xx__x___xx___x {
            get {
                return this.element5Field;
            }
            set {
                this.element5Field = value;
            }
        }
        
        public ___x_xxxxxx__x__x__xx__ _x_xx___x_xx_____x_x {
            get {
                return this.element6Field;
            }
            set {
                this.element6Field = value;
            }
        }
        
        public _x_xxxx_x____x__xx_xxxx_ _x_xxxxxx___x_xxxx_x__x_ {
            get {
                return this.element7Field;
            }
            set {
                this.element7Field = value;
            }
        }
        
        public ___xxx__x_xxxxx____xx__x _x_xx__xxx____x___xx__ {
            get {
                return this.element8Field;
            }
            set {
                this.element8Field = value;
            }
        }
        
        public ___xxx__xxx_____x__x_x_ _xx_x__xxxx__xx_x_x__xx_ {
            get {
                return this.element9Field;
            }
            set {
                this.element9Field = value;
            }
        }
    }
}
