namespace MMAPclasses {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class ___x_x__x_xx___xx_xxx___ : _____xxx_____x_______x_x {
        
        private ____xx__xxx___x_xxx____x element1Field;
        
        private ___x_xxx_x____xxxxxxxx element2Field;
        
        private ___x_xxx_x____xxxxxxxx element3Field;
        
        private ___x_xxx_x____xxxxxxxx element4Field;
        
        private ___x_xxx_x____xxxxxxxx element5Field;
        
        private ____xx_xx_xxx_xxxx_____ element6Field;
        
        private ___xxxx_x____x__xxxxxx_x element7Field;
        
        private _x_x_xx_xx__x__x_xx_x_ element8Field;
        
        private _xxxx___x_____x_x__xx__ element9Field;
        
        private _xx_x__x_x_xxxxx_xx_xxx element10Field;
        
        private ___xx_xxx_x_xx__xxxx_x_x element11Field;
        
        private ____x_x_x__x_x_xxx_x_xx_ element12Field;
        
        private _xx__x_xxx__xx_x_x____xx element13Field;
        
        private _x___xxx_x_____x____x___ element14Field;
        
        private _____x___x__x_xxxx_xxxx element15Field;
        
        private __xx___xx__xx__xxxx____ element16Field;
        
        private _x__xxxxxx__x____xx__ element17Field;
        
        private ____x___xxx_xxx____xx_xx element18Field;
        
        private _x__x_x___xx__xx_xx element19Field;
        
        private __xxx_xx__x____xx__xx__ element20Field;
        
        private _xxx__xxxx__x_______xx_ element21Field;
        
        private _x__x__xx__xx_x___x_xxxx element22Field;
        
        private ____xxx_xx__x_xx_xxx_ element23Field;
        
        private _xx___xx__xxx__x__x_x element24Field;
        
        private ____x_x_x_x___x_xxx_x___ element25Field;
        
        private ____x___xxx_xxx____xx_xx element26Field;
        
        private ____x___xxx_xxx____xx_xx element27Field;
        
        private _xxx_x____x__xx____x__x element28Field;
        
        private __xxxxx_xxxx______x_x_xx element29Field;
        
        private ____x_xx____x_xxx element30Field;
        
        private _____xxx_x__x__xxxx__x__ element31Field;
        
        private ___x__x____x_xxxxxx__xxx element32Field;
        
        private _x_xx_x___xx___xxx___x element33Field;
        
        public ____xx__xxx___x_xxx____x _x_xx__xx_x___x_x_xx_x__ {
            get {
                return this.element1Field;
            }
            set {
                this.element1Field = value;
            }
        }
        
        public ___x_xxx_x____xxxxxxxx __xx_x_x_xx___x_xx___x_ {
            get {
                return this.element2Field;
            }
            set {
                this.element2Field = value;
            }
        }
        
        public ___x_xxx_x____xxxxxxxx ___xxxx__x_xxx_x_____x__ {
            get {
                return this.element3Field;
            }
            set {
                this.element3Field = value;
            }
        }
        
        public ___x_xxx_x____xxxxxxxx ___xx_x__x__x___x_xxxx_ {
            get {
                return this.element4Field;
            }
            set {
                this.element4Field = value;
            }
        }
        
        public ___x_xxx_x____xxxxxxxx ___xxxxxxxxx__xxx____x_ {
            get {
                return this.element5Field;
            }
            set {
                this.element5Field = value;
            }
        }
        
        public ____xx_xx_xxx_xxxx_____ _x_x__x_x__xx__xx_xxx___ {
            get {
                return this.element6Field;
            }
            set {
                this.element6Field = value;
            }
        }
        
        public ___xxxx_x____x__xxxxxx_x __x_xxxx__x_xxx_x_xx___x {
            get {
                return this.element7Field;
            }
            set {
                this.element7Field = value;
            }
        }
        
        public _x_x_xx_xx__x__x_xx_x_ ___xx_xx_x_xx_xx_____xxx {
            get {
                return this.element8Field;
            }
            set {
                this.element8Field = value;
            }
        }
        
        public _xxxx___x_____x_x__xx__ _x_x__x_xx___x_______x__ {
            get {
                return this.element9Field;
            }
            set {
                this.element9Field = value;
            }
        }
        
        public _xx_x__x_x_xxxxx_xx_xxx _x_________x_x_xx__x___ {
            get {
                return this.element10Field;
            }
            set {
                this.element10Field = value;
            }
        }
        
        public ___xx_xxx_x_xx__xxxx_x_x __xxx__x_x_xx_xx_xxx__ {
            get {
                return this.element11Field;
            }
            set {
                this.element11Field = value;
            }
        }
        
        public ____x_x_x__x_x_xxx_x_xx_ ___x_xx____xxxx_x_x_xx_ {
            get {
                return this.element12Field;
            }
            set {
                this.element12Field = value;
            }
        }
        
        public _xx__x_xxx__xx_x_x____xx __xx_____x__xxx__xxxxx__ {
            get {
                return this.element13Field;
            }
            set {
                this.element13Field = value;
            }
        }
        
        public _x___xxx_x_____x____x___ _xx_x__x_x____xx__xxx__ {
            get {
                return this.element14Field;
            }
            set {
                this.element14Field = value;
            }
        }
        
        public _____x___x__x_xxxx_xxxx ___xxx____xxxxx_x___xx {
            get {
                return this.element15Field;
            }
            set {
                this.element15Field = value;
            }
        }
        
        public __xx___xx__xx__xxxx____ __x_xx___xxx_x_xxx_xx_ {
            get {
                return this.element16Field;
            }
            set {
                this.element16Field = value;
            }
        }
        
        public _x__xxxxxx__x____xx__ ____x_xxx_x____x_x_x_xx_ {
            get {
                return this.element17Field;
            }
            set {
                this.element17Field = value;
            }
        }
        
        public ____x___xxx_xxx____xx_xx _x_x_x_xxxx__x__x__x_xx_ {
            get {
                return this.element18Field;
            }
            set {
                this.element18Field = value;
            }
        }
        
        public _x__x_x___xx__xx_xx ____x_xx__________x____x {
            get {
                return this.element19Field;
            }
            set {
                this.element19Field = value;
            }
        }
        
        public __xxx_xx__x____xx__xx__ ____x_x__x_x__xxx_x_x_x {
            get {
                return this.element20Field;
            }
            set {
                this.element20Field = value;
            }
        }
        
        public _xxx__xxxx__x_______xx_ __x_x_____x_x__x__xx__xx {
            get {
                return this.element21Field;
            }
            set {
                this.element21Field = value;
            }
        }
        
        public _x__x__xx__xx_x___x_xxxx _xxxxx_x__x_xxxx_xxxx {
            get {
                return this.element22Field;
            }
            set {
                this.element22Field = value;
            }
        }
        
        public ____xxx_xx__x_xx_xxx_ _x__x______x_xxxxx___xxx {
            get {
                return this.element23Field;
            }
            set {
                this.element23Field = value;
            }
        }
        
        public _xx___xx__xxx__x__x_x _x_xxx_x_xxxx_xx___x_x_x {
            get {
                return this.element24Field;
            }
            set {
                this.element24Field = value;
            }
        }
        
        public ____x_x_x_x___x_xxx_x___ _xx____xxxxx___xxxxxxx_ {
            get {
                return this.element25Field;
            }
            set {
                this.element25Field = value;
            }
        }
        
        public ____x___xxx_xxx____xx_xx _____xxxx_xxxxx_xxxxx_x_ {
            get {
                return this.element26Field;
            }
            set {
                this.element26Field = value;
            }
        }
        
        public ____x___xxx_xxx____xx_xx ____x_xxxx___xx_xx_x__ {
            get {
                return this.element27Field;
            }
            set {
                this.element27Field = value;
            }
        }
        
        public _xxx_x____x__xx____x__x _x____xxx___x_x_xxxxxxx {
            get {
                return this.element28Field;
            }
            set {
                this.element28Field = value;
            }
        }
        
        public __xxxxx_xxxx______x_x_xx ___x__x_x_xx___xxxx_xx {
            get {
                return this.element29Field;
            }
            set {
                this.element29Field = value;
            }
        }
        
        public ____x_xx____x_xxx _xx___x_x_x_x_xx_xx____ {
            get {
                return this.element30Field;
            }
            set {
                this.element30Field = value;
            }
        }
        
        public _____xxx_x__x__xxxx__x__ _____x_x_x__x__xx_x___x_ {
            get {
                return this.element31Field;
            }
            set {
                this.element31Field = value;
            }
        }
        
        public ___x__x____x_xxxxxx__xxx __x_xxxx__xx__x__x__xx__ {
            get {
                return this.element32Field;
            }
            set {
                this.element32Field = value;
            }
        }
        
        public _x_xx_x___xx___xxx___x ____xx___x_xxxxxxxx_xx_ {
            get {
                return this.element33Field;
            }
            set {
                this.element33Field = value;
            }
        }
    }
}
