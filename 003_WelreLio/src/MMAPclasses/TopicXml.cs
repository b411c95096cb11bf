namespace MMAPclasses
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlIncludeAttribute(typeof(____xx_x_xx___x_x_x____))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(_x_x______xxxxxx__x_))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003", IsNullable=false)]
    public class _x__xxx_xxx___x_xx_xx__ : __xxxx_xxx__x_____xxxx__ {
        private _xx_xx____x__x___x______[] topicField;
        
        [System.Xml.Serialization.XmlElementAttribute("Topic")]
        public _xx_xx____x__x___x______[] __x_x_xxxxx_xx_xxx___xx_ {
            get {
                return this.topicField;
            }
            set {
                this.topicField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003", IsNullable=false)]
    public class _x_x______xxxxxx__x_ : _x__xxx_xxx___x_xx_xx__ {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003", IsNullable=false)]
    public class _xx_xx____x__x___x______ : _xxx__x_x_xx____x_____x {
        private _x_x______xxxxxx__x_ element01Field;
        
        private ____xx_x_xx___x_x_x____ element02Field;
        
        private _xxx___xxxxxx_x_x__xx element03Field;
        
        private ____x____xxxx____x_xx element04Field;
        
        private _x_x___xx_x_x__x_[] topicViewGroupField;
        
        private _x_____xx_x_______x__xx element06Field;
        
        private _xxx______xx__xx____x__ element07Field;
        
        private _xxx_xx__xx_xx_x___xx__x element08Field;
        
        private _x_xx__x__x___xxxxxxxxx element09Field;
        
        private _xx___x__x___x__x_xxxx__ element10Field;
        
        private _x_x___xx___x___xxxxxxx_ element11Field;
        
        private _xxxxxx_xx_x_x__xxx_xxx element12Field;
        
        private _x_xxxx___x_x__x__x____x element13Field;
        
        private ___x_xxxx_x__xx__xxxxxx element14Field;
        
        private ____xx______x__xxxx_xxx element15Field;
        
        private _xx_x_xxx_x__x__x___x element16Field;
        
        private _xx__x_x_xxxxx___x_x___ element17Field;
        
        private _x___x_x__xxxxxxxxxx__x_ element18Field;
        
        private _xxxxx_xxx__x_x_xxxx_ element19Field;
        
        private ___x__x_______x_xx__x__x element20Field;
        
        private _x_xx_x_xxxx_xx_x_______ element21Field;
        
        private ___x__x_x_xxx_xxxx___x__ element22Field;
        
        private __x_xxx__xxxx_xx__xxx_x_ element23Field;
        
        private __x___xxx_____xxxx__x_x element24Field;
        
        private _x_xxx__x_xx_x_x__x_x_xx element25Field;
        
        private __xxx_x___x_xx_x__x_x_ element26Field;
        
        private ____________xxx_x_x_xxx_ element27Field;
        
        private _x_xx__xxxxx_x_x_xxxxxxx element28Field;
        
        private _x_____xx_x_xxxx__x_x_ element29Field;
        
        private _xx_xxx_xx_x_xxxx__x__x element30Field;
        
        private _x__xx_xx___x_xx_xx__x element31Field;
        
        private ___xxx__x_xxxxx____xx__x element32Field;
        
        private ___xxx__xxx_____x__x_x_ element33Field;
        
        private ____x_xxxx__x_x__xxx__xx element34Field;
        
        private _xx_xx____xx_____xx__x element35Field;
        
        private _x_x____xx_x_xxx_xxx__x_ element36Field;
        
        private _xx_x_xx_x__xxx__xx_xx_ element37Field;
        
        private _xx__x_______x_xx_x__xx element38Field;
        
        private _xx__xx_x___x_x_x___x element39Field;
        
        public _x_x______xxxxxx__x_ __x___xxx_xx_x_x_xx_xx_ {
            get {
                return this.element01Field;
            }
            set {
                this.element01Field = value;
            }
        }
        
        public ____xx_x_xx___x_x_x____ _xx_x__x_xx___x_xx__x {
            get {
                return this.element02Field;
            }
            set {
                this.element02Field = value;
            }
        }
        
        public _xxx___xxxxxx_x_x__xx __xxxx__xx_xxxxxxxxx_x_ {
            get {
                return this.element03Field;
            }
            set {
                this.element03Field = value;
            }
        }
        
        public ____x____xxxx____x_xx _x_xxxxxx__x___xxxx_x {
            get {
                return this.element04Field;
            }
            set {
                this.element04Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TopicViewGroup")]
        public _x_x___xx_x_x__x_[] _x_xx___x_xx_xxxx_x__x_x {
            get {
                return this.topicViewGroupField;
            }
            set {
                this.topicViewGroupField = value;
            }
        }
        
        public _x_____xx_x_______x__xx _xx_x__xxxxx__x__x__xxx_ {
            get {
                return this.element06Field;
            }
            set {
                this.element06Field = value;
            }
        }
        
        public _xxx______xx__xx____x__ _____xx__x__x_x__xx_x_xx {
            get {
                return this.element07Field;
            }
            set {
                this.element07Field = value;
            }
        }
        
        public _xxx_xx__xx_xx_x___xx__x _xxxxx__xx_xx___xx___xxx {
            get {
                return this.element08Field;
            }
            set {
                this.element08Field = value;
            }
        }
        
        public _x_xx__x__x___xxxxxxxxx ____x__xx____xxx__xxx_x {
            get {
                return this.element09Field;
            }
            set {
                this.element09Field = value;
            }
        }
        
        public _xx___x__x___x__x_xxxx__ _x__x___xx_x___x_xxx__xx {
            get {
                return this.element10Field;
            }
            set {
                this.element10Field = value;
            }
        }
        
        public _x_x___xx___x___xxxxxxx_ ___x_xx___xxx_______x_xx {
            get {
                return this.element11Field;
            }
            set {
                this.element11Field = value;
            }
        }
        
        public _xxxxxx_xx_x_x__xxx_xxx __x__x_x___xxxx_xxx___x_ {
            get {
                return this.element12Field;
            }
            set {
                this.element12Field = value;
            }
        }
        
        public _x_xxxx___x_x__x__x____x ___xx_x__x_xxx__xx_x__ {
            get {
                return this.element13Field;
            }
            set {
                this.element13Field = value;
            }
        }
        
        public ___x_xxxx_x__xx__xxxxxx ______xxx_xx_x__xx_xx___ {
            get {
                return this.element14Field;
            }
            set {
                this.element14Field = value;
            }
        }
        
        public ____xx______x__xxxx_xxx _x___x_xx_x_xx__x__x_x {
            get {
                return this.element15Field;
            }
            set {
                this.element15Field = value;
            }
        }
        
        public _xx_x_xxx_x__x__x___x _xx_x_xxx_xxxx_x_x___x__ {
            get {
                return this.element16Field;
            }
            set {
                this.element16Field = value;
            }
        }
        
        public _xx__x_x_xxxxx___x_x___ __xxx_x____x_xx__xx_x_xx {
            get {
                return this.element17Field;
            }
            set {
                this.element17Field = value;
            }
        }
        
        public _x___x_x__xxxxxxxxxx__x_ ___x____xxxx_xx_x__xxxx_ {
            get {
                return this.element18Field;
            }
            set {
                this.element18Field = value;
            }
        }
        
        public _xxxxx_xxx__x_x_xxxx_ __x_xxxx_xx__x____x_x_x_ {
            get {
                return this.element19Field;
            }
            set {
                this.element19Field = value;
            }
        }
        
        public ___x__x_______x_xx__x__x _x___________xxxxxxx_xx_ {
            get {
                return this.element20Field;
            }
            set {
                this.element20Field = value;
            }
        }
        
        public _x_xx_x_xxxx_xx_x_______ ____xx_____xx_x_x____x__ {
            get {
                return this.element21Field;
            }
            set {
                this.element21Field = value;
            }
        }
        
        public ___x__x_x_xxx_xxxx___x__ __x__x_xx_xxx__x_x__x___ {
            get {
                return this.element22Field;
            }
            set {
                this.element22Field = value;
            }
        }
        
        public __x_xxx__xxxx_xx__xxx_x_ __xxx__xxxx_x___x_xx__x {
            get {
                return this.element23Field;
            }
            set {
                this.element23Field = value;
            }
        }
        
        public __x___xxx_____xxxx__x_x _xxxxxx_xxx_x_x___xxx {
            get {
                return this.element24Field;
            }
            set {
                this.element24Field = value;
            }
        }
        
        public _x_xxx__x_xx_x_x__x_x_xx _x____xxxx______xx_x {
            get {
                return this.element25Field;
            }
            set {
                this.element25Field = value;
            }
        }
        
        public __xxx_x___x_xx_x__x_x_ _______x__x__x_xxx_x_xxx {
            get {
                return this.element26Field;
            }
            set {
                this.element26Field = value;
            }
        }
        
        public ____________xxx_x_x_xxx_ __x__xx____x__x__x__xxx_ {
            get {
                return this.element27Field;
            }
            set {
                this.element27Field = value;
            }
        }
        
        public _x_xx__xxxxx_x_x_xxxxxxx _x_xx__xxx__x_x___xx__x_ {
            get {
                return this.element28Field;
            }
            set {
                this.element28Field = value;
            }
        }
        
        public _x_____xx_x_xxxx__x_x_ __xx___x__xx___xxxxx_xx_ {
            get {
                return this.element29Field;
            }
            set {
                this.element29Field = value;
            }
        }
        
        public _xx_xxx_xx_x_xxxx__x__x _x_xx_x___x___x_xx___ {
            get {
                return this.element30Field;
            }
            set {
                this.element30Field = value;
            }
        }
        
        public _x__xx_xx___x_xx_xx__x _x__xxxx___xx___ {
            get {
                return this.element31Field;
            }
            set {
                this.element31Field = value;
            }
        }
        
        public ___xxx__x_xxxxx____xx__x __xx___x__x____x____xx_ {
            get {
                return this.element32Field;
            }
            set {
                this.element32Field = value;
            }
        }
        
        public ___xxx__xxx_____x__x_x_ ____x___x___xxx___xxx__x {
            get {
                return this.element33Field;
            }
            set {
                this.element33Field = value;
            }
        }
        
        public ____x_xxxx__x_x__xxx__xx _____x___xxxxx_xxxxxx___ {
            get {
                return this.element34Field;
            }
            set {
                this.element34Field = value;
            }
        }
        
        public _xx_xx____xx_____xx__x __x_x_xx_____xx_xx__xxx {
            get {
                return this.element35Field;
            }
            set {
                this.element35Field = value;
            }
        }
        
        public _x_x____xx_x_xxx_xxx__x_ _x__x_x_xxxx__x_xx__x___ {
            get {
                return this.element36Field;
            }
            set {
                this.element36Field = value;
            }
        }
        
        public _xx_x_xx_x__xxx__xx_xx_ _x___xx_x___xxxxxxx_x__ {
            get {
                return this.element37Field;
            }
            set {
                this.element37Field = value;
            }
        }
        
        public _xx__x_______x_xx_x__xx _____xx_x_x_x_xxxx_xx {
            get {
                return this.element38Field;
            }
            set {
                this.element38Field = value;
            }
        }
        
        public _xx__xx_x___x_x_x___x _x___x_xxx__xxxx___xx_ {
            get {
                return this.element39Field;
            }
            set {
                this.element39Field = value;
            }
        }
    }
}
