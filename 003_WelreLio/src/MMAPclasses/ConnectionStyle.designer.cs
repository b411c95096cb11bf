namespace MMAPclasses {
	using System.Xml.Serialization;
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
	public partial class ConnectionStyle : Value {
		
		private ConnectionShape connectionShapeField;
		
		private bool connectionShapeFieldSpecified;
		
		private uint indexField;
		
		private bool indexFieldSpecified;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public ConnectionShape ConnectionShape {
			get {
				return this.connectionShapeField;
			}
			set {
				this.connectionShapeField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ConnectionShapeSpecified {
			get {
				return this.connectionShapeFieldSpecified;
			}
			set {
				this.connectionShapeFieldSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public uint Index {
			get {
				return this.indexField;
			}
			set {
				this.indexField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool IndexSpecified {
			get {
				return this.indexFieldSpecified;
			}
			set {
				this.indexFieldSpecified = value;
			}
		}
	}
}
