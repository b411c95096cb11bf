namespace MMAPclasses {
    using System.ComponentModel;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public partial class HyperlinkImage : AlternateImage {
        private uint fontField;

        private bool fontFieldSpecified;

        private HyperlinkImageMetrics defaultMetricsField;

        public HyperlinkImage() {
            this.defaultMetricsField = HyperlinkImageMetrics.Item31D214831ECB285910205F53CE162DC4;
        }

        /// <remarks/>
        [XmlAttribute]
        public uint Font {
            get {
                return this.fontField;
            }
            set {
                this.fontField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool FontSpecified {
            get {
                return this.fontFieldSpecified;
            }
            set {
                this.fontFieldSpecified = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        [DefaultValue(HyperlinkImageMetrics.Item31D214831ECB285910205F53CE162DC4)]
        public HyperlinkImageMetrics DefaultMetrics {
            get {
                return this.defaultMetricsField;
            }
            set {
                this.defaultMetricsField = value;
            }
        }
    }
}
