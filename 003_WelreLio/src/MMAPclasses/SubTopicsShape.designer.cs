namespace MMAPclasses {
	using System.Xml.Serialization;
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
	public partial class SubTopicsShape : Value {
		
		private float distanceFromParentField;
		
		private bool distanceFromParentFieldSpecified;
		
		private float verticalDistanceFromParentField;
		
		private bool verticalDistanceFromParentFieldSpecified;
		
		private float distanceBetweenSiblingsField;
		
		private bool distanceBetweenSiblingsFieldSpecified;
		
		private float verticalDistanceBetweenSiblingsField;
		
		private bool verticalDistanceBetweenSiblingsFieldSpecified;
		
		private SubTopicsShape1 subTopicsShape1Field;
		
		private bool subTopicsShape1FieldSpecified;
		
		private float subTopicsShapeWidthFactorField;
		
		private bool subTopicsShapeWidthFactorFieldSpecified;
		
		private uint subTopicsDepthField;
		
		private bool subTopicsDepthFieldSpecified;
		
		private SubTopicsAlignment subTopicsAlignmentField;
		
		private bool subTopicsAlignmentFieldSpecified;
		
		private SubTopicsAlignment subTopicsAlignmentDualVerticalField;
		
		private bool subTopicsAlignmentDualVerticalFieldSpecified;
		
		private SubTopicsVerticalAlignment subTopicsVerticalAlignmentField;
		
		private bool subTopicsVerticalAlignmentFieldSpecified;
		
		private SubTopicsGrowth subTopicsGrowthField;
		
		private bool subTopicsGrowthFieldSpecified;
		
		private SubTopicsGrowthDirection subTopicsGrowthDirectionField;
		
		private bool subTopicsGrowthDirectionFieldSpecified;
		
		private SubTopicsVerticalGrowthDirection subTopicsVerticalGrowthDirectionField;
		
		private bool subTopicsVerticalGrowthDirectionFieldSpecified;
		
		private SubTopicsConnectionPoint subTopicsConnectionPointField;
		
		private bool subTopicsConnectionPointFieldSpecified;
		
		private SubTopicsConnectionPoint subTopicsTreeConnectionPointField;
		
		private bool subTopicsTreeConnectionPointFieldSpecified;
		
		private SubTopicsConnectionStyle subTopicsConnectionStyleField;
		
		private bool subTopicsConnectionStyleFieldSpecified;
		
		private SubTopicsConnectionStyle verticalSubTopicsConnectionStyleField;
		
		private bool verticalSubTopicsConnectionStyleFieldSpecified;
		
		private SubTopicsConnectionPoint verticalSubTopicsConnectionPointField;
		
		private bool verticalSubTopicsConnectionPointFieldSpecified;
		
		private SubTopicsConnectionPoint verticalSubTopicsTreeConnectionPointField;
		
		private bool verticalSubTopicsTreeConnectionPointFieldSpecified;
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public float DistanceFromParent {
			get {
				return this.distanceFromParentField;
			}
			set {
				this.distanceFromParentField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool DistanceFromParentSpecified {
			get {
				return this.distanceFromParentFieldSpecified;
			}
			set {
				this.distanceFromParentFieldSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public float VerticalDistanceFromParent {
			get {
				return this.verticalDistanceFromParentField;
			}
			set {
				this.verticalDistanceFromParentField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool VerticalDistanceFromParentSpecified {
			get {
				return this.verticalDistanceFromParentFieldSpecified;
			}
			set {
				this.verticalDistanceFromParentFieldSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public float DistanceBetweenSiblings {
			get {
				return this.distanceBetweenSiblingsField;
			}
			set {
				this.distanceBetweenSiblingsField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool DistanceBetweenSiblingsSpecified {
			get {
				return this.distanceBetweenSiblingsFieldSpecified;
			}
			set {
				this.distanceBetweenSiblingsFieldSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public float VerticalDistanceBetweenSiblings {
			get {
				return this.verticalDistanceBetweenSiblingsField;
			}
			set {
				this.verticalDistanceBetweenSiblingsField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool VerticalDistanceBetweenSiblingsSpecified {
			get {
				return this.verticalDistanceBetweenSiblingsFieldSpecified;
			}
			set {
				this.verticalDistanceBetweenSiblingsFieldSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute("SubTopicsShape")]
		public SubTopicsShape1 SubTopicsShape1 {
			get {
				return this.subTopicsShape1Field;
			}
			set {
				this.subTopicsShape1Field = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool SubTopicsShape1Specified {
			get {
				return this.subTopicsShape1FieldSpecified;
			}
			set {
				this.subTopicsShape1FieldSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public float SubTopicsShapeWidthFactor {
			get {
				return this.subTopicsShapeWidthFactorField;
			}
			set {
				this.subTopicsShapeWidthFactorField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool SubTopicsShapeWidthFactorSpecified {
			get {
				return this.subTopicsShapeWidthFactorFieldSpecified;
			}
			set {
				this.subTopicsShapeWidthFactorFieldSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public uint SubTopicsDepth {
			get {
				return this.subTopicsDepthField;
			}
			set {
				this.subTopicsDepthField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool SubTopicsDepthSpecified {
			get {
				return this.subTopicsDepthFieldSpecified;
			}
			set {
				this.subTopicsDepthFieldSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public SubTopicsAlignment SubTopicsAlignment {
			get {
				return this.subTopicsAlignmentField;
			}
			set {
				this.subTopicsAlignmentField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool SubTopicsAlignmentSpecified {
			get {
				return this.subTopicsAlignmentFieldSpecified;
			}
			set {
				this.subTopicsAlignmentFieldSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public SubTopicsAlignment SubTopicsAlignmentDualVertical {
			get {
				return this.subTopicsAlignmentDualVerticalField;
			}
			set {
				this.subTopicsAlignmentDualVerticalField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool SubTopicsAlignmentDualVerticalSpecified {
			get {
				return this.subTopicsAlignmentDualVerticalFieldSpecified;
			}
			set {
				this.subTopicsAlignmentDualVerticalFieldSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public SubTopicsVerticalAlignment SubTopicsVerticalAlignment {
			get {
				return this.subTopicsVerticalAlignmentField;
			}
			set {
				this.subTopicsVerticalAlignmentField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool SubTopicsVerticalAlignmentSpecified {
			get {
				return this.subTopicsVerticalAlignmentFieldSpecified;
			}
			set {
				this.subTopicsVerticalAlignmentFieldSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public SubTopicsGrowth SubTopicsGrowth {
			get {
				return this.subTopicsGrowthField;
			}
			set {
				this.subTopicsGrowthField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool SubTopicsGrowthSpecified {
			get {
				return this.subTopicsGrowthFieldSpecified;
			}
			set {
				this.subTopicsGrowthFieldSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public SubTopicsGrowthDirection SubTopicsGrowthDirection {
			get {
				return this.subTopicsGrowthDirectionField;
			}
			set {
				this.subTopicsGrowthDirectionField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool SubTopicsGrowthDirectionSpecified {
			get {
				return this.subTopicsGrowthDirectionFieldSpecified;
			}
			set {
				this.subTopicsGrowthDirectionFieldSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public SubTopicsVerticalGrowthDirection SubTopicsVerticalGrowthDirection {
			get {
				return this.subTopicsVerticalGrowthDirectionField;
			}
			set {
				this.subTopicsVerticalGrowthDirectionField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool SubTopicsVerticalGrowthDirectionSpecified {
			get {
				return this.subTopicsVerticalGrowthDirectionFieldSpecified;
			}
			set {
				this.subTopicsVerticalGrowthDirectionFieldSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public SubTopicsConnectionPoint SubTopicsConnectionPoint {
			get {
				return this.subTopicsConnectionPointField;
			}
			set {
				this.subTopicsConnectionPointField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool SubTopicsConnectionPointSpecified {
			get {
				return this.subTopicsConnectionPointFieldSpecified;
			}
			set {
				this.subTopicsConnectionPointFieldSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public SubTopicsConnectionPoint SubTopicsTreeConnectionPoint {
			get {
				return this.subTopicsTreeConnectionPointField;
			}
			set {
				this.subTopicsTreeConnectionPointField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool SubTopicsTreeConnectionPointSpecified {
			get {
				return this.subTopicsTreeConnectionPointFieldSpecified;
			}
			set {
				this.subTopicsTreeConnectionPointFieldSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public SubTopicsConnectionStyle SubTopicsConnectionStyle {
			get {
				return this.subTopicsConnectionStyleField;
			}
			set {
				this.subTopicsConnectionStyleField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool SubTopicsConnectionStyleSpecified {
			get {
				return this.subTopicsConnectionStyleFieldSpecified;
			}
			set {
				this.subTopicsConnectionStyleFieldSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public SubTopicsConnectionStyle VerticalSubTopicsConnectionStyle {
			get {
				return this.verticalSubTopicsConnectionStyleField;
			}
			set {
				this.verticalSubTopicsConnectionStyleField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool VerticalSubTopicsConnectionStyleSpecified {
			get {
				return this.verticalSubTopicsConnectionStyleFieldSpecified;
			}
			set {
				this.verticalSubTopicsConnectionStyleFieldSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public SubTopicsConnectionPoint VerticalSubTopicsConnectionPoint {
			get {
				return this.verticalSubTopicsConnectionPointField;
			}
			set {
				this.verticalSubTopicsConnectionPointField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool VerticalSubTopicsConnectionPointSpecified {
			get {
				return this.verticalSubTopicsConnectionPointFieldSpecified;
			}
			set {
				this.verticalSubTopicsConnectionPointFieldSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public SubTopicsConnectionPoint VerticalSubTopicsTreeConnectionPoint {
			get {
				return this.verticalSubTopicsTreeConnectionPointField;
			}
			set {
				this.verticalSubTopicsTreeConnectionPointField = value;
			}
		}
		
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool VerticalSubTopicsTreeConnectionPointSpecified {
			get {
				return this.verticalSubTopicsTreeConnectionPointFieldSpecified;
			}
			set {
				this.verticalSubTopicsTreeConnectionPointFieldSpecified = value;
			}
		}
	}
}
