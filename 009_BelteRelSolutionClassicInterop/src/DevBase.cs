/*
 * Forwards data-access, pane, detail-value and user calls to a host object read from oApplication,
 * invoking its members by name through Visual Basic late binding. Most public methods fetch that
 * object through Get_oBase, which raises a VB error when it is null, pass their arguments with
 * copy-back flags, and convert the untyped result to the declared return type. Det_SetValue,
 * Det_Exists and GetTableColumnMaxLength instead build SQL text themselves, escaping values with
 * SqlText, and run it through FF_GetRecordset. Det_SetValue asks GetTableColumnMaxLength, backed
 * by a per-instance cache, whether a long value can be written straight into the detail recordset
 * or must go to the host's own Det_SetValue.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
namespace BelteRel.Solution.Classic.Interop
{
    public class DevBase
    {
        /// <summary>
        /// Must be assigned before any call that reaches Get_oBase, which dereferences it with no
        /// null check. The host object is read from it again on every call and never stored in this
        /// class.
        /// </summary>
        public Application oApplication;
        /// <summary>
        /// Maps "table.column" keys to the max_length read from sys.columns. It stays null until
        /// the first GetTableColumnMaxLength call and holds only columns that were found.
        /// </summary>
        private Dictionary<string, int> columnsMaxLength;

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        private object Get_oBase()
        {
            object baseObject = RuntimeHelpers.GetObjectValue(oApplication.Get_oBase());

            // Err().Raise throws, so callers never receive a null host object. The message text is
            // passed through the language pack before it is raised.
            if (baseObject == null)
            {
                Information.Err().Raise(-2147221504, "DevBase.Get_oDevBase", BelteRel.Classic.LanguagePack.TranslateStringUnicode("BelteRel.Application-Interface 'oBase' wurde nicht initialisiert."), null, null);
            }
            return baseObject;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal, e.g. O'Neil
        /// becomes O''Neil. Null stays null. Only values are escaped this way, not table names.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// First of the late-bound wrappers: the host member is found by name at run time, so a
        /// misspelt name or a wrong argument count fails only when called, with a late-binding
        /// exception.
        /// </summary>
        public ADODB.Recordset Sql_FindByDSN(string strTable, string strDsn)
        {
            object target = Get_oBase();
            string memberName = "Sql_FindByDSN";
            object[] args = new object[]
			{
				strTable,
				strDsn
			};
            object[] callArgs = args;
            // The binder reports through this array which arguments matched by-reference
            // parameters of the host member; for those, args holds the value after the call.
            bool[] copyBack = new bool[]
			{
				true,
				true
			};
            object result = NewLateBinding.LateGet(target, null, memberName, callArgs, null, null, copyBack);
            // Copied-back values land only in the local parameters, so the caller's own variables
            // are not changed by these wrappers.
            if (copyBack[0])
            {
                strTable = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[0]), typeof(string));
            }
            if (copyBack[1])
            {
                strDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[1]), typeof(string));
            }
            // A direct cast: a null result passes through, while any non-Recordset result throws
            // InvalidCastException.
            return (ADODB.Recordset)result;
        }

        public string Sql_GetField(string strTable, string strDsn, string strFieldName)
        {
            object target = Get_oBase();
            string memberName = "Sql_GetField";
            object[] args = new object[]
			{
				strTable,
				strDsn,
				strFieldName
			};
            object[] callArgs = args;
            bool[] copyBack = new bool[]
			{
				true,
				true,
				true
			};
            object result = NewLateBinding.LateGet(target, null, memberName, callArgs, null, null, copyBack);
            if (copyBack[0])
            {
                strTable = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[0]), typeof(string));
            }
            if (copyBack[1])
            {
                strDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[1]), typeof(string));
            }
            if (copyBack[2])
            {
                strFieldName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[2]), typeof(string));
            }
            // Uses VB conversion rules, so numeric or other scalar results from the host come back
            // as their text form.
            return Conversions.ToString(result);
        }

        public bool Sql_SetField(string strTable, string strDsn, string strFieldName, string varValue)
        {
            object target = Get_oBase();
            string memberName = "Sql_SetField";
            object[] args = new object[]
			{
				strTable,
				strDsn,
				strFieldName,
				varValue
			};
            object[] callArgs = args;
            bool[] copyBack = new bool[]
			{
				true,
				true,
				true,
				true
			};
            object result = NewLateBinding.LateGet(target, null, memberName, callArgs, null, null, copyBack);
            if (copyBack[0])
            {
                strTable = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[0]), typeof(string));
            }
            if (copyBack[1])
            {
                strDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[1]), typeof(string));
            }
            if (copyBack[2])
            {
                strFieldName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[2]), typeof(string));
            }
            if (copyBack[3])
            {
                varValue = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[3]), typeof(string));
            }
            // VB conversion: a nonzero number gives true, the strings "True"/"False" parse, and
            // anything else throws InvalidCastException.
            return Conversions.ToBoolean(result);
        }

        /// <summary>
        /// strOderBy defaults to an empty string and is handed to the host unchanged.
        /// </summary>
        public string Sql_GetDSN(string strTable, string strWhere, string strOderBy = "")
        {
            object target = Get_oBase();
            string memberName = "Sql_GetDSN";
            object[] args = new object[]
			{
				strTable,
				strWhere,
				strOderBy
			};
            object[] callArgs = args;
            bool[] copyBack = new bool[]
			{
				true,
				true,
				true
			};
            object result = NewLateBinding.LateGet(target, null, memberName, callArgs, null, null, copyBack);
            if (copyBack[0])
            {
                strTable = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[0]), typeof(string));
            }
            if (copyBack[1])
            {
                strWhere = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[1]), typeof(string));
            }
            if (copyBack[2])
            {
                strOderBy = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[2]), typeof(string));
            }
            return Conversions.ToString(result);
        }

        public void Pane_Show(string strFormName)
        {
            object target = Get_oBase();
            string memberName = "Pane_Show";
            object[] args = new object[]
			{
				strFormName
			};
            object[] callArgs = args;
            bool[] copyBack = new bool[]
			{
				true
			};
            // The final true tells LateCall to discard any return value from the host member.
            NewLateBinding.LateCall(target, null, memberName, callArgs, null, null, copyBack, true);
            if (copyBack[0])
            {
                strFormName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[0]), typeof(string));
            }
        }

        public void Pane_Find(string strFormName, string strWhere)
        {
            object target = Get_oBase();
            string memberName = "Pane_Find";
            object[] args = new object[]
			{
				strFormName,
				strWhere
			};
            object[] callArgs = args;
            bool[] copyBack = new bool[]
			{
				true,
				true
			};
            NewLateBinding.LateCall(target, null, memberName, callArgs, null, null, copyBack, true);
            if (copyBack[0])
            {
                strFormName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[0]), typeof(string));
            }
            if (copyBack[1])
            {
                strWhere = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[1]), typeof(string));
            }
        }

        public void Pane_FindDSN(string strFormName, string strDsn)
        {
            object target = Get_oBase();
            string memberName = "Pane_FindDSN";
            object[] args = new object[]
			{
				strFormName,
				strDsn
			};
            object[] callArgs = args;
            bool[] copyBack = new bool[]
			{
				true,
				true
			};
            NewLateBinding.LateCall(target, null, memberName, callArgs, null, null, copyBack, true);
            if (copyBack[0])
            {
                strFormName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[0]), typeof(string));
            }
            if (copyBack[1])
            {
                strDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[1]), typeof(string));
            }
        }

        public ADODB.Recordset FF_GetRecordset(string strSql)
        {
            object target = Get_oBase();
            string memberName = "FF_GetRecordset";
            object[] args = new object[]
			{
				strSql
			};
            object[] callArgs = args;
            bool[] copyBack = new bool[]
			{
				true
			};
            object result = NewLateBinding.LateGet(target, null, memberName, callArgs, null, null, copyBack);
            if (copyBack[0])
            {
                strSql = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[0]), typeof(string));
            }
            return (ADODB.Recordset)result;
        }

        /// <summary>
        /// Hands an edited recordset to the host to be stored. Det_SetValue relies on this after
        /// filling fields itself.
        /// </summary>
        public void FF_UpdateRecordset(ADODB.Recordset rs)
        {
            object target = Get_oBase();
            string memberName = "FF_UpdateRecordset";
            object[] args = new object[]
			{
				rs
			};
            object[] callArgs = args;
            bool[] copyBack = new bool[]
			{
				true
			};
            NewLateBinding.LateCall(target, null, memberName, callArgs, null, null, copyBack, true);
            if (copyBack[0])
            {
                // Converts the copied-back value to Recordset, so a non-Recordset value from the
                // host would throw here.
                rs = (ADODB.Recordset)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[0]), typeof(ADODB.Recordset));
            }
        }

        public ADODB.Recordset FF_CurrentUserRS()
        {
            // Takes no arguments, so there is nothing to copy back and null is passed for the
            // copy-back array.
            object result = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(Get_oBase(), null, "FF_CurrentUserRS", new object[0], null, null, null));
            return (ADODB.Recordset)result;
        }

        public string Det_GetValue(string strTable, string strTableDsn, string strFldArtDsn)
        {
            object target = Get_oBase();
            string memberName = "Det_GetValue";
            object[] args = new object[]
			{
				strTable,
				strTableDsn,
				strFldArtDsn
			};
            object[] callArgs = args;
            bool[] copyBack = new bool[]
			{
				true,
				true,
				true
			};
            object result = NewLateBinding.LateGet(target, null, memberName, callArgs, null, null, copyBack);
            if (copyBack[0])
            {
                strTable = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[0]), typeof(string));
            }
            if (copyBack[1])
            {
                strTableDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[1]), typeof(string));
            }
            if (copyBack[2])
            {
                strFldArtDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[2]), typeof(string));
            }
            return Conversions.ToString(result);
        }

        public string Det_GetOptionDsn(string strTable, string strTableDsn, string strFldArtDsn)
        {
            object target = Get_oBase();
            string memberName = "Det_GetOptionDsn";
            object[] args = new object[]
			{
				strTable,
				strTableDsn,
				strFldArtDsn
			};
            object[] callArgs = args;
            bool[] copyBack = new bool[]
			{
				true,
				true,
				true
			};
            object result = NewLateBinding.LateGet(target, null, memberName, callArgs, null, null, copyBack);
            if (copyBack[0])
            {
                strTable = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[0]), typeof(string));
            }
            if (copyBack[1])
            {
                strTableDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[1]), typeof(string));
            }
            if (copyBack[2])
            {
                strFldArtDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[2]), typeof(string));
            }
            return Conversions.ToString(result);
        }

        /// <summary>
        /// Writes one detail value for a parent row. Values longer than 100 characters go straight
        /// into the {strTable}det recordset, capped at the column length; shorter values, or any
        /// failure on the direct path, go to the host's Det_SetValue. strValue must not be null, as
        /// its Length is read outside any try.
        /// </summary>
        public bool Det_SetValue(string strTable, string strTableDsn, string strFldArtDsn, string strValue, string strAcl = "", string strLinkDsn = "")
        {
            bool result;
            
            int maxLengthOfColumn;

            try
            {
                // Looks up the width of the Eingabe column of the detail table, using the cache
                // after the first lookup.
                maxLengthOfColumn = this.GetTableColumnMaxLength(strTable, "Eingabe");
            }
            catch (Exception)
            {
                // Any lookup failure, including a missing host object, falls back to a width of
                // 254.
                maxLengthOfColumn = 254;
            }

            // Both tests must pass. With a 300-character value and a width of 500, the direct path
            // runs. A width of -1, which sys.columns reports for max types, or 0 for a column not
            // found, sends the value to the host instead. The & operator evaluates both sides.
            if (strValue.Length > 100 & maxLengthOfColumn > 100)
            {
                try
                {
                    // Selects the detail rows of the parent whose dsn is strTableDsn and whose
                    // field type is strFldArtDsn. The detail table is named by appending "det" and
                    // links back through {table}_dsn.
                    var sql = string.Format("select {0}det.* from {0} inner join {0}det on {0}.dsn = {0}det.{0}_dsn where {0}.dsn = '{1}' and {0}det.fldart_dsn = '{2}'", strTable, SqlText(strTableDsn), SqlText(strFldArtDsn));
                    var rs = this.FF_GetRecordset(sql);
                    // No detail row yet: a new row gets a fresh GUID as DSN plus the parent link
                    // and field type. Otherwise the first matching row is edited.
                    if (rs.EOF)
                    {
                        rs.AddNew(System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                        rs.Fields["DSN"].Value = this.oApplication.oFFUtil.NewGUID();
                        rs.Fields[strTable + "_DSN"].Value = strTableDsn;
                        rs.Fields["FLDART_DSN"].Value = strFldArtDsn;
                    }

                    // The value is trimmed and then cut to the column width. With a width of 500
                    // and 620 characters left after trimming, only the first 500 are stored.
                    string maxValue = strValue.Trim();
                    if (maxValue.Length > maxLengthOfColumn)
                    {
                        maxValue = maxValue.Substring(0, maxLengthOfColumn);
                    }

                    // Traces the stored value when it is still longer than 100 characters after
                    // trimming.
                    Trace.WriteLineIf(maxValue.Length > 100, $"Value: {maxValue}");

                    rs.Fields["Eingabe"].Value = maxValue;
                    // ACL and LINK_DSN are written only when given, so on an existing row their
                    // current values are kept.
                    if (!string.IsNullOrEmpty(strAcl))
                    {
                        rs.Fields["ACL"].Value = strAcl;
                    }

                    if (!string.IsNullOrEmpty(strLinkDsn))
                    {
                        rs.Fields["LINK_DSN"].Value = strLinkDsn;
                    }

                    // Nothing is stored until this call returns, and success is reported only if
                    // it does not throw.
                    this.FF_UpdateRecordset(rs);
                    result = true;
                }
                catch (Exception ex)
                {
                    // The error is traced, then the host's Det_SetValue gets the original,
                    // untrimmed value and all six arguments.
                    var problem = ex;
                    Trace.TraceError(problem.ToString());
                    result = Conversions.ToBoolean(NewLateBinding.LateGet(this.Get_oBase(), null, "Det_SetValue", new object[]
                    {
                    strTable,
                    strTableDsn,
                    strFldArtDsn,
                    strValue,
                    strAcl,
                    strLinkDsn
                    }, null, null, new bool[] { true, true, true, true, true, true }));
                }
            }
            else
            {
                // Short values, or columns too narrow or of unknown width, are left entirely to
                // the host's Det_SetValue.
                result = Conversions.ToBoolean(NewLateBinding.LateGet(this.Get_oBase(), null, "Det_SetValue", new object[]
                {
                strTable,
                strTableDsn,
                strFldArtDsn,
                strValue,
                strAcl,
                strLinkDsn
                }, null, null, new bool[] { true, true, true, true, true, true }));
            }
            return result;
        }

        /// <summary>
        /// Returns true when at least one detail row exists for the parent and field type. An empty
        /// recordset gives false.
        /// </summary>
        public bool Det_Exists(string strTable, string strTableDsn, string strFieldType)
        {
            var sql = string.Format("select dsn from {0}det where {0}_dsn = '{1}' and fldart_dsn = '{2}'", strTable, SqlText(strTableDsn), SqlText(strFieldType));
            var rs = this.FF_GetRecordset(sql);
            return !rs.EOF;
        }

        public bool Det_Delete(string strTable, string strTableDsn, string strFldArtDsn)
        {
            object target = Get_oBase();
            string memberName = "Det_Delete";
            object[] args = new object[]
			{
				strTable,
				strTableDsn,
				strFldArtDsn
			};
            object[] callArgs = args;
            bool[] copyBack = new bool[]
			{
				true,
				true,
				true
			};
            object result = NewLateBinding.LateGet(target, null, memberName, callArgs, null, null, copyBack);
            if (copyBack[0])
            {
                strTable = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[0]), typeof(string));
            }
            if (copyBack[1])
            {
                strTableDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[1]), typeof(string));
            }
            if (copyBack[2])
            {
                strFldArtDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[2]), typeof(string));
            }
            return Conversions.ToBoolean(result);
        }

        public string BEN_StdACL()
        {
            object result = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(Get_oBase(), null, "BEN_StdACL", new object[0], null, null, null));
            return Conversions.ToString(result);
        }

        /// <summary>
        /// lngNr is boxed as a long, and any copied-back value is converted back to long.
        /// </summary>
        public string BEN_Rechteschablone(long lngNr)
        {
            object target = Get_oBase();
            string memberName = "BEN_Rechteschablone";
            object[] args = new object[]
			{
				lngNr
			};
            object[] callArgs = args;
            bool[] copyBack = new bool[]
			{
				true
			};
            object result = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(target, null, memberName, callArgs, null, null, copyBack));
            if (copyBack[0])
            {
                lngNr = (long)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[0]), typeof(long));
            }
            return Conversions.ToString(result);
        }

        /// <summary>
        /// The comma list of DSNs is passed to the host as one string, with no splitting or checks
        /// here.
        /// </summary>
        public bool Mkm_Add(string strTable, string strLinkDsn, string strMkmDSNCommaList)
        {
            object target = Get_oBase();
            string memberName = "Mkm_Add";
            object[] args = new object[]
			{
				strTable,
				strLinkDsn,
				strMkmDSNCommaList
			};
            object[] callArgs = args;
            bool[] copyBack = new bool[]
			{
				true,
				true,
				true
			};
            object result = NewLateBinding.LateGet(target, null, memberName, callArgs, null, null, copyBack);
            if (copyBack[0])
            {
                strTable = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[0]), typeof(string));
            }
            if (copyBack[1])
            {
                strLinkDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[1]), typeof(string));
            }
            if (copyBack[2])
            {
                strMkmDSNCommaList = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[2]), typeof(string));
            }
            return Conversions.ToBoolean(result);
        }

        public bool Mkm_Del(string strTable, string strLinkDsn, string strMkmDSNCommaList)
        {
            object target = Get_oBase();
            string memberName = "Mkm_Del";
            object[] args = new object[]
			{
				strTable,
				strLinkDsn,
				strMkmDSNCommaList
			};
            object[] callArgs = args;
            bool[] copyBack = new bool[]
			{
				true,
				true,
				true
			};
            object result = NewLateBinding.LateGet(target, null, memberName, callArgs, null, null, copyBack);
            if (copyBack[0])
            {
                strTable = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[0]), typeof(string));
            }
            if (copyBack[1])
            {
                strLinkDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[1]), typeof(string));
            }
            if (copyBack[2])
            {
                strMkmDSNCommaList = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[2]), typeof(string));
            }
            return Conversions.ToBoolean(result);
        }

        public bool Mkm_Exists(string strTable, string strLinkDsn, string strMkmDSN)
        {
            object target = Get_oBase();
            string memberName = "Mkm_Exists";
            object[] args = new object[]
			{
				strTable,
				strLinkDsn,
				strMkmDSN
			};
            object[] callArgs = args;
            bool[] copyBack = new bool[]
			{
				true,
				true,
				true
			};
            object result = NewLateBinding.LateGet(target, null, memberName, callArgs, null, null, copyBack);
            if (copyBack[0])
            {
                strTable = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[0]), typeof(string));
            }
            if (copyBack[1])
            {
                strLinkDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[1]), typeof(string));
            }
            if (copyBack[2])
            {
                strMkmDSN = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[2]), typeof(string));
            }
            return Conversions.ToBoolean(result);
        }

        /// <summary>
        /// All exceptions are swallowed, including a missing host object, so the caller gets no
        /// sign that setting the password failed.
        /// </summary>
        public void SetDBPassword(string strNewDBPassword)
        {
            try
            {
                object target = Get_oBase();
                string memberName = "SetDBPassword";
                object[] args = new object[]
				{
					strNewDBPassword
				};
                object[] callArgs = args;
                bool[] copyBack = new bool[]
				{
					true
				};
                NewLateBinding.LateCall(target, null, memberName, callArgs, null, null, copyBack, true);
                if (copyBack[0])
                {
                    strNewDBPassword = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(args[0]), typeof(string));
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Like SetDBPassword, every failure is silently ignored.
        /// </summary>
        public void ResetDBPassword()
        {
            try
            {
                NewLateBinding.LateCall(Get_oBase(), null, "ResetDBPassword", new object[0], null, null, null, true);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Returns the max_length of a column in the table named table plus "det", caching found
        /// values per instance. A column that is not found returns 0.
        /// </summary>
        public int GetTableColumnMaxLength(string table, string column)
        {
            int result = 0;
            string key = table + "." + column;
        
            if (this.columnsMaxLength == null)
            {
                this.columnsMaxLength = new Dictionary<string, int>();
            }
        
            // Only a cache miss reaches the database, through FF_GetRecordset and so through the
            // host object.
            if (!this.columnsMaxLength.ContainsKey(key))
            {
                // The first line is a SQL line comment ended by the CRLF, so only the sys.columns
                // query runs. Both names are escaped because they sit inside literals.
                var sql = string.Format("-- select * from obj where 1 = 2 \r\nselect c.max_length from sys.columns c where c.[object_id] = (select t.[object_id] from sys.tables t where t.name = '{0}det') and c.name = '{1}'", SqlText(table), SqlText(column));
                Trace.WriteLine(sql);
                var rs = this.FF_GetRecordset(sql);
                // Misses are not cached, so an unknown column is queried again on every call.
                if (!rs.EOF)
                {
                    // sys.columns reports max_length in bytes and -1 for max types, so an
                    // nvarchar(200) column yields 400 here.
                    result = Conversions.ToInteger(rs.Fields["max_length"].Value);
                    this.columnsMaxLength.Add(key, result);
                }
            }
            else
            {
                // A cached value is returned with no database access.
                result = this.columnsMaxLength[key];
            }
        
            return result;
        }
    }
}
