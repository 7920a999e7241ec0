/*
 * Hands a SQL text to event handlers; it is set once at creation and cannot be changed afterwards.
 */
using System;


namespace BelteRel.UserOcxBridge.EvArgs
{
    public class FFLisMainEventArgs : EventArgs
    {
        
        internal FFLisMainEventArgs(string sql)
        {
            LisMainSql = sql;
        }

        public string LisMainSql { get; private set; }
        
    }
}
