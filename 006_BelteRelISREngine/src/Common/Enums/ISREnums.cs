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
    /// inquiry, 5 the complete comparison.
    /// </summary>
    public enum ISRSelectionKind
    {
        Unknown = 0,
        EstateOnly = 1,
        InquiryOnly = 2,
        AllEstatesAndInquiries = 5
    }
}
