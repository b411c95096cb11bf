namespace MMAPclasses {
    using System;
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class ____x_xx____x_xxx : ___x___x______xx__x__x {
        
        private ____x_xxx__xx_x_x__x__x_ _x___xxxxx____xx__xx;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(____x_xxx__xx_x_x__x__x_._x____xxx_xx_x_x_x___xxx)]
        public ____x_xxx__xx_x_x__x__x_ ______xx___x___xx____x_ {
            get {
                return this._x___xxxxx____xx__xx;
            }
            set {
                this._x___xxxxx____xx__xx = value;
            }
        }

        public ____x_xx____x_xxx() {
            this._x___xxxxx____xx__xx = ____x_xxx__xx_x_x__x__x_._x____xxx_xx_x_x_x___xxx;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class _xx___xx__xxx__x__x_x : ___x___x______xx__x__x {
        
        private bool ____xx_x___x____x_xx__x_;
        
        private bool ___xx_xxx______xxx_x_x__;
        
        private bool _x__x__x_xx_xxx_xx__;
        
        private _x_xxxx_xxx__x_xxxx __xxxxxxx__xx_x_xxxxx___;
        
        private bool _x___x_xxx__x_xx___x;
        
        private uint _x_x_xx________xx_x_x___;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool __x__x_x____xxxxx____xx_ {
            get {
                return this.____xx_x___x____x_xx__x_;
            }
            set {
                this.____xx_x___x____x_xx__x_ = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool _xxx_xxxxx_xxx___x__x_x {
            get {
                return this.___xx_xxx______xxx_x_x__;
            }
            set {
                this.___xx_xxx______xxx_x_x__ = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool _x_xx_xx__xx_xx__xxx___ {
            get {
                return this._x__x__x_xx_xxx_xx__;
            }
            set {
                this._x__x__x_xx_xxx_xx__ = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(_x_xxxx_xxx__x_xxxx._x__x_xx_xx_xx_xxxx_xxx)]
        public _x_xxxx_xxx__x_xxxx _x__x_x__xxx_x__x__xx_xx {
            get {
                return this.__xxxxxxx__xx_x_xxxxx___;
            }
            set {
                this.__xxxxxxx__xx_x_xxxxx___ = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ___xx__x_x___xxxx__x_x_x {
            get {
                return this._x___x_xxx__x_xx___x;
            }
            set {
                this._x___x_xxx__x_xx___x = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(uint), "60")]
        public uint _x_____xxx__x___x_xx_x__ {
            get {
                return this._x_x_xx________xx_x_x___;
            }
            set {
                this._x_x_xx________xx_x_x___ = value;
            }
        }

        public _xx___xx__xxx__x__x_x() {
            this.____xx_x___x____x_xx__x_ = true;
            this.___xx_xxx______xxx_x_x__ = true;
            this._x__x__x_xx_xxx_xx__ = true;
            this.__xxxxxxx__xx_x_xxxxx___ = _x_xxxx_xxx__x_xxxx._x__x_xx_xx_xx_xxxx_xxx;
            this._x___x_xxx__x_xx___x = true;
            this._x_x_xx________xx_x_x___ = 60;

        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class ____xxx_xx__x_xx_xxx_ : ___x___x______xx__x__x {
        
        private bool _xxx_xxx_x_x_xx_x_______;
        
        private bool ____x_x_x___xxxxxxxx___;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool _x__x_x_x__x_xx_xx__x_xx {
            get {
                return this._xxx_xxx_x_x_xx_x_______;
            }
            set {
                this._xxx_xxx_x_x_xx_x_______ = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool __x_xxxxxxxxx_xxxx____x {
            get {
                return this.____x_x_x___xxxxxxxx___;
            }
            set {
                this.____x_x_x___xxxxxxxx___ = value;
            }
        }

        public ____xxx_xx__x_xx_xxx_() {
            this._xxx_xxx_x_x_xx_x_______ = true;
            this.____x_x_x___xxxxxxxx___ = true;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class _xxx__xxxx__x_______xx_ : ___x___x______xx__x__x {
        
        private bool _xx_x____x_x__xx___x__x_;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool _xx_x___xxx__xx_x__xx__x {
            get {
                return this._xx_x____x_x__xx___x__x_;
            }
            set {
                this._xx_x____x_x__xx___x__x_ = value;
            }
        }

        public _xxx__xxxx__x_______xx_() {
            this._xx_x____x_x__xx___x__x_ = true;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class _x_xx_x___xx___xxx___x : ___x___x______xx__x__x {
        
        private _xx_x___x_xx__xxxx_xxx_ ___xx______x_xxx___x___x;
        
        [System.Xml.Serialization.XmlAttributeAttribute("ViewContext")]
        [System.ComponentModel.DefaultValueAttribute(_xx_x___x_xx__xxxx_xxx_._x_x__x___x_x__x_____x_)]
        public _xx_x___x_xx__xxxx_xxx_ _xxxx_x_xxx__x_xxxxx__x_ {
            get {
                return this.___xx______x_xxx___x___x;
            }
            set {
                this.___xx______x_xxx___x___x = value;
            }
        }

        public _x_xx_x___xx___xxx___x() {
            this.___xx______x_xxx___x___x = _xx_x___x_xx__xxxx_xxx_._x_x__x___x_x__x_____x_;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class __xxx_xx__x____xx__xx__ : ___x___x______xx__x__x {
        
        private string _xx_x_____x_x__x_xx___;
        
        [System.Xml.Serialization.XmlAttributeAttribute("DocumentPath")]
        public string ___x_x__x___x___xx_xxxxx {
            get {
                return this._xx_x_____x_x__x_xx___;
            }
            set {
                this._xx_x_____x_x__x_xx___ = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class __xx_x_____xxx_xxxx___ : ___x___x______xx__x__x {
        
        private bool _____xx_xx_x_______;
        
        private bool __x____xx__xxx_xx_xxxxxx;
        
        private bool __xxxxxx___xx_______;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool __x_xx_x_x_xxx_xxx_x_xx_ {
            get {
                return this._____xx_xx_x_______;
            }
            set {
                this._____xx_xx_x_______ = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool ______xxx__x____x_xxx_x {
            get {
                return this.__x____xx__xxx_xx_xxxxxx;
            }
            set {
                this.__x____xx__xxx_xx_xxxxxx = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool _xxx__x_x_x_x_x______x_x {
            get {
                return this.__xxxxxx___xx_______;
            }
            set {
                this.__xxxxxx___xx_______ = value;
            }
        }

        public __xx_x_____xxx_xxxx___() {
            this._____xx_xx_x_______ = false;
            this.__x____xx__xxx_xx_xxxxxx = false;
            this.__xxxxxx___xx_______ = false;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class _xxx___xxx_x_xx_x__x_x_ : ___x___x______xx__x__x {
        
        private bool _x__xxxxx_______x____x__;
        
        private bool __x_xxx_x_xxx___x__xx___;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool _____xx_xxx_xxxx_x_xxx {
            get {
                return this._x__xxxxx_______x____x__;
            }
            set {
                this._x__xxxxx_______x____x__ = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool _xx_x____xx_____x_____x {
            get {
                return this.__x_xxx_x_xxx___x__xx___;
            }
            set {
                this.__x_xxx_x_xxx___x__xx___ = value;
            }
        }

        public _xxx___xxx_x_xx_x__x_x_() {
            this._x__xxxxx_______x____x__ = true;
            this.__x_xxx_x_xxx___x__xx___ = false;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class _xx_x__xxx_x__x_x__x : ___x___x______xx__x__x {
        
        private float __xxxxx_xx_xx__x_x_x_x_;
        
        private bool _x___x_x__xx_x__x__xxxxx;
        
        private float __xx__x__xx_x____xx____x;
        
        private bool __xx__x_x___x_x___xx___x;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float _xxx__xx__xxx____xxxxxxx {
            get {
                return this.__xxxxx_xx_xx__x_x_x_x_;
            }
            set {
                this.__xxxxx_xx_xx__x_x_x_x_ = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool _x_x__xx______x_x_x_xx__ {
            get {
                return this._x___x_x__xx_x__x__xxxxx;
            }
            set {
                this._x___x_x__xx_x__x__xxxxx = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float __x__x_xxxxxx_xx_x_x__x_ {
            get {
                return this.__xx__x__xx_x____xx____x;
            }
            set {
                this.__xx__x__xx_x____xx____x = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool _x_xxxx_xx_xx_xxx_xx_xx_ {
            get {
                return this.__xx__x_x___x_x___xx___x;
            }
            set {
                this.__xx__x_x___x_x___xx___x = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class _x__x_x___xx__xx_xx : ___x___x______xx__x__x {
        
        private bool __xx_x__x___xx_x;
        
        private bool ____x_xxx__xx__xxx_xx___;
        
        private string _xx__xxx____x_xx__x_x_x;
        
        private string __xxxxxx____x__xx;
        
        private string ___xx____x_____xxxx__x_;
        
        private string __xxx_xx_xx_x_____x___xx;
        
        private string _xx_xxx_xxxxx_xx_x___x__;
        
        private string _____x______xx_xx__xx_x_;
        
        private _x__xx__x_xx_xxxx_____x_ _xx__xxxx_x__xx_xx_xx_x_;
        
        private uint _xxxxx_xxxx_x_xxx_xx__x;
        
        private bool _x____x_x_x_xxxxxxx_xx__;
        
        private float __x_xx_xxx__x_xxx__x_x;
        
        private float ___x_x_x______xx_x__x;
        
        private _xxxxxx__xx____x_xxxx_ ____xxxx_x_____xxx_x_xxx;
        
        private float _x__xx_____x______xxx___;
        
        private _x_xx__x_xx___xxx_xxx_x_ ____x_x_xx_xx___xx_xxx_;
        
        private uint _xx_xxxx_xx_x___x____xx;
        
        private _x__xx_xxxxxxxx____ _x_xx___xx__xxxx_xxx_xx_;
        
        private __xxxxxx_xx_xx__x_xx_x__ _x__x_xx___xx__x_xx__xx;
        
        private bool _xx_x_x___xx_x_xx____xx_;
        
        private bool ____xxx__xxx___xx__;
        
        private bool _x__x__xxxx_xxxx_xxx____;
        
        private string __xx_xx__x_xxxxx_xx____;
        
        private string ____x__x_xxxxx___x__x__x;
        
        private _x_x_xx_x_x_x_x_xx_x_ _xx__x_____xx___xxxx_x_x;
        
        private bool __x__________xx__xxx__x_;
        
        private bool __xxxxxx__x___x_xxxxxx_;
        
        private bool __x_xxxxx__x_xx__x__xx_x;
        
        private bool ___xx_x______x_xx_x_x;
        
        private bool _x_x_x___xx_x____x_xx__;
        
        private bool _x_x_x_x__x_x______x____;
        
        private _xx_x___x_xx_x_xxx__x___ _xxxx_xx_x_x_xxxx___xxx_;
        
        private ___xxx___x_x__xx_x_x_xx _xx_xx__xx_xxx_x__x_x_;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool ____xxx_x_____xx______xx {
            get {
                return this.__xx_x__x___xx_x;
            }
            set {
                this.__xx_x__x___xx_x = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool _xxx__x_xxxx_____xxxxx_ {
            get {
                return this.____x_xxx__xx__xxx_xx___;
            }
            set {
                this.____x_xxx__xx__xxx_xx___ = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string _x____xxxxx__x_x_x_xx_x_ {
            get {
                return this._xx__xxx____x_xx__x_x_x;
            }
            set {
                this._xx__xxx____x_xx__x_x_x = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ____x____x__x_xxxxxxx_x_ {
            get {
                return this.__xxxxxx____x__xx;
            }
            set {
                this.__xxxxxx____x__xx = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string _x_x__xx____xx__xxx_x {
            get {
                return this.___xx____x_____xxxx__x_;
            }
            set {
                this.___xx____x_____xxxx__x_ = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string _x_x_xxx_xxx____xx___xxx {
            get {
                return this.__xxx_xx_xx_x_____x___xx;
            }
            set {
                this.__xxx_xx_xx_x_____x___xx = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string _x_____x_x__x__xx__xxxxx {
            get {
                return this._xx_xxx_xxxxx_xx_x___x__;
            }
            set {
                this._xx_xxx_xxxxx_xx_x___x__ = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string _x_xx____x_____xx_xx_xx {
            get {
                return this._____x______xx_xx__xx_x_;
            }
            set {
                this._____x______xx_xx__xx_x_ = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(_x__xx__x_xx_xxxx_____x_._xx_xx_x____xx___x_x_)]
        public _x__xx__x_xx_xxxx_____x_ _x__xxxx__x_xxxx_xx__ {
            get {
                return this._xx__xxxx_x__xx_xx_xx_x_;
            }
            set {
                this._xx__xxxx_x__xx_xx_xx_x_ = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(uint), "1")]
        public uint _x__xxxx__xx______x__x {
            get {
                return this._xxxxx_xxxx_x_xxx_xx__x;
            }
            set {
                this._xxxxx_xxxx_x_xxx_xx__x = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool _x_x____x____xxx___xxx {
            get {
                return this._x____x_x_x_xxxxxxx_xx__;
            }
            set {
                this._x____x_x_x_xxxxxxx_xx__ = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(float), "8.5")]
        public float ___xxx__x_x_x_xxx_xx_xx_ {
            get {
                return this.__x_xx_xxx__x_xxx__x_x;
            }
            set {
                this.__x_xx_xxx__x_xxx__x_x = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(float), "11")]
        public float _xx_x___xxxxxx____x__xx {
            get {
                return this.___x_x_x______xx_x__x;
            }
            set {
                this.___x_x_x______xx_x__x = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(_xxxxxx__xx____x_xxxx_._______x_x____xx_xx__)]
        public _xxxxxx__xx____x_xxxx_ _xxx_x__xx_xxxxxxx___xx {
            get {
                return this.____xxxx_x_____xxx_x_xxx;
            }
            set {
                this.____xxxx_x_____xxx_x_xxx = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(float), "0")]
        public float _xxxxx_xx_x_xx_xxxxxx__x {
            get {
                return this._x__xx_____x______xxx___;
            }
            set {
                this._x__xx_____x______xxx___ = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(_x_xx__x_xx___xxx_xxx_x_.__x_xx_xx___x_xx__x__x_x)]
        public _x_xx__x_xx___xxx_xxx_x_ __xx_x__x_xxx___x_x____ {
            get {
                return this.____x_x_xx_xx___xx_xxx_;
            }
            set {
                this.____x_x_xx_xx___xx_xxx_ = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(typeof(uint), "100")]
        public uint _xxx_x_xxx_xxxxx___xx_x_ {
            get {
                return this._xx_xxxx_xx_x___x____xx;
            }
            set {
                this._xx_xxxx_xx_x___x____xx = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(_x__xx_xxxxxxxx____._x__xxx_____x________xx_)]
        public _x__xx_xxxxxxxx____ ___x__xx__x_xx___xx_xx_ {
            get {
                return this._x_xx___xx__xxxx_xxx_xx_;
            }
            set {
                this._x_xx___xx__xxxx_xxx_xx_ = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(__xxxxxx_xx_xx__x_xx_x__._x_x__x_x_x____x__xxxxx_)]
        public __xxxxxx_xx_xx__x_xx_x__ _xxx_x__x_x_xxx_xxx___ {
            get {
                return this._x__x_xx___xx__x_xx__xx;
            }
            set {
                this._x__x_xx___xx__x_xx__xx = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool ___xxxx__xx__xx_xxx___ {
            get {
                return this._xx_x_x___xx_x_xx____xx_;
            }
            set {
                this._xx_x_x___xx_x_xx____xx_ = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool _xx_x___x_x__x_x__x__x_x {
            get {
                return this.____xxx__xxx___xx__;
            }
            set {
                this.____xxx__xxx___xx__ = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool _x__xxx_____x_xx___xx {
            get {
                return this._x__x__xxxx_xxxx_xxx____;
            }
            set {
                this._x__x__xxxx_xxxx_xxx____ = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string _x___xxxx___x_xxxx_x__x {
            get {
                return this.__xx_xx__x_xxxxx_xx____;
            }
            set {
                this.__xx_xx__x_xxxxx_xx____ = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string __x__xx__x_x__xxxxx___ {
            get {
                return this.____x__x_xxxxx___x__x__x;
            }
            set {
                this.____x__x_xxxxx___x__x__x = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(_x_x_xx_x_x_x_x_xx_x_.__xxx_x__x___x_xx_xxxx__)]
        public _x_x_xx_x_x_x_x_xx_x_ _x__x_xxxx_x__xxx__x_ {
            get {
                return this._xx__x_____xx___xxxx_x_x;
            }
            set {
                this._xx__x_____xx___xxxx_x_x = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool _xxxxxxx___xx__x_xxxx_x_ {
            get {
                return this.__x__________xx__xxx__x_;
            }
            set {
                this.__x__________xx__xxx__x_ = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool _xx_x___x__x_x__xx_xxx__ {
            get {
                return this.__xxxxxx__x___x_xxxxxx_;
            }
            set {
                this.__xxxxxx__x___x_xxxxxx_ = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool __x_x_x__x______x___xxx {
            get {
                return this.__x_xxxxx__x_xx__x__xx_x;
            }
            set {
                this.__x_xxxxx__x_xx__x__xx_x = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool _xxx_xxx_______xx__xxx {
            get {
                return this.___xx_x______x_xx_x_x;
            }
            set {
                this.___xx_x______x_xx_x_x = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool _x_______xxx___x_xxxxx_ {
            get {
                return this._x_x_x___xx_x____x_xx__;
            }
            set {
                this._x_x_x___xx_x____x_xx__ = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool ___x_x________x_xxx_x {
            get {
                return this._x_x_x_x__x_x______x____;
            }
            set {
                this._x_x_x_x__x_x______x____ = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(_xx_x___x_xx_x_xxx__x___._xxx__x_x_xx_xxxxxx_xx__)]
        public _xx_x___x_xx_x_xxx__x___ ____xxx_x__xxxx__xxx_ {
            get {
                return this._xxxx_xx_x_x_xxxx___xxx_;
            }
            set {
                this._xxxx_xx_x_x_xxxx___xxx_ = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(___xxx___x_x__xx_x_x_xx._xx_xx_xxxxx_xxx_xxxx_)]
        public ___xxx___x_x__xx_x_x_xx _____x_xx_x_x___xx__xx__ {
            get {
                return this._xx_xx__xx_xxx_x__x_x_;
            }
            set {
                this._xx_xx__xx_xxx_x__x_x_ = value;
            }
        }

        public _x__x_x___xx__xx_xx() {
            this.__xx_x__x___xx_x = true;
            this.____x_xxx__xx__xxx_xx___ = true;
            this._xx__xxxx_x__xx_xx_xx_x_ = _x__xx__x_xx_xxxx_____x_._xx_xx_x____xx___x_x_;
            this._xxxxx_xxxx_x_xxx_xx__x = 1;
            this._x____x_x_x_xxxxxxx_xx__ = true;
            this.__x_xx_xxx__x_xxx__x_x = 8.5F;
            this.___x_x_x______xx_x__x = 11F;
            this.____xxxx_x_____xxx_x_xxx = _xxxxxx__xx____x_xxxx_._______x_x____xx_xx__;
            this._x__xx_____x______xxx___ = 0F;
            this.____x_x_xx_xx___xx_xxx_ = _x_xx__x_xx___xxx_xxx_x_.__x_xx_xx___x_xx__x__x_x;
            this._xx_xxxx_xx_x___x____xx = 100;
            this._x_xx___xx__xxxx_xxx_xx_ = _x__xx_xxxxxxxx____._x__xxx_____x________xx_;
            this._x__x_xx___xx__x_xx__xx = __xxxxxx_xx_xx__x_xx_x__._x_x__x_x_x____x__xxxxx_;
            this._xx_x_x___xx_x_xx____xx_ = false;
            this.____xxx__xxx___xx__ = false;
            this._x__x__xxxx_xxxx_xxx____ = false;
            this._xx__x_____xx___xxxx_x_x = _x_x_xx_x_x_x_x_xx_x_.__xxx_x__x___x_xx_xxxx__;
            this.__x__________xx__xxx__x_ = false;
            this.__xxxxxx__x___x_xxxxxx_ = false;
            this.__x_xxxxx__x_xx__x__xx_x = false;
            this.___xx_x______x_xx_x_x = false;
            this._x_x_x___xx_x____x_xx__ = false;
            this._x_x_x_x__x_x______x____ = false;
            this._xxxx_xx_x_x_xxxx___xxx_ = _xx_x___x_xx_x_xxx__x___._xxx__x_x_xx_xxxxxx_xx__;
            this._xx_xx__xx_xxx_x__x_x_ = ___xxx___x_x__xx_x_x_xx._xx_xx_xxxxx_xxx_xxxx_;
        }
    }
}
