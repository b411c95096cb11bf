namespace MMclasses {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class font {
        
        private fontBOLD bOLDField;
        
        private bool bOLDFieldSpecified;
        
        private fontITALIC iTALICField;
        
        private bool iTALICFieldSpecified;
        
        private string nAMEField;
        
        private string sIZEField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public fontBOLD BOLD {
            get {
                return this.bOLDField;
            }
            set {
                this.bOLDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BOLDSpecified {
            get {
                return this.bOLDFieldSpecified;
            }
            set {
                this.bOLDFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public fontITALIC ITALIC {
            get {
                return this.iTALICField;
            }
            set {
                this.iTALICField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ITALICSpecified {
            get {
                return this.iTALICFieldSpecified;
            }
            set {
                this.iTALICFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string NAME {
            get {
                return this.nAMEField;
            }
            set {
                this.nAMEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string SIZE {
            get {
                return this.sIZEField;
            }
            set {
                this.sIZEField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class node {
        
        private object[] itemsField;
        
        private System.Xml.XmlElement richcontent;
        
        private string bACKGROUND_COLORField;
        
        private string cOLORField;
        
        private nodeFOLDED fOLDEDField;
        
        private bool fOLDEDFieldSpecified;
        
        private string idField;
        
        private string lINKField;
        
        private nodePOSITION pOSITIONField;
        
        private bool pOSITIONFieldSpecified;
        
        private string sTYLEField;
        
        private string tEXTField;
        
        private string cREATEDField;
        
        private string mODIFIEDField;
        
        private string hGAPField;
        
        private string vGAPField;
        
        private string vSHIFTField;
        
        private string eNCRYPTED_CONTENTField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("arrowlink", typeof(arrowlink))]
        [System.Xml.Serialization.XmlElementAttribute("cloud", typeof(cloud))]
        [System.Xml.Serialization.XmlElementAttribute("edge", typeof(edge))]
        [System.Xml.Serialization.XmlElementAttribute("font", typeof(font))]
        [System.Xml.Serialization.XmlElementAttribute("hook", typeof(hook))]
        [System.Xml.Serialization.XmlElementAttribute("icon", typeof(icon))]
        [System.Xml.Serialization.XmlElementAttribute("node", typeof(node))]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("richcontent", typeof(System.Xml.XmlElement), IsNullable=true)]
        public System.Xml.XmlElement Richcontent {
            get {
                return this.richcontent;
            }
            set {
                this.richcontent = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string BACKGROUND_COLOR {
            get {
                return this.bACKGROUND_COLORField;
            }
            set {
                this.bACKGROUND_COLORField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string COLOR {
            get {
                return this.cOLORField;
            }
            set {
                this.cOLORField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public nodeFOLDED FOLDED {
            get {
                return this.fOLDEDField;
            }
            set {
                this.fOLDEDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FOLDEDSpecified {
            get {
                return this.fOLDEDFieldSpecified;
            }
            set {
                this.fOLDEDFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="ID")]
        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LINK {
            get {
                return this.lINKField;
            }
            set {
                this.lINKField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public nodePOSITION POSITION {
            get {
                return this.pOSITIONField;
            }
            set {
                this.pOSITIONField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool POSITIONSpecified {
            get {
                return this.pOSITIONFieldSpecified;
            }
            set {
                this.pOSITIONFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string STYLE {
            get {
                return this.sTYLEField;
            }
            set {
                this.sTYLEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TEXT {
            get {
                return this.tEXTField;
            }
            set {
                this.tEXTField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string CREATED {
            get {
                return this.cREATEDField;
            }
            set {
                this.cREATEDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string MODIFIED {
            get {
                return this.mODIFIEDField;
            }
            set {
                this.mODIFIEDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string HGAP {
            get {
                return this.hGAPField;
            }
            set {
                this.hGAPField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string VGAP {
            get {
                return this.vGAPField;
            }
            set {
                this.vGAPField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string VSHIFT {
            get {
                return this.vSHIFTField;
            }
            set {
                this.vSHIFTField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ENCRYPTED_CONTENT {
            get {
                return this.eNCRYPTED_CONTENTField;
            }
            set {
                this.eNCRYPTED_CONTENTField = value;
            }
        }
    }
}
