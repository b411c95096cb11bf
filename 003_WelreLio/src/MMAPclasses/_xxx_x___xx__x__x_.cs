using System.Xml.Serialization;

namespace MMAPclasses
{
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [XmlType(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [XmlRoot(Namespace="http://schemas.mindjet.com/MindManager/Application/2003", IsNullable=false)]
    public class _xxx_x___xx__x__x_ : _xxx__x_x_xx____x_____x {
        
        private _____x_x_x___xxx___x__x_ element01Field;
        
        private __xx__xx_x__x__xxxx_xx element02Field;
        
        private __x_xx_xx___xx_xx_xx__xx element03Field;
        
        private _xx__xx_x_xx__xx_xx__x[] mapViewGroupField;
        
        private ___x_x__x_xx___xx_xxx___ element05Field;
        
        private _xxx__xxx_x_x__x_xxx___x element06Field;
        
        private _x___xx__xxx___xxxxx____ element07Field;
        
        private __x___x____xx_____xxxx_ element08Field;
        
        private _x_x___xxxxx_xx__xxx_ element09Field;
        
        private ___xxx_x_x__x_xx_x___xxx element10Field;
        
        private _x________xxxxxxxxx__ element11Field;
        
        private _xx__xx_x_x_xx___xx_x__x element12Field;
        
        private __x_xxx___xxx_xx__x_x_xx element13Field;
        
        private ____xxx_x___xxxxxxx___xx element14Field;
        
        private _x__x_x__x___xxx__x__x_ element15Field;
        
        private __x_x__x_x_xxxx_xx_x_ element16Field;
        
        private _x_xx____xx___x_xx__x_x element17Field;
        
        private _xx_xxx_xx_x_xxxx__x__x element18Field;
        
        private _xx___xx__x__xx_x__xx___ element19Field;
        
        private _xx__xx__xxx___xxxx element20Field;
        
        private _xxx_x__x_xxx_x___x____ element21Field;
        
        private __x_________xx_x__x___ element22Field;
        
        private _x__xx_xx___x_xx_xx__x element23Field;
        
        private __xx__xxx_x__x__x_____xx element24Field;
        
        private ___x___xx_x____x_xx___x element25Field;
        
        private _x__x_xxx__x_____xx_x_xx element26Field;
        
        private _x__x_____xxx___x____x element27Field;
        
        private _x_x___x_xxx_xxxxx__xx element28Field;
        
        private __x_x__xx_x__xx__x_x__x_ element29Field;
        
        private ___xx_x_xx_x_x____x___x element30Field;
        
        private ___x__xxx_x__x__xxx_xxx element31Field;
        
        private ____x_x__xx_xxxxxxx_x___ element32Field;
        
        private _xx_xxxxx_xxxxx___x__xx element33Field;
        
        public _____x_x_x___xxx___x__x_ _x__x______xxx_xxxx___ {
            get {
                return this.element01Field;
            }
            set {
                this.element01Field = value;
            }
        }
        
        public __xx__xx_x__x__xxxx_xx __xxx_xx_x_xxxx____x_xx {
            get {
                return this.element02Field;
            }
            set {
                this.element02Field = value;
            }
        }
        
        public __x_xx_xx___xx_xx_xx__xx __x_xx_x__x_xx__x__x_ {
            get {
                return this.element03Field;
            }
            set {
                this.element03Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("MapViewGroup")]
        public _xx__xx_x_xx__xx_xx__x[] __x_x__x__xxx_x_xx_x__ {
            get {
                return this.mapViewGroupField;
            }
            set {
                this.mapViewGroupField = value;
            }
        }
        
        public ___x_x__x_xx___xx_xxx___ _xxx__xxxx_xx_xx_xxxxx__ {
            get {
                return this.element05Field;
            }
            set {
                this.element05Field = value;
            }
        }
        
        public _xxx__xxx_x_x__x_xxx___x __xx_xxx___x_x___xx_xx__ {
            get {
                return this.element06Field;
            }
            set {
                this.element06Field = value;
            }
        }
        
        public _x___xx__xxx___xxxxx____ _xx_x__x_x_x___x___x__ {
            get {
                return this.element07Field;
            }
            set {
                this.element07Field = value;
            }
        }
        
        public __x___x____xx_____xxxx_ _x___x___xx_x_x__x_xxxx_ {
            get {
                return this.element08Field;
            }
            set {
                this.element08Field = value;
            }
        }
        
        public _x_x___xxxxx_xx__xxx_ _x__xxxx___xxxxxx___x {
            get {
                return this.element09Field;
            }
            set {
                this.element09Field = value;
            }
        }
        
        public ___xxx_x_x__x_xx_x___xxx __xx______xx____x__x____ {
            get {
                return this.element10Field;
            }
            set {
                this.element10Field = value;
            }
        }
        
        public _x________xxxxxxxxx__ _xx_xx_x__xx_x__xx_x__x_ {
            get {
                return this.element11Field;
            }
            set {
                this.element11Field = value;
            }
        }
        
        public _xx__xx_x_x_xx___xx_x__x _xx_xx_x____xxx__xx_xx_x {
            get {
                return this.element12Field;
            }
            set {
                this.element12Field = value;
            }
        }
        
        public __x_xxx___xxx_xx__x_x_xx _xx_xx_____xx____xx_xxxx {
            get {
                return this.element13Field;
            }
            set {
                this.element13Field = value;
            }
        }
        
        public ____xxx_x___xxxxxxx___xx __x_x_x_xx__x_x_x___ {
            get {
                return this.element14Field;
            }
            set {
                this.element14Field = value;
            }
        }
        
        public _x__x_x__x___xxx__x__x_ ___xxxxxx_xxxxxxx__x__x {
            get {
                return this.element15Field;
            }
            set {
                this.element15Field = value;
            }
        }
        
        public __x_x__x_x_xxxx_xx_x_ _xxx___xxxxx_xx___xx_xxx {
            get {
                return this.element16Field;
            }
            set {
                this.element16Field = value;
            }
        }
        
        public _x_xx____xx___x_xx__x_x ___x_____xx__x_x________ {
            get {
                return this.element17Field;
            }
            set {
                this.element17Field = value;
            }
        }
        
        public _xx_xxx_xx_x_xxxx__x__x __x_xxxxxx_xx_____xx_x_x {
            get {
                return this.element18Field;
            }
            set {
                this.element18Field = value;
            }
        }
        
        public _xx___xx__x__xx_x__xx___ _____xx_x__x_xx__xxx__ {
            get {
                return this.element19Field;
            }
            set {
                this.element19Field = value;
            }
        }
        
        public _xx__xx__xxx___xxxx ___x__xx__xx_xx_x____xx {
            get {
                return this.element20Field;
            }
            set {
                this.element20Field = value;
            }
        }
        
        public _xxx_x__x_xxx_x___x____ _x_x_x_x_xx___xxxxxx____ {
            get {
                return this.element21Field;
            }
            set {
                this.element21Field = value;
            }
        }
        
        public __x_________xx_x__x___ __x_xxxx__xx__x__xxxx_x_ {
            get {
                return this.element22Field;
            }
            set {
                this.element22Field = value;
            }
        }
        
        public _x__xx_xx___x_xx_xx__x _x___x__x_x_xxx____xx_x_ {
            get {
                return this.element23Field;
            }
            set {
                this.element23Field = value;
            }
        }
        
        public __xx__xxx_x__x__x_____xx ___xxx_xxx_x__xx__x_____ {
            get {
                return this.element24Field;
            }
            set {
                this.element24Field = value;
            }
        }
        
        public ___x___xx_x____x_xx___x __x__xxx___xxx_____x {
            get {
                return this.element25Field;
            }
            set {
                this.element25Field = value;
            }
        }
        
        public _x__x_xxx__x_____xx_x_xx __xx___xx_xxxx_x_x_x_x_ {
            get {
                return this.element26Field;
            }
            set {
                this.element26Field = value;
            }
        }
        
        public _x__x_____xxx___x____x _x_x_xxx____x_x_xxx_x_x {
            get {
                return this.element27Field;
            }
            set {
                this.element27Field = value;
            }
        }
        
        public _x_x___x_xxx_xxxxx__xx _xx____xxx__x___xx_xxxxx {
            get {
                return this.element28Field;
            }
            set {
                this.element28Field = value;
            }
        }
        
        public __x_x__xx_x__xx__x_x__x_ _xxx__x__x____xxx__xxxx {
            get {
                return this.element29Field;
            }
            set {
                this.element29Field = value;
            }
        }
        
        public ___xx_x_xx_x_x____x___x __xxxx_x_xxx_xx_xx___ {
            get {
                return this.element30Field;
            }
            set {
                this.element30Field = value;
            }
        }
        
        public ___x__xxx_x__x__xxx_xxx __x____xx__x_x__xxxx_ {
            get {
                return this.element31Field;
            }
            set {
                this.element31Field = value;
            }
        }
        
        public ____x_x__xx_xxxxxxx_x___ __x_x_x_xx__xxx__xxxx_ {
            get {
                return this.element32Field;
            }
            set {
                this.element32Field = value;
            }
        }
        
        public _xx_xxxxx_xxxxx___x__xx __x__xxxx_xxx___x___x__ {
            get {
                return this.element33Field;
            }
            set {
                this.element33Field = value;
            }
        }
    }
}
