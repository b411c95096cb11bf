namespace MMAPclasses
{
	[System.Serializable]
	[System.Xml.Serialization.XmlInclude(typeof(ExtensibleElement))]
	[System.Xml.Serialization.XmlInclude(typeof(ApplicationExtension))]
	[System.Xml.Serialization.XmlInclude(typeof(TextElement))]
	[System.Xml.Serialization.XmlInclude(typeof(BinaryResource))]
	[System.Xml.Serialization.XmlInclude(typeof(_x__x_x_x____xx____xx))]
	[System.Xml.Serialization.XmlInclude(typeof(_xx__x_x_xx_xxx_x______x))]
	[System.Xml.Serialization.XmlInclude(typeof(_x_xx_x__xxx_xxxxx_xx__))]
	[System.Xml.Serialization.XmlInclude(typeof(___x__xx__x_xxxx_xx___x))]
	[System.Xml.Serialization.XmlInclude(typeof(_____xx_x_x__xxxx__x_))]
	[System.Xml.Serialization.XmlInclude(typeof(_x___x____x__x_xxxx_x_x))]
	[System.Xml.Serialization.XmlInclude(typeof(_x__x__xxx__xx_x__xxx))]
	[System.Xml.Serialization.XmlInclude(typeof(__xx_x___xxxx_xxxxxx_x))]
	[System.Xml.Serialization.XmlInclude(typeof(_xxx_xxxx__x_____x___xx))]
	[System.Xml.Serialization.XmlInclude(typeof(_x_xxxx___x_x__x__x____x))]
	[System.Xml.Serialization.XmlInclude(typeof(_xxxxxx_xx_x_x__xxx_xxx))]
	[System.Xml.Serialization.XmlInclude(typeof(_x_x___xx___x___xxxxxxx_))]
	[System.Xml.Serialization.XmlInclude(typeof(___xx___xxxx_xxx____x___))]
	[System.Xml.Serialization.XmlInclude(typeof(__x__x_xxx_x__xx__xxx))]
	[System.Xml.Serialization.XmlInclude(typeof(_x___xxx_x_____x____x___))]
	[System.Xml.Serialization.XmlInclude(typeof(____xx__xx_xxxxxx______x))]
	[System.Xml.Serialization.XmlInclude(typeof(_x_xxxx____xx__xxxxxx_))]
	[System.Xml.Serialization.XmlInclude(typeof(__xx___x__xx_x_x__xx_x_x))]
	[System.Xml.Serialization.XmlInclude(typeof(_xx__x___x__xxx_x_x_x___))]
	[System.Xml.Serialization.XmlInclude(typeof(__xx__xx__x_x___xxxxx))]
	[System.Xml.Serialization.XmlInclude(typeof(___xx_xx___x____x_xxx_))]
	[System.Xml.Serialization.XmlInclude(typeof(___x_xxxxxx_x___xxx__xx_))]
	[System.Xml.Serialization.XmlInclude(typeof(___xx____xxxxx_xx))]
	[System.Xml.Serialization.XmlInclude(typeof(_x_xx_x____x___x_x__x__))]
	[System.Xml.Serialization.XmlInclude(typeof(_xxx_____x__x_xx__x_xx_x))]
	[System.Xml.Serialization.XmlInclude(typeof(__xxx____xxx____xx_xx__x))]
	[System.Xml.Serialization.XmlInclude(typeof(_x_x_x_______x_xx__x_x_))]
	[System.Xml.Serialization.XmlInclude(typeof(____xxxxxx_xx_x__xxxx_xx))]
	[System.Xml.Serialization.XmlInclude(typeof(____x__x_xx_xx_xxx_xxx__))]
	[System.Xml.Serialization.XmlInclude(typeof(__xxx__x_____x_xx__x_x_x))]
	[System.Xml.Serialization.XmlInclude(typeof(__xxxxx_xxxx______x_x_xx))]
	[System.Xml.Serialization.XmlInclude(typeof(_xxx_x____x__xx____x__x))]
	[System.Xml.Serialization.XmlInclude(typeof(__x_x__xxx___x__x_xx__xx))]
	[System.Xml.Serialization.XmlInclude(typeof(_x_x___x_xxx_xxxxx__xx))]
	[System.Xml.Serialization.XmlInclude(typeof(__x_x__xx_x__xx__x_x__x_))]
	[System.Xml.Serialization.XmlInclude(typeof(___xx_x_xx_x_x____x___x))]
	[System.Xml.Serialization.XmlInclude(typeof(_xxxx__xx___xxx___x_xx__))]
	[System.Xml.Serialization.XmlInclude(typeof(_x__x_____xxx___x____x))]
	[System.Xml.Serialization.XmlInclude(typeof(___x___xx_x____x_xx___x))]
	[System.Xml.Serialization.XmlInclude(typeof(_xx_x_xx_x__xxx__xx_xx_))]
	[System.Xml.Serialization.XmlInclude(typeof(_x_x____xx_x_xxx_xxx__x_))]
	[System.Xml.Serialization.XmlInclude(typeof(_xx_xx____xx_____xx__x))]
	[System.Xml.Serialization.XmlInclude(typeof(_xxx_x_xx_x_x_xx_xx_____))]
	[System.Xml.Serialization.XmlInclude(typeof(_xx__x_______x_xx_x__xx))]
	[System.Xml.Serialization.XmlInclude(typeof(___xxx__x_xxxxx____xx__x))]
	[System.Xml.Serialization.XmlInclude(typeof(___xx_x_xx_x_x__xxxx__x))]
	[System.Xml.Serialization.XmlInclude(typeof(_x_xxx____xxx___x_x__x__))]
	[System.Xml.Serialization.XmlInclude(typeof(_xxxx__xx__x__x_xx___xx))]
	[System.Xml.Serialization.XmlInclude(typeof(_______x______x_xxxx__x_))]
	[System.Xml.Serialization.XmlInclude(typeof(____xxxx_____xx__xxxx_x_))]
	[System.Xml.Serialization.XmlInclude(typeof(_x_x__xx_____xx_x____x_))]
	[System.Xml.Serialization.XmlInclude(typeof(_x_x__x_xxxx___x__xx_x_x))]
	[System.Xml.Serialization.XmlInclude(typeof(__x_xx_xxxxxxx_xx___x_x))]
	[System.Xml.Serialization.XmlInclude(typeof(_x_x__xx_x_____xx______))]
	[System.Xml.Serialization.XmlInclude(typeof(_____x_x__x_x_x_xx__xx_))]
	[System.Xml.Serialization.XmlInclude(typeof(_xxxx_xx_xxx__x___x_x___))]
	[System.Xml.Serialization.XmlInclude(typeof(_xx___x__xxxxx_xx__x_x__))]
	[System.Xml.Serialization.XmlInclude(typeof(_____xxx__x__x__x__xx__x))]
	[System.Xml.Serialization.XmlInclude(typeof(_x___xxxxxx_x____x_xxxxx))]
	[System.Xml.Serialization.XmlInclude(typeof(___x__xx__x_x_x_x_xxxxx_))]
	[System.Xml.Serialization.XmlInclude(typeof(_x________xxxxxxxxx__))]
	[System.Xml.Serialization.XmlInclude(typeof(____xxx___x___xx__x_x___))]
	[System.Xml.Serialization.XmlInclude(typeof(_x__xxxx_xxx____xx__xxxx))]
	[System.Xml.Serialization.XmlInclude(typeof(_x___xxxxxx_xxx___x_x))]
	[System.Xml.Serialization.XmlInclude(typeof(_xx__xxxxxxx___x_xx_x__x))]
	[System.Xml.Serialization.XmlInclude(typeof(___xxx__xxx_____x__x_x_))]
	[System.Xml.Serialization.XmlInclude(typeof(____x_x_x_x___x_xxx_x___))]
	[System.Xml.Serialization.XmlInclude(typeof(__x_xxx___xxx_xx__x_x_xx))]
	[System.Xml.Serialization.XmlInclude(typeof(_x__x____x____xxx_x__x_))]
	[System.Xml.Serialization.XmlInclude(typeof(__x____x___xx__x__xx_xx_))]
	[System.Xml.Serialization.XmlInclude(typeof(_xx_xxx_xx_x_xxxx__x__x))]
	[System.Xml.Serialization.XmlInclude(typeof(___xxx_x_x__x_xx_x___xxx))]
	[System.Xml.Serialization.XmlInclude(typeof(_x__x_xxx_xxxx_xx))]
	[System.Xml.Serialization.XmlInclude(typeof(____xxx__xxx___xxx_x___))]
	[System.Xml.Serialization.XmlInclude(typeof(_x__xxx_xxx_xx_x_xx_xxx_))]
	[System.Xml.Serialization.XmlInclude(typeof(_xxx_x___xx_x_xxxx_xxxxx))]
	[System.Xml.Serialization.XmlInclude(typeof(_xxxxxxxx____xx__xx___x))]
	[System.Xml.Serialization.XmlInclude(typeof(_x_xx_x_______xxx__x_xxx))]
	[System.Xml.Serialization.XmlInclude(typeof(__x_x__x_x_xxxx_xx_x_))]
	[System.Xml.Serialization.XmlInclude(typeof(__x__x____xxxxxx_xx__xxx))]
	[System.Xml.Serialization.XmlInclude(typeof(__xx_xxxxx_xx____xxxxx__))]
	[System.Xml.Serialization.XmlInclude(typeof(_x__x_x__x___xxx__x__x_))]
	[System.Xml.Serialization.XmlInclude(typeof(__xxx__xxx_xxx__xxxx___x))]
	[System.Xml.Serialization.XmlInclude(typeof(_x_xx____xx___x_xx__x_x))]
	[System.Xml.Serialization.XmlInclude(typeof(_x_x_xxx___x___x_______))]
	[System.Xml.Serialization.XmlInclude(typeof(_x_x___xxxxx_xx__xxx_))]
	[System.Xml.Serialization.XmlInclude(typeof(___xx_xx_xxxxxxx___xx_x))]
	[System.Xml.Serialization.XmlInclude(typeof(_x__xx_xx___x_xx_xx__x))]
	[System.Xml.Serialization.XmlInclude(typeof(__xx_____x__xxx_xx_xxxxx))]
	[System.Xml.Serialization.XmlInclude(typeof(_xx___xx____xxx_xxx___))]
	[System.Xml.Serialization.XmlInclude(typeof(_x_____xx_x_xxxx__x_x_))]
	[System.Xml.Serialization.XmlInclude(typeof(_x_xx__xxxxx_x_x_xxxxxxx))]
	[System.Xml.Serialization.XmlInclude(typeof(_xxx____xx_xxxx______xx))]
	[System.Xml.Serialization.XmlInclude(typeof(_x_x__x____xx__x_x_))]
	[System.Xml.Serialization.XmlInclude(typeof(__xx_xx___xxx___xx__x__))]
	[System.Xml.Serialization.XmlInclude(typeof(____________xxx_x_x_xxx_))]
	[System.Xml.Serialization.XmlInclude(typeof(__xx_____x_x_xx_x_x__xxx))]
	[System.Xml.Serialization.XmlInclude(typeof(__x_x_x__x___x__x_xx____))]
	[System.Xml.Serialization.XmlInclude(typeof(__x_x_xx_xxx_____x_x__x))]
	[System.Xml.Serialization.XmlInclude(typeof(_x_x_xxxx_xx_xxx_xx_xx_))]
	[System.Xml.Serialization.XmlInclude(typeof(_x_x__x__xx__x_x_x_))]
	[System.Xml.Serialization.XmlInclude(typeof(_x____xxxx___xx___x___xx))]
	[System.Xml.Serialization.XmlInclude(typeof(_x_x_x__xx_x__xxx__x_x__))]
	[System.Xml.Serialization.XmlInclude(typeof(___x__xxxxxx_x___xx__))]
	[System.Xml.Serialization.XmlInclude(typeof(__xx__xxxxx__xx_x_xxxx__))]
	[System.Xml.Serialization.XmlInclude(typeof(_____xxx_x__x__xxxx__x__))]
	[System.Xml.Serialization.XmlInclude(typeof(___x__x____x_xxxxxx__xxx))]
	[System.Xml.Serialization.XmlInclude(typeof(____x_xx____x_xxx))]
	[System.Xml.Serialization.XmlInclude(typeof(_xx___xx__xxx__x__x_x))]
	[System.Xml.Serialization.XmlInclude(typeof(____xxx_xx__x_xx_xxx_))]
	[System.Xml.Serialization.XmlInclude(typeof(_xxx__xxxx__x_______xx_))]
	[System.Xml.Serialization.XmlInclude(typeof(_x_xx_x___xx___xxx___x))]
	[System.Xml.Serialization.XmlInclude(typeof(__xxx_xx__x____xx__xx__))]
	[System.Xml.Serialization.XmlInclude(typeof(__xx_x_____xxx_xxxx___))]
	[System.Xml.Serialization.XmlInclude(typeof(_xxx___xxx_x_xx_x__x_x_))]
	[System.Xml.Serialization.XmlInclude(typeof(_xx_x__xxx_x__x_x__x))]
	[System.Xml.Serialization.XmlInclude(typeof(_x__x_x___xx__xx_xx))]
	[System.Xml.Serialization.XmlInclude(typeof(____x___xxx_xxx____xx_xx))]
	[System.Xml.Serialization.XmlInclude(typeof(_xxxx_xx_______x___x__xx))]
	[System.Xml.Serialization.XmlInclude(typeof(__xx_x_x__xx_x_xx_x_x_x_))]
	[System.Xml.Serialization.XmlInclude(typeof(____x______xxx___x__xx_x))]
	[System.Xml.Serialization.XmlInclude(typeof(_______xxxx_x_x_x_x____))]
	[System.Xml.Serialization.XmlInclude(typeof(______xx_xxxx_x______x_))]
	[System.Xml.Serialization.XmlInclude(typeof(_xxx___xxx____x__x_x__))]
	[System.Xml.Serialization.XmlInclude(typeof(_x_xx_x_xxxx_xx_x_______))]
	[System.Xml.Serialization.XmlInclude(typeof(_xxxx__xxxxxxxxx__x__x_x))]
	[System.Xml.Serialization.XmlInclude(typeof(____xxxx_x___x_x__x_))]
	[System.Xml.Serialization.XmlInclude(typeof(__x_x____xxxxxxxxxx__))]
	[System.Xml.Serialization.XmlInclude(typeof(_xx___x__xxx____x__x_))]
	[System.Xml.Serialization.XmlInclude(typeof(_xxx__xxx___x_x_x__x_x__))]
	[System.Xml.Serialization.XmlInclude(typeof(____xxxxx_x_x___x_____))]
	[System.Xml.Serialization.XmlInclude(typeof(_xx__xx_x_x_xx___xx_x__x))]
	[System.Xml.Serialization.XmlInclude(typeof(_x__xxxxxx__x____xx__))]
	[System.Xml.Serialization.XmlInclude(typeof(___x__x_______x_xx__x__x))]
	[System.Xml.Serialization.XmlInclude(typeof(___x_x__x______x__xxx__x))]
	[System.Xml.Serialization.XmlInclude(typeof(_xxx__x__x____x__xx_xx_))]
	[System.Xml.Serialization.XmlInclude(typeof(__xx___xx__xx__xxxx____))]
	[System.Xml.Serialization.XmlInclude(typeof(_x_x_x_x____xx__xxxx_xx))]
	[System.Xml.Serialization.XmlInclude(typeof(_____x___x__x_xxxx_xxxx))]
	[System.Xml.Serialization.XmlInclude(typeof(____x_x_x__x_x_xxx_x_xx_))]
	[System.Xml.Serialization.XmlInclude(typeof(_xx__x_xxx__xx_x_x____xx))]
	[System.Xml.Serialization.XmlInclude(typeof(___xx_xxx_x_xx__xxxx_x_x))]
	[System.Xml.Serialization.XmlInclude(typeof(_xx_x__x_x_xxxxx_xx_xxx))]
	[System.Xml.Serialization.XmlInclude(typeof(_xxxx___x_____x_x__xx__))]
	[System.Xml.Serialization.XmlInclude(typeof(_x_x_xx_xx__x__x_xx_x_))]
	[System.Xml.Serialization.XmlInclude(typeof(___xxxx_x____x__xxxxxx_x))]
	[System.Xml.Serialization.XmlInclude(typeof(_xxxxx_xxx__x_x_xxxx_))]
	[System.Xml.Serialization.XmlInclude(typeof(___x_xxxx_x__xx__xxxxxx))]
	[System.Xml.Serialization.XmlInclude(typeof(___x_x__xxxxxx_xxxxx_))]
	[System.Xml.Serialization.XmlInclude(typeof(_xxxxx____x_xxxx__x__x__))]
	[System.Xml.Serialization.XmlInclude(typeof(_x__xxx_xxxx__xx___x_x))]
	[System.Xml.Serialization.XmlInclude(typeof(_xx____xx_x_x_xxx_x))]
	[System.Xml.Serialization.XmlInclude(typeof(_x___x_x___xxx_x_xxxx__x))]
	[System.Xml.Serialization.XmlInclude(typeof(__x__x_xxxxxxxxxxx_x_x__))]
	[System.Xml.Serialization.XmlInclude(typeof(_xx_x_x_x_xx__xx_xx))]
	[System.Xml.Serialization.XmlInclude(typeof(_xx_xx_xxx___xxx_x__x))]
	[System.Xml.Serialization.XmlInclude(typeof(_xxx___x___x_x_x_x____xx))]
	[System.Xml.Serialization.XmlInclude(typeof(_______x_x____x__x___x_x))]
	[System.Xml.Serialization.XmlInclude(typeof(____xx_xx_xxx_xxxx_____))]
	[System.Xml.Serialization.XmlInclude(typeof(_x__x__xx__xx_x___x_xxxx))]
	[System.Xml.Serialization.XmlInclude(typeof(__x_x_x__xxx__x_x_x_xx))]
	[System.Xml.Serialization.XmlInclude(typeof(_xx_x_xxx_x__x__x___x))]
	[System.Xml.Serialization.XmlInclude(typeof(____xx______x__xxxx_xxx))]
	[System.Xml.Serialization.XmlInclude(typeof(_x_xx_____xx__x__x__xxx))]
	[System.Xml.Serialization.XmlInclude(typeof(____xx_x_xx______xxxxx))]
	[System.Xml.Serialization.XmlInclude(typeof(_xxx___x_xxxxx___))]
	[System.Xml.Serialization.XmlInclude(typeof(___x_xx_xxx___xx___xx))]
	[System.Xml.Serialization.XmlInclude(typeof(__xx_xxx_________xx_xx_x))]
	[System.Xml.Serialization.XmlInclude(typeof(__xxx__xxx_______xx_x))]
	[System.Xml.Serialization.XmlInclude(typeof(___xx_xxxx_xxxx__xx__xxx))]
	[System.Xml.Serialization.XmlInclude(typeof(_xx__x_x_xxxxx___x_x___))]
	[System.Xml.Serialization.XmlInclude(typeof(_xx_xx____xxxxxx_____x_x))]
	[System.Xml.Serialization.XmlInclude(typeof(_x___x_x__xxxxxxxxxx__x_))]
	[System.Xml.Serialization.XmlInclude(typeof(__xxx__xx___xx_x_xx___))]
	[System.Xml.Serialization.XmlInclude(typeof(____x___xxx__x_x____xxx))]
	[System.Xml.Serialization.XmlInclude(typeof(___xx_xx__xx_____x_xx_x_))]
	[System.Xml.Serialization.XmlInclude(typeof(_x___x_x__x_xxxx_xx_xx__))]
	[System.Xml.Serialization.XmlInclude(typeof(____xx__xxx___x_xxx____x))]
	[System.Xml.Serialization.XmlInclude(typeof(___x_xxx_x____xxxxxxxx))]
	[System.Xml.Serialization.XmlInclude(typeof(__x_____xx__xxx_x_x_xx_x))]
	[System.Xml.Serialization.XmlInclude(typeof(_x___x___x__xxxx___x__x))]
	[System.Xml.Serialization.XmlInclude(typeof(_xxx______xx__xx____x__))]
	[System.Xml.Serialization.XmlInclude(typeof(_x__x________xxx___))]
	[System.Xml.Serialization.XmlInclude(typeof(_x_xx__x__x___xxxxxxxxx))]
	[System.Xml.Serialization.XmlInclude(typeof(___x_xxxxxx__x__x__xx__))]
	[System.Xml.Serialization.XmlInclude(typeof(_x_xxxx_x____x__xx_xxxx_))]
	[System.Xml.Serialization.XmlInclude(typeof(_xxx_x_______xx_xxx_xxxx))]
	[System.Xml.Serialization.XmlInclude(typeof(_xx___x_x_x_x_x_xxx_xx__))]
	[System.Xml.Serialization.XmlInclude(typeof(___x___xxxxxx_xx____x_x))]
	[System.Xml.Serialization.XmlInclude(typeof(_x_xxx__x_xx_x_x__x_x_xx))]
	[System.Xml.Serialization.XmlInclude(typeof(_x__xxxx_x_x__xxxxxx__x_))]
	[System.Xml.Serialization.XmlInclude(typeof(_x_____xx_x_______x__xx))]
	[System.Xml.Serialization.XmlInclude(typeof(____xxx_x___xxxxxxx___xx))]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
	[System.Diagnostics.DebuggerStepThrough]
	[System.ComponentModel.DesignerCategory("code")]
	[System.Xml.Serialization.XmlType(Namespace="http://schemas.mindjet.com/MindManager/Core/2003")]
	public abstract class CoreObject : _x____xx__xx_x___x_xx_x
	{
		protected CoreObject()
		{
		}
	}
	[System.Serializable]
	[System.Xml.Serialization.XmlInclude(typeof(ApplicationExtension))]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
	[System.Diagnostics.DebuggerStepThrough]
	[System.ComponentModel.DesignerCategory("code")]
	[System.Xml.Serialization.XmlType(Namespace="http://schemas.mindjet.com/MindManager/Core/2003")]
	public abstract class ExtensibleElement : CoreObject
	{
		[System.Xml.Serialization.XmlAnyElement]
		public System.Xml.XmlElement Any
		{
			get
			{
				return this.anyField;
			}
			set
			{
				this.anyField = value;
			}
		}
		protected ExtensibleElement()
		{
		}
		private System.Xml.XmlElement anyField;
	}
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
	[System.Diagnostics.DebuggerStepThrough]
	[System.ComponentModel.DesignerCategory("code")]
	[System.Xml.Serialization.XmlType(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
	public class ApplicationExtension : ExtensibleElement
	{
		public ApplicationExtension()
		{
		}
		[System.Xml.Serialization.XmlAttribute]
		public string Name
		{
			get
			{
				return this.nameField;
			}
			set
			{
				this.nameField = value;
			}
		}
		private string nameField;
	}
	[System.Serializable]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
	[System.Diagnostics.DebuggerStepThrough]
	[System.ComponentModel.DesignerCategory("code")]
	[System.Xml.Serialization.XmlType(Namespace="http://schemas.mindjet.com/MindManager/Core/2003")]
	public abstract class TextElement : CoreObject
	{
		[System.Xml.Serialization.XmlElement(IsNullable=true)]
		public string Text
		{
			get
			{
				return this.textField;
			}
			set
			{
				this.textField = value;
			}
		}
		protected TextElement()
		{
		}
		private string textField;
	}
	[System.Serializable]
	[System.Xml.Serialization.XmlInclude(typeof(_x__x_x_x____xx____xx))]
	[System.Xml.Serialization.XmlInclude(typeof(_xx__x_x_xx_xxx_x______x))]
	[System.Xml.Serialization.XmlInclude(typeof(_x_xx_x__xxx_xxxxx_xx__))]
	[System.Xml.Serialization.XmlInclude(typeof(___x__xx__x_xxxx_xx___x))]
	[System.Xml.Serialization.XmlInclude(typeof(_____xx_x_x__xxxx__x_))]
	[System.Xml.Serialization.XmlInclude(typeof(_x___x____x__x_xxxx_x_x))]
	[System.Xml.Serialization.XmlInclude(typeof(_x__x__xxx__xx_x__xxx))]
	[System.Xml.Serialization.XmlInclude(typeof(__xx_x___xxxx_xxxxxx_x))]
	[System.Xml.Serialization.XmlInclude(typeof(_xxx_xxxx__x_____x___xx))]
	[System.Xml.Serialization.XmlInclude(typeof(_x_xxxx___x_x__x__x____x))]
	[System.Xml.Serialization.XmlInclude(typeof(_xxxxxx_xx_x_x__xxx_xxx))]
	[System.Xml.Serialization.XmlInclude(typeof(_x_x___xx___x___xxxxxxx_))]
	[System.Xml.Serialization.XmlInclude(typeof(___xx___xxxx_xxx____x___))]
	[System.Xml.Serialization.XmlInclude(typeof(__x__x_xxx_x__xx__xxx))]
	[System.Xml.Serialization.XmlInclude(typeof(_x___xxx_x_____x____x___))]
	[System.Xml.Serialization.XmlInclude(typeof(____xx__xx_xxxxxx______x))]
	[System.CodeDom.Compiler.GeneratedCode("xsd", "4.6.1055.0")]
	[System.Diagnostics.DebuggerStepThrough]
	[System.ComponentModel.DesignerCategory("code")]
	[System.Xml.Serialization.XmlType(Namespace="http://schemas.mindjet.com/MindManager/Core/2003")]
	public abstract class BinaryResource : CoreObject
	{
		[System.Xml.Serialization.XmlElement("Base64", typeof(byte[]), DataType="base64Binary", IsNullable=true)]
		[System.Xml.Serialization.XmlElement("Uri", typeof(string), DataType="anyURI", IsNullable=true)]
		public object Item
		{
			get
			{
				return this.itemField;
			}
			set
			{
				this.itemField = value;
			}
		}
		[System.Xml.Serialization.XmlAttribute]
		public string ContentType
		{
			get
			{
				return this.contentTypeField;
			}
			set
			{
				this.contentTypeField = value;
			}
		}
		[System.Xml.Serialization.XmlAttribute]
		public string Name
		{
			get
			{
				return this.nameField;
			}
			set
			{
				this.nameField = value;
			}
		}
		[System.Xml.Serialization.XmlAttribute]
		public System.DateTime LastModified
		{
			get
			{
				return this.lastModifiedField;
			}
			set
			{
				this.lastModifiedField = value;
			}
		}
		[System.Xml.Serialization.XmlIgnore]
		public bool LastModifiedSpecified
		{
			get
			{
				return this.lastModifiedSpecifiedField;
			}
			set
			{
				this.lastModifiedSpecifiedField = value;
			}
		}
		[System.Xml.Serialization.XmlAttribute]
		public string Title
		{
			get
			{
				return this.titleField;
			}
			set
			{
				this.titleField = value;
			}
		}
		[System.Xml.Serialization.XmlAttribute]
		public string Owner
		{
			get
			{
				return this.ownerField;
			}
			set
			{
				this.ownerField = value;
			}
		}
		protected BinaryResource()
		{
		}
		private object itemField;
		private string contentTypeField;
		private string nameField;
		private System.DateTime lastModifiedField;
		private bool lastModifiedSpecifiedField;
		private string titleField;
		private string ownerField;
	}
}
