namespace BelteRel.Common.Enums
{
    /// <summary>
    /// Frozen while BeginUpdate calls are open, Free after the last EndUpdate.
    /// </summary>
    public enum FFUpdateState { Free, Frozen }

    public enum FFInitializerState { None, InProgress, Initialized, Failed }

    /// <summary>
    /// The access the host's CurrentUser_is_berechtigt2 checks.
    /// </summary>
    public enum FFAuthorizationType { Read, ReadData, Delete }

    /// <summary>
    /// The host's language pack tables (GT_ codes).
    /// </summary>
    public enum FFGUITableType { PropertyAssist = 4, ISRDataSet = PropertyAssist, emsk = PropertyAssist }

    /// <summary>
    /// The host's content tables (TB_FLDART, TB_FLDARTOP).
    /// </summary>
    public enum FFContentTableType { fldart = 1, MASTER = fldart, FieldType = fldart, InquiryPropertyAssistDefaults = fldart }

    /// <summary>
    /// The host's content field names (FN_ codes).
    /// </summary>
    public enum FFContentFieldNameType { fldart = 1, Label = 2, TRANSLATE_NAME = 4, GuiInput = Label }

    /// <summary>
    /// The picture kinds of the host's picture object (cPicObj.MakeFileName).
    /// </summary>
    public enum FFPicType { OriginalFile }
}
