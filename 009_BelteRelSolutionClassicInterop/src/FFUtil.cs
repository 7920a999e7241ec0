/*
 * Gives typed .NET access to a late-bound util object taken from the oApplication field. Most
 * public methods fetch that object through Get_oUtil, call the member of the same name through VB
 * late binding, and convert the reply with VB conversion rules. Get_oUtil raises an error when the
 * object is missing, so oApplication must be set before any forwarding method runs. SqlDsn,
 * SQLStrNull, SqlUid and SqlDsnToString run locally and shape brace-wrapped values and SQL
 * literals; NewGUID passes its remote result through SqlDsn. SetExcelPrinter gets its target from
 * a COM ProgID rather than from oApplication.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Runtime.CompilerServices;

namespace BelteRel.Solution.Classic.Interop
{
	public class FFUtil
	{
		/// <summary>
		/// Source of the util object for every forwarding method; Get_oUtil dereferences it without
		/// a null check, so an unassigned field ends in a NullReferenceException.
		/// </summary>
		public Application oApplication;

		/// <summary>
		/// Fetches the util object from oApplication on every call and caches nothing. When the
		/// object is null, Err.Raise throws with source "FFUtil.Get_oUtil" and a message passed
		/// through LanguagePack.TranslateStringUnicode, so the return statement is reached only
		/// with a non-null object.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		public object Get_oUtil()
		{
			object util = RuntimeHelpers.GetObjectValue(oApplication.Get_oUtil());
			if (util == null)
			{
				Information.Err().Raise(-2147221504, "FFUtil.Get_oUtil", BelteRel.Classic.LanguagePack.TranslateStringUnicode("BelteRel.Application-Interface 'Util' wurde nicht initialisiert."), null, null);
			}
			return util;
		}

		/// <summary>
		/// Forwards fval to the util member "k" and returns the reply as a string. Most wrappers
		/// below share this pattern: arguments are boxed into one array and every copy-back flag
		/// starts true. After the call, the binder leaves a flag true only for an argument that
		/// bound to a ByRef parameter, and only those slots are read back into the local parameter.
		/// </summary>
		public string k(object fval)
		{
			object objTest = Get_oUtil();
			string memberName = "k";
			object[] args = new object[1] { RuntimeHelpers.GetObjectValue(fval) };
			// _fval3 and _fval1 name the same array as args, so values the binder writes into it
			// are read back through _fval1.
			object[] _fval3 = args;
			object[] _fval1 = _fval3;
			bool[] _fvalArgumentCopyBack = new bool[1] { true };
			object objRet = NewLateBinding.LateGet(objTest, null, memberName, _fval1, null, null, _fvalArgumentCopyBack);
			if (_fvalArgumentCopyBack[0])
			{
				fval = RuntimeHelpers.GetObjectValue(_fval1[0]);
			}

			return Conversions.ToString(RuntimeHelpers.GetObjectValue(objRet));
		}

		public double d(object fval)
		{
			object objTest = Get_oUtil();
			string memberName = "d";
			object[] args = new object[1] { RuntimeHelpers.GetObjectValue(fval) };
			object[] _fval3 = args;
			object[] _fval2 = _fval3;
			bool[] _fvalArgumentCopyBack = new bool[1] { true };
			object objRet = NewLateBinding.LateGet(objTest, null, memberName, _fval2, null, null, _fvalArgumentCopyBack);
			if (_fvalArgumentCopyBack[0])
			{
				fval = RuntimeHelpers.GetObjectValue(_fval2[0]);
			}

			return Conversions.ToDouble(RuntimeHelpers.GetObjectValue(objRet));
		}

		/// <summary>
		/// Forwards to member "b"; under Conversions.ToBoolean a numeric reply of zero gives false
		/// and any other number gives true.
		/// </summary>
		public bool b(object fval)
		{
			object objTest = Get_oUtil();
			string memberName = "b";
			object[] args = new object[1] { RuntimeHelpers.GetObjectValue(fval) };
			object[] _fval3 = args;
			object[] _fval = _fval3;
			bool[] _fvalArgumentCopyBack = new bool[1] { true };
			object objRet = NewLateBinding.LateGet(objTest, null, memberName, _fval, null, null, _fvalArgumentCopyBack);
			if (_fvalArgumentCopyBack[0])
			{
				fval = RuntimeHelpers.GetObjectValue(_fval[0]);
			}

			return Conversions.ToBoolean(RuntimeHelpers.GetObjectValue(objRet));
		}

		/// <summary>
		/// Sends the text and the 64-bit key as two boxed arguments to "Crypt". Each slot has its
		/// own flag, so a copied-back key goes through Conversions.ToLong and copied-back text goes
		/// through Conversions.ToString, independently of each other.
		/// </summary>
		public string Crypt(string strGeheim, long lngKey)
		{
			object objTest = Get_oUtil();
			string memberName = "Crypt";
			object[] args = new object[2] { strGeheim, lngKey };
			object[] _fval3 = args;
			object[] _fval2 = _fval3;
			bool[] _fvalArgumentCopyBack = new bool[2] { true, true };
			object objRet = NewLateBinding.LateGet(objTest, null, memberName, _fval2, null, null, _fvalArgumentCopyBack);
			if (_fvalArgumentCopyBack[0])
			{
				strGeheim = Conversions.ToString(RuntimeHelpers.GetObjectValue(_fval2[0]));
			}
			if (_fvalArgumentCopyBack[1])
			{
				lngKey = Conversions.ToLong(RuntimeHelpers.GetObjectValue(_fval2[1]));
			}

			return Conversions.ToString(RuntimeHelpers.GetObjectValue(objRet));
		}

		/// <summary>
		/// Same two-argument pattern as Crypt, but the token travels as an object and is copied
		/// back without conversion; refs is the copy-back array under another name.
		/// </summary>
		public string Decrypt(string str, object PgpKeyToken)
		{
			object objTest = Get_oUtil();
			string memberName = "Decrypt";
			object[] array = new object[2]
			{
				str,
				RuntimeHelpers.GetObjectValue(PgpKeyToken)
			};
			var _str3 = array;
			var _str = _str3;
			bool[] refs = new bool[2] { true, true };
			object objRet = NewLateBinding.LateGet(objTest, null, memberName, _str, null, null, refs);
			if (refs[0])
				str = Conversions.ToString(RuntimeHelpers.GetObjectValue(_str[0]));
			if (refs[1])
				PgpKeyToken = RuntimeHelpers.GetObjectValue(_str[1]);
			return Conversions.ToString(RuntimeHelpers.GetObjectValue(objRet));
		}

		/// <summary>
		/// Uses LateCall with IgnoreReturn true because nothing is returned. No argument names are
		/// given, so the binder matches section, key, value and file name to the remote parameters
		/// by position alone.
		/// </summary>
		public void IniWrite(string strSection, string strKey, string strValue, string strFileName)
		{
			object objTest = Get_oUtil();
			string memberName = "IniWrite";
			object[] args = new object[4] { strSection, strKey, strValue, strFileName };
			object[] _fval3 = args;
			object[] _fval2 = _fval3;
			bool[] _fvalArgumentCopyBack = new bool[4] { true, true, true, true };
			NewLateBinding.LateCall(objTest, null, memberName, _fval2, null, null, _fvalArgumentCopyBack, true);
			if (_fvalArgumentCopyBack[0])
			{
				strSection = Conversions.ToString(RuntimeHelpers.GetObjectValue(_fval2[0]));
			}
			if (_fvalArgumentCopyBack[1])
			{
				strKey = Conversions.ToString(RuntimeHelpers.GetObjectValue(_fval2[1]));
			}
			if (_fvalArgumentCopyBack[2])
			{
				strValue = Conversions.ToString(RuntimeHelpers.GetObjectValue(_fval2[2]));
			}
			if (_fvalArgumentCopyBack[3])
			{
				strFileName = Conversions.ToString(RuntimeHelpers.GetObjectValue(_fval2[3]));
			}
		}

		/// <summary>
		/// Passes section, key, default and file name by position to "IniGet" and converts the
		/// reply to a string; what the default does is up to the remote member.
		/// </summary>
		public string IniGet(string strSection, string strKey, string strDefault, string strFileName)
		{
			object objTest = Get_oUtil();
			string memberName = "IniGet";
			object[] args = new object[4] { strSection, strKey, strDefault, strFileName };
			object[] _fval3 = args;
			object[] _fval2 = _fval3;
			bool[] _fvalArgumentCopyBack = new bool[4] { true, true, true, true };
			object objRet = NewLateBinding.LateGet(objTest, null, memberName, _fval2, null, null, _fvalArgumentCopyBack);
			if (_fvalArgumentCopyBack[0])
			{
				strSection = Conversions.ToString(RuntimeHelpers.GetObjectValue(_fval2[0]));
			}
			if (_fvalArgumentCopyBack[1])
			{
				strKey = Conversions.ToString(RuntimeHelpers.GetObjectValue(_fval2[1]));
			}
			if (_fvalArgumentCopyBack[2])
			{
				strDefault = Conversions.ToString(RuntimeHelpers.GetObjectValue(_fval2[2]));
			}
			if (_fvalArgumentCopyBack[3])
			{
				strFileName = Conversions.ToString(RuntimeHelpers.GetObjectValue(_fval2[3]));
			}

			return Conversions.ToString(RuntimeHelpers.GetObjectValue(objRet));
		}

		/// <summary>
		/// Calls "NewGUID" with no arguments and no copy-back array, then passes the text through
		/// SqlDsn: "abc" becomes "{abc}", "{abc}" is kept as is, and an empty reply stays empty.
		/// </summary>
		public string NewGUID()
		{
			return SqlDsn(Conversions.ToString(NewLateBinding.LateGet(RuntimeHelpers.GetObjectValue(Get_oUtil()), null, "NewGUID", new object[0], null, null, null)));
		}

		/// <summary>
		/// The check runs remotely, and only the reply's boolean conversion happens here.
		/// </summary>
		public bool IsGuid(string str)
		{
			object objTest = Get_oUtil();
			string memberName = "IsGuid";
			object[] args = new object[1] { str };
			object[] _fval3 = args;
			object[] _fval = _fval3;
			bool[] _fvalArgumentCopyBack = new bool[1] { true };
			object objRet = NewLateBinding.LateGet(objTest, null, memberName, _fval, null, null, _fvalArgumentCopyBack);
			if (_fvalArgumentCopyBack[0])
			{
				str = Conversions.ToString(RuntimeHelpers.GetObjectValue(_fval[0]));
			}

			return Conversions.ToBoolean(RuntimeHelpers.GetObjectValue(objRet));
		}

		/// <summary>
		/// A no-argument call like NewGUID, but the reply is returned without brace wrapping.
		/// </summary>
		public string GetTempPath()
		{
			return Conversions.ToString(NewLateBinding.LateGet(RuntimeHelpers.GetObjectValue(Get_oUtil()), null, "GetTempPath", new object[0], null, null, null));
		}

		public string GetTempFile(string strExtender)
		{
			object objTest = Get_oUtil();
			string memberName = "GetTempFile";
			object[] args = new object[1] { strExtender };
			object[] _fval3 = args;
			object[] _fval = _fval3;
			bool[] _fvalArgumentCopyBack = new bool[1] { true };
			object objRet = NewLateBinding.LateGet(objTest, null, memberName, _fval, null, null, _fvalArgumentCopyBack);
			if (_fvalArgumentCopyBack[0])
			{
				strExtender = Conversions.ToString(RuntimeHelpers.GetObjectValue(_fval[0]));
			}

			return Conversions.ToString(RuntimeHelpers.GetObjectValue(objRet));
		}

		/// <summary>
		/// Single-string forwarder; the reply is converted to a string, so a numeric reply comes
		/// back in its VB string form.
		/// </summary>
		public string My_Val(string str)
		{
			object objTest = Get_oUtil();
			string memberName = "My_Val";
			object[] args = new object[1] { str };
			object[] _fval3 = args;
			object[] _fval = _fval3;
			bool[] _fvalArgumentCopyBack = new bool[1] { true };
			object objRet = NewLateBinding.LateGet(objTest, null, memberName, _fval, null, null, _fvalArgumentCopyBack);
			if (_fvalArgumentCopyBack[0])
			{
				str = Conversions.ToString(RuntimeHelpers.GetObjectValue(_fval[0]));
			}

			return Conversions.ToString(RuntimeHelpers.GetObjectValue(objRet));
		}

		/// <summary>
		/// Returns a null object, not a string, for empty input. Operators.CompareString treats a
		/// null string as equal to "", so null input also gives null. Any other text is braced by
		/// SqlDsn, so "x1" gives "{x1}".
		/// </summary>
		public object SQLStrNull(string str)
		{
			object result;
			if (Operators.CompareString(str, "", TextCompare: false) == 0)
			{
				result = null;
			}
			else
			{
				result = SqlDsn(str);
			}

			return result;
		}

		/// <summary>
		/// Builds a SQL literal. Null or empty input yields the unquoted text "Null". Any other
		/// value is braced by SqlDsn, each single quote is doubled, and the result is wrapped in
		/// single quotes: "a'b" becomes "{a'b}", then "{a''b}", then "'{a''b}'".
		/// </summary>
		public string SqlUid(object dsn)
		{
			string result;
			// OrObject evaluates both tests. IsNothing catches null, and under VB rules
			// CompareObjectEqual also treats null as equal to "".
			if (Conversions.ToBoolean(Operators.OrObject(Operators.CompareObjectEqual(dsn, "", TextCompare: false), Information.IsNothing(RuntimeHelpers.GetObjectValue(dsn)))))
			{
				result = "Null";
			}
			else
			{
				result = "'" + SqlDsn(Conversions.ToString(dsn)).Replace("'", "''") + "'";
			}

			return result;
		}

		/// <summary>
		/// Only the first character is checked, so "{ab" is returned unchanged and "ab" becomes
		/// "{ab}". Null counts as "" under CompareString, so StartsWith is never called on null.
		/// </summary>
		public string SqlDsn(string strDsn)
		{
			string result;
			if (Operators.CompareString(strDsn, "", TextCompare: false) == 0)
			{
				result = "";
			}
			else if (strDsn.StartsWith("{"))
			{
				result = strDsn;
			}
			else
			{
				result = "{" + strDsn + "}";
			}

			return result;
		}

		/// <summary>
		/// Removes every "{" and "}" anywhere in the text, not only at the ends, so "{a{b}}"
		/// becomes "ab". Null or empty input returns "" by the same CompareString rule as SqlDsn.
		/// </summary>
		public string SqlDsnToString(string strDsn)
		{
			string result;
			if (Operators.CompareString(strDsn, "", TextCompare: false) == 0)
			{
				result = "";
			}
			else
			{
				// The result of each Strings.Replace pass is held in an object and converted back
				// with Conversions.ToString.
				object str = Strings.Replace(strDsn, "{", "");
				str = Strings.Replace(Conversions.ToString(str), "}", "");
				result = Conversions.ToString(str);
			}

			return result;
		}

		/// <summary>
		/// The DateTime is boxed for the call, and a copied-back value goes through
		/// Conversions.ToDate; the remote member decides how the date is written.
		/// </summary>
		public string SqlDate(DateTime datum)
		{
			object objTest = Get_oUtil();
			string memberName = "SqlDate";
			object[] args = new object[1] { datum };
			object[] _fval3 = args;
			object[] _fval = _fval3;
			bool[] _fvalArgumentCopyBack = new bool[1] { true };
			object objRet = NewLateBinding.LateGet(objTest, null, memberName, _fval, null, null, _fvalArgumentCopyBack);
			if (_fvalArgumentCopyBack[0])
			{
				datum = Conversions.ToDate(RuntimeHelpers.GetObjectValue(_fval[0]));
			}

			return Conversions.ToString(RuntimeHelpers.GetObjectValue(objRet));
		}

		public string NurZahlen(string nr)
		{
			object objTest = Get_oUtil();
			string memberName = "NurZahlen";
			object[] args = new object[1] { nr };
			object[] _fval3 = args;
			object[] _fval = _fval3;
			bool[] _fvalArgumentCopyBack = new bool[1] { true };
			object objRet = NewLateBinding.LateGet(objTest, null, memberName, _fval, null, null, _fvalArgumentCopyBack);
			if (_fvalArgumentCopyBack[0])
			{
				nr = Conversions.ToString(RuntimeHelpers.GetObjectValue(_fval[0]));
			}

			return Conversions.ToString(RuntimeHelpers.GetObjectValue(objRet));
		}

		public string GetFileExtender(string strFileName)
		{
			object objTest = Get_oUtil();
			string memberName = "GetFileExtender";
			object[] args = new object[1] { strFileName };
			object[] _fval3 = args;
			object[] _fval = _fval3;
			bool[] _fvalArgumentCopyBack = new bool[1] { true };
			object objRet = NewLateBinding.LateGet(objTest, null, memberName, _fval, null, null, _fvalArgumentCopyBack);
			if (_fvalArgumentCopyBack[0])
			{
				strFileName = Conversions.ToString(RuntimeHelpers.GetObjectValue(_fval[0]));
			}

			return Conversions.ToString(RuntimeHelpers.GetObjectValue(objRet));
		}

		public string TrimGuid(string strGuid)
		{
			object objTest = Get_oUtil();
			string memberName = "TrimGuid";
			object[] args = new object[1] { strGuid };
			object[] _fval3 = args;
			object[] _fval = _fval3;
			bool[] _fvalArgumentCopyBack = new bool[1] { true };
			object objRet = NewLateBinding.LateGet(objTest, null, memberName, _fval, null, null, _fvalArgumentCopyBack);
			if (_fvalArgumentCopyBack[0])
			{
				strGuid = Conversions.ToString(RuntimeHelpers.GetObjectValue(_fval[0]));
			}

			return Conversions.ToString(RuntimeHelpers.GetObjectValue(objRet));
		}

		public string MkFolder(string strFileName)
		{
			object objTest = Get_oUtil();
			string memberName = "MkFolder";
			object[] args = new object[1] { strFileName };
			object[] _fval3 = args;
			object[] _fval = _fval3;
			bool[] _fvalArgumentCopyBack = new bool[1] { true };
			object objRet = NewLateBinding.LateGet(objTest, null, memberName, _fval, null, null, _fvalArgumentCopyBack);
			if (_fvalArgumentCopyBack[0])
			{
				strFileName = Conversions.ToString(RuntimeHelpers.GetObjectValue(_fval[0]));
			}

			return Conversions.ToString(RuntimeHelpers.GetObjectValue(objRet));
		}

		public string GetShortFileName(string strFile)
		{
			object objTest = Get_oUtil();
			string memberName = "GetShortFileName";
			object[] args = new object[1] { strFile };
			object[] _fval3 = args;
			object[] _fval = _fval3;
			bool[] _fvalArgumentCopyBack = new bool[1] { true };
			object objRet = NewLateBinding.LateGet(objTest, null, memberName, _fval, null, null, _fvalArgumentCopyBack);
			if (_fvalArgumentCopyBack[0])
			{
				strFile = Conversions.ToString(RuntimeHelpers.GetObjectValue(_fval[0]));
			}

			return Conversions.ToString(RuntimeHelpers.GetObjectValue(objRet));
		}

		public string GetFileNameOhneExtender(string strFileName)
		{
			object objTest = Get_oUtil();
			string memberName = "GetFileNameOhneExtender";
			object[] args = new object[1] { strFileName };
			object[] _fval3 = args;
			object[] _fval = _fval3;
			bool[] _fvalArgumentCopyBack = new bool[1] { true };
			object objRet = NewLateBinding.LateGet(objTest, null, memberName, _fval, null, null, _fvalArgumentCopyBack);
			if (_fvalArgumentCopyBack[0])
			{
				strFileName = Conversions.ToString(RuntimeHelpers.GetObjectValue(_fval[0]));
			}

			return Conversions.ToString(RuntimeHelpers.GetObjectValue(objRet));
		}

		/// <summary>
		/// Passes the file name first and the message second, matched by position, and returns the
		/// reply as a string.
		/// </summary>
		public string LogFile(string strFileName, string strMessage)
		{
			object objTest = Get_oUtil();
			string memberName = "LogFile";
			object[] args = new object[2] { strFileName, strMessage };
			object[] _fval3 = args;
			object[] _fval2 = _fval3;
			bool[] _fvalArgumentCopyBack = new bool[2] { true, true };
			object objRet = NewLateBinding.LateGet(objTest, null, memberName, _fval2, null, null, _fvalArgumentCopyBack);
			if (_fvalArgumentCopyBack[0])
			{
				strFileName = Conversions.ToString(RuntimeHelpers.GetObjectValue(_fval2[0]));
			}
			if (_fvalArgumentCopyBack[1])
			{
				strMessage = Conversions.ToString(RuntimeHelpers.GetObjectValue(_fval2[1]));
			}

			return Conversions.ToString(RuntimeHelpers.GetObjectValue(objRet));
		}

		/// <summary>
		/// Does not use oApplication or Get_oUtil. Interaction.GetObject with an empty path creates
		/// a new instance of the COM class registered under that ProgID on every call, so this
		/// works without oApplication but fails if that class is not registered.
		/// </summary>
		public bool SetExcelPrinter(string strPrinter)
		{
			object objTest = RuntimeHelpers.GetObjectValue(Interaction.GetObject("", "clacaFFBOL10.cFFUtil"));
			string memberName = "SetExcelPrinter";
			object[] args = new object[1] { strPrinter };
			object[] _fval3 = args;
			object[] _fval = _fval3;
			bool[] _fvalArgumentCopyBack = new bool[1] { true };
			object objRet = NewLateBinding.LateGet(objTest, null, memberName, _fval, null, null, _fvalArgumentCopyBack);
			if (_fvalArgumentCopyBack[0])
			{
				strPrinter = Conversions.ToString(RuntimeHelpers.GetObjectValue(_fval[0]));
			}

			return Conversions.ToBoolean(RuntimeHelpers.GetObjectValue(objRet));
		}

		/// <summary>
		/// strParameter defaults to "", so callers may leave it out; the reply is converted with
		/// Conversions.ToLong.
		/// </summary>
		public long StartApplication(string strProgName, string strParameter = "")
		{
			object objTest = Get_oUtil();
			string memberName = "StartApplication";
			object[] args = new object[2] { strProgName, strParameter };
			object[] _fval3 = args;
			object[] _fval2 = _fval3;
			bool[] _fvalArgumentCopyBack = new bool[2] { true, true };
			object objRet = NewLateBinding.LateGet(objTest, null, memberName, _fval2, null, null, _fvalArgumentCopyBack);
			if (_fvalArgumentCopyBack[0])
			{
				strProgName = Conversions.ToString(RuntimeHelpers.GetObjectValue(_fval2[0]));
			}
			if (_fvalArgumentCopyBack[1])
			{
				strParameter = Conversions.ToString(RuntimeHelpers.GetObjectValue(_fval2[1]));
			}

			return Conversions.ToLong(RuntimeHelpers.GetObjectValue(objRet));
		}

		public long StartPrint(string DocName)
		{
			object objTest = Get_oUtil();
			string memberName = "StartPrint";
			object[] args = new object[1] { DocName };
			object[] _fval3 = args;
			object[] _fval = _fval3;
			bool[] _fvalArgumentCopyBack = new bool[1] { true };
			object objRet = NewLateBinding.LateGet(objTest, null, memberName, _fval, null, null, _fvalArgumentCopyBack);
			if (_fvalArgumentCopyBack[0])
			{
				DocName = Conversions.ToString(RuntimeHelpers.GetObjectValue(_fval[0]));
			}

			return Conversions.ToLong(RuntimeHelpers.GetObjectValue(objRet));
		}

		/// <summary>
		/// Returns nothing, so it uses LateCall with IgnoreReturn true, as IniWrite does.
		/// </summary>
		public void Kill(string file)
		{
			object objTest = Get_oUtil();
			string memberName = "Kill";
			object[] args = new object[1] { file };
			object[] _fval3 = args;
			object[] _fval = _fval3;
			bool[] _fvalArgumentCopyBack = new bool[1] { true };
			NewLateBinding.LateCall(objTest, null, memberName, _fval, null, null, _fvalArgumentCopyBack, true);
			if (_fvalArgumentCopyBack[0])
			{
				file = Conversions.ToString(RuntimeHelpers.GetObjectValue(_fval[0]));
			}
		}

		public bool IsReadingPossible(string strFileName)
		{
			object objTest = Get_oUtil();
			string memberName = "IsReadingPossible";
			object[] args = new object[1] { strFileName };
			object[] _fval3 = args;
			object[] _fval = _fval3;
			bool[] _fvalArgumentCopyBack = new bool[1] { true };
			object objRet = NewLateBinding.LateGet(objTest, null, memberName, _fval, null, null, _fvalArgumentCopyBack);
			if (_fvalArgumentCopyBack[0])
			{
				strFileName = Conversions.ToString(RuntimeHelpers.GetObjectValue(_fval[0]));
			}

			return Conversions.ToBoolean(RuntimeHelpers.GetObjectValue(objRet));
		}

		/// <summary>
		/// Same void LateCall pattern; the wrapper returns as soon as the remote call does.
		/// </summary>
		public void RunAndWait(string cmd)
		{
			object objTest = Get_oUtil();
			string memberName = "RunAndWait";
			object[] args = new object[1] { cmd };
			object[] _fval3 = args;
			object[] _fval = _fval3;
			bool[] _fvalArgumentCopyBack = new bool[1] { true };
			NewLateBinding.LateCall(objTest, null, memberName, _fval, null, null, _fvalArgumentCopyBack, true);
			if (_fvalArgumentCopyBack[0])
			{
				cmd = Conversions.ToString(RuntimeHelpers.GetObjectValue(_fval[0]));
			}
		}

		/// <summary>
		/// The only wrapper with ref parameters, so values the binder copies back reach the
		/// caller's variables. The incoming values are sent as the initial arguments. If a flag
		/// comes back false, the caller's variable keeps the value it passed in.
		/// </summary>
		public void GetCurrentDomainAndUser(ref string strDomain, ref string strUserName)
		{
			object objTest = Get_oUtil();
			string memberName = "GetCurrentDomainAndUser";
			object[] args = new object[2] { strDomain, strUserName };
			object[] _fval3 = args;
			object[] _fval2 = _fval3;
			bool[] _fvalArgumentCopyBack = new bool[2] { true, true };
			NewLateBinding.LateCall(objTest, null, memberName, _fval2, null, null, _fvalArgumentCopyBack, true);
			if (_fvalArgumentCopyBack[0])
			{
				strDomain = Conversions.ToString(RuntimeHelpers.GetObjectValue(_fval2[0]));
			}
			if (_fvalArgumentCopyBack[1])
			{
				strUserName = Conversions.ToString(RuntimeHelpers.GetObjectValue(_fval2[1]));
			}
		}
	}
}
