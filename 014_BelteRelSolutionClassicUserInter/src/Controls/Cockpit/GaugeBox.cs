/*
 * Shows one database value as the needle of a radial gauge beneath a header label. Set SQL before
 * calling LoadData; InitLayout restyles the header from a cockpit layout.
 */
using BelteRel.Solution.Classic.UserInterface.Forms.Cockpit;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Infragistics.UltraGauge.Resources;
using BelteRel.Solution.Classic.Common.Database;

namespace BelteRel.Solution.Classic.UserInterface.Controls.Cockpit
{
    public partial class GaugeBox : CockpitBox
    {
        public GaugeBox()
        {
            InitializeComponent();
        }

        private string _sql;
        public string SQL
        {
            get { return _sql; }
            set { _sql = value; }
        }

        public override void InitLayout(CockpitLayout layout)
        {
            lHeader.BackColor = layout.BoxHeaderBackColor;
            lHeader.Font = layout.BoxHeaderFont;
            lHeader.ForeColor = layout.BoxHeaderForeColor;
        }

        public void LoadData()
        {
            // Null or empty SQL leaves the needle at its designer value of 84.
            if (SQL != string.Empty && SQL != null)
            {
                SqlDataAdapter adapter = new SqlDataAdapter(SQL, Connectivity.GetConnection());
                DataTable dataTable = new DataTable();

                // The query must return at least one row; its first column becomes the value of
                // the first marker, the needle, on the 0 to 200 scale.
                adapter.Fill(dataTable);
                ((RadialGauge)ultraGauge1.Gauges[0]).Scales[0].Markers[0].Value = dataTable.Rows[0][0];
                ultraGauge1.Invalidate();
            }
        }
    }
}
