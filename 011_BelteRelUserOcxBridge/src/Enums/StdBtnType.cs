/*
 * Combinable flags for standard buttons and form features, one bit each from 1 to 32768.
 */
using System;

namespace BelteRel.UserOcxBridge.Enums
{

    [Flags()]
    public enum StdBtnType
    {
        STD_BTN_Neu = 1,
        STD_BTN_Aendern = 2,
        STD_BTN_Kopie = 4,
        STD_BTN_Loeschen = 8,
        STD_BTN_Speichern_Abbruch = 16,
        STD_LIS_MAIN = 32,
        STD_BTN_Suchen = 64,
        STD_Anlagezeit = 128,
        STD_Touch = 256,
        STD_PRIORITAET = 512,
        STD_AEN_BEN = 1024,
        STD_PRINT = 2048,
        STD_SCHNELLSUCHE = 4096,
        STD_QUICKSCAN = 8192,
        /// <summary>
        /// This is 1|2|8|16 = 27 and leaves out Kopie (4), so the test (value &amp; STD_BTN_Edit)
        /// == STD_BTN_Edit passes only when all four of these buttons are set.
        /// </summary>
        STD_BTN_Edit = (STD_BTN_Neu | STD_BTN_Aendern | STD_BTN_Loeschen | STD_BTN_Speichern_Abbruch),
        STD_BTN_ZWISCHENABLAGE = 16384,
        STD_BTN_LOESCHMARK = 32768
    }
}
