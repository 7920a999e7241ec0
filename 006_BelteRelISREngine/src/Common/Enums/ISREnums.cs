namespace BelteRel.ISR.Common.Enums
{
    /// <summary>
    /// The host's field type codes (FLDART.TYP); names that stand for the same code are aliases.
    /// Language, Country, ListMulti, ListRank and VerkRelationAlphabetisch have no host code and
    /// are numbered after Project (10).
    /// </summary>
    public enum ISRFeldartType
    {
        Undefined = -1,
        Int = 0,
        List = Int,
        Money = 1,
        Credit = Money,
        DecimalNumber = 2,
        Text = 3,
        Bool = 4,
        YesNo = Bool,
        Datetime = 5,
        Date = Datetime,
        CountryPlacePostCode = 6,
        Language = 11,
        Country = 12,
        ListMulti = 13,
        ListRank = 14,
        VerkRelationAlphabetisch = 15
    }

    /// <summary>
    /// The weighting codes of ANFDET/OBJDET.GEWICHTUNG: 1-4 raise the rating on a match, 5 is
    /// neutral, 6-8 lower it; 8 is "must not", 9 a compulsory field.
    /// </summary>
    public enum ISRWeightType
    {
        Normal = 5,
        Ja = Normal,
        Never = 8,
        ZwingendesMustfield = 9
    }

    /// <summary>
    /// The host's selection types (SelectionType): 1 inquiries for an estate, 2 estates for an
    /// inquiry, 4 a contact without inquiry, 5 the complete comparison (no DSN given). The names
    /// from 10 on have no host code. Manual selection adds contacts to an estate's prospects
    /// (Contacts, Request) and estates to an inquiry's or a contact's hits (Internet_*, Estate_Type_*,
    /// EstateEstate, EstateStock).
    /// </summary>
    public enum ISRSelectionKind
    {
        Unknown = 0,
        No = Unknown,
        EstateOnly = 1,
        Estate = EstateOnly,
        InquiryOnly = 2,
        Inquiry = InquiryOnly,
        Address = 4,
        AllEstatesAndInquiries = 5,
        NoSelection = AllEstatesAndInquiries,
        MultiEstate = 10,
        Default,
        Contact,
        SearchClient,
        Property,
        Construction,
        EstateByInquiry,
        EstateToInquiry,
        Estate_Type_C,
        ISRSelectionKindInquiry,
        Internet_MIETE,
        New_Estates,
        ZweifelObjekt,
        Contacts = Estate,
        Request = Estate,
        Internet_ALL = Inquiry,
        Estate_Type_A = Inquiry,
        EstateEstate = Inquiry,
        Internet_KAUF = Address,
        Estate_Type_B = Address,
        EstateStock = Address,
        // 007 checks an inquiry for a stored address under these names.
        InqDetail = Inquiry,
        InqTable = Inquiry
    }

    /// <summary>
    /// The host's views (CurrentView) 0-3; Standard, Control and ControlFlying place tooltips.
    /// </summary>
    public enum ISRViewKind
    {
        Table = 0,
        Details = 1,
        Mosaic = 2,
        Map = 3,
        Standard,
        Control,
        ControlFlying
    }

    /// <summary>
    /// The two panes of the matching window: the main (client) area and the left area.
    /// </summary>
    public enum ISRAreaControlType
    {
        MainArea,
        LeftArea,
        ClientArea = MainArea,
        Client = MainArea,
        ftMain = LeftArea
    }
}
