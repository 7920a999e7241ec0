// Stand-in for the ADODB interop assembly: the members the project calls, over an in-memory DataTable.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ADODB
{
    public enum DataTypeEnum
    {
        adEmpty = 0, adSmallInt = 2, adInteger = 3, adSingle = 4, adDouble = 5, adCurrency = 6, adDate = 7,
        adBoolean = 11, adTinyInt = 16, adUnsignedTinyInt = 17, adUnsignedSmallInt = 18, adUnsignedInt = 19,
        adBigInt = 20, adUnsignedBigInt = 21, adNumeric = 131, adDBTimeStamp = 135, adChar = 129, adVarChar = 200
    }

    public enum CursorLocationEnum { adUseClient = 3 }
    public enum CursorTypeEnum { adOpenUnspecified = -1 }
    public enum LockTypeEnum { adLockUnspecified = -1, adLockOptimistic = 3 }
    public enum FieldAttributeEnum { adFldUpdatable = 4 }
    public enum AffectEnum { adAffectCurrent = 1 }

    public interface Recordset
    {
        object ActiveConnection { get; set; }
        CursorLocationEnum CursorLocation { get; set; }
        LockTypeEnum LockType { get; set; }
        Fields Fields { get; }
        bool BOF { get; }
        bool EOF { get; }
        int RecordCount { get; }
        object Filter { get; set; }
        void Open(object Source, object ActiveConnection, CursorTypeEnum CursorType, LockTypeEnum LockType, int Options);
        void AddNew(object FieldList, object Values);
        void Delete(AffectEnum AffectRecords = AffectEnum.adAffectCurrent);
        void MoveFirst();
        void MoveNext();
        void Close();
    }

    public class RecordsetClass : System.Dynamic.DynamicObject, Recordset
    {
        private readonly List<DataRow> rows = new List<DataRow>();
        private int position;
        private object filter = "";

        public RecordsetClass() : this(new DataTable()) { }

        /// <summary>A recordset over the rows of a table, standing on the first one.</summary>
        public RecordsetClass(DataTable table)
        {
            Table = table;
            foreach (DataRow row in table.Rows) rows.Add(row);
            Fields = new Fields(this);
        }

        /// <summary>The table behind the recordset; its row states say what was added, changed and deleted.</summary>
        public DataTable Table { get; private set; }
        public object ActiveConnection { get; set; }
        public CursorLocationEnum CursorLocation { get; set; }
        public LockTypeEnum LockType { get; set; }
        public Fields Fields { get; private set; }
        /// <summary>No MovePrevious exists, so the cursor is before the first record only when there is none.</summary>
        public bool BOF { get { return rows.Count == 0; } }
        public bool EOF { get { return position >= rows.Count; } }
        public int RecordCount { get { return rows.Count; } }

        /// <summary>Only the records that meet the criteria, as DataTable.Select reads them ("Name = 'x'"); "" shows all again.</summary>
        public object Filter
        {
            get { return filter; }
            set
            {
                filter = value;
                rows.Clear();
                rows.AddRange(Table.Select(Convert.ToString(value)));
                position = 0;
            }
        }

        internal DataRow Current
        {
            get
            {
                if (position < 0 || position >= rows.Count)
                    throw new InvalidOperationException("Either BOF or EOF is True, or the current record has been deleted.");
                return rows[position];
            }
        }

        /// <summary>
        /// Source and the other arguments are ignored here and no query runs: the recordset keeps
        /// its rows and only moves to the first. ADO's Open runs the source against the connection.
        /// </summary>
        public void Open(object Source, object ActiveConnection, CursorTypeEnum CursorType, LockTypeEnum LockType, int Options)
        {
            position = 0;
        }

        public void AddNew(object FieldList, object Values)
        {
            DataRow row = Table.NewRow();
            Table.Rows.Add(row);
            rows.Add(row);
            position = rows.Count - 1;
            if (FieldList is string)
                Fields[FieldList].Value = Values;
            else if (FieldList is Array)
            {
                Array names = (Array)FieldList, values = (Array)Values;
                for (int i = 0; i < names.Length; i++) Fields[names.GetValue(i)].Value = values.GetValue(i);
            }
        }

        /// <summary>The deleted record stays the current one, readable no more, until the cursor moves on.</summary>
        public void Delete(AffectEnum AffectRecords = AffectEnum.adAffectCurrent)
        {
            // AffectRecords is ignored here, so only the current record is ever deleted. ADO also
            // takes adAffectGroup, which deletes the records the Filter shows.
            Current.Delete();
            rows.RemoveAt(position--);
        }

        /// <summary>Late-bound callers read a field as rs.Fields(name), as COM allows.</summary>
        public override bool TryInvokeMember(System.Dynamic.InvokeMemberBinder binder, object[] args, out object result)
        {
            result = binder.Name == "Fields" && args.Length == 1 ? Fields[args[0]] : null;
            return result != null;
        }

        public void MoveFirst() { position = 0; }
        public void MoveNext()
        {
            if (EOF) throw new InvalidOperationException("Either BOF or EOF is True.");
            position++;
        }

        /// <summary>
        /// Only the rows are dropped here. The recordset stays usable and reads as empty, with EOF
        /// and BOF true. ADO's Close leaves a closed recordset on which most calls raise an error.
        /// </summary>
        public void Close()
        {
            rows.Clear();
            position = 0;
        }
    }

    public class Fields : IEnumerable
    {
        private readonly RecordsetClass recordset;

        internal Fields(RecordsetClass recordset) { this.recordset = recordset; }

        public Field this[object Index]
        {
            get
            {
                // Names compare as on the original server: without case, and ß as ss.
                DataColumn column = Index is string ? recordset.Table.Columns.Cast<DataColumn>().FirstOrDefault(c => Fold(c.ColumnName) == Fold((string)Index)) : recordset.Table.Columns[Convert.ToInt32(Index)];
                if (column == null)
                    throw new IndexOutOfRangeException("Item cannot be found in the collection corresponding to the requested name or ordinal: " + Index);
                return new Field(recordset, column);
            }
        }

        private static string Fold(string name) { return name.ToUpperInvariant().Replace("ß", "SS"); }

        /// <summary>
        /// DefinedSize, Attrib and FieldValue are ignored here, unlike in ADO, so the column has no
        /// size limit. Type is kept in the column so Field.Type gives it back unchanged.
        /// </summary>
        public void Append(string Name, DataTypeEnum Type, int DefinedSize, FieldAttributeEnum Attrib, object FieldValue)
        {
            DataColumn column = recordset.Table.Columns.Add(Name, Field.ToClrType(Type));
            column.ExtendedProperties["Type"] = Type;
        }

        public IEnumerator GetEnumerator()
        {
            foreach (DataColumn column in recordset.Table.Columns) yield return new Field(recordset, column);
        }
    }

    public class Field
    {
        private readonly RecordsetClass recordset;
        private readonly DataColumn column;

        internal Field(RecordsetClass recordset, DataColumn column)
        {
            this.recordset = recordset;
            this.column = column;
        }

        public string Name { get { return column.ColumnName; } }

        public DataTypeEnum Type
        {
            get
            {
                object type = column.ExtendedProperties["Type"];
                return type != null ? (DataTypeEnum)type : ToAdoType(column.DataType);
            }
        }

        public object Value
        {
            get { return recordset.Current[column]; }
            // A date stored in a number field becomes its OLE Automation date, as ADO converts it.
            set { recordset.Current[column] = value is DateTime date && column.DataType == typeof(double) ? date.ToOADate() : value ?? DBNull.Value; }
        }

        internal static Type ToClrType(DataTypeEnum type)
        {
            switch (type)
            {
                case DataTypeEnum.adSmallInt: return typeof(short);
                case DataTypeEnum.adInteger: return typeof(int);
                case DataTypeEnum.adBigInt: return typeof(long);
                case DataTypeEnum.adTinyInt: return typeof(sbyte);
                case DataTypeEnum.adUnsignedTinyInt: return typeof(byte);
                case DataTypeEnum.adUnsignedSmallInt: return typeof(ushort);
                case DataTypeEnum.adUnsignedInt: return typeof(uint);
                case DataTypeEnum.adUnsignedBigInt: return typeof(ulong);
                case DataTypeEnum.adSingle: return typeof(float);
                case DataTypeEnum.adDouble: return typeof(double);
                case DataTypeEnum.adCurrency:
                case DataTypeEnum.adNumeric: return typeof(decimal);
                case DataTypeEnum.adBoolean: return typeof(bool);
                case DataTypeEnum.adDate:
                case DataTypeEnum.adDBTimeStamp: return typeof(DateTime);
                default: return typeof(string);
            }
        }

        internal static DataTypeEnum ToAdoType(Type type)
        {
            foreach (DataTypeEnum candidate in Enum.GetValues(typeof(DataTypeEnum)))
                if (candidate != DataTypeEnum.adEmpty && candidate != DataTypeEnum.adDBTimeStamp && candidate != DataTypeEnum.adChar
                    && candidate != DataTypeEnum.adCurrency && ToClrType(candidate) == type)
                    return candidate;
            return DataTypeEnum.adVarChar;
        }
    }
}
