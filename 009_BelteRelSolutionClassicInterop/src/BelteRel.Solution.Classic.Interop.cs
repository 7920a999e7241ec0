/*
 * Gives typed C# calls to a developer object that is bound only at run time. Almost every member
 * fetches that object through Get_oDev and then calls a member of the same name on it through
 * NewLateBinding, converting the boxed result to the declared return type. Get_oDev asks the
 * public oApplication field for the object and raises a VB error when it gets null. oApplication
 * must therefore be assigned before anything but the constants and enums is used. Calls with
 * arguments pack them into an object array plus a parallel copy-back flag array, then read back
 * each argument whose flag is still true. The *_Detail_Set members skip the late-bound object and
 * send a table-name constant to oApplication.oDevBase.Det_SetValue.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace BelteRel.Solution.Classic.Interop
{
    /// <summary>
    /// Holds no state of its own beyond the oApplication reference, so each late-bound call asks
    /// oApplication again through Get_oDev instead of keeping the developer object between calls.
    /// </summary>
    public class DevApplication
    {
        /// <summary>
        /// These table names are the first argument to Det_SetValue in the matching Detail_Set
        /// wrapper. TableActivity goes with AKT_Detail_Set, TableInquiry with ANF_Detail_Set,
        /// TableDetail with Details_Set, TableEstate with OBJ_Detail_Set and TableProject with
        /// PROJEKTE_Detail_Set. Changing a value changes the table argument those writes send,
        /// without affecting any late-bound call.
        /// </summary>
        public const string TableActivity = "AKT";
        public const string TableDetail = "DETAILS";
        public const string TableEstate = "OBJ";
        public const string TableInquiry = "ANF";
        public const string TableProject = "PROJEKTE";
        /// <summary>
        /// Source of both collaborators: Get_oDev reads the late-bound object from it, and the
        /// Detail_Set wrappers reach oDevBase through it. It has no initializer and the class
        /// declares no constructor, so until a caller assigns it, any member that touches it throws
        /// NullReferenceException before Get_oDev can raise its own error.
        /// </summary>
        public BelteRel.Solution.Classic.Interop.Application oApplication;

        /// <summary>
        /// Members take the implicit values 0, 1 and 2 in declaration order. ANF_Create and
        /// EMSK_Create box the chosen member into their argument arrays and default to EART_KAUF,
        /// which is 0.
        /// </summary>
        public enum ENUM_EART
        {
            EART_KAUF,
            EART_MIETE,
            EART_KAUFMIETE
        }

        /// <summary>
        /// Values run 0 through 7 in declaration order, so FLDARTTYP_OPTION is 0, FLDARTTYP_TEXT is
        /// 3 and FLDARTTYP_ADRESSE is 7. FldArt_GetTyp casts the target's integer straight onto
        /// these values, so inserting or reordering members would change how every returned integer
        /// is read.
        /// </summary>
        public enum ENUM_FLDARTTYP
        {
            FLDARTTYP_OPTION,
            FLDARTTYP_WAEHRUNG,
            FLDARTTYP_NUMMERISCH,
            FLDARTTYP_TEXT,
            FLDARTTYP_JANEIN,
            FLDARTTYP_DATUM,
            FLDARTTYP_PLZ,
            FLDARTTYP_ADRESSE,
            /// <summary>
            /// Set explicitly to 10, so no member has the values 8 or 9. A returned 8 or 9 still
            /// casts to this enum type but matches none of its names.
            /// </summary>
            FLDARTTYP_PROJEKTE = 10
        }

        /// <summary>
        /// Values 0, 1 and 2 in declaration order; BelteRel_InitType converts the target's value
        /// with Conversions.ToInteger and casts it onto these, so the member order must line up
        /// with the integers the target reports.
        /// </summary>
        public enum enumInitType
        {
            INITTYPE_NONE,
            INITTYPE_APPLICATION,
            INITTYPE_CONNECTOR
        }

        /// <summary>
        /// Both accessors go to the late-bound object on every access and nothing is cached here,
        /// so two reads can differ if the target's flag changes in between.
        /// </summary>
        public bool FlagSqlLog
        {
            get
            {
                // LateGet with an empty argument array, no argument names and no copy-back flags
                // reads the member by name; Conversions.ToBoolean then applies VB rules, so a
                // numeric 0 becomes false and any other number true.
                return Conversions.ToBoolean(NewLateBinding.LateGet(Get_oDev(), null, "FlagSqlLog", new object[0], null, null, null));
            }
            // The setter invokes the member of the same name through LateCall, passing the new
            // value as its single argument with IgnoreReturn set to true, rather than assigning a
            // typed property.
            set
            {
                var obj = Get_oDev();
                var name = "FlagSqlLog";
                // The value is boxed into a one-element array because LateCall takes its arguments
                // as an object array.
                var param = new object[] { value };
                // One true flag offers the single argument for copy-back. param and args are the
                // same array, as are copyBack and flags, so the check after the call sees whatever
                // the binder left in them.
                bool[] copyBack = { true };
                var args = param;
                var flags = copyBack;
                NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
                // When the flag is still set after the call, the argument slot is converted back
                // to bool with Conversions.ChangeType and stored in the setter's value parameter.
                if (copyBack[0])
                {
                    value = (bool)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(bool));
                }
            }
        }

        /// <summary>
        /// Same read and write pattern as FlagSqlLog, with results passed through
        /// Conversions.ToString, so the target may hold any value VB can turn into a string.
        /// </summary>
        public string LogPath
        {
            get
            {
                return Conversions.ToString(NewLateBinding.LateGet(Get_oDev(), null, "LogPath", new object[0], null, null, null));
            }
            set
            {
                var obj = Get_oDev();
                var name = "LogPath";
                var param = new object[] { value };
                bool[] copyBack = { true };
                var args = param;
                var flags = copyBack;
                // LateCall discards any return value because IgnoreReturn is true; only the
                // argument array can carry data back.
                NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
                if (copyBack[0])
                {
                    value = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
                }
            }
        }

        /// <summary>
        /// Read-only. Conversions.ToInteger runs before the cast, so a boxed short, byte or numeric
        /// string from the target also maps onto the enum. An integer outside 0 to 2 becomes an
        /// unnamed enum value rather than an error.
        /// </summary>
        public enumInitType BelteRel_InitType
        {
            get
            {
                return (enumInitType)Conversions.ToInteger(NewLateBinding.LateGet(Get_oDev(), null, "BelteRel_InitType", new object[0], null, null, null));
            }
        }

        /// <summary>
        /// The result is cast directly, so a non-Recordset value from the target throws
        /// InvalidCastException, while null passes through as null. Every wrapper below that
        /// returns a Recordset casts the same way.
        /// </summary>
        public ADODB.Recordset BelteRel_STDRS
        {
            get
            {
                return (ADODB.Recordset)NewLateBinding.LateGet(Get_oDev(), null, "BelteRel_STDRS", new object[0], null, null, null);
            }
        }

        /// <summary>
        /// Parameterless read of another Recordset from the target, with the same direct cast and
        /// the same null and wrong-type behaviour as BelteRel_STDRS.
        /// </summary>
        public ADODB.Recordset BelteRel_CurrentUserRS
        {
            get
            {
                return (ADODB.Recordset)NewLateBinding.LateGet(Get_oDev(), null, "BelteRel_CurrentUserRS", new object[0], null, null, null);
            }
        }

        /// <summary>
        /// Read on every access and converted with Conversions.ToString; no path handling or checks
        /// happen here.
        /// </summary>
        public string BelteRel_Folder
        {
            get
            {
                return Conversions.ToString(NewLateBinding.LateGet(Get_oDev(), null, "BelteRel_Folder", new object[0], null, null, null));
            }
        }

        /// <summary>
        /// NoInlining and NoOptimization keep this method as its own unoptimized frame instead of
        /// letting the JIT merge it into callers. Every wrapper except the five *_Detail_Set
        /// methods, and every property accessor, calls it first, so it is the single point where a
        /// missing developer object is detected.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining | global::System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        public object Get_oDev()
        {
            // GetObjectValue returns a boxed copy when oApplication.Get_oDev hands back a boxed
            // value type, and the same reference otherwise, so the late-bound calls never share a
            // mutable box with oApplication.
            var obj = RuntimeHelpers.GetObjectValue(oApplication.Get_oDev());
            // A null object is reported here, so every wrapper fails the same way instead of
            // passing null into NewLateBinding.
            if (obj == null)
            {
                // Err.Raise throws, so the return below is not reached when the object is null.
                // The error source is the fixed text DevApplication.Get_oDev, and the description
                // goes through LanguagePack.TranslateStringUnicode first, so callers see it in the
                // active language.
                Information.Err().Raise(-2147221504, "DevApplication.Get_oDev", BelteRel.Classic.LanguagePack.TranslateStringUnicode("Developer-Interface wurde nicht initialisiert."), null, null);
            }
            return obj;
        }

        /// <summary>
        /// Unlike the other parameterless getters, this casts the result to FFApplication instead
        /// of a Recordset or primitive, so the target must return that type or null, or the cast
        /// throws InvalidCastException.
        /// </summary>
        public FFApplication BelteRel_Application()
        {
            return (FFApplication)NewLateBinding.LateGet(Get_oDev(), null, "BelteRel_Application", new object[0], null, null, null);
        }

        /// <summary>
        /// No arguments are sent, so no copy-back array is built; the target's result is cast
        /// straight to Recordset.
        /// </summary>
        public ADODB.Recordset AKT_New()
        {
            return (ADODB.Recordset)NewLateBinding.LateGet(Get_oDev(), null, "AKT_New", new object[0], null, null, null);
        }

        /// <summary>
        /// Builds a 21-slot positional argument list from 20 parameters. Slots 0 to 7 carry the
        /// type DSN, subject, note, done flag and four dates; slot 8 holds Missing.Value; slots 9
        /// to 20 carry the two keywords and the DSN links. Every parameter after dateDatumAlarm
        /// therefore sits one index higher in the array than in this signature. The late-bound
        /// result is returned converted to a string.
        /// </summary>
        public string AKT_Create(string strAktArtDsn, string strBetreff, string strNotiz, bool blnErledigt, DateTime dateDatum, DateTime dateDatumBis, DateTime dateDatumVorlage, DateTime dateDatumAlarm, string strStichwort1, string strStichwort2, string strEmskDsn, string strAdDsn1, string strAdDsn2, string strObjDsn, string strAnfDsn, string strProjekteDsn, string strAktenDsn, string strVertraegeDsn, string strDetailsDsn, string strRootAktDsn)
        {
            var obj = Get_oDev();
            var name = "AKT_Create";
            // Twenty-one slots, one more than the parameter count, to make room for the
            // placeholder at index 8.
            var param = new object[21];
            param[0] = strAktArtDsn;
            param[1] = strBetreff;
            param[2] = strNotiz;
            param[3] = blnErledigt;
            param[4] = dateDatum;
            param[5] = dateDatumBis;
            param[6] = dateDatumVorlage;
            param[7] = dateDatumAlarm;
            // Missing.Value makes the late binder treat this position as omitted, so the target's
            // own default applies to its ninth parameter; this wrapper gives callers no way to set
            // that position.
            param[8] = Missing.Value;
            param[9] = strStichwort1;
            param[10] = strStichwort2;
            param[11] = strEmskDsn;
            param[12] = strAdDsn1;
            param[13] = strAdDsn2;
            param[14] = strObjDsn;
            param[15] = strAnfDsn;
            param[16] = strProjekteDsn;
            param[17] = strAktenDsn;
            param[18] = strVertraegeDsn;
            param[19] = strDetailsDsn;
            param[20] = strRootAktDsn;
            // The flag array matches the argument array index for index; every slot is offered for
            // copy-back except the placeholder.
            bool[] copyBack = new bool[21];
            copyBack[0] = true;
            copyBack[1] = true;
            copyBack[2] = true;
            copyBack[3] = true;
            copyBack[4] = true;
            copyBack[5] = true;
            copyBack[6] = true;
            copyBack[7] = true;
            // False because the placeholder has no caller variable behind it; the read-back blocks
            // below likewise skip index 8.
            copyBack[8] = false;
            copyBack[9] = true;
            copyBack[10] = true;
            copyBack[11] = true;
            copyBack[12] = true;
            copyBack[13] = true;
            copyBack[14] = true;
            copyBack[15] = true;
            copyBack[16] = true;
            copyBack[17] = true;
            copyBack[18] = true;
            copyBack[19] = true;
            copyBack[20] = true;
            var args = param;
            var flags = copyBack;
            // LateGet rather than LateCall because a result is wanted. No argument names are
            // given, so the binder matches purely by position, which is why the placeholder must
            // stay at index 8 and everything after it must stay shifted.
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            // Each read-back converts its slot with Conversions.ChangeType to the parameter's
            // declared type. If the target leaves a value that cannot be converted, the exception
            // surfaces here, after the target's AKT_Create has already run.
            if (copyBack[0])
            {
                strAktArtDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strBetreff = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            if (copyBack[2])
            {
                strNotiz = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[2]), typeof(string));
            }

            if (copyBack[3])
            {
                blnErledigt = (bool)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[3]), typeof(bool));
            }

            if (copyBack[4])
            {
                dateDatum = (DateTime)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[4]), typeof(DateTime));
            }

            if (copyBack[5])
            {
                dateDatumBis = (DateTime)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[5]), typeof(DateTime));
            }

            if (copyBack[6])
            {
                dateDatumVorlage = (DateTime)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[6]), typeof(DateTime));
            }

            if (copyBack[7])
            {
                dateDatumAlarm = (DateTime)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[7]), typeof(DateTime));
            }

            // Index 9 feeds strStichwort1, which is the ninth parameter of this signature, because
            // of the one-slot shift the placeholder introduces.
            if (copyBack[9])
            {
                strStichwort1 = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[9]), typeof(string));
            }

            if (copyBack[10])
            {
                strStichwort2 = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[10]), typeof(string));
            }

            if (copyBack[11])
            {
                strEmskDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[11]), typeof(string));
            }

            if (copyBack[12])
            {
                strAdDsn1 = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[12]), typeof(string));
            }

            if (copyBack[13])
            {
                strAdDsn2 = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[13]), typeof(string));
            }

            if (copyBack[14])
            {
                strObjDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[14]), typeof(string));
            }

            if (copyBack[15])
            {
                strAnfDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[15]), typeof(string));
            }

            if (copyBack[16])
            {
                strProjekteDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[16]), typeof(string));
            }

            if (copyBack[17])
            {
                strAktenDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[17]), typeof(string));
            }

            if (copyBack[18])
            {
                strVertraegeDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[18]), typeof(string));
            }

            if (copyBack[19])
            {
                strDetailsDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[19]), typeof(string));
            }

            if (copyBack[20])
            {
                // The last slot, index 20, maps to the twentieth parameter, strRootAktDsn; the
                // shift holds all the way to the end of the list.
                strRootAktDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[20]), typeof(string));
            }

            // Whatever object the target returns goes through VB string conversion before reaching
            // the caller.
            return Conversions.ToString(result);
        }

        /// <summary>
        /// Follows the AKT_Create layout with mail fields inserted after the type DSN: 26 slots for
        /// 25 parameters. The done flag is at index 8, the four dates at 9 to 12 and a Missing
        /// placeholder at index 13. The keywords and DSN links fill 14 to 25, so each parameter
        /// after dateDatumAlarm again sits one index higher than its position in the signature.
        /// </summary>
        public string AKT_CreateEMail(string strAktArtDsn, string strMailTo, string strMailFrom, string strMailSubject, string strMailBody, string strAttachmentPipeList, string strMailCC, string strMailBCC, bool blnErledigt, DateTime dateDatum, DateTime dateDatumBis, DateTime dateDatumVorlage, DateTime dateDatumAlarm, string strStichwort1, string strStichwort2, string strEmskDsn, string strAdDsn1, string strAdDsn2, string strObjDsn, string strAnfDsn, string strProjekteDsn, string strAktenDsn, string strVertraegeDsn, string strDetailsDsn, string strRootAktDsn)
        {
            var obj = Get_oDev();
            var name = "AKT_CreateEMail";
            // Twenty-six slots for 25 parameters, the extra one being the placeholder at index 13.
            var param = new object[26];
            param[0] = strAktArtDsn;
            param[1] = strMailTo;
            param[2] = strMailFrom;
            param[3] = strMailSubject;
            param[4] = strMailBody;
            // The attachment list travels as one string; no splitting, counting or checking of the
            // pipe-separated entries happens in this wrapper.
            param[5] = strAttachmentPipeList;
            param[6] = strMailCC;
            param[7] = strMailBCC;
            param[8] = blnErledigt;
            param[9] = dateDatum;
            param[10] = dateDatumBis;
            param[11] = dateDatumVorlage;
            param[12] = dateDatumAlarm;
            // Same omitted-argument placeholder as in AKT_Create, here at index 13, so the
            // target's default applies to its fourteenth parameter.
            param[13] = Missing.Value;
            param[14] = strStichwort1;
            param[15] = strStichwort2;
            param[16] = strEmskDsn;
            param[17] = strAdDsn1;
            param[18] = strAdDsn2;
            param[19] = strObjDsn;
            param[20] = strAnfDsn;
            param[21] = strProjekteDsn;
            param[22] = strAktenDsn;
            param[23] = strVertraegeDsn;
            param[24] = strDetailsDsn;
            param[25] = strRootAktDsn;
            bool[] copyBack = new bool[26];
            copyBack[0] = true;
            copyBack[1] = true;
            copyBack[2] = true;
            copyBack[3] = true;
            copyBack[4] = true;
            copyBack[5] = true;
            copyBack[6] = true;
            copyBack[7] = true;
            copyBack[8] = true;
            copyBack[9] = true;
            copyBack[10] = true;
            copyBack[11] = true;
            copyBack[12] = true;
            // Flag 13 is false, so the placeholder is never offered for copy-back and is skipped
            // in the read-back below.
            copyBack[13] = false;
            copyBack[14] = true;
            copyBack[15] = true;
            copyBack[16] = true;
            copyBack[17] = true;
            copyBack[18] = true;
            copyBack[19] = true;
            copyBack[20] = true;
            copyBack[21] = true;
            copyBack[22] = true;
            copyBack[23] = true;
            copyBack[24] = true;
            copyBack[25] = true;
            var args = param;
            var flags = copyBack;
            // Binding is positional. Adding or removing a parameter here means shifting every
            // later index, flag and read-back block, or values reach the wrong target parameters.
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strAktArtDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strMailTo = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            if (copyBack[2])
            {
                strMailFrom = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[2]), typeof(string));
            }

            if (copyBack[3])
            {
                strMailSubject = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[3]), typeof(string));
            }

            if (copyBack[4])
            {
                strMailBody = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[4]), typeof(string));
            }

            if (copyBack[5])
            {
                strAttachmentPipeList = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[5]), typeof(string));
            }

            if (copyBack[6])
            {
                strMailCC = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[6]), typeof(string));
            }

            if (copyBack[7])
            {
                strMailBCC = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[7]), typeof(string));
            }

            if (copyBack[8])
            {
                blnErledigt = (bool)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[8]), typeof(bool));
            }

            if (copyBack[9])
            {
                dateDatum = (DateTime)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[9]), typeof(DateTime));
            }

            if (copyBack[10])
            {
                dateDatumBis = (DateTime)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[10]), typeof(DateTime));
            }

            if (copyBack[11])
            {
                dateDatumVorlage = (DateTime)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[11]), typeof(DateTime));
            }

            if (copyBack[12])
            {
                dateDatumAlarm = (DateTime)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[12]), typeof(DateTime));
            }

            // Index 14 feeds strStichwort1, one past that parameter's position in the signature,
            // for the same placeholder reason.
            if (copyBack[14])
            {
                strStichwort1 = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[14]), typeof(string));
            }

            if (copyBack[15])
            {
                strStichwort2 = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[15]), typeof(string));
            }

            if (copyBack[16])
            {
                strEmskDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[16]), typeof(string));
            }

            if (copyBack[17])
            {
                strAdDsn1 = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[17]), typeof(string));
            }

            if (copyBack[18])
            {
                strAdDsn2 = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[18]), typeof(string));
            }

            if (copyBack[19])
            {
                strObjDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[19]), typeof(string));
            }

            if (copyBack[20])
            {
                strAnfDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[20]), typeof(string));
            }

            if (copyBack[21])
            {
                strProjekteDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[21]), typeof(string));
            }

            if (copyBack[22])
            {
                strAktenDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[22]), typeof(string));
            }

            if (copyBack[23])
            {
                strVertraegeDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[23]), typeof(string));
            }

            if (copyBack[24])
            {
                strDetailsDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[24]), typeof(string));
            }

            if (copyBack[25])
            {
                strRootAktDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[25]), typeof(string));
            }

            // The target's result, converted with Conversions.ToString, is the method's only
            // output a caller can rely on.
            return Conversions.ToString(result);
        }

        /// <summary>
        /// Uses LateCall with IgnoreReturn true, so any value the target's AKT_Show returns is
        /// dropped. strWhere is forwarded unchanged, with no escaping or checking in this wrapper.
        /// </summary>
        public void AKT_Show(string strWhere)
        {
            var obj = Get_oDev();
            var name = "AKT_Show";
            var param = new object[] { strWhere };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                strWhere = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }
        }

        /// <summary>
        /// Same single-argument LateCall shape as AKT_Show, passing a DSN string as it is instead
        /// of a filter.
        /// </summary>
        public void AKT_ShowDSN(string strDsn)
        {
            var obj = Get_oDev();
            var name = "AKT_ShowDSN";
            var param = new object[] { strDsn };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                strDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }
        }

        /// <summary>
        /// The comma list is sent as one string argument. Splitting it into single DSNs, and
        /// deciding what an empty list means, is left to the target. This is a void LateCall, so no
        /// success value comes back.
        /// </summary>
        public void AKT_Merkmal_Add(string strAktDsn, string strMkmDSNCommaList)
        {
            var obj = Get_oDev();
            var name = "AKT_Merkmal_Add";
            var param = new object[2];
            param[0] = strAktDsn;
            param[1] = strMkmDSNCommaList;
            // Two flags, one per argument, both offered for copy-back in order: activity DSN, then
            // list.
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                strAktDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strMkmDSNCommaList = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }
        }

        /// <summary>
        /// Mirror of AKT_Merkmal_Add with the same argument order, invoking AKT_Merkmal_Del on the
        /// target.
        /// </summary>
        public void AKT_Merkmal_Del(string strAktDsn, string strMkmDSNCommaList)
        {
            var obj = Get_oDev();
            var name = "AKT_Merkmal_Del";
            var param = new object[2];
            param[0] = strAktDsn;
            param[1] = strMkmDSNCommaList;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                strAktDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strMkmDSNCommaList = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }
        }

        /// <summary>
        /// Parameterless read converted with Conversions.ToString; with nothing passed, no
        /// copy-back array is needed.
        /// </summary>
        public string AKT_Merkmal_StdDsnCommaList()
        {
            return Conversions.ToString(NewLateBinding.LateGet(Get_oDev(), null, "AKT_Merkmal_StdDsnCommaList", new object[0], null, null, null));
        }

        /// <summary>
        /// Returns the target's answer through Conversions.ToBoolean, so a numeric result follows
        /// VB rules: 0 gives false, and -1 or 1 gives true.
        /// </summary>
        public bool AKT_Merkmal_Contains(string strAktDsn, string strMkmDSN)
        {
            var obj = Get_oDev();
            var name = "AKT_Merkmal_Contains";
            var param = new object[2];
            param[0] = strAktDsn;
            param[1] = strMkmDSN;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            // LateGet is used because the boolean result is needed; the argument order is activity
            // DSN, then characteristic DSN.
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strAktDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strMkmDSN = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            return Conversions.ToBoolean(result);
        }

        /// <summary>
        /// strOrderBy defaults to an empty string that is still sent as a real second argument, not
        /// as an omitted one, so the target receives two arguments on every call.
        /// </summary>
        public ADODB.Recordset AKT_Find(string strWhere, string strOrderBy = "")
        {
            var obj = Get_oDev();
            var name = "AKT_Find";
            var param = new object[] { strWhere, strOrderBy };
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strWhere = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strOrderBy = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            // The direct cast passes a null result through as null instead of raising an error.
            return (ADODB.Recordset)result;
        }

        /// <summary>
        /// Looks up a single record by DSN and casts the result to Recordset; a null from the
        /// target reaches the caller as null.
        /// </summary>
        public ADODB.Recordset AKT_FindByDSN(string strDSN)
        {
            var obj = Get_oDev();
            var name = "AKT_FindByDSN";
            var param = new object[] { strDSN };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strDSN = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            return (ADODB.Recordset)result;
        }

        /// <summary>
        /// The caller's Recordset object itself goes into the argument array. Any in-place changes
        /// the target makes to that object are visible to the caller through the shared reference,
        /// independent of the copy-back step.
        /// </summary>
        public void AKT_Update(ADODB.Recordset rsAkt)
        {
            var obj = Get_oDev();
            var name = "AKT_Update";
            var param = new object[] { rsAkt };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                rsAkt = (ADODB.Recordset)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(ADODB.Recordset));
            }
        }

        /// <summary>
        /// blnAsLink defaults to false and blnMarkSend to true on the C# side. Both are boxed and
        /// always sent, so the target's own defaults for these positions never take effect.
        /// </summary>
        public void AKT_Blob_Add(string strAktDsn, string strFileName, bool blnAsLink = false, bool blnMarkSend = true)
        {
            var obj = Get_oDev();
            var name = "AKT_Blob_Add";
            var param = new object[4];
            param[0] = strAktDsn;
            param[1] = strFileName;
            // The booleans are boxed as Boolean; argument order is activity DSN, file name, link
            // flag, mark-send flag.
            param[2] = blnAsLink;
            param[3] = blnMarkSend;
            bool[] copyBack = { true, true, true, true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                strAktDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strFileName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            if (copyBack[2])
            {
                blnAsLink = (bool)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[2]), typeof(bool));
            }

            if (copyBack[3])
            {
                blnMarkSend = (bool)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[3]), typeof(bool));
            }
        }

        /// <summary>
        /// Sends activity DSN then field-type DSN, and returns the target's result converted with
        /// Conversions.ToString.
        /// </summary>
        public string AKT_Detail_Get(string strAktDsn, string strFldartDsn)
        {
            var obj = Get_oDev();
            var name = "AKT_Detail_Get";
            var param = new object[2];
            param[0] = strAktDsn;
            param[1] = strFldartDsn;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strAktDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strFldartDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// This calls the late-bound member AKT_Detail_GetOptionDsn, so it returns the option DSN
        /// of the field rather than its stored value.
        /// </summary>
        public string AKT_Detail_GetOptionDsn(string strAktDsn, string strFldartDsn)
        {
            var obj = Get_oDev();
            var name = "AKT_Detail_GetOptionDsn";
            var param = new object[2];
            param[0] = strAktDsn;
            param[1] = strFldartDsn;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strAktDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strFldartDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// Does not go through Get_oDev: it calls oApplication.oDevBase.Det_SetValue with
        /// TableActivity as the table argument. The not-initialized check in Get_oDev is therefore
        /// not applied on this path.
        /// </summary>
        public void AKT_Detail_Set(string strAktDsn, string strFldartDsn, string strValue, string strAcl = "", string strLinkDsn = "")
        {
            // strAcl and strLinkDsn default to empty strings and are passed on unchanged; the
            // argument order is table, record DSN, field-type DSN, value, ACL, link DSN.
            oApplication.oDevBase.Det_SetValue(TableActivity, strAktDsn, strFldartDsn, strValue, strAcl, strLinkDsn);
        }

        /// <summary>
        /// Void LateCall, so this wrapper gives the caller no indication of whether anything was
        /// deleted.
        /// </summary>
        public void AKT_Detail_Delete(string strAktDsn, string strFldartDsn)
        {
            var obj = Get_oDev();
            var name = "AKT_Detail_Delete";
            var param = new object[2];
            param[0] = strAktDsn;
            param[1] = strFldartDsn;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                strAktDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strFldartDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }
        }

        /// <summary>
        /// Unlike AKT_Detail_Set, this one goes through the late-bound object and has no defaults,
        /// so all four strings, including strACL, must be given.
        /// </summary>
        public void AKT_Detail_SetOptionDSN(string strAktDsn, string strFldartDsn, string strFldartOpDsn, string strACL)
        {
            var obj = Get_oDev();
            var name = "AKT_Detail_SetOptionDSN";
            var param = new object[4];
            param[0] = strAktDsn;
            param[1] = strFldartDsn;
            param[2] = strFldartOpDsn;
            param[3] = strACL;
            bool[] copyBack = { true, true, true, true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                strAktDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strFldartDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            if (copyBack[2])
            {
                strFldartOpDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[2]), typeof(string));
            }

            if (copyBack[3])
            {
                strACL = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[3]), typeof(string));
            }
        }

        /// <summary>
        /// Identifies the record by Recordset rather than DSN and returns the target's result
        /// through Conversions.ToBoolean.
        /// </summary>
        public bool AKT_Delete(ADODB.Recordset rsAkt)
        {
            var obj = Get_oDev();
            var name = "AKT_Delete";
            var param = new object[] { rsAkt };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                rsAkt = (ADODB.Recordset)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(ADODB.Recordset));
            }

            // The boolean is the caller's only result; the Recordset copy-back above does not
            // change the return value.
            return Conversions.ToBoolean(result);
        }

        /// <summary>
        /// DSN-based counterpart of AKT_Delete, with the same boolean conversion of the target's
        /// result.
        /// </summary>
        public bool AKT_DeleteByDsn(string strDsn)
        {
            var obj = Get_oDev();
            var name = "AKT_DeleteByDsn";
            var param = new object[] { strDsn };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            return Conversions.ToBoolean(result);
        }

        /// <summary>
        /// Takes object rather than string, so the argument reaches the target with whatever
        /// runtime type the caller supplied; nothing is converted before the call.
        /// </summary>
        public string AKTART_FindDsnByName(object sAKTART)
        {
            var obj = Get_oDev();
            var name = "AKTART_FindDsnByName";
            // GetObjectValue copies a boxed value type, so the argument array does not share the
            // caller's box.
            var param = new object[] { RuntimeHelpers.GetObjectValue(sAKTART) };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                // Copy-back stores the raw object again without ChangeType, which fits the
                // object-typed parameter.
                sAKTART = RuntimeHelpers.GetObjectValue(param[0]);
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// Returns a single DSN string rather than a Recordset for the filter and order. The empty
        /// default for strOrderBy is still sent as an argument.
        /// </summary>
        public string AKTART_FindDsn(string strWhere, string strOrderBy = "")
        {
            var obj = Get_oDev();
            var name = "AKTART_FindDsn";
            var param = new object[] { strWhere, strOrderBy };
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strWhere = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strOrderBy = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// Same DSN lookup shape as AKT_FindByDSN, calling AKTART_FindByDSN and casting the result
        /// to Recordset.
        /// </summary>
        public ADODB.Recordset AKTART_FindByDSN(string strDSN)
        {
            var obj = Get_oDev();
            var name = "AKTART_FindByDSN";
            var param = new object[] { strDSN };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strDSN = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            return (ADODB.Recordset)result;
        }

        /// <summary>
        /// Reverse of AKTART_FindDsnByName: sends a DSN and returns the name the target reports,
        /// converted to string.
        /// </summary>
        public string AKTART_NameByDsn(string strArtDsn)
        {
            var obj = Get_oDev();
            var name = "AKTART_NameByDsn";
            var param = new object[] { strArtDsn };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strArtDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// Parameterless; the target's result is cast directly to Recordset.
        /// </summary>
        public ADODB.Recordset MKM_New()
        {
            return (ADODB.Recordset)NewLateBinding.LateGet(Get_oDev(), null, "MKM_New", new object[0], null, null, null);
        }

        /// <summary>
        /// Sends the name string and returns the target's DSN, converted with Conversions.ToString.
        /// </summary>
        public string MKM_FindDsnByName(string strMerkmalName)
        {
            var obj = Get_oDev();
            var name = "MKM_FindDsnByName";
            var param = new object[] { strMerkmalName };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strMerkmalName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// Reverse lookup to MKM_FindDsnByName: sends a DSN and returns the target's name as a
        /// string.
        /// </summary>
        public string MKM_NameByDSN(string strDsn)
        {
            var obj = Get_oDev();
            var name = "MKM_NameByDSN";
            var param = new object[] { strDsn };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// Every parameter defaults to an empty string, so a call with no arguments still sends
        /// five empty strings. strTableCommaList is passed as one string with no splitting here.
        /// </summary>
        public string MKM_Create(string strMerkmalName = "", string strSortierung = "", string strNotiz = "", string strTableCommaList = "", string strGruppe = "")
        {
            var obj = Get_oDev();
            var name = "MKM_Create";
            var param = new object[5];
            param[0] = strMerkmalName;
            param[1] = strSortierung;
            param[2] = strNotiz;
            param[3] = strTableCommaList;
            param[4] = strGruppe;
            bool[] copyBack = { true, true, true, true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strMerkmalName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strSortierung = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            if (copyBack[2])
            {
                strNotiz = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[2]), typeof(string));
            }

            if (copyBack[3])
            {
                strTableCommaList = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[3]), typeof(string));
            }

            if (copyBack[4])
            {
                strGruppe = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[4]), typeof(string));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// Sends the DSN and converts the target's answer with Conversions.ToBoolean.
        /// </summary>
        public bool MKM_DeleteByDsn(string strDsn)
        {
            var obj = Get_oDev();
            var name = "MKM_DeleteByDsn";
            var param = new object[] { strDsn };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            return Conversions.ToBoolean(result);
        }

        /// <summary>
        /// Unlike AKT_Find and AD_Find, strOrderBy has no default here, so callers must pass both
        /// strings.
        /// </summary>
        public string MKM_FindDSN(string strWhere, string strOrderBy)
        {
            var obj = Get_oDev();
            var name = "MKM_FindDSN";
            var param = new object[] { strWhere, strOrderBy };
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strWhere = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strOrderBy = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// Seven strings are sent in signature order with no defaults, so callers must give every
        /// one, including strAdRootDsn in slot 6; the result is returned as a string.
        /// </summary>
        public string AD_Create(string strFirma, string strName, string strStrasse, string strPLZ, string strOrt, string strNotiz, string strAdRootDsn)
        {
            var obj = Get_oDev();
            var name = "AD_Create";
            var param = new object[7];
            param[0] = strFirma;
            param[1] = strName;
            param[2] = strStrasse;
            param[3] = strPLZ;
            param[4] = strOrt;
            param[5] = strNotiz;
            param[6] = strAdRootDsn;
            bool[] copyBack = { true, true, true, true, true, true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strFirma = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            if (copyBack[2])
            {
                strStrasse = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[2]), typeof(string));
            }

            if (copyBack[3])
            {
                strPLZ = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[3]), typeof(string));
            }

            if (copyBack[4])
            {
                strOrt = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[4]), typeof(string));
            }

            if (copyBack[5])
            {
                strNotiz = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[5]), typeof(string));
            }

            if (copyBack[6])
            {
                strAdRootDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[6]), typeof(string));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// Parameterless; the result is cast straight to Recordset.
        /// </summary>
        public ADODB.Recordset AD_New()
        {
            return (ADODB.Recordset)NewLateBinding.LateGet(Get_oDev(), null, "AD_New", new object[0], null, null, null);
        }

        /// <summary>
        /// Passes the caller's Recordset reference to the target's AD_Update; the target works on
        /// that same object.
        /// </summary>
        public void AD_Update(ADODB.Recordset rsAd)
        {
            var obj = Get_oDev();
            var name = "AD_Update";
            var param = new object[] { rsAd };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                rsAd = (ADODB.Recordset)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(ADODB.Recordset));
            }
        }

        /// <summary>
        /// The order parameter is spelled strOderBy. As with the other Find wrappers, it is sent
        /// even when left at its empty default.
        /// </summary>
        public ADODB.Recordset AD_Find(string strWhere, string strOderBy = "")
        {
            var obj = Get_oDev();
            var name = "AD_Find";
            var param = new object[] { strWhere, strOderBy };
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strWhere = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strOderBy = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            return (ADODB.Recordset)result;
        }

        /// <summary>
        /// Same arguments as AD_Find but returns one DSN converted to string instead of a
        /// Recordset.
        /// </summary>
        public string AD_FindDSN(string strWhere, string strOderBy = "")
        {
            var obj = Get_oDev();
            var name = "AD_FindDSN";
            var param = new object[] { strWhere, strOderBy };
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strWhere = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strOderBy = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// Address counterpart of AKT_Merkmal_Add: the comma list goes through as one string and no
        /// result comes back.
        /// </summary>
        public void AD_Merkmal_Add(string strAdDsn, string strMkmDSNCommaList)
        {
            var obj = Get_oDev();
            var name = "AD_Merkmal_Add";
            var param = new object[2];
            param[0] = strAdDsn;
            param[1] = strMkmDSNCommaList;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                strAdDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strMkmDSNCommaList = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }
        }

        /// <summary>
        /// Mirror of AD_Merkmal_Add with identical argument order, invoking AD_Merkmal_Del.
        /// </summary>
        public void AD_Merkmal_Del(string strAdDsn, string strMkmDSNCommaList)
        {
            var obj = Get_oDev();
            var name = "AD_Merkmal_Del";
            var param = new object[2];
            param[0] = strAdDsn;
            param[1] = strMkmDSNCommaList;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                strAdDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strMkmDSNCommaList = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }
        }

        /// <summary>
        /// Argument order is address DSN, old DSN, new DSN. The target receives them by position,
        /// so swapping the last two swaps their roles.
        /// </summary>
        public void AD_Merkmal_Switch(string strAdDsn, string strMkmDsnOld, string strMkmDsnNew)
        {
            var obj = Get_oDev();
            var name = "AD_Merkmal_Switch";
            var param = new object[3];
            param[0] = strAdDsn;
            param[1] = strMkmDsnOld;
            param[2] = strMkmDsnNew;
            bool[] copyBack = { true, true, true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                strAdDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strMkmDsnOld = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            if (copyBack[2])
            {
                strMkmDsnNew = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[2]), typeof(string));
            }
        }

        /// <summary>
        /// Same two-string question shape as AKT_Merkmal_Contains, with the target's answer
        /// converted through Conversions.ToBoolean.
        /// </summary>
        public bool AD_Merkmal_Contains(string strAdDsn, string strMkmDsn)
        {
            var obj = Get_oDev();
            var name = "AD_Merkmal_Contains";
            var param = new object[2];
            param[0] = strAdDsn;
            param[1] = strMkmDsn;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strAdDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strMkmDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            return Conversions.ToBoolean(result);
        }

        /// <summary>
        /// The only wrapper with ref parameters, so the copy-back lands in the caller's variables.
        /// strTitle, strFirstName and strFamilyName go in with their current values. For each flag
        /// still true after the call, the caller's variable is overwritten with the target's value
        /// converted to string.
        /// </summary>
        public void AD_GetName(ADODB.Recordset rsAd, ref string strTitle, ref string strFirstName, ref string strFamilyName)
        {
            var obj = Get_oDev();
            var name = "AD_GetName";
            var param = new object[4];
            param[0] = rsAd;
            // C# requires the ref arguments to be assigned before the call, and those current
            // values are what the target receives in slots 1 to 3.
            param[1] = strTitle;
            param[2] = strFirstName;
            param[3] = strFamilyName;
            bool[] copyBack = { true, true, true, true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                rsAd = (ADODB.Recordset)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(ADODB.Recordset));
            }

            // If the binder clears this flag, the caller's title keeps the value it passed in.
            if (copyBack[1])
            {
                strTitle = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            if (copyBack[2])
            {
                strFirstName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[2]), typeof(string));
            }

            if (copyBack[3])
            {
                strFamilyName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[3]), typeof(string));
            }
        }

        /// <summary>
        /// Same record-plus-name layout as AD_SetName, with strSalutationShort inserted at index 1,
        /// which moves title, first name and family name to indices 2 to 4.
        /// </summary>
        public void AD_SetNameAndSalutation(ADODB.Recordset rsAd, string strSalutationShort, string strTitle, string strFirstName, string strFamilyName)
        {
            var obj = Get_oDev();
            var name = "AD_SetNameAndSalutation";
            var param = new object[5];
            param[0] = rsAd;
            param[1] = strSalutationShort;
            param[2] = strTitle;
            param[3] = strFirstName;
            param[4] = strFamilyName;
            bool[] copyBack = { true, true, true, true, true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                rsAd = (ADODB.Recordset)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(ADODB.Recordset));
            }

            if (copyBack[1])
            {
                strSalutationShort = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            if (copyBack[2])
            {
                strTitle = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[2]), typeof(string));
            }

            if (copyBack[3])
            {
                strFirstName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[3]), typeof(string));
            }

            if (copyBack[4])
            {
                strFamilyName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[4]), typeof(string));
            }
        }

        /// <summary>
        /// Sends the Recordset followed by title, first name and family name at indices 1 to 3; no
        /// salutation slot, unlike AD_SetNameAndSalutation.
        /// </summary>
        public void AD_SetName(ADODB.Recordset rsAD, string strTitle, string strFirstName, string strFamilyName)
        {
            var obj = Get_oDev();
            var name = "AD_SetName";
            var param = new object[4];
            param[0] = rsAD;
            param[1] = strTitle;
            param[2] = strFirstName;
            param[3] = strFamilyName;
            bool[] copyBack = { true, true, true, true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                rsAD = (ADODB.Recordset)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(ADODB.Recordset));
            }

            if (copyBack[1])
            {
                strTitle = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            if (copyBack[2])
            {
                strFirstName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[2]), typeof(string));
            }

            if (copyBack[3])
            {
                strFamilyName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[3]), typeof(string));
            }
        }

        /// <summary>
        /// Forwards the filter unchanged to the target's AD_Show through LateCall, discarding any
        /// return value.
        /// </summary>
        public void AD_Show(string strWhere)
        {
            var obj = Get_oDev();
            var name = "AD_Show";
            var param = new object[] { strWhere };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                strWhere = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }
        }

        /// <summary>
        /// DSN lookup cast straight to Recordset; null from the target reaches the caller as null.
        /// </summary>
        public ADODB.Recordset AD_FindByDSN(string strDsn)
        {
            var obj = Get_oDev();
            var name = "AD_FindByDSN";
            var param = new object[] { strDsn };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            return (ADODB.Recordset)result;
        }

        /// <summary>
        /// Single-argument LateCall like AD_Show, but passing a DSN instead of a filter.
        /// </summary>
        public void AD_ShowDSN(string strDsn)
        {
            var obj = Get_oDev();
            var name = "AD_ShowDSN";
            var param = new object[] { strDsn };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                strDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }
        }

        /// <summary>
        /// Sends strAdDsn then strEmskDsn and returns the target's result converted to string.
        /// </summary>
        public string AD_GetDetailsDsn(string strAdDsn, string strEmskDsn)
        {
            var obj = Get_oDev();
            var name = "AD_GetDetailsDsn";
            var param = new object[2];
            param[0] = strAdDsn;
            param[1] = strEmskDsn;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strAdDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strEmskDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// Parameterless; the target's result is cast directly to Recordset.
        /// </summary>
        public ADODB.Recordset ANF_New()
        {
            return (ADODB.Recordset)NewLateBinding.LateGet(Get_oDev(), null, "ANF_New", new object[0], null, null, null);
        }

        /// <summary>
        /// All six parameters are optional. With none given, the target still receives three empty
        /// strings, EART_KAUF (0), 0L and an empty string, because the defaults are resolved in C#
        /// and sent explicitly.
        /// </summary>
        public string ANF_Create(string strAdDsn = "", string strEmskDsn = "", string strNotiz = "", ENUM_EART enumArt = ENUM_EART.EART_KAUF, long lngAbteilung = 0L, string strManuell = "")
        {
            var obj = Get_oDev();
            var name = "ANF_Create";
            var param = new object[6];
            param[0] = strAdDsn;
            param[1] = strEmskDsn;
            param[2] = strNotiz;
            // The enum is boxed as ENUM_EART, not as a plain int; the late binder decides how it
            // matches the target's parameter.
            param[3] = enumArt;
            // lngAbteilung is boxed as a 64-bit long.
            param[4] = lngAbteilung;
            param[5] = strManuell;
            bool[] copyBack = { true, true, true, true, true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strAdDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strEmskDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            if (copyBack[2])
            {
                strNotiz = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[2]), typeof(string));
            }

            if (copyBack[3])
            {
                // Copy-back converts the slot to ENUM_EART with Conversions.ChangeType, so the
                // target's integer is mapped onto the enum by value.
                enumArt = (ENUM_EART)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[3]), typeof(ENUM_EART));
            }

            if (copyBack[4])
            {
                lngAbteilung = (long)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[4]), typeof(long));
            }

            if (copyBack[5])
            {
                strManuell = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[5]), typeof(string));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// strAcl defaults to an empty string that is still sent; argument order is inquiry DSN,
        /// field-type DSN, option DSN, ACL.
        /// </summary>
        public void ANF_Detail_SetOptionDsn(string strAnfDsn, string strFldArtDsn, string strOpDsn, string strAcl = "")
        {
            var obj = Get_oDev();
            var name = "ANF_Detail_SetOptionDsn";
            var param = new object[4];
            param[0] = strAnfDsn;
            param[1] = strFldArtDsn;
            param[2] = strOpDsn;
            param[3] = strAcl;
            bool[] copyBack = { true, true, true, true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                strAnfDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strFldArtDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            if (copyBack[2])
            {
                strOpDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[2]), typeof(string));
            }

            if (copyBack[3])
            {
                strAcl = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[3]), typeof(string));
            }
        }

        /// <summary>
        /// Like AKT_Detail_Set, this bypasses Get_oDev and calls oDevBase.Det_SetValue, here with
        /// TableInquiry as the table argument.
        /// </summary>
        public void ANF_Detail_Set(string strAnfDsn, string strFldartDsn, string strValue, string strAcl = "", string strLinkDsn = "")
        {
            oApplication.oDevBase.Det_SetValue(TableInquiry, strAnfDsn, strFldartDsn, strValue, strAcl, strLinkDsn);
        }

        /// <summary>
        /// Sends inquiry DSN then field-type DSN; the result comes back through
        /// Conversions.ToString.
        /// </summary>
        public string ANF_Detail_Get(string strAnfDsn, string strFldartDsn)
        {
            var obj = Get_oDev();
            var name = "ANF_Detail_Get";
            var param = new object[2];
            param[0] = strAnfDsn;
            param[1] = strFldartDsn;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strAnfDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strFldartDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// DSN lookup cast straight to Recordset.
        /// </summary>
        public ADODB.Recordset ANF_FindByDSN(string strDSN)
        {
            var obj = Get_oDev();
            var name = "ANF_FindByDSN";
            var param = new object[] { strDSN };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strDSN = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            return (ADODB.Recordset)result;
        }

        /// <summary>
        /// The comma list passes through as one string; void LateCall with no result.
        /// </summary>
        public void ANF_Merkmal_Add(string strAnfDsn, string strMkmDSNCommaList)
        {
            var obj = Get_oDev();
            var name = "ANF_Merkmal_Add";
            var param = new object[2];
            param[0] = strAnfDsn;
            param[1] = strMkmDSNCommaList;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                strAnfDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strMkmDSNCommaList = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }
        }

        /// <summary>
        /// Mirror of ANF_Merkmal_Add with the same argument order, invoking ANF_Merkmal_Del.
        /// </summary>
        public void ANF_Merkmal_Del(string strAnfDsn, string strMkmDSNCommaList)
        {
            var obj = Get_oDev();
            var name = "ANF_Merkmal_Del";
            var param = new object[2];
            param[0] = strAnfDsn;
            param[1] = strMkmDSNCommaList;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                strAnfDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strMkmDSNCommaList = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }
        }

        /// <summary>
        /// Same positional order as AD_Merkmal_Switch: record DSN, old DSN, new DSN.
        /// </summary>
        public void ANF_Merkmal_Switch(string strAnfDsn, string strMkmDsnOld, string strMkmDsnNew)
        {
            var obj = Get_oDev();
            var name = "ANF_Merkmal_Switch";
            var param = new object[3];
            param[0] = strAnfDsn;
            param[1] = strMkmDsnOld;
            param[2] = strMkmDsnNew;
            bool[] copyBack = { true, true, true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                strAnfDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strMkmDsnOld = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            if (copyBack[2])
            {
                strMkmDsnNew = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[2]), typeof(string));
            }
        }

        /// <summary>
        /// Single-argument LateCall that forwards the DSN and drops any return value.
        /// </summary>
        public void ANF_ShowDSN(string strDsn)
        {
            var obj = Get_oDev();
            var name = "ANF_ShowDSN";
            var param = new object[] { strDsn };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                strDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }
        }

        /// <summary>
        /// Parameterless; the result is cast to Recordset.
        /// </summary>
        public ADODB.Recordset Details_New()
        {
            return (ADODB.Recordset)NewLateBinding.LateGet(Get_oDev(), null, "Details_New", new object[0], null, null, null);
        }

        /// <summary>
        /// The empty default for strOrderBy is still sent as a second argument.
        /// </summary>
        public ADODB.Recordset Details_Find(string strWhere, string strOrderBy = "")
        {
            var obj = Get_oDev();
            var name = "Details_Find";
            var param = new object[] { strWhere, strOrderBy };
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strWhere = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strOrderBy = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            return (ADODB.Recordset)result;
        }

        /// <summary>
        /// Same two arguments as Details_Find but returns one DSN string instead of a Recordset.
        /// </summary>
        public string Details_FindDSN(string strWhere, string strOrderBy = "")
        {
            var obj = Get_oDev();
            var name = "Details_FindDSN";
            var param = new object[] { strWhere, strOrderBy };
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strWhere = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strOrderBy = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// DSN lookup with the same direct Recordset cast as the other FindByDSN wrappers.
        /// </summary>
        public ADODB.Recordset Details_FindByDSN(string strDSN)
        {
            var obj = Get_oDev();
            var name = "Details_FindByDSN";
            var param = new object[] { strDSN };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strDSN = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            return (ADODB.Recordset)result;
        }

        /// <summary>
        /// Forwards the DSN through LateCall and ignores any return value.
        /// </summary>
        public void Details_ShowDSN(string strDsn)
        {
            var obj = Get_oDev();
            var name = "Details_ShowDSN";
            var param = new object[] { strDsn };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                strDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }
        }

        /// <summary>
        /// strOberbegriff and strNotiz default to empty strings that are still sent, so the target
        /// always receives four arguments.
        /// </summary>
        public string Details_Create(string strAdDsn, string strEmskDsn, string strOberbegriff = "", string strNotiz = "")
        {
            var obj = Get_oDev();
            var name = "Details_Create";
            var param = new object[4];
            param[0] = strAdDsn;
            param[1] = strEmskDsn;
            param[2] = strOberbegriff;
            param[3] = strNotiz;
            bool[] copyBack = { true, true, true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strAdDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strEmskDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            if (copyBack[2])
            {
                strOberbegriff = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[2]), typeof(string));
            }

            if (copyBack[3])
            {
                strNotiz = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[3]), typeof(string));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// Passes the caller's Recordset object to the target's Details_Update; no result comes
        /// back.
        /// </summary>
        public void Details_Update(ADODB.Recordset rsDetail)
        {
            var obj = Get_oDev();
            var name = "Details_Update";
            var param = new object[] { rsDetail };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                rsDetail = (ADODB.Recordset)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(ADODB.Recordset));
            }
        }

        /// <summary>
        /// Returns a string rather than the boolean the *_DeleteByDsn wrappers return, so it uses
        /// LateGet to get that value back.
        /// </summary>
        public string Details_Del(string strDetailsDsn, string strFldArtDsn)
        {
            var obj = Get_oDev();
            var name = "Details_Del";
            var param = new object[2];
            param[0] = strDetailsDsn;
            param[1] = strFldArtDsn;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strDetailsDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strFldArtDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// Sends details DSN then field-type DSN and returns the result as a string.
        /// </summary>
        public string Details_Get(string strDetailsDsn, string strFldArtDsn)
        {
            var obj = Get_oDev();
            var name = "Details_Get";
            var param = new object[2];
            param[0] = strDetailsDsn;
            param[1] = strFldArtDsn;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strDetailsDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strFldArtDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// Same argument layout as Details_Get, invoking Details_GetOptionDsn instead.
        /// </summary>
        public string Details_GetOptionDsn(string strDetailsDsn, string strFldArtDsn)
        {
            var obj = Get_oDev();
            var name = "Details_GetOptionDsn";
            var param = new object[2];
            param[0] = strDetailsDsn;
            param[1] = strFldArtDsn;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strDetailsDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strFldArtDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// Bypasses Get_oDev and calls oDevBase.Det_SetValue with TableDetail, passing the optional
        /// ACL and link DSN through unchanged.
        /// </summary>
        public void Details_Set(string strDetailsDsn, string strFldArtDsn, string strValue, string strAcl = "", string strLinkDsn = "")
        {
            oApplication.oDevBase.Det_SetValue(TableDetail, strDetailsDsn, strFldArtDsn, strValue, strAcl, strLinkDsn);
        }

        /// <summary>
        /// strAcl defaults to empty here, whereas AKT_Detail_SetOptionDSN and
        /// OBJ_Detail_SetOptionDSN require it.
        /// </summary>
        public void Details_SetOptionDsn(string strDetailsDsn, string strFldArtDsn, string strOpDsn, string strAcl = "")
        {
            var obj = Get_oDev();
            var name = "Details_SetOptionDsn";
            var param = new object[4];
            param[0] = strDetailsDsn;
            param[1] = strFldArtDsn;
            param[2] = strOpDsn;
            param[3] = strAcl;
            bool[] copyBack = { true, true, true, true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                strDetailsDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strFldArtDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            if (copyBack[2])
            {
                strOpDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[2]), typeof(string));
            }

            if (copyBack[3])
            {
                strAcl = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[3]), typeof(string));
            }
        }

        /// <summary>
        /// The comma list is forwarded as one string; void LateCall.
        /// </summary>
        public void Details_Merkmal_Add(string strDetailsDsn, string strMkmDSNCommaList)
        {
            var obj = Get_oDev();
            var name = "Details_Merkmal_Add";
            var param = new object[2];
            param[0] = strDetailsDsn;
            param[1] = strMkmDSNCommaList;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                strDetailsDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strMkmDSNCommaList = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }
        }

        /// <summary>
        /// Mirror of Details_Merkmal_Add with the same argument order, invoking
        /// Details_Merkmal_Del.
        /// </summary>
        public void Details_Merkmal_Del(string strDetailsDsn, string strMkmDSNCommaList)
        {
            var obj = Get_oDev();
            var name = "Details_Merkmal_Del";
            var param = new object[2];
            param[0] = strDetailsDsn;
            param[1] = strMkmDSNCommaList;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                strDetailsDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strMkmDSNCommaList = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }
        }

        /// <summary>
        /// Bypasses Get_oDev and calls oDevBase.Det_SetValue with TableEstate as the table
        /// argument.
        /// </summary>
        public void OBJ_Detail_Set(string strobjDsn, string strFldartDsn, string strValue, string strAcl = "", string strLinkDsn = "")
        {
            oApplication.oDevBase.Det_SetValue(TableEstate, strobjDsn, strFldartDsn, strValue, strAcl, strLinkDsn);
        }

        /// <summary>
        /// intIndex is a long despite its prefix and is boxed as Int64. The record is passed as a
        /// Recordset object and the source file name as a plain string.
        /// </summary>
        public void OBJ_Bild_Set(ADODB.Recordset rsOBJ, string strSourceFileName, long intIndex, string strBezeichnung)
        {
            var obj = Get_oDev();
            var name = "OBJ_Bild_Set";
            var param = new object[4];
            param[0] = rsOBJ;
            param[1] = strSourceFileName;
            // Slot order is Recordset, file name, index, label; the target binds them
            // positionally.
            param[2] = intIndex;
            param[3] = strBezeichnung;
            bool[] copyBack = { true, true, true, true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                rsOBJ = (ADODB.Recordset)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(ADODB.Recordset));
            }

            if (copyBack[1])
            {
                strSourceFileName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            if (copyBack[2])
            {
                intIndex = (long)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[2]), typeof(long));
            }

            if (copyBack[3])
            {
                strBezeichnung = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[3]), typeof(string));
            }
        }

        /// <summary>
        /// Returns the raw late-bound object without conversion, so the caller decides what type
        /// the picture data has.
        /// </summary>
        public object OBJ_Bild_Get(ADODB.Recordset rsOBJ, long intIndex)
        {
            var obj = Get_oDev();
            var name = "OBJ_Bild_Get";
            var param = new object[2];
            param[0] = rsOBJ;
            param[1] = intIndex;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                rsOBJ = (ADODB.Recordset)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(ADODB.Recordset));
            }

            if (copyBack[1])
            {
                intIndex = (long)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(long));
                // Both exits return the same unconverted result; this early return only ends the
                // method after the last read-back.
                return result;
            }

            return result;
        }

        /// <summary>
        /// Sends Recordset, index, label and extension in that order and returns the target's
        /// result converted to string.
        /// </summary>
        public string OBJ_Bild_MakeFileName(ADODB.Recordset rsOBJ, long intIndex, string strBezeichnung, string strFileExt)
        {
            var obj = Get_oDev();
            var name = "OBJ_Bild_MakeFileName";
            var param = new object[4];
            param[0] = rsOBJ;
            param[1] = intIndex;
            param[2] = strBezeichnung;
            param[3] = strFileExt;
            bool[] copyBack = { true, true, true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                rsOBJ = (ADODB.Recordset)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(ADODB.Recordset));
            }

            if (copyBack[1])
            {
                intIndex = (long)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(long));
            }

            if (copyBack[2])
            {
                strBezeichnung = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[2]), typeof(string));
            }

            if (copyBack[3])
            {
                strFileExt = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[3]), typeof(string));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// Goes through the late-bound object and requires all four strings, including strACL,
        /// unlike OBJ_Detail_Set.
        /// </summary>
        public void OBJ_Detail_SetOptionDSN(string strObjDsn, string strFldartDsn, string strFldartOpDsn, string strACL)
        {
            var obj = Get_oDev();
            var name = "OBJ_Detail_SetOptionDSN";
            var param = new object[4];
            param[0] = strObjDsn;
            param[1] = strFldartDsn;
            param[2] = strFldartOpDsn;
            param[3] = strACL;
            bool[] copyBack = { true, true, true, true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                strObjDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strFldartDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            if (copyBack[2])
            {
                strFldartOpDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[2]), typeof(string));
            }

            if (copyBack[3])
            {
                strACL = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[3]), typeof(string));
            }
        }

        /// <summary>
        /// Sends object DSN then field-type DSN and returns the target's result as a string.
        /// </summary>
        public string OBJ_Detail_GetOptionDSN(string strObjDsn, string strFldartDsn)
        {
            var obj = Get_oDev();
            var name = "OBJ_Detail_GetOptionDSN";
            var param = new object[2];
            param[0] = strObjDsn;
            param[1] = strFldartDsn;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strObjDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strFldartDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// Same argument layout as OBJ_Detail_GetOptionDSN but invokes OBJ_Detail_Get.
        /// </summary>
        public string OBJ_Detail_Get(string strobjDsn, string strFldartDsn)
        {
            var obj = Get_oDev();
            var name = "OBJ_Detail_Get";
            var param = new object[2];
            param[0] = strobjDsn;
            param[1] = strFldartDsn;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strobjDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strFldartDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// Uses LateGet and returns the raw object, whereas AKT_Detail_Delete uses LateCall and
        /// returns nothing.
        /// </summary>
        public object OBJ_Detail_Delete(string strObjDsn, string strFldArtDsn)
        {
            var obj = Get_oDev();
            var name = "OBJ_Detail_Delete";
            var param = new object[2];
            param[0] = strObjDsn;
            param[1] = strFldArtDsn;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strObjDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strFldArtDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
                // Both paths return the same object; the early return adds no handling of its own.
                return result;
            }

            return result;
        }

        /// <summary>
        /// DSN lookup cast directly to Recordset.
        /// </summary>
        public ADODB.Recordset OBJ_FindByDSN(string strDSN)
        {
            var obj = Get_oDev();
            var name = "OBJ_FindByDSN";
            var param = new object[] { strDSN };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strDSN = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            return (ADODB.Recordset)result;
        }

        /// <summary>
        /// Takes only a filter; unlike AKT_Find and AD_Find, no order argument is sent.
        /// </summary>
        public ADODB.Recordset OBJ_Find(string strWhere)
        {
            var obj = Get_oDev();
            var name = "OBJ_Find";
            var param = new object[] { strWhere };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strWhere = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            return (ADODB.Recordset)result;
        }

        /// <summary>
        /// Forwards the DSN through LateCall and drops any return value.
        /// </summary>
        public void OBJ_ShowDSN(string strDsn)
        {
            var obj = Get_oDev();
            var name = "OBJ_ShowDSN";
            var param = new object[] { strDsn };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                strDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }
        }

        /// <summary>
        /// Forwards the filter unchanged through LateCall, with no checking in this wrapper.
        /// </summary>
        public void OBJ_Show(string strWhere)
        {
            var obj = Get_oDev();
            var name = "OBJ_Show";
            var param = new object[] { strWhere };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                strWhere = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }
        }

        /// <summary>
        /// Seven optional parameters. intEnum is boxed as int and intAbteilung as long, and each
        /// default is sent explicitly rather than omitted.
        /// </summary>
        public string OBJ_Create(string strIntern = "", int intEnum = 0, string strEmskDsn = "", string strAnbieterAdDsn = "", string strAuftragsende = "", string strNotiz = "", long intAbteilung = 0L)
        {
            var obj = Get_oDev();
            var name = "OBJ_Create";
            var param = new object[7];
            param[0] = strIntern;
            // The integer is boxed as Int32 and sent as is; no mapping to any enum happens here.
            param[1] = intEnum;
            param[2] = strEmskDsn;
            param[3] = strAnbieterAdDsn;
            param[4] = strAuftragsende;
            param[5] = strNotiz;
            param[6] = intAbteilung;
            bool[] copyBack = { true, true, true, true, true, true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strIntern = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                intEnum = (int)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(int));
            }

            if (copyBack[2])
            {
                strEmskDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[2]), typeof(string));
            }

            if (copyBack[3])
            {
                strAnbieterAdDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[3]), typeof(string));
            }

            if (copyBack[4])
            {
                strAuftragsende = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[4]), typeof(string));
            }

            if (copyBack[5])
            {
                strNotiz = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[5]), typeof(string));
            }

            if (copyBack[6])
            {
                intAbteilung = (long)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[6]), typeof(long));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// Parameterless; the result is cast to Recordset.
        /// </summary>
        public ADODB.Recordset OBJ_New()
        {
            return (ADODB.Recordset)NewLateBinding.LateGet(Get_oDev(), null, "OBJ_New", new object[0], null, null, null);
        }

        /// <summary>
        /// Passes the caller's Recordset reference to the target's OBJ_Update; no result comes
        /// back.
        /// </summary>
        public void OBJ_Update(ADODB.Recordset rsObj)
        {
            var obj = Get_oDev();
            var name = "OBJ_Update";
            var param = new object[] { rsObj };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                rsObj = (ADODB.Recordset)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(ADODB.Recordset));
            }
        }

        /// <summary>
        /// Sends the DSN and converts the answer with Conversions.ToBoolean.
        /// </summary>
        public bool OBJ_DeleteByDsn(string strDsn)
        {
            var obj = Get_oDev();
            var name = "OBJ_DeleteByDsn";
            var param = new object[] { strDsn };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            return Conversions.ToBoolean(result);
        }

        /// <summary>
        /// Comma list forwarded as one string through a void LateCall.
        /// </summary>
        public void OBJ_Merkmal_Add(string strObjDsn, string strMkmDSNCommaList)
        {
            var obj = Get_oDev();
            var name = "OBJ_Merkmal_Add";
            var param = new object[2];
            param[0] = strObjDsn;
            param[1] = strMkmDSNCommaList;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                strObjDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strMkmDSNCommaList = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }
        }

        /// <summary>
        /// Mirror of OBJ_Merkmal_Add with the same argument order, invoking OBJ_Merkmal_Del.
        /// </summary>
        public void OBJ_Merkmal_Del(string strObjDsn, string strMkmDSNCommaList)
        {
            var obj = Get_oDev();
            var name = "OBJ_Merkmal_Del";
            var param = new object[2];
            param[0] = strObjDsn;
            param[1] = strMkmDSNCommaList;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                strObjDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strMkmDSNCommaList = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }
        }

        /// <summary>
        /// Converts the target's answer through Conversions.ToBoolean, so a numeric 0 gives false.
        /// </summary>
        public bool OBJ_Merkmal_Contains(string strObjDsn, string strMkmDSN)
        {
            var obj = Get_oDev();
            var name = "OBJ_Merkmal_Contains";
            var param = new object[2];
            param[0] = strObjDsn;
            param[1] = strMkmDSN;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strObjDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strMkmDSN = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            return Conversions.ToBoolean(result);
        }

        /// <summary>
        /// Positional order is object DSN, old DSN, new DSN, matching the other *_Merkmal_Switch
        /// wrappers.
        /// </summary>
        public void OBJ_Merkmal_Switch(string strObjDsn, string strMkmDsnOld, string strMkmDsnNew)
        {
            var obj = Get_oDev();
            var name = "OBJ_Merkmal_Switch";
            var param = new object[3];
            param[0] = strObjDsn;
            param[1] = strMkmDsnOld;
            param[2] = strMkmDsnNew;
            bool[] copyBack = { true, true, true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                strObjDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strMkmDsnOld = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            if (copyBack[2])
            {
                strMkmDsnNew = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[2]), typeof(string));
            }
        }

        /// <summary>
        /// Sends the name string and returns the target's DSN as a string.
        /// </summary>
        public string FldArt_FindDsnByName(string strFldartKuerzel)
        {
            var obj = Get_oDev();
            var name = "FldArt_FindDsnByName";
            var param = new object[] { strFldartKuerzel };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strFldartKuerzel = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// Reverse lookup: sends a DSN and returns the target's name converted to string.
        /// </summary>
        public string FldArt_NameByDSN(string strDsn)
        {
            var obj = Get_oDev();
            var name = "FldArt_NameByDSN";
            var param = new object[] { strDsn };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// Passes the field-type record as a Recordset and maps the target's numeric answer onto
        /// ENUM_FLDARTTYP.
        /// </summary>
        public ENUM_FLDARTTYP FldArt_GetTyp(ADODB.Recordset rsFldArt)
        {
            var obj = Get_oDev();
            var name = "FldArt_GetTyp";
            var param = new object[] { rsFldArt };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                rsFldArt = (ADODB.Recordset)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(ADODB.Recordset));
            }

            // Conversions.ToInteger runs first, then an unchecked cast. A result of 3 becomes
            // FLDARTTYP_TEXT and 10 becomes FLDARTTYP_PROJEKTE, while 8 becomes an enum value with
            // no name.
            return (ENUM_FLDARTTYP)Conversions.ToInteger(result);
        }

        /// <summary>
        /// Nine optional parameters, with FldArtTyp defaulting to FLDARTTYP_TEXT (3); every default
        /// is sent explicitly.
        /// </summary>
        public string FldArt_Create(string strFldArtKuerzel = "", ENUM_FLDARTTYP FldArtTyp = ENUM_FLDARTTYP.FLDARTTYP_TEXT, string strSortierung = "", string strPlausibilitaet = "", string strFormat = "", string strNotiz = "", string strTableCommaList = "", string strIntern = "", string strGruppen = "")
        {
            var obj = Get_oDev();
            // The late-bound name is spelled Fldart_Create, in a different case from this method's
            // name; VB late binding matches member names without regard to case.
            var name = "Fldart_Create";
            var param = new object[9];
            param[0] = strFldArtKuerzel;
            // The enum is boxed with its ENUM_FLDARTTYP type; the late binder handles matching it
            // to the target parameter.
            param[1] = FldArtTyp;
            param[2] = strSortierung;
            param[3] = strPlausibilitaet;
            param[4] = strFormat;
            param[5] = strNotiz;
            param[6] = strTableCommaList;
            param[7] = strIntern;
            param[8] = strGruppen;
            bool[] copyBack = { true, true, true, true, true, true, true, true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strFldArtKuerzel = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                FldArtTyp = (ENUM_FLDARTTYP)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(ENUM_FLDARTTYP));
            }

            if (copyBack[2])
            {
                strSortierung = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[2]), typeof(string));
            }

            if (copyBack[3])
            {
                strPlausibilitaet = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[3]), typeof(string));
            }

            if (copyBack[4])
            {
                strFormat = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[4]), typeof(string));
            }

            if (copyBack[5])
            {
                strNotiz = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[5]), typeof(string));
            }

            if (copyBack[6])
            {
                strTableCommaList = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[6]), typeof(string));
            }

            if (copyBack[7])
            {
                strIntern = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[7]), typeof(string));
            }

            if (copyBack[8])
            {
                strGruppen = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[8]), typeof(string));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// Sends the short name and casts the target's result directly to Recordset.
        /// </summary>
        public ADODB.Recordset FldArt_FindByName(string strFldArtKuerzel)
        {
            var obj = Get_oDev();
            var name = "FldArt_FindByName";
            var param = new object[] { strFldArtKuerzel };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strFldArtKuerzel = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            return (ADODB.Recordset)result;
        }

        /// <summary>
        /// Order parameter spelled strOderBy; its empty default is still sent.
        /// </summary>
        public ADODB.Recordset FldArt_Find(string strWhere, string strOderBy = "")
        {
            var obj = Get_oDev();
            var name = "FldArt_Find";
            var param = new object[] { strWhere, strOderBy };
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strWhere = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strOderBy = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            return (ADODB.Recordset)result;
        }

        /// <summary>
        /// Sends a DSN and returns the target's name converted to string.
        /// </summary>
        public string FldArtOp_NameByDSN(string strDsn)
        {
            var obj = Get_oDev();
            var name = "FldArtOp_NameByDSN";
            var param = new object[] { strDsn };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// strBezeichnung comes first and the field-type DSN second, the reverse of
        /// FldArtOp_FindDsnByName, which takes the field-type DSN first. strWert and strKurz
        /// default to empty strings that are still sent.
        /// </summary>
        public string FldArtOp_Create(string strBezeichnung, string strFldArtDsn, string strWert = "", string strKurz = "")
        {
            var obj = Get_oDev();
            var name = "FldArtOp_Create";
            var param = new object[4];
            param[0] = strBezeichnung;
            param[1] = strFldArtDsn;
            param[2] = strWert;
            param[3] = strKurz;
            bool[] copyBack = { true, true, true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strBezeichnung = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strFldArtDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            if (copyBack[2])
            {
                strWert = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[2]), typeof(string));
            }

            if (copyBack[3])
            {
                strKurz = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[3]), typeof(string));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// Neither argument has a default, so callers must pass both filter and order.
        /// </summary>
        public string FldArtOp_FindDSN(string strWhere, string strOderBy)
        {
            var obj = Get_oDev();
            var name = "FldArtOp_FindDSN";
            var param = new object[2];
            param[0] = strWhere;
            param[1] = strOderBy;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strWhere = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strOderBy = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// Field-type DSN goes first and the label second, the reverse of the order FldArtOp_Create
        /// uses.
        /// </summary>
        public string FldArtOp_FindDsnByName(string strFldArtDsn, string strFldArtOpBezeichnung)
        {
            var obj = Get_oDev();
            var name = "FldArtOp_FindDsnByName";
            var param = new object[2];
            param[0] = strFldArtDsn;
            param[1] = strFldArtOpBezeichnung;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strFldArtDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strFldArtOpBezeichnung = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// All five parameters are optional, with enumEART defaulting to EART_KAUF (0); the
        /// defaults are sent explicitly.
        /// </summary>
        public string EMSK_Create(string strEmskName = "", ENUM_EART enumEART = ENUM_EART.EART_KAUF, string strNotiz = "", string strTableCommaList = "", string strGruppen = "")
        {
            var obj = Get_oDev();
            var name = "EMSK_Create";
            var param = new object[5];
            param[0] = strEmskName;
            // The enum is boxed as ENUM_EART, the same as in ANF_Create.
            param[1] = enumEART;
            param[2] = strNotiz;
            param[3] = strTableCommaList;
            param[4] = strGruppen;
            bool[] copyBack = { true, true, true, true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strEmskName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                enumEART = (ENUM_EART)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(ENUM_EART));
            }

            if (copyBack[2])
            {
                strNotiz = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[2]), typeof(string));
            }

            if (copyBack[3])
            {
                strTableCommaList = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[3]), typeof(string));
            }

            if (copyBack[4])
            {
                strGruppen = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[4]), typeof(string));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// Sends the name and returns the target's DSN as a string.
        /// </summary>
        public string EMSK_FindDsnByName(string strEmskName)
        {
            var obj = Get_oDev();
            var name = "EMSK_FindDsnByName";
            var param = new object[] { strEmskName };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strEmskName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// blnPflichtfeld defaults to false and intBackColor to 0L. Both are always boxed and sent,
        /// so the target's own defaults for these positions never apply.
        /// </summary>
        public bool EMSK_AddFldArt(string strEmskDsn, string strFldArtDsn, bool blnPflichtfeld = false, long intBackColor = 0L, string strDefaultACL = "", string strFldArtOp_Filter = "")
        {
            var obj = Get_oDev();
            // The late-bound name is spelled EMSK_AddFldart, differing in case from this method;
            // VB late binding matches names without regard to case.
            var name = "EMSK_AddFldart";
            var param = new object[6];
            param[0] = strEmskDsn;
            param[1] = strFldArtDsn;
            param[2] = blnPflichtfeld;
            // intBackColor is boxed as a 64-bit long, whatever integer width the target declares.
            param[3] = intBackColor;
            param[4] = strDefaultACL;
            param[5] = strFldArtOp_Filter;
            bool[] copyBack = { true, true, true, true, true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strEmskDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strFldArtDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            if (copyBack[2])
            {
                blnPflichtfeld = (bool)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[2]), typeof(bool));
            }

            if (copyBack[3])
            {
                intBackColor = (long)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[3]), typeof(long));
            }

            if (copyBack[4])
            {
                strDefaultACL = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[4]), typeof(string));
            }

            if (copyBack[5])
            {
                strFldArtOp_Filter = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[5]), typeof(string));
            }

            return Conversions.ToBoolean(result);
        }

        /// <summary>
        /// Sends the name and casts the result directly to Recordset.
        /// </summary>
        public ADODB.Recordset EMSK_FindByName(string strEmskName)
        {
            var obj = Get_oDev();
            var name = "EMSK_FindByName";
            var param = new object[] { strEmskName };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strEmskName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            return (ADODB.Recordset)result;
        }

        /// <summary>
        /// Passes the caller's Recordset reference to the target's EMSK_Update; no result comes
        /// back.
        /// </summary>
        public void EMSK_Update(ADODB.Recordset rsEMSK)
        {
            var obj = Get_oDev();
            var name = "EMSK_Update";
            var param = new object[] { rsEMSK };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                rsEMSK = (ADODB.Recordset)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(ADODB.Recordset));
            }
        }

        /// <summary>
        /// DSN lookup cast to Recordset.
        /// </summary>
        public ADODB.Recordset EMSK_FindByDSN(string strDsn)
        {
            var obj = Get_oDev();
            var name = "EMSK_FindByDSN";
            var param = new object[] { strDsn };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            return (ADODB.Recordset)result;
        }

        /// <summary>
        /// Returns the target's answer through Conversions.ToBoolean.
        /// </summary>
        public bool EMSK_ContainsFldArt(string strEmskDsn, string strFldArtDsn)
        {
            var obj = Get_oDev();
            // Spelled EMSK_ContainsFldart for the binder, in a different case from this method's
            // name.
            var name = "EMSK_ContainsFldart";
            var param = new object[2];
            param[0] = strEmskDsn;
            param[1] = strFldArtDsn;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strEmskDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strFldArtDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            return Conversions.ToBoolean(result);
        }

        /// <summary>
        /// Same two DSNs as EMSK_ContainsFldArt, returned here as a string rather than a boolean.
        /// </summary>
        public string EMSK_GetDefaultACL(string strEmskDsn, string strFldArtDsn)
        {
            var obj = Get_oDev();
            var name = "EMSK_GetDefaultACL";
            var param = new object[2];
            param[0] = strEmskDsn;
            param[1] = strFldArtDsn;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strEmskDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strFldArtDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// No defaults, so callers pass all six strings, including strRootProjekteDsn in slot 5;
        /// the result is returned as a string.
        /// </summary>
        public string PROJEKTE_Create(string strBezeichnung, string strNotiz, string strStichwort, string strStichwort2, string strEMSKDsn, string strRootProjekteDsn)
        {
            var obj = Get_oDev();
            var name = "PROJEKTE_Create";
            var param = new object[6];
            param[0] = strBezeichnung;
            param[1] = strNotiz;
            param[2] = strStichwort;
            param[3] = strStichwort2;
            param[4] = strEMSKDsn;
            param[5] = strRootProjekteDsn;
            bool[] copyBack = { true, true, true, true, true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strBezeichnung = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strNotiz = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            if (copyBack[2])
            {
                strStichwort = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[2]), typeof(string));
            }

            if (copyBack[3])
            {
                strStichwort2 = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[3]), typeof(string));
            }

            if (copyBack[4])
            {
                strEMSKDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[4]), typeof(string));
            }

            if (copyBack[5])
            {
                strRootProjekteDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[5]), typeof(string));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// The empty default for strOrderBy is still sent as a second argument.
        /// </summary>
        public string PROJEKTE_FindDSN(string strWhere, string strOrderBy = "")
        {
            var obj = Get_oDev();
            var name = "PROJEKTE_FindDSN";
            var param = new object[] { strWhere, strOrderBy };
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strWhere = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strOrderBy = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// Unlike the other *_Merkmal_Add wrappers, which use LateCall and return nothing, this one
        /// uses LateGet and hands back the target's result as an untyped object.
        /// </summary>
        public object PROJEKTE_Merkmal_Add(string strProjekteDsn, string strMkmDsnCommaList)
        {
            var obj = Get_oDev();
            var name = "PROJEKTE_Merkmal_Add";
            var param = new object[2];
            param[0] = strProjekteDsn;
            param[1] = strMkmDsnCommaList;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strProjekteDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strMkmDsnCommaList = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
                // Both exits return the same object; the early return only follows the last
                // read-back.
                return result;
            }

            return result;
        }

        /// <summary>
        /// Mirror of PROJEKTE_Merkmal_Add, also using LateGet and returning the raw object.
        /// </summary>
        public object PROJEKTE_Merkmal_Del(string strProjekteDsn, string strMkmDsnCommaList)
        {
            var obj = Get_oDev();
            var name = "PROJEKTE_Merkmal_Del";
            var param = new object[2];
            param[0] = strProjekteDsn;
            param[1] = strMkmDsnCommaList;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strProjekteDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strMkmDsnCommaList = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
                return result;
            }

            return result;
        }

        /// <summary>
        /// Forwards the DSN through LateCall, discarding any return value.
        /// </summary>
        public void PROJEKTE_ShowDSN(string strDsn)
        {
            var obj = Get_oDev();
            var name = "PROJEKTE_ShowDSN";
            var param = new object[] { strDsn };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                strDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }
        }

        /// <summary>
        /// Sends project DSN then field-type DSN and returns the result as a string.
        /// </summary>
        public string PROJEKTE_Detail_Get(string strProjekteDsn, string strFldArtDsn)
        {
            var obj = Get_oDev();
            var name = "PROJEKTE_Detail_Get";
            var param = new object[2];
            param[0] = strProjekteDsn;
            param[1] = strFldArtDsn;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strProjekteDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strFldArtDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// Bypasses Get_oDev and calls oDevBase.Det_SetValue with TableProject as the table
        /// argument.
        /// </summary>
        public void PROJEKTE_Detail_Set(string strProjekteDsn, string strFldartDsn, string strValue, string strAcl = "", string strLinkDsn = "")
        {
            oApplication.oDevBase.Det_SetValue(TableProject, strProjekteDsn, strFldartDsn, strValue, strAcl, strLinkDsn);
        }

        /// <summary>
        /// strAcl defaults to an empty string that is still sent, matching ANF_Detail_SetOptionDsn
        /// and Details_SetOptionDsn.
        /// </summary>
        public void PROJEKTE_Detail_SetOptionDsn(string strProjekteDsn, string strFldArtDsn, string strOpDsn, string strAcl = "")
        {
            var obj = Get_oDev();
            var name = "PROJEKTE_Detail_SetOptionDsn";
            var param = new object[4];
            param[0] = strProjekteDsn;
            param[1] = strFldArtDsn;
            param[2] = strOpDsn;
            param[3] = strAcl;
            bool[] copyBack = { true, true, true, true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                strProjekteDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strFldArtDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            if (copyBack[2])
            {
                strOpDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[2]), typeof(string));
            }

            if (copyBack[3])
            {
                strAcl = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[3]), typeof(string));
            }
        }

        /// <summary>
        /// Comma list forwarded as one string through a void LateCall.
        /// </summary>
        public void VERTRAEGE_Merkmal_Add(string strVertraegeDsn, string strMkmDSNCommaList)
        {
            var obj = Get_oDev();
            var name = "VERTRAEGE_Merkmal_Add";
            var param = new object[2];
            param[0] = strVertraegeDsn;
            param[1] = strMkmDSNCommaList;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                strVertraegeDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strMkmDSNCommaList = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }
        }

        /// <summary>
        /// Mirror of VERTRAEGE_Merkmal_Add with the same argument order, invoking
        /// VERTRAEGE_Merkmal_Del.
        /// </summary>
        public void VERTRAEGE_Merkmal_Del(string strVertraegeDsn, string strMkmDSNCommaList)
        {
            var obj = Get_oDev();
            var name = "VERTRAEGE_Merkmal_Del";
            var param = new object[2];
            param[0] = strVertraegeDsn;
            param[1] = strMkmDSNCommaList;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                strVertraegeDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strMkmDSNCommaList = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }
        }

        /// <summary>
        /// Same two-string shape as the other *_Merkmal_Add wrappers, invoking AKTEN_Merkmal_Add
        /// with no result.
        /// </summary>
        public void AKTEN_Merkmal_Add(string strAktenDsn, string strMkmDSNCommaList)
        {
            var obj = Get_oDev();
            var name = "AKTEN_Merkmal_Add";
            var param = new object[2];
            param[0] = strAktenDsn;
            param[1] = strMkmDSNCommaList;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                strAktenDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strMkmDSNCommaList = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }
        }

        /// <summary>
        /// Mirror of AKTEN_Merkmal_Add with the same argument order, invoking AKTEN_Merkmal_Del.
        /// </summary>
        public void AKTEN_Merkmal_Del(string strAktenDsn, string strMkmDSNCommaList)
        {
            var obj = Get_oDev();
            var name = "AKTEN_Merkmal_Del";
            var param = new object[2];
            param[0] = strAktenDsn;
            param[1] = strMkmDSNCommaList;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                strAktenDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strMkmDSNCommaList = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }
        }

        /// <summary>
        /// Both strings are required and sent in order, DSN then info text, through a void
        /// LateCall.
        /// </summary>
        public void BLOB_Del(string strBlobDsn, string strInfo)
        {
            var obj = Get_oDev();
            var name = "BLOB_Del";
            var param = new object[2];
            param[0] = strBlobDsn;
            param[1] = strInfo;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            NewLateBinding.LateCall(obj, null, name, args, null, null, (bool[])flags, true);
            if (copyBack[0])
            {
                strBlobDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strInfo = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }
        }

        /// <summary>
        /// Sends the link DSN and casts the target's result directly to Recordset.
        /// </summary>
        public ADODB.Recordset BLOB_GetInfo(string strLinkDsn)
        {
            var obj = Get_oDev();
            var name = "BLOB_GetInfo";
            var param = new object[] { strLinkDsn };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strLinkDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            return (ADODB.Recordset)result;
        }

        /// <summary>
        /// Passes the Recordset, target path and optional new file name, and returns the raw
        /// late-bound result without conversion. The empty default for strNewFileName is still
        /// sent.
        /// </summary>
        public object BLOB_SaveAs(ADODB.Recordset rsBlob, string strPath, string strNewFileName = "")
        {
            var obj = Get_oDev();
            var name = "BLOB_SaveAs";
            var param = new object[3];
            param[0] = rsBlob;
            param[1] = strPath;
            param[2] = strNewFileName;
            bool[] copyBack = { true, true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                rsBlob = (ADODB.Recordset)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(ADODB.Recordset));
            }

            if (copyBack[1])
            {
                strPath = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            if (copyBack[2])
            {
                strNewFileName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[2]), typeof(string));
                // Both exits return the same unconverted result.
                return result;
            }

            return result;
        }

        /// <summary>
        /// The result goes through Conversions.ToLong, so a numeric string or smaller integer from
        /// the target still converts; a value that cannot be converted throws here.
        /// </summary>
        public long BLOB_Copy(string strSorceLinkDsn, string strDestLinkDsn)
        {
            var obj = Get_oDev();
            var name = "BLOB_Copy";
            var param = new object[2];
            param[0] = strSorceLinkDsn;
            param[1] = strDestLinkDsn;
            bool[] copyBack = { true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strSorceLinkDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strDestLinkDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            // VB conversion rules apply, so a fractional result is rounded rather than truncated.
            return Conversions.ToLong(result);
        }

        /// <summary>
        /// The file name comes first and the link DSN second, the reverse of AKT_Blob_Add, which
        /// puts the record DSN first. Neither boolean has a default here, and the result is
        /// returned as a string.
        /// </summary>
        public string BLOB_Add(string strFileName, string strLinkDsn, bool blnAsLink, bool blnMarkSend)
        {
            var obj = Get_oDev();
            var name = "BLOB_Add";
            var param = new object[4];
            param[0] = strFileName;
            param[1] = strLinkDsn;
            param[2] = blnAsLink;
            param[3] = blnMarkSend;
            bool[] copyBack = { true, true, true, true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strFileName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            if (copyBack[1])
            {
                strLinkDsn = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[1]), typeof(string));
            }

            if (copyBack[2])
            {
                blnAsLink = (bool)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[2]), typeof(bool));
            }

            if (copyBack[3])
            {
                blnMarkSend = (bool)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[3]), typeof(bool));
            }

            return Conversions.ToString(result);
        }

        /// <summary>
        /// Sends the field name and returns the target's result converted with
        /// Conversions.ToString.
        /// </summary>
        public string STD_GetField(string strFieldName)
        {
            var obj = Get_oDev();
            var name = "STD_GetField";
            var param = new object[] { strFieldName };
            bool[] copyBack = { true };
            var args = param;
            var flags = copyBack;
            var result = NewLateBinding.LateGet(obj, null, name, args, null, null, (bool[])flags);
            if (copyBack[0])
            {
                strFieldName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(param[0]), typeof(string));
            }

            return Conversions.ToString(result);
        }
    }
}
