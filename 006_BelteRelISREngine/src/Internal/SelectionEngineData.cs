/*
 * Keeps estates, inquiries, their details and match records in one in-memory registry.
 * addDataRecord puts each record both into a single dictionary keyed by RecordKey and into a list
 * for its runtime type that keeps insertion order; the typed Add, Get and array members all go
 * through these two structures. Because the dictionary is shared by all types, a key already held
 * by any record makes a later record with that key be ignored. Reset empties both structures.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BelteRel.ISR.Common.Enums;
using BelteRel.ISR.Engine.Internal.Interfaces;

namespace BelteRel.ISR.Engine.Internal
{
    internal class SelectionEngineData
    {
        private Dictionary<Object, IDataRecord> _innerDataDict = new Dictionary<Object, IDataRecord>();
        /// <summary>
        /// Pairs each concrete record type with a List of that type, created on first use and found
        /// by linear search.
        /// </summary>
        private List<Tuple<Type, IList>> _innerDataLists = new List<Tuple<Type, IList>>();

        private IList getDataList(Type recordType)
        {
            IList result = null;
            foreach (Tuple<Type, IList> tuple in _innerDataLists)
            {
                if (tuple.Item1 == recordType)
                {
                    result = tuple.Item2;
                    break;
                }
            }
            if (result == null)
            {
                // Builds List<recordType> by reflection so the IList is a real typed list; for an
                // EstateRecord this creates List<EstateRecord>, which getDataList<T> can cast
                // back.
                Type listType = typeof(System.Collections.Generic.List<>).MakeGenericType(recordType);
                result = (IList)Activator.CreateInstance(listType);
                _innerDataLists.Add(new Tuple<Type, IList>(recordType, result));
            }
            return result;
        }
        
        private List<T> getDataList<T>() where T : IDataRecord
        {
            // The cast works because the list was created as List<T>. Records are filed under
            // their runtime type, so asking for an interface such as IDataRecord creates and
            // returns a separate empty list.
            return getDataList(typeof(T)) as List<T>;
        }

        private void addDataRecord(IDataRecord record)
        {
            if (record == null)
            {
                throw new ArgumentNullException("record");
            }
            Object recordKey = record.RecordKey;
            // The first record with a key wins: a later one with the same key, even of another
            // type, is neither listed nor stored, and no error is raised. A null key makes the
            // dictionary throw ArgumentNullException.
            if (!(_innerDataDict.ContainsKey(recordKey)))
            {
                IList recordList = getDataList(record.GetType());
                recordList.Add(record);
                _innerDataDict.Add(recordKey, record);
            }
        }

        private IDataRecord getDataRecord(Object recordKey)
        {
            if (_innerDataDict.ContainsKey(recordKey))
            {
                return _innerDataDict[recordKey];
            }
            else
            {
                return null;
            }
        }

        private T getDataRecord<T>(Object recordKey) where T : IDataRecord
        {
            // A hard cast: an unknown key yields null, but a key held by a record of a different
            // type throws InvalidCastException.
            return (T)getDataRecord(recordKey);
        }
        
        public void AddEstate(EstateRecord estate)
        {
            addDataRecord(estate);
        }

        public EstateRecord GetEstate(Guid estateDSN)
        {
            return getDataRecord<EstateRecord>(estateDSN);
        }

        public EstateRecord[] Estates
        {
            get
            {
                // ToArray copies the list, so callers can loop over the array while records are
                // added; the array still holds the same record objects.
                return getDataList<EstateRecord>().ToArray();
            }
        }

        public void AddEstateDet(EstateDetRecord estateDet)
        {
            addDataRecord(estateDet);
        }

        public EstateDetRecord GetEstateDet(Guid estateDetDSN)
        {
            return getDataRecord<EstateDetRecord>(estateDetDSN);
        }

        public void AddInquiry(InquiryRecord inquiry)
        {
            addDataRecord(inquiry);
        }

        public InquiryRecord GetInquiry(Guid inquiryDSN)
        {
            return getDataRecord<InquiryRecord>(inquiryDSN);
        }

        public InquiryRecord[] Inquiries
        {
            get
            {
                return getDataList<InquiryRecord>().ToArray();
            }
        }

        public void AddInquiryDet(InquiryDetRecord inquiryDet)
        {
            addDataRecord(inquiryDet);
        }

        public InquiryDetRecord GetInquiryDet(Guid inquiryDetDSN)
        {
            return getDataRecord<InquiryDetRecord>(inquiryDetDSN);
        }

        public void AddInquiryEstateMatch(InquiryEstateMatchRecord record)
        {
            addDataRecord(record);
        }

        public InquiryEstateMatchRecord[] GetInquiryEstateMatches()
        {
            return getDataList<InquiryEstateMatchRecord>().ToArray();
        }

        public void AddInquiryDetEstateDetMatch(InquiryDetEstateDetMatchRecord record)
        {
            addDataRecord(record);
        }

        public InquiryDetEstateDetMatchRecord[] GetInquiryDetEstateDetMatches()
        {
            return getDataList<InquiryDetEstateDetMatchRecord>().ToArray();
        }

        public void Reset()
        {
            // Clears both structures; arrays returned earlier and the records they hold are left
            // as they were.
            _innerDataDict.Clear();
            _innerDataLists.Clear();
        }
    }
}
