namespace MMAPclasses
{
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum NumberFormat {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:None")]
        None,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Number")]
        Number,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Currency")]
        Currency,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Scientific")]
        Scientific,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Percentage")]
        Percentage,
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum SeriesSource {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Rows")]
        Rows,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Columns")]
        Columns,
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum LinkMode {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:CopySource")]
        CopySource,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:LinkToSource")]
        LinkToSource,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:KeepLink")]
        KeepLink,
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum VerticalAlignment {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Top")]
        Top,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Center")]
        Center,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Bottom")]
        Bottom,
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum ChangeAction {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Normal")]
        Normal,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Move")]
        Move,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Revert")]
        Revert,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:VirusFound")]
        VirusFound,
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum UserScope {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Me")]
        Me,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:OtherUsers")]
        OtherUsers,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Anyone")]
        Anyone,
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum UserLevel {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Power")]
        Power,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Standard")]
        Standard,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Guest")]
        Guest,
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum AnchorPosition {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Left")]
        Left,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Middle")]
        Middle,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Right")]
        Right,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Line")]
        Line,
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Orientation", Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum Orientation {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Horizontal")]
        Horizontal,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Vertical")]
        Vertical,
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ViewContext", Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum ViewContext {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:None")]
        None,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Map")]
        Map,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Outline")]
        Outline,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Time")]
        Time,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Priority")]
        Priority,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Tag")]
        Tag,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Icon")]
        Icon,
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum EditingRestriction {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:None")]
        None,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:OnlyDocumentAssembly")]
        OnlyDocumentAssembly,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:OnlyFormField")]
        OnlyFormField,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:CommentAuthoring")]
        CommentAuthoring,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:GeneralEditing")]
        GeneralEditing,
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum ChartGrouping {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SideBySide")]
        SideBySide,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Stacked")]
        Stacked,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Stacked100Percent")]
        Stacked100Percent,
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum LabelPosition {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Top")]
        Top,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Center")]
        Center,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Bottom")]
        Bottom,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Flow")]
        Flow,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Line")]
        Line,
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum GrowthDirection {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:AutomaticVertical")]
        AutomaticVertical,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Up")]
        Up,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Down")]
        Down,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:UpAndDown")]
        UpAndDown,
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum TimeUnit {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Days")]
        Days,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Weeks")]
        Weeks,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Months")]
        Months,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Years")]
        Years,
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum CellBorderType {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:CellBorderTypeNone")]
        None,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:CellBorderTypeSingleLine")]
        SingleLine,
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum ImageType {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PngImage")]
        PngImage,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:MetafileImage")]
        MetafileImage,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:IconImage")]
        IconImage,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SvgImage")]
        SvgImage,
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum InputStyle {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Inline")]
        Inline,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Dropdown")]
        Dropdown,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PopupDialog")]
        PopupDialog,
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="CalloutFloatingTopicShape", Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum CalloutFloatingTopicShape {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:None")]
        None,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:CalloutLine")]
        CalloutLine,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:RectangleBalloon")]
        RectangleBalloon,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:RoundedRectangleBalloon")]
        RoundedRectangleBalloon,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:OvalBalloon")]
        OvalBalloon,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ThoughtBubble")]
        ThoughtBubble,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Highlight")]
        Highlight,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Image")]
        Image,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Rectangle")]
        Rectangle,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Hexagon")]
        Hexagon,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Octagon")]
        Octagon,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Diamond")]
        Diamond,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Capsule")]
        Capsule,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Data")]
        Data,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Database")]
        Database,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PredefinedProcess")]
        PredefinedProcess,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Document")]
        Document,
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum HorizontalAlignment {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Left")]
        Left,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Center")]
        Center,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Right")]
        Right,
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum Side {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Left")]
        Left,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Right")]
        Right,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Top")]
        Top,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Bottom")]
        Bottom,
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum MarkerShape {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:None")]
        None,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Square")]
        Square,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:CircleOne")]
        CircleOne,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Triangle")]
        Triangle,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Diamond")]
        Diamond,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:CircleTwo")]
        CircleTwo,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:HorizontalLine")]
        HorizontalLine,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:VerticalLine")]
        VerticalLine,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Cross")]
        Cross,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TriangleDown")]
        TriangleDown,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Cascade")]
        Cascade,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ThreeShapes")]
        ThreeShapes,
    }

    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum PdfUnits {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PdfUnitsInches")]
        Inches,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PdfUnitsMilimeter")]
        Millimeter,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PdfUnitsPoints")]
        Points,
    }
}
