namespace MMAPclasses {
	using System.Xml.Serialization;
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
	public partial class Visibility : Value {
		
		private bool hiddenField;
		
		private bool fadedField;
		
		private bool condensedField;
		
		public Visibility() {
			this.hiddenField = false;
			this.fadedField = false;
			this.condensedField = false;
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool Hidden {
			get {
				return this.hiddenField;
			}
			set {
				this.hiddenField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool Faded {
			get {
				return this.fadedField;
			}
			set {
				this.fadedField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool Condensed {
			get {
				return this.condensedField;
			}
			set {
				this.condensedField = value;
			}
		}
	}
}
