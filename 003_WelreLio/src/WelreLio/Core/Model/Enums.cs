namespace WelreLio.Core.Model
{
    // Each enum holds the names that the importers and the store use. Where two versions of the
    // code name one thing differently, both names stand for the same value.

    public enum ThoughtKind
    {
        // Brain 8 numbers its kinds 0 to 4: a normal thought, a type (abstract idea), an event
        // (idea perspective), a tag (search normal) and a search (unvisited).
        Normal = 0,
        Type = 1,
        AbstractIdea = Type,
        Event = 2,
        IdeaPerspective = Event,
        Tag = 3,
        SearchNormal = Tag,
        SearchUnvisited = 4,
        Markdown = 5,
        ThreeDimensionalModel = 6,
        Unsupported = 7
    }

    public enum ThoughtIconType
    {
        None = 0,
        Normal = None,
        Standard = None,
        // An icon file of the thought's own.
        Custom = 1,
        Web = Custom,
        FileManager = 2,
        Notebook = 3,
        ThreeDimensional = 4,
        SpecialNormalFolder = 5,
        // A symbol of the icon font.
        Glyph = 6
    }

    public enum LinkKind
    {
        Normal = 0,
        Standard = Normal,
        Jump = 2
    }

    /// <summary>
    /// How the two ends of a link stand to each other. Brain 8 links that point from the child
    /// are turned round to Parent, "first thought is parent of second".
    /// </summary>
    public enum LinkRelation
    {
        None = 0,
        NoValue = None,
        Child = 1,
        SecondThoughtIsParentOfFirst = Child,
        Parent = 2,
        FirstThoughtIsParentOfSecond = Parent,
        ParentOf = Parent,
        Simple = Parent,
        Jump = 3,
        Jumps = Jump,
        // A thought that is placed apart and not linked.
        Other = 4
    }

    public enum LinkMeaning
    {
        UserDefined = 0,
        RelatedThought = UserDefined,
        Normal = UserDefined,
        None = UserDefined,
        BrainDriven = 1,
        Undersearch = 2,
        Oversearch = 3,
        Adjacentsearch = 4,
        Outersearch = 5,
        Pinned = 6,
        CalendarEvent = 7,
        Tag = 8,
        SubTag = 9,
        InstanceOf = 10,
        TypeOf = 11,
        System = 12,
        Refinement = 13,
        Child = 14,
        Organization = 15
    }

    public enum AttachmentType
    {
        // A file kept in the brain's own folder.
        File = 1,
        InternalFile = File,
        LocalFile = File,
        SubFile = File,
        NotesInternalFile = File,
        // A file elsewhere on the disk.
        ExternalFile = 2,
        RemoteFile = ExternalFile,
        InternetLink = 3,
        Url = InternetLink,
        Link = InternetLink,
        Directory = 4,
        LocalFolder = Directory,
        SubDirectory = Directory,
        DropBoxDirectory = 5,
        RemoteFolder = DropBoxDirectory,
        // A thought's note, its notes.html file.
        Note = 6,
        RichText = Note,
        Html = Note,
        Icon = 7,
        InternalLink = 8,
        Contact = 9,
        Text = 10,
        Image = 11,
        ImageAttachment = Image,
        Photo = 12,
        Picture = 13,
        PowerPoint = 15,
        ThirdDimensionalModelE12 = 16,
        WelreLio7Attachment = 17,
        LegacyAttachment = 18
    }

    public enum AttachmentFileState
    {
        Unknown = 0,
        Present = 1,
        Missing = 2
    }

    public enum AccessType
    {
        None = 0,
        Admin = 3,
        Owner = 4
    }

    public enum ModificationType
    {
        NameThought = 0,
        NameLink = 1,
        NameTypeThought = 2
    }

    public enum BrainStatus
    {
        Local = 0,
        OutOfSync = 2
    }

    public enum NoteType
    {
        Idea = 0
    }

    public enum CalendarEventFrequency
    {
        None = 0,
        Daily = 1,
        Weekly = 2,
        Monthly = 3,
        Yearly = 4
    }

    public enum CalendarEventRecurrenceEndType
    {
        Never = 0,
        AfterOccurrences = 1,
        OnSpecificDate = 2
    }

    /// <summary>
    /// The brain settings that are stored, one row each; the row id is derived from the brain id
    /// and the key (BrainSetting.GetId). Default ends the list.
    /// </summary>
    public enum BrainSettingKey
    {
        BrainName = 0,
        HomeThoughtId = 1,
        ThumbnailDate = 2,
        Colors = 3,
        Default = 4
    }
}
