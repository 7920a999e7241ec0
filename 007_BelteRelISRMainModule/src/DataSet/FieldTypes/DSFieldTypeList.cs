/*
 * Builds the in-memory list of field types, their options and per-field-type value statistics from
 * the data layer. RefreshData does real work only while the full-refresh flag is set. It loads
 * every field type into a child node, creating the node when its DSN is not yet present, then
 * hangs each option under its field type. Finally it runs a SQL query whose trimmed averages,
 * minima and maxima are stored on the matching field-type nodes. A separate name-to-DSN dictionary
 * serves name lookups, and registering a name re-arms the full refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelteRel.Common.Classic;
using BelteRel.Common.Data;
using BelteRel.Common.Nodes;
using BelteRel.Common.Nodes.Interfaces;
using BelteRel.DataObjects.CRM;
using BelteRel.ISR.MainModule.DataSet.Generic;

namespace BelteRel.ISR.MainModule.DataSet.FieldTypes
{
	public class DSFieldTypeList : DSDataList<DSFieldType>
	{
		/// <summary>
		/// Maps a field type name to its DSN, and is filled only through SetFieldTypeByName.
		/// </summary>
		private Dictionary<string, Guid> _FieldTypeNameDsnDict = new Dictionary<string, Guid>();
		/// <summary>
		/// Starts true so the first RefreshData loads everything, and is set back to true by
		/// SetFieldTypeByName.
		/// </summary>
		private bool _blnNeedFullTableRefresh = true;

		protected internal override bool FullTableRefresh()
		{
			return _blnNeedFullTableRefresh;
		}

		protected internal override void RefreshData()
		{
			BeginUpdate();
			try {
				if (_blnNeedFullTableRefresh) {
					DSFieldType objEntry;
					DSFieldTypeOption objEntryOption;
					BelteRel.DAL.Dao.IFieldTypeDao objFieldTypeDao = DataSet.DaoFactory.GetFieldTypeDao();
					foreach (FieldType objFieldType in objFieldTypeDao.GetFilteredFieldTypes(true, false, false, false, false, false, false, false, false)) {
						// Existing nodes are reloaded in place, so repeated refreshes update
						// rather than duplicate field types.
						objEntry = (DSFieldType)GetDataNode(objFieldType.DSN, false, false);
						if (objEntry == null) {
							objEntry = (DSFieldType)FFNode.CreateNode(GetDataNodeType(), objFieldType.DSN);
							AddChild(objEntry);
						}
						objEntry.LoadFromDataObject(objFieldType);
					}
					BelteRel.DAL.Dao.IFieldTypeOptionDao objFieldTypeOptionDao = DataSet.DaoFactory.GetFieldTypeOptionDao();
					foreach (FieldTypeOption objFieldTypeOption in objFieldTypeOptionDao.GetFilteredFieldTypeOptions(true, false, false, false, false, false, true, false, false).OrderBy(a => a.Value).AsParallel().ToArray()) {
						// Options whose field type was not loaded above are skipped silently.
						objEntry = GetDataNode(objFieldTypeOption.FieldTypeDSN);
						if (objEntry != null) {
							objEntryOption = FFNode.GetNode<DSFieldTypeOption>(objFieldTypeOption.DSN);
							if (objEntryOption == null) {
								objEntryOption = FFNode.CreateNode<DSFieldTypeOption>(objFieldTypeOption.DSN);
								objEntry.AddChild(objEntryOption);
							}
							objEntryOption.LoadFromDataObject(objFieldTypeOption);
						}
					}
					using (var objConnection = Root().AllocateConnection()) {
						// For each field type used in objdet that also occurs in emskdet joined to
						// emsk, rows are ranked by von_num, and only ranks strictly between
						// TotalCount/10 and TotalCount-TotalCount/10 are kept. With 25 rows that
						// is ranks 3 to 22, and with 5 rows (5/10 = 0) it is ranks 1 to 4. The
						// bis_num statistics come from the same rows, which are chosen by von_num.
						var reader = new FFDataReaderAdapter(new System.Data.SqlClient.SqlCommand() { Connection = objConnection, CommandText = @"select u.fldart_dsn as fieldtype_dsn,        avg(u.von_num) as from_avg,        min(u.von_num) as from_min,        max(u.von_num) as from_max,        avg(u.bis_num) as to_avg,        min(u.bis_num) as to_min,        max(u.bis_num) as to_max   from ( 		select objdet.fldart_dsn, 			   objdet.von_num, 			   objdet.bis_num, 			   ROW_NUMBER() over (partition by objdet.fldart_dsn order by von_num asc) as VonRanking, 			   COUNT(*) over (partition by objdet.fldart_dsn ) as TotalCount 		  from objdet 		 inner join 		 ( 			 select distinct 					emskdet.fldart_dsn as fldart_dsn 			   from emskdet 			  inner join emsk 				 on emsk.dsn = emskdet.emsk_dsn 		 ) fldartdsns 		 on fldartdsns.fldart_dsn = objdet.fldart_dsn        ) u  where u.VonRanking > (u.TotalCount / 10)    and u.VonRanking < (u.TotalCount - (u.TotalCount / 10))  group by u.fldart_dsn" }.ExecuteReader());
						try {
						    while (reader.Read()) {
						        var fieldTypeDSN = reader.Get<Guid>("fieldtype_dsn");
						        var fromMin = reader.Get<double>("from_min");
						        var fromMax = reader.Get<double>("from_max");
						        var fromAvg = reader.Get<double>("from_avg");
						        var toMin = reader.Get<double>("to_min");
						        var toMax = reader.Get<double>("to_max");
						        var toAvg = reader.Get<double>("to_avg");
						        // Statistics for field types that have no node in this list are
						        // ignored.
						        var fieldType = (DSFieldType)GetDataNode(fieldTypeDSN, false, false);
						        if (fieldType != null) {
						            fieldType.EstateDetFromAvg = fromAvg;
						            fieldType.EstateDetFromMin = fromMin;
						            fieldType.EstateDetFromMax = fromMax;
						            fieldType.EstateDetToAVG = toAvg;
						            fieldType.EstateDetToMin = toMin;
						            fieldType.EstateDetToMax = toMax;
						        }
						    }
							// Cleared only after the whole reader loop succeeds, so if the query
							// or a read throws, the next RefreshData retries the full load.
							_blnNeedFullTableRefresh = false;
						} finally {
							reader.Close();
						}
					}
				}
			} finally {
				EndUpdate();
			}
		}

		public override int AddChild(INode child)
		{
			return base.AddChild(child);
		}

		public DSFieldType GetFieldTypeByName(string name)
		{
			// An unregistered name yields null rather than throwing.
			if (!_FieldTypeNameDsnDict.ContainsKey(name)) {
				return null;
			}
			// The node is resolved through its DSN at call time, so this returns whatever node
			// currently holds that DSN.
			return FFNode.GetNode<DSFieldType>(_FieldTypeNameDsnDict[name]);
		}

		internal void SetFieldTypeByName(string name, DSFieldType fieldType)
		{
			// Any name change forces the next RefreshData to reload field types, options and
			// statistics.
			_blnNeedFullTableRefresh = true;
			// Removing the old entry first lets a name be re-pointed to another field type without
			// a duplicate-key exception from Add.
			if (_FieldTypeNameDsnDict.ContainsKey(name)) {
				_FieldTypeNameDsnDict.Remove(name);
			}
			_FieldTypeNameDsnDict.Add(name, fieldType.FieldTypeDSN);
		}

		/// <summary>
		/// Holt die direkten untergeordneten Nodes (FieldTypes).
		/// </summary>
		public DSFieldType[] Childs()
		{
			// Reads the direct children from DataManager by this list's NodeID.
			return DataManager.GetChilds<DSFieldType>(NodeID);
		}
	}
}
