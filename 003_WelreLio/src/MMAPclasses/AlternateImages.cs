namespace MMAPclasses {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class AlternateImages : PseudoTopic {
        private AlternateImage[] alternateImageField;

        private uint countField;

        private string listAbbreviationField;

        /// <remarks/>
        [XmlElement("AlternateImage")]
        public AlternateImage[] AlternateImage {
            get {
                return this.alternateImageField;
            }
            set {
                this.alternateImageField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public uint Count {
            get {
                return this.countField;
            }
            set {
                this.countField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public string ListAbbreviation {
            get {
                return this.listAbbreviationField;
            }
            set {
                this.listAbbreviationField = value;
            }
        }
    }
}
