/*
 * Holds a blob DSN, file name, link DSN, table name, size, blob type and date as a mutable record.
 * No member reads or checks another, so every field keeps whatever value was last assigned.
 */
using System;

namespace BelteRel.Solution.Classic.UserInterface.Controls
{
    public class BlobObject
    {
        private string _blobDsn;
        private string _fileName;
        private string _linkDsn;
        private string _table;
        private long _size;
        private long _blobTyp;
        private DateTime _date;

        /// <summary>
        /// Leaves all four strings null, Size and BlobTyp at zero, and Date at DateTime.MinValue.
        /// </summary>
        public BlobObject()
        {
        }

        /// <summary>
        /// Stores each argument unchanged, with no range or null checks, so a negative size or null
        /// file name is kept as passed.
        /// </summary>
        public BlobObject(string blobDsn, string fileName, string linkDsn, string table, long size, long blobTyp, DateTime date)
        {
            _blobDsn = blobDsn;
            _fileName = fileName;
            _linkDsn = linkDsn;
            _table = table;
            _size = size;
            _blobTyp = blobTyp;
            _date = date;
        }

        public string BlobDSN
        {
            get { return _blobDsn; }
            set { _blobDsn = value; }
        }
        
        public string FileName
        {
            get{ return _fileName; }
            set{ _fileName = value; }
        }
        
        public string LinkDsn
        {
            get{ return _linkDsn; }
            set{ _linkDsn = value;}
        }

        public string Table
        {
            get{ return _table; }
            set{ _table = value; }
        }

        /// <summary>
        /// Exposed as Int64, which is the same type as the long backing field, so no conversion
        /// happens.
        /// </summary>
        public Int64 Size
        {
            get{ return _size; }
            set{ _size = value; }
        }

        /// <summary>
        /// The code gives its values no meaning; any long is accepted.
        /// </summary>
        public Int64 BlobTyp
        {
            get{ return _blobTyp; }
            set{ _blobTyp = value; }
        }
        public DateTime Date
        {
            get{ return _date; }
            set{_date = value; }
        }
    }
}
