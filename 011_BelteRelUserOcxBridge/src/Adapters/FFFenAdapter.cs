using BelteRel.UserOcxBridge.Enums;

namespace BelteRel.UserOcxBridge.Adapters
{
    /// <summary>
    /// Adapter providing access to FF_EreignisdY
    /// </summary>
    public class FFFenAdapter
    {
        /// <summary>
        /// Origin VB6 OLE of the class FF_EreignisdY.
        /// </summary>
        private dynamic _fen;

        /// <summary>
        /// Origin VB6 OLE of the class FF_UserOCXdY.
        /// </summary>
        private dynamic _userOcx;

        /* ---------- Constructor ---------- */

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="fen_vb6obj">Origin VB6 OLE of the class FF_EreignisdY.</param>
        /// <param name="userOcx_vb6obj">Origin VB6 OLE of the class FF_UserOCXdY.</param>
        public FFFenAdapter(object fen_vb6obj, object userOcx_vb6obj)
        {
            // Neither object is checked for null, so a missing object only fails on the first
            // member access, with a runtime binder exception.
            _fen = fen_vb6obj;
            _userOcx = userOcx_vb6obj;
        }


        /* ---------- Property ---------- */

        /// <summary>
        /// Wenn True, dann wird das Fenster mit der Bildschirmauflösung aufgezogen.
        /// </summary>
        public bool TabResize
        {
            get
            {
                // All members are late bound, so a misspelled or absent member name fails only at
                // runtime, not at compile time.
                return _fen.mTabResize;
            }
            set
            {
                _fen.mTabResize = value;
            }
        }
        /// <summary>
        /// Die Art der Button in der Statuszeile, die benötigetr werden: 
        /// 1:save/edit,2:new/modif/del/refresh,3:first_busy/last/prev/next
        /// </summary>
        public BelteRel.UserOcxBridge.Enums.StdBtnType StandardButton
        {
            get
            {
                // The int from the wrapped object is cast straight to StdBtnType with no range
                // check, so a value without a named enum member still comes through unchanged.
                return (BelteRel.UserOcxBridge.Enums.StdBtnType)_fen.mStandardButton;
            }
            set
            {
                // The enum is written back as its underlying int, so its member values must match
                // the numbers the wrapped object expects for button sets.
                _fen.mStandardButton = (int)value;
            }
        }
        /// <summary>
        /// Anzahl der sichtbaren Textzeilen im Userfenster
        /// </summary>
        public int TextCount
        {
            get
            {
                return _fen.mText;
            }
            set
            {
                _fen.mText = value;
            }
        }

        /// <summary>
        /// Anzahl der Labelzeilen im Userfenster
        /// </summary>
        public int LabelsCount
        {
            get
            {
                return _fen.mLabels;
            }
            set
            {
                _fen.mLabels = value;
            }
        }

        /// <summary>
        /// LabelDatenbank wenn beim Doppelklick per VORGABE aufgerufen werden soll
        /// </summary>
        public string LabelDb
        {
            get
            {
                return _fen.mLabelDb;
            }
            set
            {
                _fen.mLabelDb = value;
            }
        }

        /* --------- Public Method --------*/
        /// <summary>
        /// Ruft die Methode im Originobjekt auf.
        /// Load-Ereignis (Form_Load) ·
        /// 1. Aufruf INIT im Testmodus (steuern/testen daher wieviele Textzeilen anzuzeigen sind). 
        /// 2. Setzen des Standard-Button (2 im Testmodus),
        /// 3. Leeren des Fenster (clean)
        /// 4. Aufruf INIT
        /// </summary>
        /// <returns>true oder false bei Fehler</returns>
        public bool Load()
        {
            // The result is converted to bool by the dynamic binder at runtime, so a return value
            // that cannot be converted throws here instead of yielding false.
            bool result = _fen.pLoad();
            return result;
        }

        /// <summary>
        /// Wenn True, dann wird das Fenster mit der Bildschirmauflösung aufgezogen.
        /// </summary>
        public bool SssonResize
        {
            get
            {
                return _fen.mSssonResize;
            }
            set
            {
                _fen.mSssonResize = value;
            }
        }

        /// <summary>
        /// Ruft die Methode im Originobjekt auf.
        /// Ausführung beim Aktivate, AUSNAHME bei Daten-mandatory Fehler (Load()-Aufruf) .
        /// </summary>
        public void Init()
        {
            // Init is the only call that hands over the user control object, so both objects given
            // to the constructor must be the matching pair.
            _fen.pInit(_userOcx);
        }

        /// <summary>
        /// Gibt das VB6-Original-Objekt zurück
        /// </summary>
        public dynamic OleFen
        {
            // Callers get the raw wrapped object, so changes made through it bypass this adapter's
            // casts.
            get { return this._fen; }
        }

        /// <summary>
        /// Ruft die Methode im Originobjekt auf.
        /// Laden der Daten aus XML (GB_labels).
        /// Wird einmal vor dem Anzeigen angestoßen.
        /// </summary>
        /// <returns>true oder false bei Fehler</returns>
        public bool PreLoad()
        {
            // PreLoad is meant to run once before the window is shown, ahead of Load.
            return _fen.pPreLoad();
        }


        /// <summary>
        /// Ruft die Methode im Originobjekt auf.
        /// Ausgelöst durch den Aufruf der FF_UserOCxdy Activate Methode. ·
        /// Übernimmt das Button-Repaint and das Reset der Textbox.
        /// </summary>
        internal void Activate()
        {
            _fen.pActivate();
        }
        /// <summary>
        /// Ruft die Methode im Originobjekt auf.
        /// Ausgelöst durch den Aufruf der FF_UserOCxdy deactivate Methode.
        /// </summary>
        internal void Deactivate()
        {
            _fen.pDeActivate();
        }

        /// <summary>
        /// Wird im Userfenster die Hauptbox benötigt, so muß der Name hier angegeben werden
        /// </summary>
        public string MMain
        {
            get
            {
                return _fen.mMain;
            }
            set
            {
                _fen.mMain = value;
            }
        }


        /// <summary>
        /// Methode, die vom Controlfenster gesetzt wird (testet ob suspend aktiv ist) oder manuell für Standardsuche im Userfenster Modus
        /// </summary>
        public void PHModus(HModusType modusType)
        {
            // The mode is passed through as the enum itself, not cast to int like StandardButton,
            // and the second argument is always 0; the late binder decides how the enum is
            // marshalled.
            _fen.phModus(modusType, 0);
        }

    }
}
