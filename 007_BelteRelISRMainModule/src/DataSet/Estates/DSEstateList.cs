/*
 * Holds the estate nodes and refreshes them. FullTableRefresh returns false, and RefreshData runs
 * the base refresh and then each child estate's own RefreshData, all inside one
 * BeginUpdate/EndUpdate pair.
 */
using System.Data;
using DevExpress.XtraTreeList.Nodes;
using BelteRel.Common;
using BelteRel.Common.Enums;
using BelteRel.Common.Nodes;
using BelteRel.DAL;
using BelteRel.DataObjects;
using BelteRel.DAL.Dao;
using BelteRel.ISR.MainModule.DataSet.Generic;
using System.Linq.Expressions;

namespace BelteRel.ISR.MainModule.DataSet.Estates
{
    public class DSEstateList : DSDataList<DSEstate>
    {
        protected internal override bool FullTableRefresh()
        {
            return false;
        }

        protected internal override void RefreshData()
        {
            // The finally block keeps EndUpdate paired with BeginUpdate even when the base or a
            // child refresh throws.
            this.BeginUpdate();
            try
            {
                base.RefreshData();
                foreach (DSEstate lDSEstate in this.Childs())
                {
                    lDSEstate.RefreshData();
                }
            }
            finally
            {
                this.EndUpdate();
            }
        }
    }
}
