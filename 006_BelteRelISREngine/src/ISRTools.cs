/*
 * Helpers for raw ISR query results: Nod strips a leading D- or DEU- prefix, ignoring case, and
 * the two Disjunkt overloads test whether two min/max ranges fail to overlap. One overload
 * compares strings by prefix, and the other compares doubles and also reports the relative gap.
 * The methods share no state.
 */
using System;
using BelteRel.ISR.Common.Enums;

namespace BelteRel.ISR.Engine
{
    public static class ISRTools
    {
        /// <summary>
        /// Parameter ist das Rohergebnis einer ISR-Abfrage.
        /// Diese Methode restauriert einen originalen NOD-Code indem
        /// die Präfixe [D-] bzw. [DEU-] weggelassen werden.
        /// </summary>
        /// <param name="input">Das Rohergebnis einer ISR-Abfrage.</param>
        /// <returns>Der NOD-Code der ISR-Abfrage.</returns>
        public static string Nod(string input)
        {
            string strTemp = null;
            // Null input and inputs shorter than two characters skip both checks and come back
            // unchanged.
            if ((input ?? "").Length > 1)
            {
                if (input.Substring(0, 2).ToUpper() == "D-")
                {
                    strTemp = input.Substring(2);
                }
                // At most one prefix can match, since DEU- does not begin with D-.
                if (input.Length >= 4)
                {
                    if (input.Substring(0, 4).ToUpper() == "DEU-")
                    {
                        strTemp = input.Substring(4);
                    }
                }
            }
            return strTemp ?? input;
        }

        public static bool Disjunkt(string strMinA, string strMaxA, string strMinB, string strMaxB, ISRFeldartType feldartTyp)
        {
            // Grundvoraussetzungen prüfen, ob alle Werte vorhanden sind
            if (string.IsNullOrEmpty(strMinA) || string.IsNullOrEmpty(strMaxA) || string.IsNullOrEmpty(strMinB) || string.IsNullOrEmpty(strMaxB))
            {
                // A missing bound counts as overlapping, so the ranges are not disjoint.
                return false;
            }
            if (feldartTyp == ISRFeldartType.VerkRelationAlphabetisch)
            {
                // For alphabetical relations, only the text before the first space is compared.
                strMinA = (strMinA ?? "").Split(' ')[0];
                strMaxA = (strMaxA ?? "").Split(' ')[0];
                strMinB = (strMinB ?? "").Split(' ')[0];
                strMaxB = (strMaxB ?? "").Split(' ')[0];
            }
            // B's bounds are cut to the length of A's, so a shorter bound matches as a prefix;
            // e.g. minA "AB" and minB "ABC" become equal.
            strMinB = strMinB.Substring(0, strMinA.Length < strMinB.Length ? strMinA.Length : strMinB.Length);
            strMaxB = strMaxB.Substring(0, strMaxA.Length < strMaxB.Length ? strMaxA.Length : strMaxB.Length);
            // Swap so range A starts first, keeping each min paired with its max.
            if (strMinA.CompareTo(strMinB) > 0)
            {
                string strTemp = strMinA;
                strMinA = strMinB;
                strMinB = strTemp;
                strTemp = strMaxA;
                strMaxA = strMaxB;
                strMaxB = strTemp;
            }
            if (strMaxA.Length < strMinB.Length)
            {
                strMinB = strMinB.Substring(0, strMaxA.Length);
            }
            return strMaxA.CompareTo(strMinB) == -1;
        }

        public static bool Disjunkt(double minA, double maxA, double minB, double maxB, ref double abw)
        {
            const double cMAXABW = 12345.0;
            if (minA > minB)
            {
                double dblTemp = minA;
                minA = minB;
                minB = dblTemp;
                dblTemp = maxA;
                maxA = maxB;
                maxB = dblTemp;
            }
            // Touching ranges, where maxA equals minB, count as overlapping.
            bool res = (maxA < minB);
            if (minB - maxA > 0)
            {
                if (maxA != 0)
                {
                    // The gap is a percentage of maxA, capped just below cMAXABW; e.g. maxA 50 and
                    // minB 60 give 20. Overlap gives 0.
                    abw = (minB - maxA) / maxA * 100;
                    if (abw > cMAXABW) abw = cMAXABW - 1;
                }
                else
                {
                    abw = 100000;
                }
            }
            else abw = 0;
            return res;
        }
    }
}
