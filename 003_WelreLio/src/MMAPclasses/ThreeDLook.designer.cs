namespace MMAPclasses {
	using System.Xml.Serialization;
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
	public partial class ThreeDLook : Value {
		
		private float cxField;
		
		private bool cxFieldSpecified;
		
		private float cyField;
		
		private bool cyFieldSpecified;
		
		private float alphaField;
		
		private bool alphaFieldSpecified;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public float CX {
			get {
				return this.cxField;
			}
			set {
				this.cxField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool CXSpecified {
			get {
				return this.cxFieldSpecified;
			}
			set {
				this.cxFieldSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public float CY {
			get {
				return this.cyField;
			}
			set {
				this.cyField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool CYSpecified {
			get {
				return this.cyFieldSpecified;
			}
			set {
				this.cyFieldSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public float Alpha {
			get {
				return this.alphaField;
			}
			set {
				this.alphaField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool AlphaSpecified {
			get {
				return this.alphaFieldSpecified;
			}
			set {
				this.alphaFieldSpecified = value;
			}
		}
	}
}
