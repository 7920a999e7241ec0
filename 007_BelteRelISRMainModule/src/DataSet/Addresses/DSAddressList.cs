/*
 * A list of address nodes that turns off full-table refresh and keeps the base refresh unchanged.
 */
using BelteRel.ISR.MainModule.DataSet.Generic;

namespace BelteRel.ISR.MainModule.DataSet.Addresses
{
   public class DSAddressList : DSDataList<DSAddress>
   {
      protected internal override bool FullTableRefresh()
      {
        return false;
      }


      protected internal override void RefreshData()
      {
         base.RefreshData();
      }
   }
}
