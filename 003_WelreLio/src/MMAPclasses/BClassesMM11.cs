namespace MMAPclasses {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum GraphType {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Line")]
        Line,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Area")]
        Area,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Curve")]
        Curve,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Area-Curve")]
        AreaCurve,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Scatter")]
        Scatter,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Bar")]
        Bar,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Gantt")]
        Gantt,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Cube")]
        Cube,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Pie")]
        Pie,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Doughnut")]
        Doughnut,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Pyramid")]
        Pyramid,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum NewItemsMode {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:IncludeAllNew")]
        IncludeAllNew,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:IgnoreAllNew")]
        IgnoreAllNew,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum LayoutPreservation {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:None")]
        None,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:OriginalLayout")]
        OriginalLayout,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:NewLayout")]
        NewLayout,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum TextAlignment {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Left")]
        Left,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Right")]
        Right,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Center")]
        Center,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum TopicListOrderType {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Map")]
        Map,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Alphabetic")]
        Alphabetic,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ReverseMap")]
        ReverseMap,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:StartDate")]
        StartDate,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:DueDate")]
        DueDate,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ConditionalFormattingTriggerType", Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum ConditionalFormattingTriggerType {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Group")]
        Group,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TopicText")]
        TopicText,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TopicAttachmentsCount")]
        TopicAttachmentsCount,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TopicHyperlinksCount")]
        TopicHyperlinksCount,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SubTopicsCount")]
        SubTopicsCount,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Attribute")]
        Attribute,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TopicIcon")]
        TopicIcon,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TopicResource")]
        TopicResource,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TaskStart")]
        TaskStart,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TaskDeadline")]
        TaskDeadline,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TaskDuration")]
        TaskDuration,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TaskEffort")]
        TaskEffort,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TaskMilestone")]
        TaskMilestone,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TaskPercentage")]
        TaskPercentage,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TaskPriority")]
        TaskPriority,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TopicTextLabel")]
        TopicTextLabel,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TaskAtRisk")]
        TaskAtRisk,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TaskInfoRollUp")]
        TaskInfoRollUp,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:BelongsToBranch")]
        BelongsToBranch,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TopicLocation")]
        TopicLocation,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum TextWidthModeType {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:FixedWidth")]
        FixedWidth,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:AutoWidth")]
        AutoWidth,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:NoWrap")]
        NoWrap,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="ConditionalFormattingEffectType", Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum ConditionalFormattingEffectType {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:FillColor")]
        FillColor,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:LineColor")]
        LineColor,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Shape")]
        Shape,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:FontSize")]
        FontSize,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:FontBoldStyle")]
        FontBoldStyle,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:FontItalicStyle")]
        FontItalicStyle,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:FontUnderlineStyle")]
        FontUnderlineStyle,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:FontStrikethroughStyle")]
        FontStrikethroughStyle,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:FontColor")]
        FontColor,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TopicIcon")]
        TopicIcon,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TopicStyle")]
        TopicStyle,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TopicTextLabel")]
        TopicTextLabel,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TaskPriority")]
        TaskPriority,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TaskStart")]
        TaskStart,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TaskDeadline")]
        TaskDeadline,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TaskPercentage")]
        TaskPercentage,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Attribute")]
        Attribute,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TopicResource")]
        TopicResource,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum AttributeValueType {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Text")]
        Text,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Number")]
        Number,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="BoundaryShape", Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum BoundaryShape {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Lines")]
        Lines,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Zigzag")]
        Zigzag,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Scallops")]
        Scallops,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Waves")]
        Waves,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:CurvedLine")]
        CurvedLine,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Rectangle")]
        Rectangle,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:CurvedRectangle")]
        CurvedRectangle,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SummaryShearedElbow")]
        SummaryShearedElbow,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SummaryElbow")]
        SummaryElbow,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SummaryArc")]
        SummaryArc,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SummaryCurve")]
        SummaryCurve,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum PageOrientation {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Automatic")]
        Automatic,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Portrait")]
        Portrait,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Landscape")]
        Landscape,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum ColorScheme {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PaletteDefault")]
        PaletteDefault,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Aquamarine")]
        Aquamarine,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:DarkPastels")]
        DarkPastels,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ElectricFire")]
        ElectricFire,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Excel")]
        Excel,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Fall")]
        Fall,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:GrayScale")]
        GrayScale,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:LightPastels")]
        LightPastels,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Nature")]
        Nature,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Sephia")]
        Sephia,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Spring")]
        Spring,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Sunset")]
        Sunset,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Windows")]
        Windows,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Sky")]
        Sky,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:EarthTones")]
        EarthTones,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ModernBusiness")]
        ModernBusiness,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Mesa")]
        Mesa,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Adventure")]
        Adventure,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:HighContrast")]
        HighContrast,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Vivid")]
        Vivid,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum ConditionOperator {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:GreaterThan")]
        GreaterThan,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:LessThan")]
        LessThan,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:EqualTo")]
        EqualTo,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:GreaterThanEqualTo")]
        GreaterThanEqualTo,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:LessThanEqualTo")]
        LessThanEqualTo,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Any")]
        Any,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Contains")]
        Contains,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Excludes")]
        Excludes,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:FromNowTill")]
        FromNowTill,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:NotFromNowTill")]
        NotFromNowTill,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum HyperlinkType {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Unknown")]
        Unknown,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:DocumentHyperlink")]
        DocumentHyperlink,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:WebHyperlink")]
        WebHyperlink,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum ResolutionPermission {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:NotAllowed")]
        NotAllowed,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:LowResolution")]
        LowResolution,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:FullyAllowed")]
        FullyAllowed,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum TextCase {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:None")]
        None,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SentenceStyle")]
        SentenceStyle,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:BookTitleStyle")]
        BookTitleStyle,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:AllUpperCase")]
        AllUpperCase,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:AllLowerCase")]
        AllLowerCase,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum ConnectionLineShape {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:None")]
        None,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Straight")]
        Straight,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Arc")]
        Arc,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Curve")]
        Curve,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Elbow")]
        Elbow,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:RoundedElbow")]
        RoundedElbow,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ShearedElbow")]
        ShearedElbow,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Angle")]
        Angle,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum GrowthDirection {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Left")]
        Left,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Right")]
        Right,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:LeftAndRight")]
        LeftAndRight,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Automatic")]
        Automatic,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum DetailsAreaType {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:None")]
        None,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Custom")]
        Custom,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:CustomProperties")]
        CustomProperties,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Table")]
        Table,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum LabelPosition {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Center")]
        Center,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Outside")]
        Outside,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Spread")]
        Spread,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Inside")]
        Inside,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum NumberingFormat {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SymbolNumber")]
        SymbolNumber,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:NumberSymbol")]
        NumberSymbol,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SymbolSpaceNumber")]
        SymbolSpaceNumber,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:NumberSpaceSymbol")]
        NumberSpaceSymbol,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public enum ApplicationAction {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Export")]
        Export,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum DashStyle {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Solid")]
        Solid,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:RoundDot")]
        RoundDot,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SquareDot")]
        SquareDot,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Dash")]
        Dash,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:DashDot")]
        DashDot,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:LongDash")]
        LongDash,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:LongDashDot")]
        LongDashDot,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:LongDashDotDot")]
        LongDashDotDot,
    }
}
