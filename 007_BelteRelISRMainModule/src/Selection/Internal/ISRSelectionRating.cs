/*
 * Turns numeric ratings into translated captions and decides whether a rating counts as positive.
 * Total ratings are matched against descending thresholds, and the first one reached picks the
 * word. Partial ratings get a strength word chosen by size, plus a raise or lower word chosen by
 * sign. Partial captions use translations cached in static fields on the first call.
 */
namespace BelteRel.ISR.MainModule.Selection.Internal
{
    public static class ISRSelectionRating
    {
        #region Totalrating

        /// <summary>
        /// returns the Word which represents the rating value the most acurrate
        /// </summary>
        private static string getTotalRatingCaptionByValue(ISRRootNode root, int dRatingValue)
        {
            // The first threshold reached wins, so 130 gives "Sehr gut" and every value below 10,
            // negatives included, gives "Hoffnungslos".
            double _dRatingValue = dRatingValue;
            if (_dRatingValue >= 300) { return  root.FFApplication.LanguagePack.TranslateStringUnicode("Genial"); }
            if (_dRatingValue >= 150) { return  root.FFApplication.LanguagePack.TranslateStringUnicode("Ideal"); }
            if (_dRatingValue >= 120) { return  root.FFApplication.LanguagePack.TranslateStringUnicode("Sehr gut"); }
            if (_dRatingValue >= 101) { return  root.FFApplication.LanguagePack.TranslateStringUnicode("gut"); }
            if (_dRatingValue >= 95) { return  root.FFApplication.LanguagePack.TranslateStringUnicode("OK"); }
            if (_dRatingValue >= 80) { return  root.FFApplication.LanguagePack.TranslateStringUnicode("Durchaus"); }
            if (_dRatingValue >= 70) { return  root.FFApplication.LanguagePack.TranslateStringUnicode("Vielleicht"); }
            if (_dRatingValue >= 41) { return  root.FFApplication.LanguagePack.TranslateStringUnicode("Eher nicht"); }
            if (_dRatingValue >= 10) { return  root.FFApplication.LanguagePack.TranslateStringUnicode("Nein"); }
            if (_dRatingValue < 10) { return  root.FFApplication.LanguagePack.TranslateStringUnicode("Hoffnungslos"); }
            return "???";
        }
        #endregion

        #region Partialrating

        #region I18N - Strings

        /// <summary>
        /// Cached translations shared by all callers; they stay empty until initI18NStrings fills
        /// them.
        /// </summary>
        static string _neutralText = string.Empty;
        static string _geringText = string.Empty;
        static string _mittlText = string.Empty;
        static string _hoheText = string.Empty;
        static string _sehrHoheText = string.Empty;
        static string _abwertungText = string.Empty;
        static string _aufwertungText = string.Empty;

        private static void initI18NStrings(ISRRootNode root)
        {
            // Only _geringText serves as the "already loaded" marker, and all seven strings are
            // set together. If that translation comes back empty, all seven are translated again
            // on the next call.
            if (_geringText == string.Empty)
            {
                _neutralText = root.TranslateString("neutral");
                _geringText = root.TranslateString("geringe");
                _mittlText = root.TranslateString("mittlere");
                _hoheText = root.TranslateString("hohe");
                _sehrHoheText = root.TranslateString("sehr hohe");

                _abwertungText = root.TranslateString("Abwertung");
                _aufwertungText = root.TranslateString("Aufwertung");
            }
        }
        #endregion

        /// <summary>
        /// Liefert die zu dem Aufwertungs-/Abwertungswert passenden Stufen-Beschreibung
        /// </summary>
        private static string getPartialRatingCaptionByValue(ISRRootNode root, int partialValue)
        {
            initI18NStrings(root);

            // Each later test overwrites the earlier one, which gives these bands by absolute
            // value: under 10 neutral, 10 to 34 low, 35 to 59 medium, 60 to 89 high, and 90 or
            // more very high.
            string result = _neutralText;
            if (partialValue <= -10 || partialValue >= 10) { result = _geringText; }
            if (partialValue <= -35 || partialValue >= 35) { result = _mittlText; }
            if (partialValue <= -60 || partialValue >= 60) { result = _hoheText; }
            if (partialValue <= -90 || partialValue >= 90) { result = _sehrHoheText; }
            // The lowering or raising word is added only from 10 up in size, so -40 gives
            // "mittlere Abwertung" and 5 stays just "neutral".
            if (partialValue <= -10) { result = result + " " + _abwertungText; }
            if (partialValue >= 10) { result = result + " " + _aufwertungText; }
            return result;
        }
        #endregion


        public static string GetTotalRatingDescription(ISRRootNode root, int dRatingValue)
        {
            // Adds the raw value in parentheses, so 130 gives "Sehr gut (130)".
            return getTotalRatingCaptionByValue(root, dRatingValue)
                   + " " + "(" + dRatingValue + ")";
        }

        public static bool IsTotalRatingPositive(int dRating)
        {
            // The cut at 50 is separate from the caption bands: 50 counts as positive while its
            // caption comes from the "Eher nicht" band.
            return (dRating >= 50);
        }

        public static string GetPartialRatingDescription(ISRRootNode root, int dRatingValue, int dRunningRatingValue)
        {
            return getPartialRatingCaptionByValue(root, dRatingValue)
                   + " " + "(" + dRunningRatingValue + ")";
        }

        public static bool IsPartialRatingPositive(int dRating)
        {
            // Zero counts as positive, even though its caption is neutral.
            return (dRating >= 0);
        }
    }
}
