/*
 * Combinable search flags, one bit each from 1 to 16384, plus special negative codes.
 */
using System;

namespace BelteRel.UserOcxBridge.Enums
{

    [Flags]
    public enum GSuchType
    {
        Null = 0,
        Standard = 1,
        Dubletten = 2,
        Aehnlich = 4,
        AehnlichNormal = 8,
        AehnlichTollerant = 16,
        VollText = 32,
        FensterSuche = 64,
        Telefon = 128,
        Heute = 256,
        LetzteTage = 512,
        LandPlzOrt = 1024,
        Strasse = 2048,
        AlleFenster = 4096,
        Boerse = 8192,
        ImmoNetTage = 16384,
        /// <summary>
        /// The negative members are not single bits: -1 sets every bit and -2 every bit but the
        /// lowest, so HasFlag tests against them match nearly any flag.
        /// </summary>
        LoeschDatum = -2,
        NoAkt = -5,
        FeldArten = -1,
        HeuteAlle = -3,
        LetzteTageAlle = -4,
    }

}
