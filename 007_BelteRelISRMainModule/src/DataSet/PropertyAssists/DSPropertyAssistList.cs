/*
 * Loads every emsk row once into DSPropertyAssist nodes under this list. It reuses existing nodes
 * by DSN, then refreshes each child so its detail rows load as well.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using BelteRel.Common;
using BelteRel.Common.Enums;
using BelteRel.Common.Nodes;
using BelteRel.DataObjects.CRM;
using BelteRel.DataObjects.Enum;
using BelteRel.DAL;
using BelteRel.DAL.Dao;
using BelteRel.ISR.MainModule.DataSet.Generic;

namespace BelteRel.ISR.MainModule.DataSet.PropertyAssists
{
    public class DSPropertyAssistList : DSDataList<DSPropertyAssist>
    {
        /// <summary>
        /// Starts true and is set false only after a full refresh finishes, so later RefreshData
        /// calls do nothing. If loading throws, the assignment after finally is skipped and the
        /// next call retries.
        /// </summary>
        private bool _blnFullTableRefresh = true;

        protected internal override bool FullTableRefresh()
        {
            return _blnFullTableRefresh;
        }

        protected internal override void RefreshData()
        {
            if (this._blnFullTableRefresh)
            {
                List<PropertyAssist> dtaObjs;

                var cmd = new SqlCommand();
                // Ordering by dsn fixes the order in which new nodes are added as children.
                cmd.CommandText = "select emsk.*   " +
                    "from emsk " +
                    " order by emsk.dsn ";

                this.BeginUpdate();

                try
                {
                    dtaObjs = (DaoInstance as IPropertyAssistDao).GetByCommand(cmd);

                    foreach (PropertyAssist dtaObj in dtaObjs)
                    {
                        DSPropertyAssist node = FFNode.GetNode<DSPropertyAssist>(dtaObj.DSN);

                        if (node == null)
                        {
                            node = FFNode.CreateNode<DSPropertyAssist>(dtaObj.DSN);

                            this.AddChild(node);
                        }

                        node.LoadFromDataObject(dtaObj);

                        // A node that fails the Delete authorization check is deleted right after
                        // its data has been loaded.
                        if (!node.IsAuthorized(FFAuthorizationType.Delete))
                        {
                            node.Delete();
                        }
                    }

                    // This second pass runs after all rows are in place and still inside the
                    // update bracket. It refreshes every child so each one loads its detail rows.
                    foreach (DSPropertyAssist node in this.Childs())
                    {
                        node.RefreshData();
                    }
                }
                finally
                {
                    this.EndUpdate();
                }
                this._blnFullTableRefresh = false;
            }
        }

    }
}
