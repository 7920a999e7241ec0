/*
 * Reads the first column of every row in a pane's list and returns the values as a comma-separated
 * list of single-quoted strings, such as 'a','b'. It can optionally tell the user when the list is
 * empty.
 */
using BelteRel.Classic;

namespace BelteRel.Solution.Classic.Common.Manager
{
    public static class Panes
    {
        public static string DSNs(Typs.Pane Pane)
        {
            // Returns an empty string for an empty list, without any message.
            return DSNs(Pane, false);
        }
        
        public static string DSNs(Typs.Pane Pane, bool ShowMsg)
        {
            string strReturn = "";

            int intMaxRows = (int)Core.oFF.Panes("" + Pane).List.MaxRows;

            if (intMaxRows > 0)
            {
                // Rows are 1-based; setting Row selects the cell whose Text is read, and values
                // are quoted without escaping.
                Core.oFF.Panes("" + Pane).List.Col = 1;
                for(int i=1;i<=intMaxRows;i++)
                {
                    Core.oFF.Panes("" + Pane).List.Row =  i;
                    if (strReturn != "") strReturn += ",";
                    strReturn = strReturn + "'" + Core.oFF.Panes("" + Pane).List.Text + "'";
                }
            }
            else
            {
                if (ShowMsg)
                {
                    string strMsg = "Keine gefüllte Suchliste im Fenster [{0}] gefunden!";
                    strMsg += "\r\n\r\nSuchen Sie im BelteRel die ensprechenden Daten z.B. mit der Spezialsuche\r\n";
                    strMsg += "und wiederholen Sie dann diesen Vorgang";
                    // The text is translated first, then {0} is filled with the pane name.
                    strMsg = string.Format(LanguagePack.TranslateStringUnicode(strMsg), Pane);
                    System.Windows.Forms.MessageBox.Show(strMsg, System.Windows.Forms.Application.ProductName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }
            }

            return strReturn;
        }
    }
}
