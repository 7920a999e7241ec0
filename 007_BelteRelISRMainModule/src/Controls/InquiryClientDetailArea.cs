/*
 * Shows a header with two counters tied to the shared Root.Selection, for found nodes and for
 * offers. InitializeComponent builds the header with German default titles; when hfcOffer loads,
 * the titles are translated and each counter is bound to a Selection property. Rows map straight
 * onto the selection's child nodes.
 */
using System;
using System.Windows.Forms;

namespace BelteRel.ISR.MainModule.Controls
{
    /// <summary>
    /// Kundendetailbereich in der Anfragensuche
    /// </summary>
    internal partial class InquiryClientDetailArea
        : Base.ClientAreaBaseControl
    {
        #region Constructors

        /// <summary>
        /// Konstruktor
        /// </summary>
        public InquiryClientDetailArea()
            : base()
        {
            InitializeComponent();
        }

        #endregion


        #region Events

        /// <summary>
        /// LoadEvent
        /// </summary>
        private void hfcOffer_Load(object sender, EventArgs e)
        {
            // hfcFind titles are translated from fixed literals, while hfcOffer's are translated
            // from whatever text the designer set.
            hfcFind.TitleSingle = Root.TranslateString("Immobilie gefunden");
            hfcFind.TitleMultiple = Root.TranslateString("Immobilien gefunden");
            hfcOffer.TitleSingle = Root.TranslateString(hfcOffer.TitleSingle);
            hfcOffer.TitleMultiple = Root.TranslateString(hfcOffer.TitleMultiple);
            // After binding, Value follows the named Selection property instead of the designer's
            // "0".
            hfcFind.DataBindings.Add("Value", Root.Selection, "SelectionNodesCount");
            hfcOffer.DataBindings.Add("Value", Root.Selection, "SelectionDoOfferCount");
        }

        #endregion

        #region ISRSelectionNode-Funktionen

        /// <summary>
        /// Erzeugt zum anzuzeigenden Datensatz den assoziierten ISRSelectionNode.
        /// </summary>
        /// <param name="iRow">Anzuzeigender Datensatz</param>
        /// <returns>Zugehöriger ISRSelectionNode</returns>
        public override Selection.ISRSelectionNode getSelectionNodeByRow(int iRow)
        {
            // No bounds check here, so iRow must already be a valid index into Childs().
            return Root.Selection.Childs()[iRow];
        }

        #endregion
    }
}
