namespace MMAPclasses {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class _x___xxxxxx_x____x_xxxxx : ___x___x______xx__x__x {
        
        private __xx__xxx__x_xxxxx_x_xx_ firstStateField;
        
        private __xx__xxx__x_xxxxx_x_xx_ secondStateField;
        
        private _x_xx____x_xx___xx_xx_x firstKindField;
        
        private uint firstNumberField;

        private bool firstNumberSpecifiedField;

        private _x_xx____x_xx___xx_xx_x secondKindField;

        private System.DateTime firstDateField;

        private bool firstDateSpecifiedField;

        private System.DateTime secondDateField;
        
        private bool secondDateSpecifiedField;
        private System.DateTime thirdDateField;
        private bool thirdDateSpecifiedField;
        private System.DateTime fourthDateField;
        private bool fourthDateSpecifiedField;
        private uint secondNumberField;
        private bool secondNumberSpecifiedField;
        private ___xx___xx____xx_x______ firstOptionField;
        private bool firstOptionSpecifiedField;
        private ___xx___xx____xx_x______ secondOptionField;
        private bool secondOptionSpecifiedField;
        private bool firstFlagField;
        private bool firstFlagSpecifiedField;
        private bool secondFlagField;
        private bool secondFlagSpecifiedField;
        private bool thirdFlagField;
        private bool thirdFlagSpecifiedField;
        private bool fourthFlagField;
        private bool fourthFlagSpecifiedField;
        
        public _x___xxxxxx_x____x_xxxxx() {
            this.firstStateField = __xx__xxx__x_xxxxx_x_xx_.__x_x___xxx____x___xxx__;
            this.secondStateField = __xx__xxx__x_xxxxx_x_xx_.__x_x___xxx____x___xxx__;
            this.firstKindField = _x_xx____x_xx___xx_xx_x._x_xx_____x_x_x___x_;
            this.secondKindField = _x_xx____x_xx___xx_xx_x._x_xx_____x_x_x___x_;
        }
        
        [System.ComponentModel.DefaultValueAttribute(__xx__xxx__x_xxxxx_x_xx_.__x_x___xxx____x___xxx__)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public __xx__xxx__x_xxxxx_x_xx_ _xx_______x___xx___x {
            get {
                return this.firstStateField;
            }
            set {
                this.firstStateField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(__xx__xxx__x_xxxxx_x_xx_.__x_x___xxx____x___xxx__)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public __xx__xxx__x_xxxxx_x_xx_ __xxx_xx_x_xxx____xx_ {
            get {
                return this.secondStateField;
            }
            set {
                this.secondStateField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(_x_xx____x_xx___xx_xx_x._x_xx_____x_x_x___x_)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public _x_xx____x_xx___xx_xx_x _xx_x___xxx___x________x {
            get {
                return this.firstKindField;
            }
            set {
                this.firstKindField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint _x____xxx_x_x_x___x_x__x {
            get {
                return this.firstNumberField;
            }
            set {
                this.firstNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool __x_xxxxx_x__x_xx__xxx_ {
            get {
                return this.firstNumberSpecifiedField;
            }
            set {
                this.firstNumberSpecifiedField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(_x_xx____x_xx___xx_xx_x._x_xx_____x_x_x___x_)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public _x_xx____x_xx___xx_xx_x _xx_x___xxx_xxx_xx_x___ {
            get {
                return this.secondKindField;
            }
            set {
                this.secondKindField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime ___x_____x__xx_____x__ {
            get {
                return this.firstDateField;
            }
            set {
                this.firstDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool __x__xx___x__xxxxx___ {
            get {
                return this.firstDateSpecifiedField;
            }
            set {
                this.firstDateSpecifiedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime ____xx__xx___xxxxx_xxx {
            get {
                return this.secondDateField;
            }
            set {
                this.secondDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool _xx_xxx__xx___xx_xx {
            get {
                return this.secondDateSpecifiedField;
            }
            set {
                this.secondDateSpecifiedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime _xx_xx_x_xxx___xxx_xx_x_ {
            get {
                return this.thirdDateField;
            }
            set {
                this.thirdDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool __xxx__x__xxxx__x______ {
            get {
                return this.thirdDateSpecifiedField;
            }
            set {
                this.thirdDateSpecifiedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime ____xx__xx_x_x___xxx__x {
            get {
                return this.fourthDateField;
            }
            set {
                this.fourthDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool _x___x_xx_x_xxx_xx__x__ {
            get {
                return this.fourthDateSpecifiedField;
            }
            set {
                this.fourthDateSpecifiedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint ____xx_xxx_x_x_xx__x_x_x {
            get {
                return this.secondNumberField;
            }
            set {
                this.secondNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool _x__xxx___xx_x_x____x_x {
            get {
                return this.secondNumberSpecifiedField;
            }
            set {
                this.secondNumberSpecifiedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ___xx___xx____xx_x______ ____x__xxxxxxx_xx__xxx {
            get {
                return this.firstOptionField;
            }
            set {
                this.firstOptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool __xxx_xx_xxxxxx__x_x__x {
            get {
                return this.firstOptionSpecifiedField;
            }
            set {
                this.firstOptionSpecifiedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ___xx___xx____xx_x______ ____x_xxx_xx__x__x__xxxx {
            get {
                return this.secondOptionField;
            }
            set {
                this.secondOptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool _xx_x__xx__x____x__x____ {
            get {
                return this.secondOptionSpecifiedField;
            }
            set {
                this.secondOptionSpecifiedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool _xx____xx_____x_xx_ {
            get {
                return this.firstFlagField;
            }
            set {
                this.firstFlagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool _xx_xxx__xx__xx_xx___x__ {
            get {
                return this.firstFlagSpecifiedField;
            }
            set {
                this.firstFlagSpecifiedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool _x__xx__x__xx__x_xx____x {
            get {
                return this.secondFlagField;
            }
            set {
                this.secondFlagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool __xx____x___xxxxx__x {
            get {
                return this.secondFlagSpecifiedField;
            }
            set {
                this.secondFlagSpecifiedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool _xx_x__x____xxx__x_x__x {
            get {
                return this.thirdFlagField;
            }
            set {
                this.thirdFlagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool __xxxxx__x__x_x__x___x_ {
            get {
                return this.thirdFlagSpecifiedField;
            }
            set {
                this.thirdFlagSpecifiedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool __x____x_x_xx_xxxxxxx__ {
            get {
                return this.fourthFlagField;
            }
            set {
                this.fourthFlagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool __x_x____xxx_xx___xxxxxx {
            get {
                return this.fourthFlagSpecifiedField;
            }
            set {
                this.fourthFlagSpecifiedField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class ___x__xx__x_x_x_x_xxxxx_ : ___x___x______xx__x__x {
        private _x____x____x__x__x_x__[] columnSettingsField;
        private System.DateTime firstDateField;
        private bool firstDateSpecifiedField;
        private _xx_xxx_x_xx_xx__xx__x firstKindField;
        private float firstAmountField;
        private _xxxx_xx______xx_xx___xx firstStyleField;
        private _xxxx_xx______xx_xx___xx secondStyleField ;
        private bool firstFlagField;
        private bool secondFlagField;
        private __xx__xx_xxx__xxx_xx_xx_ firstModeField;
        private bool firstModeSpecifiedField;
        private __xx__xx_xxx__xxx_xx_xx_ secondModeField;
        private bool secondModeSpecifiedField;
        private bool thirdFlagField;
        private bool fourthFlagField;
        private ____x_xxxxxx______x_xxxx firstChoiceField;
        private bool fifthFlagField;
        private bool sixthFlagField;
        private bool seventhFlagField;
        private byte[] dataField;
        private System.DateTime secondDateField;
        private bool secondDateSpecifiedField;
        private bool eighthFlagField;
        private bool ninthFlagField;
        private bool tenthFlagField;
        private bool eleventhFlagField;
        private bool twelfthFlagField;
        private bool thirteenthFlagField;
        
        public ___x__xx__x_x_x_x_xxxxx_() {
            this.firstKindField = _xx_xxx_x_xx_xx__xx__x._xx_x_xxx____xx_____xxxx;
            this.firstAmountField = 50F;
            this.firstStyleField = _xxxx_xx______xx_xx___xx.___x____x__xx_xx_xx_x_x;
            this.secondStyleField  = _xxxx_xx______xx_xx___xx._x_x_xx_x_xx____xx_xxx__;
            this.firstFlagField = true;
            this.secondFlagField = true;
            this.thirdFlagField = true;
            this.fourthFlagField = true;
            this.firstChoiceField = ____x_xxxxxx______x_xxxx._xx_x_xx_x__xxx_xxxx___;
            this.fifthFlagField = false;
            this.sixthFlagField = false;
            this.seventhFlagField = true;
            this.eighthFlagField = false;
            this.ninthFlagField = true;
            this.tenthFlagField = true;
            this.eleventhFlagField = true;
            this.twelfthFlagField = false;
            this.thirteenthFlagField = false;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ColumnSettings")]
        public _x____x____x__x__x_x__[] _x_x_xxx___x_xx__x_xx__x {
            get {
                return this.columnSettingsField;
            }
            set {
                this.columnSettingsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime __x_xxx_xxx_xx______xxx_ {
            get {
                return this.firstDateField;
            }
            set {
                this.firstDateField = value;
            }
        }

        private static string DecodeText(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++) {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool _xx_xx____xx__x_x__xxx_x {
            get {
                return this.firstDateSpecifiedField;
            }
            set {
                this.firstDateSpecifiedField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(_xx_xxx_x_xx_xx__xx__x._xx_x_xxx____xx_____xxxx)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public _xx_xxx_x_xx_xx__xx__x _xx__x__x_____x_x_______ {
            get {
                return this.firstKindField;
            }
            set {
                this.firstKindField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(typeof(float), "50")]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float _x_x____x_x__x_x__x__xx_ {
            get {
                return this.firstAmountField;
            }
            set {
                this.firstAmountField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(_xxxx_xx______xx_xx___xx.___x____x__xx_xx_xx_x_x)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public _xxxx_xx______xx_xx___xx _x__________x_x__x___x_x {
            get {
                return this.firstStyleField;
            }
            set {
                this.firstStyleField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(_xxxx_xx______xx_xx___xx._x_x_xx_x_xx____xx_xxx__)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public _xxxx_xx______xx_xx___xx ___xxxxx__x_xx_xxx__x_  {
            get {
                return this.secondStyleField;
            }
            set {
                this.secondStyleField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(true)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool __x_xxx__x__x_x__xx_xxx {
            get {
                return this.firstFlagField;
            }
            set {
                this.firstFlagField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(true)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool __xxxxxxx_xxxx_xx_x__xx_ {
            get {
                return this.secondFlagField;
            }
            set {
                this.secondFlagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public __xx__xx_xxx__xxx_xx_xx_ _xxx_x__xx__x___x_x_xxx {
            get {
                return this.firstModeField;
            }
            set {
                this.firstModeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool _____xx__x__xx_xxxxx__x_ {
            get {
                return this.firstModeSpecifiedField;
            }
            set {
                this.firstModeSpecifiedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public __xx__xx_xxx__xxx_xx_xx_ _xx__x_x_x___xx_xxxx_xx {
            get {
                return this.secondModeField;
            }
            set {
                this.secondModeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ___x_x_x_xx___x_xxxxxx {
            get {
                return this.secondModeSpecifiedField;
            }
            set {
                this.secondModeSpecifiedField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(true)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool _xx_xx_xx_x___xxxx_xx {
            get {
                return this.thirdFlagField;
            }
            set {
                this.thirdFlagField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(true)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool _xxxx__x____xx__x_x__ {
            get {
                return this.fourthFlagField;
            }
            set {
                this.fourthFlagField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(____x_xxxxxx______x_xxxx._xx_x_xx_x__xxx_xxxx___)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ____x_xxxxxx______x_xxxx _xxxx_xx___xx_x_xxxx_xx_ {
            get {
                return this.firstChoiceField;
            }
            set {
                this.firstChoiceField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ___xxx_x___xxxxx_x__xx__ {
            get {
                return this.fifthFlagField;
            }
            set {
                this.fifthFlagField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ____xxx__xx__x_x__xx_xx_ {
            get {
                return this.sixthFlagField;
            }
            set {
                this.sixthFlagField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(true)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool __x_x_x_x___x_xxxx_xxxx_ {
            get {
                return this.seventhFlagField;
            }
            set {
                this.seventhFlagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="base64Binary")]
        public byte[] __xxx_xxxxx_xxxxx_x_x_xx {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime _x___x_xxx__xxxxxxx___x {
            get {
                return this.secondDateField;
            }
            set {
                this.secondDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool _xxxxxxxxxxxx___xxxxx__ {
            get {
                return this.secondDateSpecifiedField;
            }
            set {
                this.secondDateSpecifiedField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ____x__x__xxx____xx_xx_x {
            get {
                return this.eighthFlagField;
            }
            set {
                this.eighthFlagField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(true)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool __xx__xxxx__x_x_x_ {
            get {
                return this.ninthFlagField;
            }
            set {
                this.ninthFlagField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(true)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool _xx___x_xx__x__x_x__x_x {
            get {
                return this.tenthFlagField;
            }
            set {
                this.tenthFlagField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(true)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool _x_x_xx_xx___xxx_x_xx_ {
            get {
                return this.eleventhFlagField;
            }
            set {
                this.eleventhFlagField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool _xxx_xx__xx___xx_xxxx_xx {
            get {
                return this.twelfthFlagField;
            }
            set {
                this.twelfthFlagField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ____xxx_xxxx_x_x__xx_xxx {
            get {
                return this.thirteenthFlagField;
            }
            set {
                this.thirteenthFlagField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class _x________xxxxxxxxx__ : ___x___x______xx__x__x {
        
        private uint firstNumberField;
        
        private bool firstNumberSpecifiedField;
        
        private uint secondNumberField;
        
        private bool secondNumberSpecifiedField;
        
        private uint thirdNumberField;
        
        private bool thirdNumberSpecifiedField;
        
        private uint fourthNumberField;
        
        private bool fourthNumberSpecifiedField;
        
        private uint fifthNumberField;
        
        private bool fifthNumberSpecifiedField;
        
        private uint sixthNumberField;
        
        private bool sixthNumberSpecifiedField;
        
        private uint seventhNumberField;
        
        private bool seventhNumberSpecifiedField;
        
        private float firstScaleField;
        
        private bool firstScaleSpecifiedField;
        
        private float secondScaleField;
        
        private bool secondScaleSpecifiedField;
        
        private bool firstFlagField;
        
        private bool firstFlagSpecifiedField;
        
        private bool secondFlagField;
        
        private bool secondFlagSpecifiedField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint _x____xxx__xxxx__xxx__x {
            get {
                return this.firstNumberField;
            }
            set {
                this.firstNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool __x_xx___x__x_xx__x__x__ {
            get {
                return this.firstNumberSpecifiedField;
            }
            set {
                this.firstNumberSpecifiedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint _xxx___xx__xx__xxxxx____ {
            get {
                return this.secondNumberField;
            }
            set {
                this.secondNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool _x_x_x______xxxx_x_xx_x {
            get {
                return this.secondNumberSpecifiedField;
            }
            set {
                this.secondNumberSpecifiedField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint __x_xxx_x_xx___xxxx__ {
            get {
                return this.thirdNumberField;
            }
            set {
                this.thirdNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool _____xx___x__xx_________ {
            get {
                return this.thirdNumberSpecifiedField;
            }
            set {
                this.thirdNumberSpecifiedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint __x__x_xx_xxxxx_x__xxx_ {
            get {
                return this.fourthNumberField;
            }
            set {
                this.fourthNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ___xxxx___x_x_x__x__xxx_ {
            get {
                return this.fourthNumberSpecifiedField;
            }
            set {
                this.fourthNumberSpecifiedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint __xx_x_x__x_xx__x_x_xx_ {
            get {
                return this.fifthNumberField;
            }
            set {
                this.fifthNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool _x_x_xx___x_x_xx___xxxx_ {
            get {
                return this.fifthNumberSpecifiedField;
            }
            set {
                this.fifthNumberSpecifiedField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint __x__x_x_xx__xx_x_xxxx_ {
            get {
                return this.sixthNumberField;
            }
            set {
                this.sixthNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool _xxx___xxxx____x_xx____ {
            get {
                return this.sixthNumberSpecifiedField;
            }
            set {
                this.sixthNumberSpecifiedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint _x_xxxxx_xx_x_xxxxx_xxx {
            get {
                return this.seventhNumberField;
            }
            set {
                this.seventhNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool __x__x_xx_x_______x__ {
            get {
                return this.seventhNumberSpecifiedField;
            }
            set {
                this.seventhNumberSpecifiedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float __x_____x__xx_x_xx_xxxx {
            get {
                return this.firstScaleField;
            }
            set {
                this.firstScaleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool _xx_____x____xx_xxx_xxxx {
            get {
                return this.firstScaleSpecifiedField;
            }
            set {
                this.firstScaleSpecifiedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float ___xx_x_____x__x__x_x_ {
            get {
                return this.secondScaleField;
            }
            set {
                this.secondScaleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool _x_x__xx_xx__x_x__xx_xxx {
            get {
                return this.secondScaleSpecifiedField;
            }
            set {
                this.secondScaleSpecifiedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool _x_x_x_xxxxxxxxx_xxxxx_ {
            get {
                return this.firstFlagField;
            }
            set {
                this.firstFlagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ____xxxxxx_x___xx__x_xxx {
            get {
                return this.firstFlagSpecifiedField;
            }
            set {
                this.firstFlagSpecifiedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ___xxxx_x___x_x__xx__ {
            get {
                return this.secondFlagField;
            }
            set {
                this.secondFlagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool _xxxxxx__xx__xxxxxxxxxx {
            get {
                return this.secondFlagSpecifiedField;
            }
            set {
                this.secondFlagSpecifiedField = value;
            }
        }
    }
}
