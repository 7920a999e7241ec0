/*
 * Names the message codes that FFOMEventArgs casts from the short passed to OM.
 */
namespace BelteRel.UserOcxBridge.Enums
{
    public enum OMType
    {
        Fill = 1,
        HMode = 3,
        Refresh = 4,
        /// <summary>
        /// From here the values count up from Refresh, so RemoteRead is 5 and UpdateAll is 24; no
        /// member has the value 2.
        /// </summary>
        RemoteRead,
        Search,
        New,
        Copy,
        Edit,
        Delete,
        OK,
        Esc,
        Print,
        Scroll,
        Clipboard,
        Normal,
        Cut,
        Paste,
        InstantPrint,
        Open,
        ExposeNew,
        IteErlaubt,
        Popup,
        UpdateAll
    }
}
