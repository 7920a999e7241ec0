/*
 * Loads the activity-state lookup table from the database into child nodes and looks them up by
 * value. RefreshData reads every row of the table over a connection from the root node and adds
 * one DSActivityState per row. FindByValue searches those loaded children.
 */
using System;
using BelteRel.Common.Data;
using System.Linq;
using BelteRel.Common.Nodes.Interfaces;
using System.Data.SqlClient;

namespace BelteRel.ISR.MainModule.DataSet.ActivityStates
{
	public class DSActivityStateList : DSDataList
	{
		/// <summary>
		///	Gibt die Aktivitätenstatus zurück.
		/// </summary>
		/// <returns>Die Aktivitätenstatus.</returns>
		public DSActivityState[] Childs()
		{
			return this.DataManager.GetChilds<DSActivityState>(NodeID);
		}

		protected internal override Type GetDataNodeType()
		{
			return typeof(DSActivityState);
		}

		protected internal override bool FullTableRefresh()
		{
			return true;
		}

		protected internal override void RefreshData()
		{
			// Rows are read only while the list has no children, so once it is filled, further
			// refreshes query nothing.
			if (this.ChildsCount == 0)
			{
				using (SqlConnection cn = Root().AllocateConnection())
				{
					string sql = "Select * FROM AktivitätenStatus";

					var dataReader = new SqlCommand(sql) { Connection = cn }.ExecuteReader();

					var reader = new FFDataReaderAdapter(dataReader);

					try
					{
						while (reader.Read())
						{
							var child = new DSActivityState();

							child.ActivityStateCaption	= reader.Get("Name", (string)null);
							child.ActivityStateValue	= reader.Get("Wert", 0);
							
							AddChild(child);
						}
					}
					finally
					{
						// Closing in finally releases the reader even if a row throws, before the
						// using block disposes the connection.
						reader.Close();
					}
				}
			}
		}

		public DSActivityState FindByValue(short value)
		{
			// Returns null when no child carries the value; the short is widened to int for the
			// comparison.
			return Childs().FirstOrDefault(a => a.ActivityStateValue == value);
		}
	}
}
