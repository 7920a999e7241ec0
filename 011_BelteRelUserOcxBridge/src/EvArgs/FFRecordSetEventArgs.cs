/*
 * Wraps a recordset passed in as a plain Object in an FFRecordSetAdapter, so event handlers get a
 * typed wrapper.
 */
using BelteRel.Common.Classic;
using System;

namespace BelteRel.UserOcxBridge.EvArgs
{
    public class FFRecordSetEventArgs : EventArgs
    {
        public FFRecordSetEventArgs(Object rs)
        {
            this.RecordSet = new FFRecordSetAdapter((dynamic)rs);
        }
        public FFRecordSetAdapter RecordSet { get; private set; }
    }
}
