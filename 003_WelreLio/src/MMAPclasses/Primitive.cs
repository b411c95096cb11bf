namespace MMAPclasses
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    public enum SubTopicShape {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:None")]
        urnmindjetNone,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Line")]
        urnmindjetLine,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Rectangle")]
        urnmindjetRectangle,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:RoundedRectangle")]
        urnmindjetRoundedRectangle,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Hexagon")]
        urnmindjetHexagon,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Octagon")]
        urnmindjetOctagon,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Circle")]
        urnmindjetCircle,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Oval")]
        urnmindjetOval,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Image")]
        urnmindjetImage,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Diamond")]
        urnmindjetDiamond,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Capsule")]
        urnmindjetCapsule,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Data")]
        urnmindjetData,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Database")]
        urnmindjetDatabase,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PredefinedProcess")]
        urnmindjetPredefinedProcess,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Document")]
        urnmindjetDocument,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    public enum SubTopicsAlignment {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Top")]
        urnmindjetTop,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Center")]
        urnmindjetCenter,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Bottom")]
        urnmindjetBottom,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Flow")]
        urnmindjetFlow,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Line")]
        urnmindjetLine,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    public enum SubTopicsConnectionPoint {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Center")]
        urnmindjetCenter,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Outside")]
        urnmindjetOutside,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Spread")]
        urnmindjetSpread,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Inside")]
        urnmindjetInside,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    public enum SubTopicsConnectionStyle {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:None")]
        urnmindjetNone,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Straight")]
        urnmindjetStraight,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Arc")]
        urnmindjetArc,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Curve")]
        urnmindjetCurve,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Elbow")]
        urnmindjetElbow,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:RoundedElbow")]
        urnmindjetRoundedElbow,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ShearedElbow")]
        urnmindjetShearedElbow,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Angle")]
        urnmindjetAngle,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    public enum SubTopicsGrowth {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Horizontal")]
        urnmindjetHorizontal,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Vertical")]
        urnmindjetVertical,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    public enum SubTopicsGrowthDirection {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:AutomaticHorizontal")]
        urnmindjetAutomaticHorizontal,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Left")]
        urnmindjetLeft,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Right")]
        urnmindjetRight,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:LeftAndRight")]
        urnmindjetLeftAndRight,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="SubTopicsShape", Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    public enum SubTopicsShape1 {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Vertical")]
        urnmindjetVertical,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ConvexEllipse")]
        urnmindjetConvexEllipse,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ConcaveEllipse")]
        urnmindjetConcaveEllipse,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ConvexCorner")]
        urnmindjetConvexCorner,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ConcaveCorner")]
        urnmindjetConcaveCorner,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Inclined")]
        urnmindjetInclined,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Declined")]
        urnmindjetDeclined,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    public enum SubTopicsVerticalAlignment {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Left")]
        urnmindjetLeft,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Middle")]
        urnmindjetMiddle,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Right")]
        urnmindjetRight,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Line")]
        urnmindjetLine,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    public enum SubTopicsVerticalGrowthDirection {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:AutomaticVertical")]
        urnmindjetAutomaticVertical,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Up")]
        urnmindjetUp,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Down")]
        urnmindjetDown,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:UpAndDown")]
        urnmindjetUpAndDown,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    public enum TableDataValueFormat {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:General")]
        urnmindjetGeneral,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Number")]
        urnmindjetNumber,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Currency")]
        urnmindjetCurrency,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Percentage")]
        urnmindjetPercentage,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Text")]
        urnmindjetText,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    public enum TableDataValueType {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Text")]
        urnmindjetText,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Number")]
        urnmindjetNumber,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    public enum TaskPriority {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Prio1")]
        urnmindjetPrio1,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Prio2")]
        urnmindjetPrio2,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Prio3")]
        urnmindjetPrio3,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Prio4")]
        urnmindjetPrio4,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Prio5")]
        urnmindjetPrio5,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Prio6")]
        urnmindjetPrio6,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Prio7")]
        urnmindjetPrio7,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Prio8")]
        urnmindjetPrio8,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Prio9")]
        urnmindjetPrio9,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    public enum TextAlignment {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Left")]
        urnmindjetLeft,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Right")]
        urnmindjetRight,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Center")]
        urnmindjetCenter,
    }
}
