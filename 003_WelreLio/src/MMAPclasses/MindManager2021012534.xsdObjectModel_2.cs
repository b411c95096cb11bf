namespace MMAPclasses {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003", IsNullable=false)]
    public class _xxx__xxx_x_x__x_xxx___x : _____xxx_____x_______x_x {
        
        private _xxxxx_x_____xx_xx__xx__ item1Field;
        
        private _xx__xx_x_x_xx___xx_x__x item2Field;
        
        private _xxx__x_x_x_xx___x__x__x item3Field;
        
        private _xx__xx_x_x_xx___xx_x__x item4Field;
        
        private _____xx_xx___x__xx_xxx_ item5Field;
        
        private _xx__xx_x_x_xx___xx_x__x item6Field;
        
        private _xxxxxx_xxx_x__x__x__xxx item7Field;
        
        private _xx__xx_x_x_xx___xx_x__x item8Field;
        
        private _____xx_x______xx_x___xx item9Field;
        
        private _xx__xx_x_x_xx___xx_x__x item10Field;
        
        private _xxx__xxxxxxxx_xxxx_xx_ item11Field;
        
        private _xx__xx_x_x_xx___xx_x__x item12Field;
        
        private ___x__xx_xxxxxx___xx__x_ item13Field;
        
        private _xx__xx_x_x_xx___xx_x__x item14Field;
        
        private __xx________x___x____ item15Field;
        
        private __xxx_xx_xxxx_xx_x__xx__ item16Field;
        
        private _xx__xx_x_x_xx___xx_x__x item17Field;
        
        private __x_____xx____x_xxxxxx_x item18Field;
        
        public _xxxxx_x_____xx_xx__xx__ __xxx_xxx__x_x__x___xx_x {
            get {
                return this.item1Field;
            }
            set {
                this.item1Field = value;
            }
        }
        
        public _xx__xx_x_x_xx___xx_x__x ________x_xxxx_xx_____x {
            get {
                return this.item2Field;
            }
            set {
                this.item2Field = value;
            }
        }
        
        public _xxx__x_x_x_xx___x__x__x __xx__x_____x_x___x_x___ {
            get {
                return this.item3Field;
            }
            set {
                this.item3Field = value;
            }
        }
        
        public _xx__xx_x_x_xx___xx_x__x _x_x_xx_x___x_xxx__xx_ {
            get {
                return this.item4Field;
            }
            set {
                this.item4Field = value;
            }
        }
        
        public _____xx_xx___x__xx_xxx_ _xxxx_x__xx_xx_x__xx_x {
            get {
                return this.item5Field;
            }
            set {
                this.item5Field = value;
            }
        }
        
        public _xx__xx_x_x_xx___xx_x__x _xxxxx_xx______xx__x_xx {
            get {
                return this.item6Field;
            }
            set {
                this.item6Field = value;
            }
        }
        
        public _xxxxxx_xxx_x__x__x__xxx _x_x__x_xxxx__x__x_xxxx {
            get {
                return this.item7Field;
            }
            set {
                this.item7Field = value;
            }
        }
        
        public _xx__xx_x_x_xx___xx_x__x ___x___xx__x_x_xx____xxx {
            get {
                return this.item8Field;
            }
            set {
                this.item8Field = value;
            }
        }
        
        public _____xx_x______xx_x___xx __xxx___xx__xxxx__x__x__ {
            get {
                return this.item9Field;
            }
            set {
                this.item9Field = value;
            }
        }
        
        public _xx__xx_x_x_xx___xx_x__x _xxx_x_xxxx_xx_xx__xx_x_ {
            get {
                return this.item10Field;
            }
            set {
                this.item10Field = value;
            }
        }
        
        public _xxx__xxxxxxxx_xxxx_xx_ _xxx__x_x__xxxxxx_xx____ {
            get {
                return this.item11Field;
            }
            set {
                this.item11Field = value;
            }
        }
        
        public _xx__xx_x_x_xx___xx_x__x ______xx__xx_xxxxxx_xx__ {
            get {
                return this.item12Field;
            }
            set {
                this.item12Field = value;
            }
        }
        
        public ___x__xx_xxxxxx___xx__x_ _x_x_xx_xxx_xxxx_x__x__ {
            get {
                return this.item13Field;
            }
            set {
                this.item13Field = value;
            }
        }
        
        public _xx__xx_x_x_xx___xx_x__x _____x______x__x_x__x__ {
            get {
                return this.item14Field;
            }
            set {
                this.item14Field = value;
            }
        }
        
        public __xx________x___x____ ____xxxxxx_xxxxxxx__x_ {
            get {
                return this.item15Field;
            }
            set {
                this.item15Field = value;
            }
        }
        
        public __xxx_xx_xxxx_xx_x__xx__ __x__x_x_x___x__x___x_x {
            get {
                return this.item16Field;
            }
            set {
                this.item16Field = value;
            }
        }
        
        public _xx__xx_x_x_xx___xx_x__x _x_xx__xxx___xx_x____xx_ {
            get {
                return this.item17Field;
            }
            set {
                this.item17Field = value;
            }
        }
        
        public __x_____xx____x_xxxxxx_x __x_x__x_x_xx__x___x_x {
            get {
                return this.item18Field;
            }
            set {
                this.item18Field = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003", IsNullable=false)]
    public class _xx_xx_xx_xx_xxxx_xxx_ : _xxx__x_x_xx____x_____x {
        
        private _xx__xx_x_xx__xx_xx__x[] mapViewGroupField;
        
        private __x_____x__xx_xx__x__x_x[] topicUserSettingsField;
        
        private ____x___xxx_xxx____xx_xx item1Field;
        
        private _x__x_x___xx__xx_xx item2Field;
        
        private _xxx__xxxx__x_______xx_ item3Field;
        
        private _x__x__xx__xx_x___x_xxxx item4Field;
        
        private _xx___xx__xxx__x__x_x item5Field;
        
        private ____x___xxx_xxx____xx_xx item6Field;
        
        private ____x___xxx_xxx____xx_xx item7Field;
        
        private _x________xxxxxxxxx__ item8Field;
        
        private _xxx_x____x__xx____x__x item9Field;
        
        private __xxxxx_xxxx______x_x_xx item10Field;
        
        [System.Xml.Serialization.XmlElementAttribute("MapViewGroup")]
        public _xx__xx_x_xx__xx_xx__x[] ___xxxx___x_x_x___x_x_x {
            get {
                return this.mapViewGroupField;
            }
            set {
                this.mapViewGroupField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("TopicUserSettings")]
        public __x_____x__xx_xx__x__x_x[] _xx__xxxx__x_x_x__x____ {
            get {
                return this.topicUserSettingsField;
            }
            set {
                this.topicUserSettingsField = value;
            }
        }
        
        public ____x___xxx_xxx____xx_xx _xx_x_x___xxxxx___xx {
            get {
                return this.item1Field;
            }
            set {
                this.item1Field = value;
            }
        }
        
        public _x__x_x___xx__xx_xx _xx_x_x__x_x_x_x_xxxx_ {
            get {
                return this.item2Field;
            }
            set {
                this.item2Field = value;
            }
        }
        
        public _xxx__xxxx__x_______xx_ __x_xxx_xx_xx_____xxx___ {
            get {
                return this.item3Field;
            }
            set {
                this.item3Field = value;
            }
        }
        
        public _x__x__xx__xx_x___x_xxxx _xxx__x___xxxxxxx___xxxx {
            get {
                return this.item4Field;
            }
            set {
                this.item4Field = value;
            }
        }
        
        public _xx___xx__xxx__x__x_x _x_________xx___x_xx___ {
            get {
                return this.item5Field;
            }
            set {
                this.item5Field = value;
            }
        }
        
        public ____x___xxx_xxx____xx_xx ___x_xx_xxxxxxxx_xx_x {
            get {
                return this.item6Field;
            }
            set {
                this.item6Field = value;
            }
        }
        
        public ____x___xxx_xxx____xx_xx _x__xx__x___x_____x_ {
            get {
                return this.item7Field;
            }
            set {
                this.item7Field = value;
            }
        }
        
        public _x________xxxxxxxxx__ _x_x_x_x_x___x_xxx_x_x_ {
            get {
                return this.item8Field;
            }
            set {
                this.item8Field = value;
            }
        }
        
        public _xxx_x____x__xx____x__x _x_xx_______x__x_x_x_xx_ {
            get {
                return this.item9Field;
            }
            set {
                this.item9Field = value;
            }
        }
        
        public __xxxxx_xxxx______x_x_xx __xx_x__xxx_x__xxxx__x {
            get {
                return this.item10Field;
            }
            set {
                this.item10Field = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003", IsNullable=false)]
    public class _xx_xx_x_x_x___x__x_xx__ : _xxx__x_x_xx____x_____x {
        
        private _____x_x_x___xxx___x__x_ item1Field;
        
        private __xx__xx_x__x__xxxx_xx item2Field;
        
        private ___x_x__x_xx___xx_xxx___ item3Field;
        
        public _____x_x_x___xxx___x__x_ _x__x_xx__x_xxx_xxxxx_x_ {
            get {
                return this.item1Field;
            }
            set {
                this.item1Field = value;
            }
        }
        
        public __xx__xx_x__x__xxxx_xx __x_xx__x___x____xx__ {
            get {
                return this.item2Field;
            }
            set {
                this.item2Field = value;
            }
        }
        
        public ___x_x__x_xx___xx_xxx___ _xx___xxxxx_xxx_____x {
            get {
                return this.item3Field;
            }
            set {
                this.item3Field = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Core/2003")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Core/2003", IsNullable=false)]
    public class _xx_xxxx___xx_xxx_x_x_x {
        
        private _xx_____x_xx_x__x_xxxx_x[] clipObjectField;
        
        [System.Xml.Serialization.XmlElementAttribute("ClipObject")]
        public _xx_____x_xx_x__x_xxxx_x[] _xx___x_x_xxx___xxxx_xx {
            get {
                return this.clipObjectField;
            }
            set {
                this.clipObjectField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Core/2003")]
    public class _xx_____x_xx_x__x_xxxx_x {
        
        private _xxx__x_x_xx____x_____x item1Field;
        
        private _x__x_xx__x_x_x___xxx_x_ item2Field;
        
        private __xxxxxx___xx_x__x_xx item3Field;
        
        private uint numberField;
        
        private bool numberSpecifiedField;
        
        public _xxx__x_x_xx____x_____x _xx_x__xxx__xx_xxxx_xx__ {
            get {
                return this.item1Field;
            }
            set {
                this.item1Field = value;
            }
        }
        
        public _x__x_xx__x_x_x___xxx_x_ __x_xxx___xx_xx__x__xx {
            get {
                return this.item2Field;
            }
            set {
                this.item2Field = value;
            }
        }
        
        public __xxxxxx___xx_x__x_xx _xx_x__x__xx__xx_xxxxxxx {
            get {
                return this.item3Field;
            }
            set {
                this.item3Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint __xx_xxxxxx_x_xxxxxxx_ {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool __xxx__xx___x_xx_____xxx {
            get {
                return this.numberSpecifiedField;
            }
            set {
                this.numberSpecifiedField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Delta/2003")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Delta/2003", IsNullable=false)]
    public class _x__xxx__x_x__x_xx : __x_x_x_xxx___xx_x_x__x {
        
        private __x_x_x_xxx___xx_x_x__x[] deltaField;
        
        private string textField;
        
        [System.Xml.Serialization.XmlElementAttribute("Delta")]
        public __x_x_x_xxx___xx_x_x__x[] _xx_x__x__x__xx__x_xxx_ {
            get {
                return this.deltaField;
            }
            set {
                this.deltaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string _x___xxxxxx__xxx__xx__x_ {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Delta/2003")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(_x__xxx__x_x__x_xx))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(_xxx_xx__x_xx__x__xxxx_))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(___x__xxxxxxx_______x_xx))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(_x_x__x___xx_x___xxx_xxx))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(_xxxx__x_xxxx___xx__x))]
    public abstract class __x_x_x_xxx___xx_x_x__x {
        
        private byte[] dataField;
        
        private bool flagField;
        
        private uint numberField;
        
        private bool numberSpecifiedField;
        
        private string textField;
        
        public __x_x_x_xxx___xx_x_x__x() {
            this.flagField = false;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="base64Binary")]
        public byte[] _x_x___x___x__x_xxxxxx {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool __xxxxx_____xx__x__xx___ {
            get {
                return this.flagField;
            }
            set {
                this.flagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint _xxx_xx_x_____x_x_x_xx__ {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool _xx_xxx_x__x___xx__x___x {
            get {
                return this.numberSpecifiedField;
            }
            set {
                this.numberSpecifiedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string _x_____xxx__xxx____x {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Delta/2003")]
    public class _xxx_xx__x_xx__x__xxxx_ : __x_x_x_xxx___xx_x_x__x {
        
        private __xxxxxx___xx_x__x_xx item1Field;
        
        private _x__x_xx__x_x_x___xxx_x_ item2Field;
        
        private _____xxx_____x_______x_x item3Field;
        
        private _____xxx_____x_______x_x item4Field;
        
        public __xxxxxx___xx_x__x_xx _xxx_xxxx_x__xx_xxx_xxxx {
            get {
                return this.item1Field;
            }
            set {
                this.item1Field = value;
            }
        }
        
        public _x__x_xx__x_x_x___xxx_x_ _xxxx_x__x_x__x______xx {
            get {
                return this.item2Field;
            }
            set {
                this.item2Field = value;
            }
        }
        
        public _____xxx_____x_______x_x _x____x__x___x_xx__x_xx {
            get {
                return this.item3Field;
            }
            set {
                this.item3Field = value;
            }
        }
        
        public _____xxx_____x_______x_x _x_x__xx_x__xxx__xx__xx {
            get {
                return this.item4Field;
            }
            set {
                this.item4Field = value;
            }
        }
    }
}
