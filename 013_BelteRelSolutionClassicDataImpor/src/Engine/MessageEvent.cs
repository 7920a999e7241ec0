namespace BelteRel.Solution.Classic.DataImport.Engine
{
    #region -- alte, unstandardisierte Events --

    /// <summary>
    /// Event zur Aktualisierung des Progressbars
    /// </summary>
    public delegate void Event_ProgressbarValueChanged(int value);

    /// <summary>
    /// Event zur Initialisierung des Progressbars
    /// </summary>
    public delegate void Event_ProgressbarInit(int maxValue);

    /// <summary>
    /// Event zur Stepsetzung des Progressbars
    /// </summary>
    public delegate void Event_ProgressbarDone();

    /// <summary>
    /// Event zur Ausgabe im Editfeld
    /// </summary>
    /// <param name="msg">Systemmeldung die ausgegeben werden soll.</param>
    public delegate void Event_StatusLog(string msg);

    /// <summary>
    /// Event zur Ausgabe eines Meldungsfensters
    /// </summary>
    /// <param name="msg">Auszugebende Meldung</param>
    public delegate void Event_MessageSend(string msg);

    /// <summary>
    /// Event zur Information, wenn die Bearbeitung der Daten fertig ist
    /// </summary>
    public delegate void Event_DataEditingFinished();

    /// <summary>
    /// Event, wenn vollständig geladen wurde
    /// </summary>
    public delegate void Event_MainFormLoaded();

    /// <summary>
    /// Raised when closing is requested from the user interface.
    /// </summary>
    public delegate void Event_CloseClick();

    /// <summary>
    /// Tells listeners to redraw their form data.
    /// </summary>
    public delegate void Event_RefreshForm();
    #endregion

}
