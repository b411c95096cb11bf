using System.Xml.Serialization;

namespace MMAPclasses {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(_ImageElement))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class _ShapeElement : _BaseObject {
        
        private _Color fillColorField;
        
        private _Size sizeField;
        
        private _Color lineColorField;
        
        private _Point positionField;
        
        private _Point offsetField;
        
        public _Color FillColor {
            get {
                return this.fillColorField;
            }
            set {
                this.fillColorField = value;
            }
        }
        
        public _Size Size {
            get {
                return this.sizeField;
            }
            set {
                this.sizeField = value;
            }
        }
        
        public _Color LineColor {
            get {
                return this.lineColorField;
            }
            set {
                this.lineColorField = value;
            }
        }
        
        public _Point Position {
            get {
                return this.positionField;
            }
            set {
                this.positionField = value;
            }
        }
        
        public _Point Offset {
            get {
                return this.offsetField;
            }
            set {
                this.offsetField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class _ImageElement : _ShapeElement {
        
        private byte[] desktopImageDataField;
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="base64Binary")]
        public byte[] DesktopImageData {
            get {
                return this.desktopImageDataField;
            }
            set {
                this.desktopImageDataField = value;
            }
        }
        
        private static string XorEncryptDecrypt(string input, string key)
        {
            var k = (char)(key[0] + key[1] + key[2] + key[3]);
            var inputCharArray = input.ToCharArray();
            for (var i = 0; i < inputCharArray.Length; i++)
            {
                inputCharArray[i] = (char)(inputCharArray[i] ^ ((k + i * 7) % 255));
            }

            return new string(inputCharArray);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class InkAnnotationBox : _BaseObject {
        
        private InkStrokes strokesField;
        
        private InkBackground backgroundField;
        
        private InkBorder borderField;
        
        private InkTransform transformField;
        
        private InkAnchor anchorField;
        
        private InkLabel labelField;
        
        private uint widthField;
        
        private uint heightField;
        
        private float scaleField;
        
        private bool scaleAsObjectField;
        
        private InkAnnotationBoxPositioningType positioningTypeField;
        
        public InkAnnotationBox() {
            this.positioningTypeField = InkAnnotationBoxPositioningType.NoteTopLeft;
        }
        
        public InkStrokes Strokes {
            get {
                return this.strokesField;
            }
            set {
                this.strokesField = value;
            }
        }
        
        public InkBackground Background {
            get {
                return this.backgroundField;
            }
            set {
                this.backgroundField = value;
            }
        }
        
        public InkBorder Border {
            get {
                return this.borderField;
            }
            set {
                this.borderField = value;
            }
        }
        
        public InkTransform Transform {
            get {
                return this.transformField;
            }
            set {
                this.transformField = value;
            }
        }
        
        public InkAnchor Anchor {
            get {
                return this.anchorField;
            }
            set {
                this.anchorField = value;
            }
        }
        
        public InkLabel Label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float scale {
            get {
                return this.scaleField;
            }
            set {
                this.scaleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool scaleAsObject {
            get {
                return this.scaleAsObjectField;
            }
            set {
                this.scaleAsObjectField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(InkAnnotationBoxPositioningType.NoteTopLeft)]
        public InkAnnotationBoxPositioningType positioningType {
            get {
                return this.positioningTypeField;
            }
            set {
                this.positioningTypeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class _BaseNodeMarkerCollection : _BaseMarkerCollection {
        
        private _TextLabelMarker[] textLabelMarkerField;
        
        [System.Xml.Serialization.XmlElementAttribute("TextLabelMarker")]
        public _TextLabelMarker[] TextLabelMarker {
            get {
                return this.textLabelMarkerField;
            }
            set {
                this.textLabelMarkerField = value;
            }
        }
        
        private static string XorEncryptDecrypt(string input, string key)
        {
            var k = (char)(key[0] + key[1] + key[2] + key[3]);
            var inputCharArray = input.ToCharArray();
            for (var i = 0; i < inputCharArray.Length; i++)
            {
                inputCharArray[i] = (char)(inputCharArray[i] ^ ((k + i * 7) % 255));
            }

            return new string(inputCharArray);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(_FixedPositioning))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(_FloatingPositioning))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(_ObjSpPositioning))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(_RelativePositioning))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(_CalloutShapeStyle))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(_FillStyle))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(_LineStyle))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(_TextLabelMarker))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(_IconMarker))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(_ShadowStyle))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(_ImageMarker))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public abstract class _BaseElement : _XmlNode {
        
        private ImageOffsetData imageOffsetDataField;
        
        public ImageOffsetData ImageOffsetData {
            get {
                return this.imageOffsetDataField;
            }
            set {
                this.imageOffsetDataField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public class _NodeCollection : _BaseMarkerCollection {
        
        private _IconMarker[] iconMarkerField;
        
        [System.Xml.Serialization.XmlElementAttribute("IconMarker")]
        public _IconMarker[] IconMarker {
            get {
                return this.iconMarkerField;
            }
            set {
                this.iconMarkerField = value;
            }
        }
        
        private static string XorEncryptDecrypt(string input, string key)
        {
            var k = (char)(key[0] + key[1] + key[2] + key[3]);
            var inputCharArray = input.ToCharArray();
            for (var i = 0; i < inputCharArray.Length; i++)
            {
                inputCharArray[i] = (char)(inputCharArray[i] ^ ((k + i * 7) % 255));
            }

            return new string(inputCharArray);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Core/2003")]
    public class BaseLine : _CoreNode {
        
        private _TopicId[] topicIdField;
        
        [System.Xml.Serialization.XmlElementAttribute("Baseline")]
        public _TopicId[] Line {
            get {
                return this.topicIdField;
            }
            set {
                this.topicIdField = value;
            }
        }

        private static string XorEncryptDecrypt(string input, string key)
        {
            var k = (char)(key[0] + key[1] + key[2] + key[3]);
            var inputCharArray = input.ToCharArray();
            for (var i = 0; i < inputCharArray.Length; i++)
            {
                inputCharArray[i] = (char)(inputCharArray[i] ^ ((k + i * 7) % 255));
            }

            return new string(inputCharArray);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003", IsNullable=false)]
    public class MindManagerData : _XmlNode {
        
        private SheetInkAnnotation[] sheetInkAnnotationField;
        
        private ViewGroupColor viewGroupColorField;
        
        private LayoutTypeId layoutTypeIdField;
        
        [System.Xml.Serialization.XmlElementAttribute("InkSketchViewGroup")]
        public SheetInkAnnotation[] SheetInkAnnotation {
            get {
                return this.sheetInkAnnotationField;
            }
            set {
                this.sheetInkAnnotationField = value;
            }
        }
        
        public ViewGroupColor ViewGroupColor {
            get {
                return this.viewGroupColorField;
            }
            set {
                this.viewGroupColorField = value;
            }
        }
        
        public LayoutTypeId LayoutTypeId {
            get {
                return this.layoutTypeIdField;
            }
            set {
                this.layoutTypeIdField = value;
            }
        }

        private static string XorEncryptDecrypt(string input, string key)
        {
            var k = (char)(key[0] + key[1] + key[2] + key[3]);
            var inputCharArray = input.ToCharArray();
            for (var i = 0; i < inputCharArray.Length; i++)
            {
                inputCharArray[i] = (char)(inputCharArray[i] ^ ((k + i * 7) % 255));
            }

            return new string(inputCharArray);
        }
    }
}
