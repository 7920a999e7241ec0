/*
 * Characteristic list whose refresh re-reads only already loaded nodes by ID, never the whole
 * table.
 */
using BelteRel.ISR.MainModule.DataSet.Generic;

namespace BelteRel.ISR.MainModule.DataSet.Characteristics
{
    public class DSCharacteristicList : DSDataList<DSCharacteristic>
    {
        protected internal override bool FullTableRefresh()
        {
            return false;
        }
    }
}
