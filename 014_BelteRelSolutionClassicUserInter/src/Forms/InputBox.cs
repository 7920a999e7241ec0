/*
 * Static helper that asks for one line of text in a modal InputBoxForm. Show closes any form left
 * from an earlier call, builds a new one with caption, prompt and default text, and stores the
 * result in static state read through DialogResult.
 */
using System.Windows.Forms;

namespace BelteRel.Solution.Classic.UserInterface.Forms
{
    public static class InputBox
    {
        private static InputBoxForm m_oInputBox;
        private static DialogResult m_DialogResult;


        public static string Show(string sCaption, string sAsk, string sDefault)
        {
            string sRetVal;

            if (m_oInputBox != null)
            {
                InputBoxFree();
            }
            m_oInputBox = new InputBoxForm();
            m_oInputBox.txtReturn.Text = sDefault;
            m_oInputBox.txtAsk.Text = sAsk;
            m_oInputBox.Text = sCaption;
            m_oInputBox.ShowDialog();

            m_DialogResult = m_oInputBox.DialogResult;

            if (m_DialogResult == DialogResult.OK)
            {
                sRetVal = m_oInputBox.txtReturn.Text;
            }
            else
            {
                // Any result other than OK gives an empty string; check DialogResult to tell it
                // from an empty confirmed answer.
                sRetVal = "";
            }

            return sRetVal;
        }

        public static void InputBoxFree()
        {
            if (m_oInputBox != null)
            {
                m_oInputBox.Hide();
                m_oInputBox.Close();
                m_oInputBox = null;
            }
        }

        public static DialogResult DialogResult
        {
            get { return m_DialogResult; }
        }
    }
}
