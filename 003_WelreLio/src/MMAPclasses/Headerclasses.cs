#pragma warning disable 1591

namespace MMAPclasses {
    using WelreLio.Sys;
    using KezaCore;    
    
    
    /// <summary>
    /// Type of the custom data property value.
    /// </summary>
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum CustomPropertyDataValueType {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Text")]
        urnmindjetText,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Number")]
        urnmindjetNumber,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Color")]
        urnmindjetColor,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:DateTime")]
        urnmindjetDateTime,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Integer")]
        urnmindjetInteger,
    }
    
    /// <summary>
    /// Possible date comparison criteria.
    /// </summary>
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum DateCriteria {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:NotUsed")]
        urnmindjetNotUsed,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Custom")]
        urnmindjetCustom,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Yesterday")]
        urnmindjetYesterday,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Today")]
        urnmindjetToday,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Tomorrow")]
        urnmindjetTomorrow,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:LastWeek")]
        urnmindjetLastWeek,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ThisWeek")]
        urnmindjetThisWeek,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:NextWeek")]
        urnmindjetNextWeek,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:LastTwoWeeks")]
        urnmindjetLastTwoWeeks,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:NextTwoWeeks")]
        urnmindjetNextTwoWeeks,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:NextThreeWeeks")]
        urnmindjetNextThreeWeeks,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:LastMonth")]
        urnmindjetLastMonth,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ThisMonth")]
        urnmindjetThisMonth,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ThroughEndOfMonth")]
        urnmindjetThroughEndOfMonth,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:NextMonth")]
        urnmindjetNextMonth,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:NextTwoMonths")]
        urnmindjetNextTwoMonths,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:NextThreeMonths")]
        urnmindjetNextThreeMonths,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:NextFourMonths")]
        urnmindjetNextFourMonths,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ThisYear")]
        urnmindjetThisYear,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:NextYear")]
        urnmindjetNextYear,
    }
    
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public enum DocumentLinkType {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Primary")]
        urnmindjetPrimary,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Secondary")]
        urnmindjetSecondary,
    }
    
    /// <summary>
    /// Possible duration units.
    /// </summary>
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum DurationUnit {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Minute")]
        urnmindjetMinute,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Hour")]
        urnmindjetHour,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Day")]
        urnmindjetDay,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Week")]
        urnmindjetWeek,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Month")]
        urnmindjetMonth,
    }
    
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Application/2003")]
    public enum ExternalRootType {
        
        [System.Xml.Serialization.XmlEnumAttribute("http://schemas.mindjet.com/Denali/ModelExtension/ExternalRoot/Unc")]
        httpschemasmindjetcomDenaliModelExtensionExternalRootUnc,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:WebDAV")]
        urnmindjetWebDAV,
    }
    
    /// <summary>
    /// Possible floating topic layouts.
    /// </summary>
    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    public enum FloatingTopicLayout {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:None")]
        urnmindjetNone,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:OriginalLayout")]
        urnmindjetOriginalLayout,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:NewLayout")]
        urnmindjetNewLayout,
    }
    #pragma warning restore 1591

    #pragma warning disable 1591
    
    /// <summary>
    /// Grouping type.
    /// </summary>
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum GroupBy {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Rows")]
        urnmindjetRows,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Columns")]
        urnmindjetColumns,
    }
    
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum HyperlinkSourceHandling {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:CopySource")]
        urnmindjetCopySource,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:LinkToSource")]
        urnmindjetLinkToSource,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:KeepLink")]
        urnmindjetKeepLink,
    }
    
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum HyperlinkType {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Unknown")]
        urnmindjetUnknown,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:DocumentHyperlink")]
        urnmindjetDocumentHyperlink,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:WebHyperlink")]
        urnmindjetWebHyperlink,
    }
    
    /// <summary>
    /// Icon type.
    /// </summary>
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum IconType {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Unknown")]
        urnmindjetUnknown,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SmileyHappy")]
        urnmindjetSmileyHappy,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SmileyNeutral")]
        urnmindjetSmileyNeutral,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SmileySad")]
        urnmindjetSmileySad,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SmileyAngry")]
        urnmindjetSmileyAngry,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SmileyScreaming")]
        urnmindjetSmileyScreaming,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Clock")]
        urnmindjetClock,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Calendar")]
        urnmindjetCalendar,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Letter")]
        urnmindjetLetter,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Email")]
        urnmindjetEmail,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Mailbox")]
        urnmindjetMailbox,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Megaphone")]
        urnmindjetMegaphone,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:House")]
        urnmindjetHouse,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Rolodex")]
        urnmindjetRolodex,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Dollar")]
        urnmindjetDollar,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Euro")]
        urnmindjetEuro,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:FlagRed")]
        urnmindjetFlagRed,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:FlagBlue")]
        urnmindjetFlagBlue,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:FlagGreen")]
        urnmindjetFlagGreen,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:FlagBlack")]
        urnmindjetFlagBlack,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:FlagOrange")]
        urnmindjetFlagOrange,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:FlagYellow")]
        urnmindjetFlagYellow,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:FlagPurple")]
        urnmindjetFlagPurple,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TrafficLightsRed")]
        urnmindjetTrafficLightsRed,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Marker1")]
        urnmindjetMarker1,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Marker2")]
        urnmindjetMarker2,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Marker3")]
        urnmindjetMarker3,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Marker4")]
        urnmindjetMarker4,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Marker5")]
        urnmindjetMarker5,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Marker6")]
        urnmindjetMarker6,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Marker7")]
        urnmindjetMarker7,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Resource1")]
        urnmindjetResource1,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Resource2")]
        urnmindjetResource2,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PadlockLocked")]
        urnmindjetPadlockLocked,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PadlockUnlocked")]
        urnmindjetPadlockUnlocked,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ArrowUp")]
        urnmindjetArrowUp,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ArrowRight")]
        urnmindjetArrowRight,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TwoEndArrow")]
        urnmindjetTwoEndArrow,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Phone")]
        urnmindjetPhone,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Cellphone")]
        urnmindjetCellphone,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Camera")]
        urnmindjetCamera,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Fax")]
        urnmindjetFax,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Stop")]
        urnmindjetStop,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ExclamationMark")]
        urnmindjetExclamationMark,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:QuestionMark")]
        urnmindjetQuestionMark,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ThumbsUp")]
        urnmindjetThumbsUp,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:OnHold")]
        urnmindjetOnHold,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Hourglass")]
        urnmindjetHourglass,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Emergency")]
        urnmindjetEmergency,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:NoEntry")]
        urnmindjetNoEntry,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Bomb")]
        urnmindjetBomb,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Key")]
        urnmindjetKey,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Glasses")]
        urnmindjetGlasses,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:JudgeHammer")]
        urnmindjetJudgeHammer,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Rocket")]
        urnmindjetRocket,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Scales")]
        urnmindjetScales,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Redo")]
        urnmindjetRedo,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Lightbulb")]
        urnmindjetLightbulb,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:CoffeeCup")]
        urnmindjetCoffeeCup,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:TwoFeet")]
        urnmindjetTwoFeet,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Meeting")]
        urnmindjetMeeting,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Check")]
        urnmindjetCheck,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Note")]
        urnmindjetNote,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ThumbsDown")]
        urnmindjetThumbsDown,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ArrowLeft")]
        urnmindjetArrowLeft,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ArrowDown")]
        urnmindjetArrowDown,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Book")]
        urnmindjetBook,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:MagnifyingGlass")]
        urnmindjetMagnifyingGlass,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:BrokenConnection")]
        urnmindjetBrokenConnection,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Information")]
        urnmindjetInformation,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Folder")]
        urnmindjetFolder,
    }
    
    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    public enum ImageTileOption {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Center")]
        urnmindjetCenter,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:StretchFit")]
        urnmindjetStretchFit,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:NoFlip")]
        urnmindjetNoFlip,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:FlipX")]
        urnmindjetFlipX,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:FlipY")]
        urnmindjetFlipY,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:FlipXY")]
        urnmindjetFlipXY,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Watermark")]
        urnmindjetWatermark,
    }
    
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum ImageType {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:PngImage")]
        urnmindjetPngImage,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:MetafileImage")]
        urnmindjetMetafileImage,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:IconImage")]
        urnmindjetIconImage,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SvgImage")]
        urnmindjetSvgImage,
    }
    
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum IndexSortOrder {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Map")]
        urnmindjetMap,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Alphabetic")]
        urnmindjetAlphabetic,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ReverseMap")]
        urnmindjetReverseMap,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:StartDate")]
        urnmindjetStartDate,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:DueDate")]
        urnmindjetDueDate,
    }
    
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum IndexType {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:StartDate")]
        urnmindjetStartDate,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:DueDate")]
        urnmindjetDueDate,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Priority")]
        urnmindjetPriority,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Tag")]
        urnmindjetTag,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Progress")]
        urnmindjetProgress,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Icon")]
        urnmindjetIcon,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Resources")]
        urnmindjetResources,
    }
    
    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="LabelFloatingTopicShape", Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    public enum LabelFloatingTopicShape1 {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:None")]
        urnmindjetNone,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Rectangle")]
        urnmindjetRectangle,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:RoundedRectangle")]
        urnmindjetRoundedRectangle,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Oval")]
        urnmindjetOval,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Highlight")]
        urnmindjetHighlight,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Image")]
        urnmindjetImage,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Hexagon")]
        urnmindjetHexagon,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Octagon")]
        urnmindjetOctagon,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Circle")]
        urnmindjetCircle,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Line")]
        urnmindjetLine,
        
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
    
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum LineDashStyle {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Solid")]
        urnmindjetSolid,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:RoundDot")]
        urnmindjetRoundDot,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SquareDot")]
        urnmindjetSquareDot,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Dash")]
        urnmindjetDash,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:DashDot")]
        urnmindjetDashDot,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:LongDash")]
        urnmindjetLongDash,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:LongDashDot")]
        urnmindjetLongDashDot,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:LongDashDotDot")]
        urnmindjetLongDashDotDot,
    }
    #pragma warning restore 1591

    #pragma warning disable 1591
    
    /// <summary>
    /// Line shape.
    /// </summary>
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum LineShape {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Bezier")]
        urnmindjetBezier,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Straight")]
        urnmindjetStraight,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Angled")]
        urnmindjetAngled,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Curved")]
        urnmindjetCurved,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:RightAngle")]
        urnmindjetRightAngle,
    }
    #pragma warning restore 1591

    #pragma warning disable 1591
    
    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    public enum Location {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Left")]
        urnmindjetLeft,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Right")]
        urnmindjetRight,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Top")]
        urnmindjetTop,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:Bottom")]
        urnmindjetBottom,
    }
    
    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    public enum MatchOption {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:MatchAny")]
        urnmindjetMatchAny,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:MatchAll")]
        urnmindjetMatchAll,
    }
    
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum NegativeCurrencyRepresentation {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ParenthesisSymbolNumber")]
        urnmindjetParenthesisSymbolNumber,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SignSymbolNumber")]
        urnmindjetSignSymbolNumber,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SymbolSignNumber")]
        urnmindjetSymbolSignNumber,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SymbolNumberSign")]
        urnmindjetSymbolNumberSign,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ParenthesisNumberSymbol")]
        urnmindjetParenthesisNumberSymbol,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SignNumberSymbol")]
        urnmindjetSignNumberSymbol,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:NumberSignSymbol")]
        urnmindjetNumberSignSymbol,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:NumberSymbolSign")]
        urnmindjetNumberSymbolSign,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SignNumberSpaceSymbol")]
        urnmindjetSignNumberSpaceSymbol,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SignSymbolSpaceNumber")]
        urnmindjetSignSymbolSpaceNumber,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:NumberSpaceSymbolSign")]
        urnmindjetNumberSpaceSymbolSign,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SymbolSpaceNumberSign")]
        urnmindjetSymbolSpaceNumberSign,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:SymbolSpaceSignNumber")]
        urnmindjetSymbolSpaceSignNumber,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:NumberSignSpaceSymbol")]
        urnmindjetNumberSignSpaceSymbol,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ParenthesisSymbolSpaceNumber")]
        urnmindjetParenthesisSymbolSpaceNumber,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:ParenthesisNumberSpaceSymbol")]
        urnmindjetParenthesisNumberSpaceSymbol,
    }
    
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum NegativeNumberRepresentation {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:AlwaysNegative")]
        urnmindjetAlwaysNegative,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:RedNoNegative")]
        urnmindjetRedNoNegative,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:BlackParenthesis")]
        urnmindjetBlackParenthesis,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:RedParenthesis")]
        urnmindjetRedParenthesis,
    }
    
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.mindjet.com/MindManager/Primitive/2003")]
    public enum NewTopicsSelectionType {
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:IncludeAllNew")]
        urnmindjetIncludeAllNew,
        
        [System.Xml.Serialization.XmlEnumAttribute("urn:mindjet:IgnoreAllNew")]
        urnmindjetIgnoreAllNew,
    }
}

#pragma warning restore 1591
