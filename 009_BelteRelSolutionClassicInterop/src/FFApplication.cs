/*
 * Wraps the host application object returned by oApplication.Get_oFF() and forwards nearly every
 * call to a same-named member on it through late binding, converting each result with the Visual
 * Basic Conversions helpers. Every forwarding call first goes through Get_oFF, so oApplication
 * must be assigned before any member is used. A few methods add their own logic: version gates,
 * merging an ini setting with a per-user setting, and copying by-reference geolocation results
 * back to the caller. Panes, Commands and the command lookup return FFPane, FFCommands and
 * FFCommand wrappers instead of raw host objects.
 */
using ADODB;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Runtime.CompilerServices;

namespace BelteRel.Solution.Classic.Interop
{
	public class FFApplication
	{

		#region "Variablen"

		/// <summary>
		/// Host reference that every call is routed through. Nothing here checks it for null, so
		/// using any method while it is unset throws a NullReferenceException inside Get_oFF.
		/// </summary>
		public Application oApplication;

		public FFApplication()
		{
		}

		#endregion


		#region "Functions Properties..."

		/// <summary>
		/// Fetches the host object freshly on every call instead of caching it. If the host returns
		/// null, a VB runtime error with the shown code is raised, with a message passed through
		/// LanguagePack, so callers never receive a null host.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization | MethodImplOptions.NoInlining)]
		public object Get_oFF()
		{

			// Rückgabewert
			object oReturn = RuntimeHelpers.GetObjectValue(oApplication.Get_oFF());

			// Test auf Nothing
			if (oReturn == null)
			{
				Information.Err().Raise(-2147221504, "FFApplication.Get_oFF", BelteRel.Classic.LanguagePack.TranslateStringUnicode("BelteRel.Application-Interface 'oFF' wurde nicht initialisiert."));
			}

			// Rückgabewert
			return oReturn;
		}

		#endregion


		#region "Procedures Functions..."
		public string GetSinglePlatzhalter(string strPlatzhalter, Recordset rs, string strSQL, bool blnHTml = false, string strDefault = "")
		{
			object[] args = new object[] { strPlatzhalter, rs, strSQL, blnHTml, strDefault };
			// The all-true copy-back flags let the binder write by-reference changes into the
			// local args array. Nothing reads that array afterwards, so the caller gets only the
			// converted return value.
			return Conversions.ToString(NewLateBinding.LateGet(this.Get_oFF(), null, "GetSinglePlatzhalter", args, null, null, new bool[] { true, true, true, true, true }));
		}

		public string Folder()
		{
			return Conversions.ToString(NewLateBinding.LateGet(this.Get_oFF(), null, "Folder", new object[0], null, null, null));
		}

		public Recordset GetRecordset(string strSQL)
		{
			object[] args = new object[] { strSQL };
			return (Recordset)NewLateBinding.LateGet(this.Get_oFF(), null, "GetRecordset", args, null, null, new bool[] { true });
		}

		/// <summary>
		/// A null password sends only the SQL, so the host member sees one argument. Any other
		/// value is sent as a second argument.
		/// </summary>
		public Recordset GetRecordset(string strSQL, object strDBPassWord)
		{
			Recordset result;
			if (strDBPassWord == null)
			{
				object[] args = new object[] { strSQL };
				result = (Recordset)NewLateBinding.LateGet(this.Get_oFF(), null, "GetRecordset", args, null, null, new bool[] { true });
			}
			else
			{
				object[] args = new object[] { strSQL, RuntimeHelpers.GetObjectValue(strDBPassWord) };
				result = (Recordset)NewLateBinding.LateGet(this.Get_oFF(), null, "GetRecordset", args, null, null, new bool[] { true, true });
			}
			return result;
		}

		public void UpdateRecordset(Recordset RsToUpdate)
		{
			object[] args = new object[] { RsToUpdate };
			NewLateBinding.LateCall(this.Get_oFF(), null, "UpdateRecordset", args, null, null, new bool[] { true }, true);
		}

		/// <summary>
		/// Same null-versus-present split as the password overload of GetRecordset, but for writing
		/// a recordset back.
		/// </summary>
		public void UpdateRecordset(Recordset RsToUpdate, object strDBPassWord)
		{
			if (strDBPassWord == null)
			{
				object[] args = new object[] { RsToUpdate };
				NewLateBinding.LateCall(this.Get_oFF(), null, "UpdateRecordset", args, null, null, new bool[] { true }, true);
			}
			else
			{
				object[] args = new object[] { RsToUpdate, RuntimeHelpers.GetObjectValue(strDBPassWord) };
				NewLateBinding.LateCall(this.Get_oFF(), null, "UpdateRecordset", args, null, null, new bool[] { true, true }, true);
			}
		}

		public int VersionBuild()
		{
			return Conversions.ToInteger(NewLateBinding.LateGet(this.Get_oFF(), null, "VersionBuild", new object[0], null, null, null));
		}

		/// <summary>
		/// The enum is sent as its integer value, for example modAkten as 5.
		/// </summary>
		public bool IsModul(FFApplication.enumFFModul ModulVar)
		{
			object[] args = new object[] { (int)ModulVar };
			return Conversions.ToBoolean(NewLateBinding.LateGet(this.Get_oFF(), null, "IsModul", args, null, null, null));
		}

		/// <summary>
		/// Makes no host call itself. A new wrapper gets this instance as its back reference before
		/// Init receives the pane name, so each call returns a separate FFPane.
		/// </summary>
		public FFPane Panes(string strPane)
		{
			FFPane ffpane = new FFPane();
			ffpane.oFFApplication = this;
			ffpane.Init(strPane);
			return ffpane;
		}

		public string ActivePaneName()
		{
			return Conversions.ToString(NewLateBinding.LateGet(this.Get_oFF(), null, "ActivePaneName", new object[0], null, null, null));
		}

		/// <summary>
		/// With no context ID, ShowHelp is called with no arguments. Otherwise the ID is passed
		/// unchanged.
		/// </summary>
		public void ShowHelp(object vContextID = null)
		{
			if (vContextID == null)
			{
				NewLateBinding.LateCall(this.Get_oFF(), null, "ShowHelp", new object[0], null, null, null, true);
			}
			else
			{
				object[] args = new object[] { RuntimeHelpers.GetObjectValue(vContextID) };
				NewLateBinding.LateCall(this.Get_oFF(), null, "ShowHelp", args, null, null, new bool[] { true }, true);
			}
		}

		public int VersionTyp()
		{
			return Conversions.ToInteger(NewLateBinding.LateGet(this.Get_oFF(), null, "VersionTyp", new object[0], null, null, null));
		}

		public bool IsLoggedIn()
		{
			return Conversions.ToBoolean(NewLateBinding.LateGet(this.Get_oFF(), null, "IsLoggedIn", new object[0], null, null, null));
		}

		public Recordset CurrentUserRS()
		{
			return (Recordset)NewLateBinding.LateGet(this.Get_oFF(), null, "CurrentUserRS", new object[0], null, null, null);
		}

		public int VersionMajor()
		{
			return Conversions.ToInteger(NewLateBinding.LateGet(this.Get_oFF(), null, "VersionMajor", new object[0], null, null, null));
		}

		public int VersionMinor()
		{
			return Conversions.ToInteger(NewLateBinding.LateGet(this.Get_oFF(), null, "VersionMinor", new object[0], null, null, null));
		}

		public int VersionRevision()
		{
			return Conversions.ToInteger(NewLateBinding.LateGet(this.Get_oFF(), null, "VersionRevision", new object[0], null, null, null));
		}

		public string FullName()
		{
			return Conversions.ToString(NewLateBinding.LateGet(this.Get_oFF(), null, "FullName", new object[0], null, null, null));
		}

		public string name()
		{
			return Conversions.ToString(NewLateBinding.LateGet(this.Get_oFF(), null, "name", new object[0], null, null, null));
		}

		public void Quit(bool blnQuietFlag = false)
		{
			object[] args = new object[] { blnQuietFlag };
			NewLateBinding.LateCall(this.Get_oFF(), null, "Quit", args, null, null, new bool[] { true }, true);
		}

		public string benutzer()
		{
			return Conversions.ToString(NewLateBinding.LateGet(this.Get_oFF(), null, "benutzer", new object[0], null, null, null));
		}

		public bool IsPaneLoaded(string strPane)
		{
			object[] args = new object[] { strPane };
			return Conversions.ToBoolean(NewLateBinding.LateGet(this.Get_oFF(), null, "IsPaneLoaded", args, null, null, new bool[] { true }));
		}
		public bool isRDM()
		{
			return Conversions.ToBoolean(NewLateBinding.LateGet(this.Get_oFF(), null, "isRDM", new object[0], null, null, null));
		}

		public Recordset STDRS()
		{
			return (Recordset)NewLateBinding.LateGet(this.Get_oFF(), null, "STDRS", new object[0], null, null, null);
		}

		/// <summary>
		/// The overload without arguments wraps the host's whole command collection, while the
		/// overload below looks up one command by the given key.
		/// </summary>
		public FFCommands Commands()
		{
			FFCommands result = new FFCommands(RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(this.Get_oFF(), null, "Commands", new object[0], null, null, null)));
			return result;
		}

		public FFCommand Commands(object sCommand)
		{
			object[] args = new object[] { RuntimeHelpers.GetObjectValue(sCommand) };
			object oCommand = NewLateBinding.LateGet(this.Get_oFF(), null, "Commands", args, null, null, new bool[] { true });
			FFCommand result = new FFCommand(RuntimeHelpers.GetObjectValue(oCommand));
			return result;
		}

		public void StartDoc(string strOpenFile)
		{
			object[] args = new object[] { strOpenFile };
			NewLateBinding.LateCall(this.Get_oFF(), null, "StartDoc", args, null, null, new bool[] { true }, true);
		}

		public object AddInConsumer(string sConsumer)
		{
			object[] args = new object[] { sConsumer };
			object result = NewLateBinding.LateGet(this.Get_oFF(), null, "AddInConsumer", args, null, null, new bool[] { true });
			return result;
		}
		/// <summary>
		/// wert is a C# long, so it is boxed and sent as a 64-bit integer.
		/// </summary>
		public bool CurrentUser_is_berechtigt(Recordset rs, long wert)
		{
			object[] args = new object[] { rs, wert };
			return Conversions.ToBoolean(NewLateBinding.LateGet(this.Get_oFF(), null, "CurrentUser_is_berechtigt", args, null, null, new bool[] { true, true }));
		}

		public bool CurrentUser_is_berechtigt_ändern(Recordset rs)
		{
			object[] args = new object[] { rs };
			return Conversions.ToBoolean(NewLateBinding.LateGet(this.Get_oFF(), null, "CurrentUser_is_berechtigt_ändern", args, null, null, new bool[] { true }));
		}

		public bool CurrentUser_is_berechtigt_lesen(Recordset rs)
		{
			object[] args = new object[] { rs };
			return Conversions.ToBoolean(NewLateBinding.LateGet(this.Get_oFF(), null, "CurrentUser_is_berechtigt_lesen", args, null, null, new bool[] { true }));
		}

		public bool CurrentUser_is_berechtigt_löschen(Recordset rs)
		{
			object[] args = new object[] { rs };
			return Conversions.ToBoolean(NewLateBinding.LateGet(this.Get_oFF(), null, "CurrentUser_is_berechtigt_löschen", args, null, null, new bool[] { true }));
		}

		public string CurrentUser_GetValue(string sSection, string sKey, string sDefault)
		{
			object[] args = new object[] { sSection, sKey, sDefault };
			return Conversions.ToString(NewLateBinding.LateGet(this.Get_oFF(), null, "CurrentUser_GetValue", args, null, null, new bool[] { true, true, true }));
		}

		public void CurrentUser_SaveValue(string sSection, string sKey, string sValue)
		{
			object[] args = new object[] { sSection, sKey, sValue };
			NewLateBinding.LateCall(this.Get_oFF(), null, "CurrentUser_SaveValue", args, null, null, new bool[] { true, true, true }, true);
		}

		public string GetArtDsn_A_EMail()
		{
			return Conversions.ToString(NewLateBinding.LateGet(this.Get_oFF(), null, "GetArtDsn_A_EMail", new object[0], null, null, null));
		}

		/// <summary>
		/// After the host adds the signature, the control of the "F_AKT" pane is fetched and OM is
		/// called with (3, 2). The control is then fetched again before a second OM call with (11,
		/// 0), so the two calls run in that order on the current control.
		/// </summary>
		public void SignaturHinzufuegen(string strAKTDSN, bool blnBefore)
		{
			object[] args = new object[] { strAKTDSN, blnBefore };
			NewLateBinding.LateCall(this.Get_oFF(), null, "SignaturHinzufuegen", args, null, null, new bool[] { true, true }, true);
			object oControl = NewLateBinding.LateGet(NewLateBinding.LateGet(this.Get_oFF(), null, "Panes", new object[] { "F_AKT" }, null, null, null), null, "Control", new object[0], null, null, null);
			NewLateBinding.LateCall(oControl, null, "OM", new object[] { 3, 2 }, null, null, null, true);
			oControl = NewLateBinding.LateGet(NewLateBinding.LateGet(this.Get_oFF(), null, "Panes", new object[] { "F_AKT" }, null, null, null), null, "Control", new object[0], null, null, null);
			NewLateBinding.LateCall(oControl, null, "OM", new object[] { 11, 0 }, null, null, null, true);
		}

		/// <summary>
		/// Hosts with a major version below 18 always get false, and neither the ini file nor the
		/// user settings are read. Otherwise both the ini value and the per-user value must equal
		/// "1" under a case-sensitive comparison. For example, ini "1" with user "0" gives false.
		/// </summary>
		public bool UseNewSelection()
		{
			bool result;
			if (this.VersionMajor() < 18)
			{
				result = false;
			}
			else
			{
				string options = "options";
				string FFNewSelection = "NewSelection";
				string UseNewSelection_Default = "1";
				// The ini path is built from the host's Folder() result, so it depends on what
				// that path returns.
				string iniPath = this.Folder() + "\\belterel.ini";
				object[] iniArgs = new object[] { options, FFNewSelection, UseNewSelection_Default, iniPath };
				string strValue = Conversions.ToString(NewLateBinding.LateGet(this.oApplication.Get_oUtil(), null, "IniGet", iniArgs, null, null, new bool[] { true, true, true, true }));
				// Section, key and default are read back from iniArgs after IniGet, so any
				// by-reference change IniGet made to those slots carries into this lookup.
				string strLocalValue = this.CurrentUser_GetValue(Conversions.ToString(iniArgs[0]), Conversions.ToString(iniArgs[1]), Conversions.ToString(iniArgs[2]));
				if (Operators.CompareString("1", strValue, false) == 0 && Operators.CompareString("1", strLocalValue, false) == 0)
				{
					result = true;
				}
				else
				{
					result = false;
				}
			}
			return result;
		}

		/// <summary>
		/// strLG and strBG are cleared on every path, but strErrMsg is only appended to or
		/// replaced, never cleared first.
		/// </summary>
		public bool GetGeolocation(string strStrasse, string strLand, string strPLZ, string strOrt, ref string strLG, ref string strBG, ref string strErrMsg)
		{
			strLG = "";
			strBG = "";
			bool result;
			if (this.VersionMajor() < 18)
			{
				// The message is appended, so text already in strErrMsg is kept.
				strErrMsg += "Sie benötigen mindestens Belterel 2014, um die Funktion 'GetGeolocation' zu nutzen!\r\n";
				result = false;
			}
			else
			{
				// Concatenating with "" turns a null string argument into an empty string before
				// it is sent.
				object[] array = new object[]
				{
					"" + strStrasse,
					"" + strLand,
					"" + strPLZ,
					"" + strOrt,
					strLG,
					strBG,
					strErrMsg
				};
				bool[] copyBack = new bool[]
				{
					false,
					false,
					false,
					false,
					true,
					true,
					true
				};
				object obj = NewLateBinding.LateGet(this.Get_oFF(), null, "GetGeolocation", array, null, null, copyBack);
				// The binder resets each copy-back flag to show whether that slot was actually
				// passed by reference. Only slots still flagged are copied into the ref
				// parameters.
				if (copyBack[4])
				{
					strLG = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(array[4]), typeof(string));
				}
				if (copyBack[5])
				{
					strBG = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(array[5]), typeof(string));
				}
				if (copyBack[6])
				{
					strErrMsg = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(array[6]), typeof(string));
				}
				// A null host result is read as false instead of being passed to ToBoolean.
				if (RuntimeHelpers.GetObjectValue(obj) != null)
				{
					result = Conversions.ToBoolean(obj);
				}
				else
				{
					result = false;
				}
			}
			return result;
		}

		public void CreateRegisteredMail(Recordset rsActivity, string sActivePaneName)
		{
			// Only the build number is compared, so the check does not look at the major or minor
			// version. Builds below 517 throw before the host is called.
			if (this.VersionBuild() < 517)
			{
				throw new Exception("Diese Funktion benötigt mindestens BELTEREL 2014 R2 Build 517");
			}
			object[] args = new object[] { rsActivity, sActivePaneName };
			NewLateBinding.LateCall(this.Get_oFF(), null, "CreateRegisteredMail", args, null, null, new bool[] { true, true }, true);
		}
		#endregion

		#region "Enum"

		#region "enumFFModul"

		/// <summary>
		/// Values after modImmobilien count up by one, so they run from 1 to 9 and modProjekte is
		/// 9. IsModul sends these numbers to the host.
		/// </summary>
		public enum enumFFModul
		{
			modImmobilien = 1,
			modConnex,
			modPostPerfect,
			modVersicherung,
			modAkten,
			modDetails,
			modArchiv,
			modImmoNet,
			modProjekte
		}

		#endregion

		#endregion
	}
}
