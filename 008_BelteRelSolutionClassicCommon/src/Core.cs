/*
 * Holds the process-wide connection to the BelteRel interop library as static state: one
 * Application object, the sub-objects it exposes, and the current user's login name, password and
 * DSN. Callers pick one of three start-up routes. Init starts the plain application, InitDeveloper
 * adds the developer objects and the current user record, and InitConnector works from a given
 * root folder and credentials; each overload that takes a token runs TokenInit first. The accessor
 * properties throw until one of these routes has filled their field, and Done releases the library
 * and clears the objects again. The Get* helpers read the LOGIN section of sql.ini under the
 * folder from GetPath and need a valid token.
 */
namespace BelteRel.Solution.Classic.Common
{
    #region Used Imports

    using System;
    using System.IO;

    using BelteRel.Solution.Classic.Interop;

    using BelteRel.Solution.Classic.Common.Database;
    #endregion

    /// <summary>
    /// Global Object containing all relevant Classes for the Database and Application
    /// </summary>
    public static class Core
    {
        /// <summary>
        /// the current build version
        /// </summary>
        private const int BUILD = 5689324;        

        #region Private Members
        
        /// <summary>
        /// Application member
        /// </summary>
        private static Application m_oFFLib;
        /// <summary>
        /// Set only by TokenInit and not cleared anywhere here, not even by Done; it gates the
        /// credential getters through TokenValid.
        /// </summary>
        private static bool _tokenValid;
        /// <summary>
        /// Filled by InitDeveloper from the current user record or by InitConnector from its
        /// arguments; Done leaves these user fields unchanged.
        /// </summary>
        private static string _currentUserLoginName;
        private static string _currentUserPassWord;
        private static string _currentUserDSN;
        /// <summary>
        /// Copied from m_oFFLib by the Init routes, and which ones get set depends on the route:
        /// InitConnector leaves m_oFF null, and plain Init leaves the developer objects null.
        /// </summary>
        private static FFApplication m_oFF;
        private static FFUtil m_oFFUtil;
        private static ObvaLixIni m_oObvaLixIni;
        private static FFBlob m_oFFBlob;
        private static DevApplication m_oDev;
        private static DevBase m_oDevBase;
        private static DevTools m_oDevTools;

        /// <summary>
        /// Set by InitDeveloper; otherwise the oFFAddIn getter creates it on first access.
        /// </summary>
        private static FFAddIn m_oFFAddIn;
        #endregion

        #region Object Properties

        /// <summary>
        /// is the token set valid
        /// </summary>
        private static bool TokenValid
        {
            // Returns true or throws, so it never yields false.
            get
            {
                if (!_tokenValid)
                {
                    throw new Exception("Ungültiger Zugriff auf die BelteRel InterFace Klasse");
                }

                return _tokenValid;
            }
        }

        /// <summary>
        /// property to check if the interface is initialised correctly
        /// </summary>
        public static bool TokenIsValid
        {
            get
            {
                // Unlike TokenValid, this reports false without throwing, so InitDeveloper can
                // test it before deciding to set the token.
                return _tokenValid;
            }
        }

        /// <summary>
        /// the login name of the current user
        /// </summary>
        public static string CurrentUserLoginName
        {
            get
            {
                return _currentUserLoginName;
            }
        }

        /// <summary>
        /// the password of the current user
        /// </summary>
        public static string CurrentUserPassWord
        {
            get
            {
                return _currentUserPassWord;
            }
        }

        /// <summary>
        /// the source of the current user
        /// </summary>
        public static string CurrentUserDSN
        {
            get
            {
                return _currentUserDSN;
            }
            // The only user field that outside code can write; InitDeveloper and InitConnector
            // also overwrite it.
            set
            {
                _currentUserDSN = value;
             }
        }

        public static FFApplication oFF
        {
            get
            {
                // This accessor and the ones below throw while their field is null, that is,
                // before the matching Init route or after Done.
                if (m_oFF == null)
                {
                    throw new Exception("oFF nicht initialisiert!");
                }

                return m_oFF;
            }
        }
                
        public static FFUtil oFFUtil
        {
            get
            {
                if (m_oFFUtil == null)
                {
                    throw new Exception("oFFUtil nicht initialisiert!");
                }

                return m_oFFUtil;
            }
        }

        public static ObvaLixIni oObvaLixIni
        {
            get
            {
                if (m_oObvaLixIni == null)
                {
                    throw new Exception("oObvaLixIni nicht initialisiert!");
                }

                return m_oObvaLixIni;
            }
        }

        public static FFBlob oFFBlob
        {
            get
            {
                if (m_oFFBlob == null)
                {
                    throw new Exception("oBlob nicht initialisiert!");
                }

                return m_oFFBlob;
            }
        }

        public static DevApplication oDev
        {
            get
            {
                if (m_oDev == null)
                {
                    throw new Exception("oDev nicht initialisiert!");
                }

                return m_oDev;
            }
        }

        public static DevBase oDevBase
        {
            get
            {
                if (m_oDevBase == null)
                {
                    throw new Exception("oDevBase nicht initialisiert!");
                }

                return m_oDevBase;
            }
        }

        public static DevTools oDevTools
        {
            get
            {
                if (m_oDevTools == null)
                {
                    throw new Exception("oDevTools nicht initialisiert!");
                }

                return m_oDevTools;
            }
        }

        public static FFAddIn oFFAddIn
        {
            get
            {
                // Created from the current m_oFFLib and kept until Done; plain Init and
                // InitConnector do not set the field, so callers on those routes get it through
                // this branch.
                if (m_oFFAddIn == null)
                {
                    m_oFFAddIn = new FFAddIn(m_oFFLib);
                    return m_oFFAddIn;
                }
                return m_oFFAddIn;
            }
        }
        #endregion

        #region Methods
        
        #region InitDispose Methods

        /// <summary>
        /// building up an interface to the System
        /// </summary>
        /// <returns></returns>
        public static bool Init()
        {
            // Reuses an Application left by an earlier Init, while the developer and connector
            // routes always create a new one.
            if (m_oFFLib == null)
                m_oFFLib = new Application(); ;

            // On failure, Done releases the library and nulls every object field, so the accessors
            // throw again.
            if (!m_oFFLib.InitBelteRel())
            {
                Done();
                return false;
            }
            // Only these four objects are taken over; the developer objects and the add-in keep
            // their previous values.
            m_oFF = m_oFFLib.oFFApplication;
            m_oFFUtil = m_oFFLib.oFFUtil;
            m_oObvaLixIni = m_oFFLib.oObvaLixIni;
            m_oFFBlob = m_oFFLib.oFFBlob;
            return true;
        }

        /// <summary>
        /// building up an interface to the System
        /// </summary>
        /// <param name="sToken">the token for the create method</param>
        /// <returns></returns>
        public static bool Init(string sToken)
        {
            // An unmatched token leaves _tokenValid as it was, and Init still runs.
            TokenInit(sToken);

            return Init();
        }

        public static bool InitDeveloper()
        {
            // The token is set only when not already valid, so a token already accepted through
            // the overload stays in effect.
            if (!TokenIsValid)
            {
                TokenInit("<ACCESS_TOKEN>");
            }

            m_oFFLib = new Application();

            if (!m_oFFLib.InitDeveloper())
            {
                Done();
                return false;
            }

            m_oFF = m_oFFLib.oFFApplication;
            m_oDev = m_oFFLib.oDevApplication;
            m_oFFUtil = m_oFFLib.oFFUtil;
            m_oObvaLixIni = m_oFFLib.oObvaLixIni;
            m_oDevBase = m_oFFLib.oDevBase;
            m_oDevTools = m_oFFLib.oDevTools;
            m_oFFBlob = m_oFFLib.oFFBlob;
            m_oFFAddIn = m_oFFLib.oFFAddIn;

            // Takes the login name, password and DSN from the current user record that the library
            // returns, reading the record once per field.
            _currentUserLoginName = m_oFF.CurrentUserRS().Fields["login_name"].Value.ToString();
            _currentUserPassWord = m_oFF.CurrentUserRS().Fields["passwort"].Value.ToString();
            _currentUserDSN = m_oFF.CurrentUserRS().Fields["DSN"].Value.ToString();
            
            return true;
        }
        
        public static bool InitDeveloper(string sToken)
        {
            TokenInit(sToken);

            return InitDeveloper();
        }
                
        public static bool InitConnector(string sBelteRelPath, string sUser, string sPassword)
        {
            // The new Application is created before the parameter checks, so a failed check still
            // leaves it assigned to m_oFFLib.
            m_oFFLib = new Application();

            try
            {
                CheckInitconnectorParams(sBelteRelPath, sUser, sPassword);
            }
            catch (Exception e)
            {
                // Rethrown as a plain Exception that carries only the original message.
                throw new Exception(e.Message);
            }
            if (!m_oFFLib.InitConnector(sBelteRelPath, sUser, sPassword))
            {
                Done();
                return false;
            }

            // The credentials come from the arguments here, not from a user record as in
            // InitDeveloper.
            _currentUserLoginName = sUser;
            _currentUserPassWord = sPassword;

            m_oDev = m_oFFLib.oDevApplication;
            m_oDevBase = m_oFFLib.oDevBase;
            m_oDevTools = m_oFFLib.oDevTools;
            m_oFFUtil = m_oFFLib.oFFUtil;
            m_oObvaLixIni = m_oFFLib.oObvaLixIni;
            m_oFFBlob = m_oFFLib.oFFBlob;
            // Looks up the DSN of the login in table ben. Single quotes in the name are doubled so
            // they stay inside the SQL string literal, and a null name becomes an empty one.
            _currentUserDSN = m_oDevBase.FF_GetRecordset("Select dsn from ben where login_name = '" + (_currentUserLoginName ?? "").Replace("'", "''") + "'").Fields["DSN"].Value.ToString();

            return true;
        }
        
        /// <summary>
        /// Only an exact match sets the flag; any other value leaves it unchanged, so a token that
        /// was accepted earlier is not revoked.
        /// </summary>
        public static void TokenInit(string sToken)
        {
            if (sToken == "<ACCESS_TOKEN>")
            {
                _tokenValid = true;
            }
        }

        private static void CheckInitconnectorParams(string sBelteRelPath, string sUser, string sPassword)
        {
            // A trailing backslash is added so the file and folder names below can be appended
            // directly, e.g. C:\BelteRel becomes C:\BelteRel\ and then C:\BelteRel\SQL\sql.ini.
            if (!sBelteRelPath.EndsWith("\\"))
                sBelteRelPath += "\\";

            // The checks run in this order, so the message names the first missing item: root
            // folder, BelteRel.exe, SQL folder, then sql.ini.
            if (!Directory.Exists(sBelteRelPath))
            {
                throw new Exception("The BelteRel root folder does not exist.\r\nPath '" + sBelteRelPath + "'");
            }

            if (!File.Exists(sBelteRelPath + "BelteRel.exe"))
            {
                throw new Exception("The BelteRel root folder is not valid.\r\nThere is no BelteRel.exe existing.\r\nPath '" + sBelteRelPath + "'");
            }

            if (!Directory.Exists(sBelteRelPath + @"SQL"))
            {
                throw new Exception("The BelteRel root folder is not valid.\r\nThere is not SQL folder existing.\r\nPath '" + sBelteRelPath + "'");
            }

            if (!File.Exists(sBelteRelPath + @"SQL\sql.ini"))
            {
                throw new Exception("The BelteRel root folder is not valid.\r\nThere is no SQL.ini existing in the SQL folder.\r\nPath '" + sBelteRelPath + "'");
            }
            try
            {
                // Passes the sql.ini path and the credentials on for further checks; any error
                // comes back as a plain Exception with the same message.
                Connectivity.CheckInitconnectorParams(sBelteRelPath + @"SQL\sql.ini", sUser, sPassword);
            }
            catch(Exception e)
            {
               throw new  Exception(e.Message);
            }
        }
        
        public static bool InitConnector(string sBelteRelPath, string sUser, string sPassword, string sToken)
        {
            TokenInit(sToken);

            return InitConnector(sBelteRelPath, sUser, sPassword);
        }

        #endregion

        #region Extended Methods

        public static string GetPath(string strSubPath)
        {
            string strPath = string.Empty;

            // The connector route leaves m_oFF null, so the root folder comes from the developer
            // object instead.
            if (m_oFF == null)
                strPath = m_oDev.BelteRel_Folder;
            else
                strPath = m_oFF.Folder();

            // The sub-path is appended as given, so \sql\sql.ini yields the root folder followed
            // by that text; an empty string returns the folder alone.
            if (strSubPath != "")
                strPath += strSubPath;

            return strPath;
        }

        /// <summary>
        /// Liefert das entschlüsselte Datenbank-Passwort aus der SQL.ini
        /// </summary>
        /// <returns></returns>
        public static string GetPass()
        {
            // TokenValid throws when no valid token was set, so without one this method ends in
            // that exception.
            if (!TokenValid)
            {
                return null;
            }

            // Reads the encrypted value from LOGIN/PASSWORD, with an empty default, and decrypts
            // it using BUILD as the key.
            string strPass = m_oFFUtil.IniGet("LOGIN", "PASSWORD", "", GetPath("\\sql\\sql.ini"));
            strPass = m_oFFUtil.Decrypt(strPass, BUILD);

            // A null decryption result becomes an empty string.
            if (strPass == null) strPass = "";

            return strPass;
        }

        /// <summary>
        /// Like GetPass, this throws without a valid token; it reads LOGIN/LOGINNAME from the same
        /// sql.ini and passes an empty string as the default.
        /// </summary>
        public static string GetDBUser()
        {
            if (!TokenValid)
                return null;

            return m_oFFUtil.IniGet("LOGIN", "LOGINNAME", "", GetPath(@"\sql\sql.ini"));            
        }

        /// <summary>
        /// Reads LOGIN/SERVERNAME from sql.ini in the same way as GetDBUser.
        /// </summary>
        public static string GetDBServerName()
        {
            if (!TokenValid)
                return null;

            return m_oFFUtil.IniGet("LOGIN", "SERVERNAME", "", GetPath(@"\sql\sql.ini"));
        }

        /// <summary>
        /// Reads LOGIN/DATABASENAME from sql.ini in the same way as GetDBUser.
        /// </summary>
        public static string GetDBDatabaseName()
        {
            if (!TokenValid)
                return null;

            return m_oFFUtil.IniGet("LOGIN", "DATABASENAME", "", GetPath(@"\sql\sql.ini"));            
        }

        /// <summary>
        /// Can run when nothing is initialised, because m_oFFLib is checked first; it nulls every
        /// object field but keeps the token flag and the current user fields.
        /// </summary>
        public static void Done()
        {
            if (m_oFFLib != null)
                m_oFFLib.Done();

            m_oFF = null;
            m_oDev = null;
            m_oFFUtil = null;
            m_oObvaLixIni = null;
            m_oFFLib = null;
            m_oDevBase = null;
            m_oDevTools = null;
            m_oFFBlob = null;
            m_oFFAddIn = null;
        }

        #endregion

        #endregion
        
    }
}
