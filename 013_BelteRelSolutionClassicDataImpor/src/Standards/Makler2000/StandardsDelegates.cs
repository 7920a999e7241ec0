using BelteRel.Solution.Classic.DataImport.Standards.Makler2000;
using System.Windows.Forms;

namespace BelteRel.Solution.Classic.DataImport.Standards.Makler2000
{
    /// <summary>
    /// Akutalisiert den Progressbar
    /// </summary>
    public delegate void ProgressBarValueAdd();

    /// <summary>
    /// Initialisiert den Progressbar
    /// </summary>
    /// <param name="stepLength">Schrittweite</param>
    public delegate void ProgressBarInit(int maximum, int stepLength);

    /// <summary>
    /// Blendet den Progressbar aus
    /// </summary>
    public delegate void ProgressBarDispose();

    /// <summary>
    /// Setzt die Informatiosmeldung im Statusbar
    /// </summary>
    /// <param name="msg">Nachricht</param>
    public delegate void SetInformationMessage(string msg);

    /// <summary>
    /// Datengrids müssen aktualisiert werden
    /// </summary>
    public delegate void RefreshForm();


    /// <summary>
    /// Akutalisiert den Progressbar
    /// </summary>
    public delegate void Class_ProgressBarValueAdd();

    /// <summary>
    /// Initialisiert den Progressbar
    /// </summary>
    /// <param name="stepLength">Schrittweite</param>
    public delegate void Class_ProgressBarInit(int maximum, int stepLength);

    /// <summary>
    /// Blendet den Progressbar aus
    /// </summary>
    public delegate void Class_ProgressBarDispose();

    /// <summary>
    /// Setzt die Informatiosmeldung im Statusbar
    /// </summary>
    /// <param name="msg">Nachricht</param>
    public delegate void Class_SetInformationMessage(string msg);

    /// <summary>
    /// Datengrids müssen aktualisiert werden
    /// </summary>
    public delegate void Class_RefreshForm();
}
