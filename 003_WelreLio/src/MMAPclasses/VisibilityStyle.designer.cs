namespace MMAPclasses {
	using System.Xml.Serialization;
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
	public partial class VisibilityStyle : Value {
		
		private bool hideRelationshipsField;
		
		private bool hideCodeIconsField;
		
		private bool hideCalloutFloatingTopicsField;
		
		private bool hideLabelFloatingTopicsField;
		
		private bool hideControlStripField;
		
		private bool hideTaskInformationField;
		
		private bool hideTaskInformationYearField;
		
		private bool hideMapVersionNumberField;
		
		private bool hideImagesField;
		
		private bool hideTopicPinsField;
		
		private bool hideBookmarkIconsField;
		
		private bool hideCommentsIconsField;
		
		private bool hideNotesIconsField;
		
		private bool hideHyperlinkIconsField;
		
		private bool hideIconsField;
		
		private bool hideMapMinderIconsField;
		
		private bool hideTopicTagsField;
		
		private bool hideAttachmentIconsField;
		
		private bool hideTextLabelMarkersField;
		
		private bool hideTextLabelGroupNameField;
		
		private bool hideTopicCommentsField;
		
		private bool showMiniViewField;
		
		private bool hideSheetIconsField;
		
		private bool hideFormulaIconsField;
		
		private bool hideBackgroundObjectsField;
		
		private bool hidePropertiesField;
		
		public VisibilityStyle() {
			this.hideRelationshipsField = false;
			this.hideCodeIconsField = false;
			this.hideCalloutFloatingTopicsField = false;
			this.hideLabelFloatingTopicsField = false;
			this.hideControlStripField = false;
			this.hideTaskInformationField = false;
			this.hideTaskInformationYearField = true;
			this.hideMapVersionNumberField = true;
			this.hideImagesField = false;
			this.hideTopicPinsField = false;
			this.hideBookmarkIconsField = false;
			this.hideCommentsIconsField = false;
			this.hideNotesIconsField = false;
			this.hideHyperlinkIconsField = false;
			this.hideIconsField = false;
			this.hideMapMinderIconsField = false;
			this.hideTopicTagsField = false;
			this.hideAttachmentIconsField = false;
			this.hideTextLabelMarkersField = false;
			this.hideTextLabelGroupNameField = false;
			this.hideTopicCommentsField = false;
			this.showMiniViewField = true;
			this.hideSheetIconsField = false;
			this.hideFormulaIconsField = false;
			this.hideBackgroundObjectsField = false;
			this.hidePropertiesField = false;
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool HideRelationships {
			get {
				return this.hideRelationshipsField;
			}
			set {
				this.hideRelationshipsField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool HideCodeIcons {
			get {
				return this.hideCodeIconsField;
			}
			set {
				this.hideCodeIconsField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool HideCalloutFloatingTopics {
			get {
				return this.hideCalloutFloatingTopicsField;
			}
			set {
				this.hideCalloutFloatingTopicsField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool HideLabelFloatingTopics {
			get {
				return this.hideLabelFloatingTopicsField;
			}
			set {
				this.hideLabelFloatingTopicsField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool HideControlStrip {
			get {
				return this.hideControlStripField;
			}
			set {
				this.hideControlStripField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool HideTaskInformation {
			get {
				return this.hideTaskInformationField;
			}
			set {
				this.hideTaskInformationField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(true)]
		public bool HideTaskInformationYear {
			get {
				return this.hideTaskInformationYearField;
			}
			set {
				this.hideTaskInformationYearField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(true)]
		public bool HideMapVersionNumber {
			get {
				return this.hideMapVersionNumberField;
			}
			set {
				this.hideMapVersionNumberField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool HideImages {
			get {
				return this.hideImagesField;
			}
			set {
				this.hideImagesField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool HideTopicPins {
			get {
				return this.hideTopicPinsField;
			}
			set {
				this.hideTopicPinsField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool HideBookmarkIcons {
			get {
				return this.hideBookmarkIconsField;
			}
			set {
				this.hideBookmarkIconsField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool HideCommentsIcons {
			get {
				return this.hideCommentsIconsField;
			}
			set {
				this.hideCommentsIconsField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool HideNotesIcons {
			get {
				return this.hideNotesIconsField;
			}
			set {
				this.hideNotesIconsField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool HideHyperlinkIcons {
			get {
				return this.hideHyperlinkIconsField;
			}
			set {
				this.hideHyperlinkIconsField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool HideIcons {
			get {
				return this.hideIconsField;
			}
			set {
				this.hideIconsField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool HideMapMinderIcons {
			get {
				return this.hideMapMinderIconsField;
			}
			set {
				this.hideMapMinderIconsField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool HideTopicTags {
			get {
				return this.hideTopicTagsField;
			}
			set {
				this.hideTopicTagsField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool HideAttachmentIcons {
			get {
				return this.hideAttachmentIconsField;
			}
			set {
				this.hideAttachmentIconsField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool HideTextLabelMarkers {
			get {
				return this.hideTextLabelMarkersField;
			}
			set {
				this.hideTextLabelMarkersField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool HideTextLabelGroupName {
			get {
				return this.hideTextLabelGroupNameField;
			}
			set {
				this.hideTextLabelGroupNameField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool HideTopicComments {
			get {
				return this.hideTopicCommentsField;
			}
			set {
				this.hideTopicCommentsField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(true)]
		public bool ShowMiniView {
			get {
				return this.showMiniViewField;
			}
			set {
				this.showMiniViewField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool HideSheetIcons {
			get {
				return this.hideSheetIconsField;
			}
			set {
				this.hideSheetIconsField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool HideFormulaIcons {
			get {
				return this.hideFormulaIconsField;
			}
			set {
				this.hideFormulaIconsField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool HideBackgroundObjects {
			get {
				return this.hideBackgroundObjectsField;
			}
			set {
				this.hideBackgroundObjectsField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		[System.ComponentModel.DefaultValueAttribute(false)]
		public bool HideProperties {
			get {
				return this.hidePropertiesField;
			}
			set {
				this.hidePropertiesField = value;
			}
		}
	}
}
