using System.Collections.Generic;

namespace BelteRel.Solution.Classic.UserInterface.Forms
{
    /// <summary>
    /// Easy-Access Klasse für Sicherheitsformular
    /// </summary>
    public class SicherheitData
    {
        #region Properties

        /// <summary>
        /// Liste mit Sicherheitseinstellungen. Kann für eine Bedigung
        /// direkt in die WHERE Klausel einer Datenbankanfrage eingebaut werden.
        /// "SicherheitData.SecurityList.GetSelectCondition(SicherheitDataItem.SelectConditionForm.WithAnd)"
        /// </summary>
        /// <value>The security list.</value>
        public List<SicherheitDataItem> SecurityList
        {
            get { return _securityList; }
            set { _securityList = value; }
        }
        /// <summary>
        /// Starts as an empty list, so a new instance never returns null. The setter still accepts
        /// null and replaces the list with it.
        /// </summary>
        private List<SicherheitDataItem> _securityList = new List<SicherheitDataItem>();
        #endregion

        #region Konstruktor

        public SicherheitData()
        {
        }

        #endregion
    }
}
