namespace MMAPclasses {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicAlternateFloatingTopics))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CalloutFloatingTopicAlternateFloatingTopics))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LabelFloatingTopicAlternateFloatingTopics))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SubTopicAlternateFloatingTopics))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public abstract partial class AlternateFloatingTopics : AlternateImage {

        private float metricsField;

        private bool repositionField;

        private float minMetricsField;

        private bool minRepositionField;

        private float maxMetricsField;

        private bool maxRepositionField;

        private float mixinMetricsField;

        private bool mixinRepositionField;

        private float maxiMetricsField;

        private bool maxiRepositionField;

        private float startMetricsField;

        private bool startRepositionField;

        private float finishMetricsField;

        private bool finishRepositionField;

        private float leftMetricsField;

        private bool leftRepositionField;

        /// <remarks/>
        [XmlAttribute]
        public float Metrics1 {
            get {
                return this.metricsField;
            }
            set {
                this.metricsField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool Metrics1Reposition {
            get {
                return this.repositionField;
            }
            set {
                this.repositionField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public float MinMetrics {
            get {
                return this.minMetricsField;
            }
            set {
                this.minMetricsField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool MinReposition {
            get {
                return this.minRepositionField;
            }
            set {
                this.minRepositionField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public float MaxMetrics {
            get {
                return this.maxMetricsField;
            }
            set {
                this.maxMetricsField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool MaxReposition {
            get {
                return this.maxRepositionField;
            }
            set {
                this.maxRepositionField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public float MixinMetrics {
            get {
                return this.mixinMetricsField;
            }
            set {
                this.mixinMetricsField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool MixinReposition {
            get {
                return this.mixinRepositionField;
            }
            set {
                this.mixinRepositionField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public float MaxiMetrics {
            get {
                return this.maxiMetricsField;
            }
            set {
                this.maxiMetricsField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool MaxiReposition {
            get {
                return this.maxiRepositionField;
            }
            set {
                this.maxiRepositionField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public float StartMetrics {
            get {
                return this.startMetricsField;
            }
            set {
                this.startMetricsField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool StartReposition {
            get {
                return this.startRepositionField;
            }
            set {
                this.startRepositionField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public float FinishMetrics {
            get {
                return this.finishMetricsField;
            }
            set {
                this.finishMetricsField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool FinishReposition {
            get {
                return this.finishRepositionField;
            }
            set {
                this.finishRepositionField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public float LeftMetrics {
            get {
                return this.leftMetricsField;
            }
            set {
                this.leftMetricsField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool LeftReposition {
            get {
                return this.leftRepositionField;
            }
            set {
                this.leftRepositionField = value;
            }
        }
    }
}
