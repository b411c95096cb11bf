namespace MMAPclasses
{
    using System.Xml.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003", IsNullable=false)]
    public class Image : Object {
        
        private ImageViewGroup[] imageViewGroupField;
        
        private ImageData imageDataField;
        
        private ImageSize imageSizeField;
        
        private AlternateImageData alternateImageDataField;
        
        [System.Xml.Serialization.XmlElementAttribute("ImageViewGroup")]
        public ImageViewGroup[] ImageViewGroup {
            get {
                return this.imageViewGroupField;
            }
            set {
                this.imageViewGroupField = value;
            }
        }
        
        public ImageData ImageData {
            get {
                return this.imageDataField;
            }
            set {
                this.imageDataField = value;
            }
        }
        
        public ImageSize ImageSize {
            get {
                return this.imageSizeField;
            }
            set {
                this.imageSizeField = value;
            }
        }
        
        public AlternateImageData AlternateImageData {
            get {
                return this.alternateImageDataField;
            }
            set {
                this.alternateImageDataField = value;
            }
        }
    }
}
