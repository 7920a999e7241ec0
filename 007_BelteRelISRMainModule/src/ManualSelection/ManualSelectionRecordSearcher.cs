using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;
using BelteRel.ISR.Common.Enums;

namespace BelteRel.ISR.MainModule.ManualSelection
{
    /// <summary>
    /// Provides the logic to search for real estate records or for contacts corresonding to a certain search pattern.
    /// </summary>
    internal class ManualSelectionRecordSearcher : IDisposable
    {
        #region Private members
        private ISRRootNode _rootNode;
        private IWin32Window _parentForm;
        private DataTable _dataRecords;
        private bool _IsDisposed;
        #endregion

        #region Properties
        private ISRRootNode RootNode { get { return _rootNode; } }
        /// <summary>
        /// Gets the search result form.
        /// </summary>
        /// <value>
        /// The search result form.
        /// </value>
        public IWin32Window ParentForm { get { return _parentForm; } }
        /// <summary>
        /// Gets or sets a value indicating whether [show only active real estates]. The values is default true.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show only active real estates]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowOnlyActiveEstates { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [show also archived instances] or not. The values is default false.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show also archived instances]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowAlsoArchived { get; set; }
        /// <summary>
        /// Gets or sets the search term.
        /// </summary>
        /// <value>
        /// The search term.
        /// </value>
        public string SearchTerm { get; set; }
        /// <summary>
        /// Gets the rec count.
        /// </summary>
        /// <value>
        /// The rec count.
        /// </value>
        public int RecCount { get { if (DataRecords != null) return DataRecords.Rows.Count; else return 0; } }
        /// <summary>
        /// Gets the search result data records.
        /// </summary>
        /// <value>
        /// The data records.
        /// </value>
        public DataTable DataRecords { get { return _dataRecords; } }
        #endregion

        #region Constructor / Destructor / Dispose
        /// <summary>
        /// Initializes a new instance of the <see cref="BelteRel.ISR.MainModule.ManualSelection.ManualSelectionRecordSearcher"/> class.
        /// </summary>
        /// <param name="parent">The parent form.</param>
        /// <param name="rootNode">The root node.</param>
        internal ManualSelectionRecordSearcher(IWin32Window parent, ISRRootNode rootNode)
        {
            _rootNode = rootNode;
            _parentForm = parent;
            // By default the search shows only active, non-archived records and applies no text
            // filter.
            ShowOnlyActiveEstates = true;
            ShowAlsoArchived = false;
            SearchTerm = string.Empty;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Delegates the job for searching for exisitng records to other methods depending on the current value of SelectionKind of the RootNode.
        /// </summary>
        /// <returns>The count of records.</returns>
        internal int SearchForRecords()
        {
            int retval = 0;
            // Any other selection kind returns 0 and leaves DataRecords as it was.
            switch (RootNode.SelectionKind)
            {
                case ISRSelectionKind.Contacts:
                    retval = SearchForContacts();
                    break;
                case ISRSelectionKind.Internet_KAUF:
                case ISRSelectionKind.Internet_MIETE:
                case ISRSelectionKind.Internet_ALL:
                    retval = SearchForEstates();
                    break;
            }
            return retval;
        }

        private int SearchForEstates()
        {
            // The table is stored so that DataRecords and RecCount reflect the most recent search.
            _dataRecords = GetEstatesFromDb();
            if (_dataRecords != null) return _dataRecords.Rows.Count;
            else return 0;
        }

        /// <summary>
        /// Builds the listing query from the search term, the active and archived flags and the
        /// user's ACL, sorted by INTERN.
        /// </summary>
        private DataTable GetEstatesFromDb()
        {
            DataTable retval = null;
            using (SqlCommand command = new SqlCommand())
            {
                // Street and Land_Plz_Ort are NULL when OBJ has no ObjDet row with that field type
                // DSN. Vermarktungsart maps EART '0' to Kauf, '1' to Miete and anything else to
                // Miete/Kauf.
                command.CommandText = "SELECT OBJ.*, CAST(AKTIV as int) as AKTIV_INT, CASE WHEN OBJ.EART = '0' THEN @Kauf ELSE CASE WHEN OBJ.EART = '1' THEN @Miete ELSE @Mietekauf END END AS [Vermarktungsart], (SELECT Top 1 Eingabe FROM ObjDet WHERE OBJ.DSN = ObjDet.Obj_Dsn AND Fldart_Dsn = @StreetDsn) AS Straße, (SELECT Top 1 Eingabe FROM ObjDet WHERE OBJ.DSN = ObjDet.Obj_Dsn AND Fldart_Dsn = @ZipCodeCityDsn) as Land_Plz_Ort FROM OBJ";
                // An empty term or a lone "%" means no text filter, so every row passing the other
                // filters is returned.
                if (!string.IsNullOrEmpty(SearchTerm) && !SearchTerm.Equals("%"))
                {
                    // There is a search pattern
                    command.CommandText += " WHERE (KENNUNG = @KENNUNG OR INTERN LIKE '%' + @SEARCHTERM + '%' OR KOLLEGE_KENNUNG LIKE '%' + @SEARCHTERM + '%' OR STICHWORT LIKE + @SEARCHTERM + '%')";
                    command.Parameters.AddWithValue("@SEARCHTERM", SearchTerm);
                    command.Parameters.AddWithValue("@KENNUNG", MakeComparableKennung(SearchTerm, "OBJ"));
                }
                if (ShowOnlyActiveEstates)
                {
                    // The search clause is appended straight after " FROM OBJ", so this match
                    // shows whether a WHERE already exists. Contains is case-sensitive, so "FROM
                    // ObjDet WHERE" in the subselects never matches it.
                    command.CommandText += command.CommandText.Contains(" FROM OBJ WHERE ") ? " AND" : " WHERE";
                    command.CommandText += " AKTIV = @Aktiv";
                    // The value is always true inside this branch.
                    command.Parameters.AddWithValue("@Aktiv", ShowOnlyActiveEstates);
                }
                if (!ShowAlsoArchived)
                {
                    command.CommandText += command.CommandText.Contains(" FROM OBJ WHERE ") ? " AND" : " WHERE";
                    command.CommandText += " FARCHIV = @Archiv";
                    // The value is always false inside this branch.
                    command.Parameters.AddWithValue("@Archiv", ShowAlsoArchived);
                }
                // Add parameters
                command.Parameters.AddWithValue("@StreetDsn", RootNode.Settings.StreetFieldTypeDSN);
                command.Parameters.AddWithValue("@ZipCodeCityDsn", RootNode.Settings.CountryPlacePostCodeDSN);
                // The labels are passed as parameters, so the Vermarktungsart column holds text in
                // the user's language.
                command.Parameters.AddWithValue("@Kauf", RootNode.FFApplication.LanguagePack.TranslateStringUnicode("Kauf"));
                command.Parameters.AddWithValue("@Miete", RootNode.FFApplication.LanguagePack.TranslateStringUnicode("Miete"));
                command.Parameters.AddWithValue("@Mietekauf", RootNode.FFApplication.LanguagePack.TranslateStringUnicode("Miete/Kauf"));

                // Add acl sql extensions
                command.CommandText += command.CommandText.Contains(" FROM OBJ WHERE ") ? " AND" : " WHERE";
                command.CommandText += GetAclSqlQueryExtension(command);
                // Sort by
                command.CommandText += " ORDER BY INTERN";
                // retrieve data from database
                retval = GetRecordsFromDb(command);
            }
            return retval;
        }

        private int SearchForContacts()
        {
            _dataRecords = GetContactsFromDb();
            if (_dataRecords != null) return _dataRecords.Rows.Count;
            else return 0;
        }

        /// <summary>
        /// Builds the contact query in the same way as for listings, but without the active filter
        /// and without sorting.
        /// </summary>
        private DataTable GetContactsFromDb()
        {
            DataTable retval = null;
            using (SqlCommand command = new SqlCommand())
            {
                command.CommandText = "SELECT * FROM AD";
                if (!string.IsNullOrEmpty(SearchTerm) && !SearchTerm.Equals("%"))
                {
                    // There is a search pattern given
                    command.CommandText += " WHERE (KENNUNG = @KENNUNG OR FIRMA LIKE '%' + @SEARCHTERM + '%' OR NAME LIKE '%' + @SEARCHTERM + '%' OR STRAßE LIKE '%' + @SEARCHTERM + '%' OR ORT LIKE '%' + @SEARCHTERM + '%' OR SUCHNAME LIKE '%' + @SEARCHTERM + '%' OR LAND_PLZ LIKE '%' + @SEARCHTERM + '%' OR STICHWORT LIKE + @SEARCHTERM + '%')";
                    command.Parameters.AddWithValue("@SEARCHTERM", SearchTerm);
                    command.Parameters.AddWithValue("@KENNUNG", MakeComparableKennung(SearchTerm, "AD"));
                }
                if (!ShowAlsoArchived)
                {
                    command.CommandText += command.CommandText.Contains(" FROM AD WHERE ") ? " AND" : " WHERE";
                    command.CommandText += " FARCHIV = @Archiv";
                    command.Parameters.AddWithValue("@Archiv", ShowAlsoArchived);
                }
                // Add acl sql extensions
                command.CommandText += command.CommandText.Contains(" FROM AD WHERE ") ? " AND" : " WHERE";
                command.CommandText += GetAclSqlQueryExtension(command);
                // retrieve data from database
                retval = GetRecordsFromDb(command);
            }
            return retval;
        }

        /// <summary>
        /// Makes the comparable kennung.
        /// </summary>
        /// <param name="orginalKennung">The kennung.</param>
        /// <param name="tableName">Name of the table.</param>
        /// <returns></returns>
        private string MakeComparableKennung(string orginalKennung, string tableName)
        {
            string retval = string.Empty;
            // Returns an empty string when either input is empty, and in that case no database
            // call is made.
            if (!string.IsNullOrEmpty(orginalKennung) && !string.IsNullOrEmpty(tableName))
            {
                using (BelteRel.Common.Classic.OBVALIXUtilAdapter obvaLixUtil = new BelteRel.Common.Classic.OBVALIXUtilAdapter())
                {
                    // MakeKennung converts the search term into the stored KENNUNG form, so the
                    // equality test can find an exact identifier.
                    retval = obvaLixUtil.MakeKennung(RootNode.OleConnectionString, orginalKennung, tableName);
                }
            }
            return retval;
        }

        private string GetAclSqlQueryExtension(SqlCommand command)
        {
            // A row is visible when its ACL is null, names one of the user's groups or the user,
            // or when the user created it. The parenthesis opened here is closed by the creator
            // test.
            StringBuilder retval = new StringBuilder(" (ACL IS Null");

            // get all user goup dsns for current user
            List<string> lstGroupDSN = GetUserGroupDsnsForUser(RootNode.Settings.CurrentUserDsn.ToString());

            // create sql query extension
            int groupIndex = 0;
            foreach (string groupDsn in lstGroupDSN)
            {
                // Numbering the names (@AclGroup0, @AclGroup1, …) keeps them unique when one
                // command holds several groups.
                string paramName = "@AclGroup" + groupIndex++;
                retval.Append(" OR ACL LIKE '%' + " + paramName + " + '%'");
                command.Parameters.AddWithValue(paramName, groupDsn);
            }
            retval.Append(" OR ACL LIKE '%U{' + @AclUserDsn + '}%'");
            retval.Append(" OR NEU_BEN_DSN = '{' + @AclUserDsn + '}')");
            command.Parameters.AddWithValue("@AclUserDsn", RootNode.Settings.CurrentUserDsn.ToString());

            return retval.ToString();
        }

        /// <summary>
        /// Gathers the ACL group tokens of every group whose MITGLIEDER contains the user's
        /// "U{dsn}" token.
        /// </summary>
        private List<string> GetUserGroupDsnsForUser(string userDsn)
        {
            List<string> retval = new List<string>();
            if (!string.IsNullOrEmpty(userDsn))
            {
                using (SqlCommand command = new SqlCommand())
                {
                    command.CommandText = "SELECT DSN FROM GRUPPEN WHERE MITGLIEDER LIKE '%U{' + @UserDsn + '}%'";
                    command.Parameters.AddWithValue("@UserDsn", userDsn);
                    using ( DataTable dtFFGroup = GetRecordsFromDb(command))
                    {
                        if (dtFFGroup.Rows.Count > 0)
                        {
                            foreach (DataRow drFFGroup in dtFFGroup.Rows)
                            {
                                // DSNs are wrapped in the same form the ACL column uses, so DSN 42
                                // becomes "G{42}".
                                retval.Add("G{" + drFFGroup["DSN"].ToString() + "}");
                            }
                        }
                    }
                }
            }
            // This token is always appended, even for an empty user DSN or a user with no groups,
            // so the ACL clause always has at least one group test.
            retval.Add("G{1}R");
            return retval;
        }

        /// <summary>
        /// Returns an empty table when no connection can be allocated, and the caller owns the
        /// table. The connection goes back to the root node even when Fill throws.
        /// </summary>
        private DataTable GetRecordsFromDb(SqlCommand cmd)
        {
            DataTable retval = new DataTable();
            SqlConnection conn = null;
            try
            {
                conn = RootNode.AllocateConnection();
                if (conn != null)
                {
                    cmd.Connection = conn;
                    using (SqlDataAdapter sqlDA = new SqlDataAdapter(cmd))
                    {
                        sqlDA.Fill(retval);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Releasing the connection here, rather than disposing it, returns it to the root
                // node's pool.
                if (conn != null) RootNode.ReleaseConnection(conn);
            }
            return retval;
        }

        /// <summary>
        /// Releases all resources used by this <see cref="T:BelteRel.ISR.MainModule.ManualSelection.ManualSelectionRecordSearcher"/>.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="blnDisposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool blnDisposing)
        {
            // only execute if needed
            if (!_IsDisposed)
            {
                if (blnDisposing)
                {
                    if (_dataRecords != null) _dataRecords.Dispose();
                }
            }
            _IsDisposed = true;
        }
        #endregion

    }
}
