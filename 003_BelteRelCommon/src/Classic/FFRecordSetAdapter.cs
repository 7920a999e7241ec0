/*
 * Wraps a late-bound record set object so callers can move between rows and read fields, with
 * every member forwarded through dynamic dispatch to the wrapped object. Field requests return
 * adapters cached by name, so repeated requests for one field yield the same adapter, which reads
 * Name and Value from the wrapped field object on each access.
 */
using System;
using System.Collections.Generic;

namespace BelteRel.Common.Classic
{
    public class FFRecordSetAdapter
    {
        private dynamic _oleRecordSet = null;
        /// <summary>
        /// Keys come from the record set's own field name for index lookups but from the
        /// upper-cased argument for name lookups, so "id" via index and "ID" via name can occupy
        /// separate entries.
        /// </summary>
        private Dictionary<string, FFRecordSetFieldAdapter> _fieldDict = new Dictionary<string, FFRecordSetFieldAdapter>();

        /// <summary>
        /// The object is stored unchecked; a null or unsuitable argument fails only at the first
        /// forwarded member call.
        /// </summary>
        public FFRecordSetAdapter(object rs)
        {
            this._oleRecordSet = rs;
        }

        public bool BOF
        {
            get { return this._oleRecordSet.BOF; }
        }

        public bool EOF
        {
            get { return this._oleRecordSet.EOF; }
        }
        
        public void MoveFirst()
        {
            this._oleRecordSet.MoveFirst();
        }

        public void MovePrevious()
        {
            this._oleRecordSet.MovePrevious();
        }

        public void MoveNext()
        {
            this._oleRecordSet.MoveNext();
        }

        public void MoveLast()
        {
            this._oleRecordSet.MoveLast();
        }

        public int RecordCount
        {
            get { return this._oleRecordSet.RecordCount; }
        }

        public FFRecordSetFieldAdapter Fields(int index)
        {
            FFRecordSetFieldAdapter field = null;
            // The index is resolved on the record set on every call, even when the adapter is
            // already cached.
            dynamic f = this._oleRecordSet.Fields(index);
            if (f != null)
            {
                string name = f.Name;
                if (!this._fieldDict.ContainsKey(name))
                {
                    field = new FFRecordSetFieldAdapter(this, f);
                    this._fieldDict.Add(name, field);
                }
                else
                {
                    field = this._fieldDict[name];
                }
            }
            return field;
        }

        public FFRecordSetFieldAdapter Fields(string name)
        {
            FFRecordSetFieldAdapter field = null;
            // Upper-casing makes "id" and "Id" share one cache entry and one adapter.
            string lname = name.ToUpper();
            if (!this._fieldDict.ContainsKey(lname))
            {
                // Queried only on a cache miss; a null result is not cached, so later calls ask
                // again.
                dynamic f = this._oleRecordSet.Fields(lname);
                if (f != null)
                {
                    field = new FFRecordSetFieldAdapter(this, f);
                    this._fieldDict.Add(lname, field);
                }
            }
            else
            {
                field = this._fieldDict[lname];
            }
            return field;
        }
    }

    public class FFRecordSetFieldAdapter
    {
        private FFRecordSetAdapter _rs = null;
        private dynamic _field = null;

        internal FFRecordSetFieldAdapter(FFRecordSetAdapter rs, dynamic field)
        {
            this._rs = rs;
            this._field = field;
        }

        public string Name
        {
            get { return this._field.Name; }
        }

        public dynamic Value
        {
            get { return this._field.Value; }
        }
    }
}
