/*
 * Holds the web service settings (server address, user name and password) as properties of a
 * Settings subclass, with display names, categories and a password editor attached for interactive
 * editing. Assigning Password also runs the PasswordMd5 setter. That setter stores the lowercase
 * hex MD5 of the text, or an empty string for null or empty input, so both values stay paired when
 * callers go through Password. PasswordMd5 is marked Browsable(false) and so is kept out of the
 * editor.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.ComponentModel;
using BelteRel.Solution.Classic.Library;

namespace MLSDoppelnachweis.Configuration
{
    /// <summary>
    /// Verwaltet die Konfigurationseinstellungen.
    /// </summary>
    public class MainConfig : Settings
    {
        #region Felder
        
        private string _urlWebService = "mls-service.example";
        private string _username = string.Empty;
        private string _password = string.Empty;
        /// <summary>
        /// Starts as null rather than empty until Password or PasswordMd5 is assigned.
        /// </summary>
        private string _passwordMd5;

        #endregion

        #region Properties

        /// <summary>
        /// Name des MLS Servers
        /// </summary>
        [DisplayName("1. MLS Server")]
        [Description("Servername und Port des MLS Webservice (z.B. localhost:8080)")]
        [Category("Webservice")]
        public string urlWebService
        {
            get { return _urlWebService; }
            set { _urlWebService = value; }
        }

        /// <summary>
        /// Username
        /// </summary>
        [DisplayName("2. Benutzer")]
        [Description("Benutzername für Zugriff auf Webservice")]
        [Category("Webservice")]
        public string Username
        {
            get { return _username; }
            set { _username = value; }
        }

        /// <summary>
        /// Password
        /// </summary>
        [DisplayName("3. Passwort")]
        [Description("Passwort für Zugriff auf Webservice")]
        [Category("Webservice")]
        [Editor(typeof(PasswordEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverterAttribute(typeof(PasswordStringConverter))]
        public string Password
        {
            get { return _password; }
            set 
            {
                _password = value;
                // Passing the plain value through the PasswordMd5 setter recomputes the hash on
                // every password change.
                this.PasswordMd5 = value;
            }
        }

        /// <summary>
        /// Password
        /// </summary>
        [DisplayName("3. PasswortMd5")]
        [Description("Passwort für Zugriff auf WebserviceMd5")]
        [Category("WebserviceMd5")]
        [Browsable(false)]
        public string PasswordMd5
        {
            get { return _passwordMd5; }
            set 
            {
                // Null and empty both store an empty string instead of the hash of empty input.
                if(value == null || value.Length == 0)
                {
                    _passwordMd5 = String.Empty;
                }
                else
                {
                    // Whatever text is assigned here is hashed, so assigning an existing hash
                    // directly stores the hash of that hash.
                    _passwordMd5 = CalculateMd5(value);
                }
            }
        }

        #endregion

        /// <summary>
        /// Berechnet einen MD5-Hash.
        /// </summary>
        /// <param name="value">Zu hashender Wert.</param>
        /// <returns>HashWert.</returns>
        private static string CalculateMd5(string value)
        {
            MD5 md5 = new MD5CryptoServiceProvider();
            // Encoding.Default depends on the runtime and system settings, so the same text can
            // yield different bytes and a different hash on machines with different defaults.
            byte[] bTemp = Encoding.Default.GetBytes(value);
            // BitConverter gives uppercase hex pairs joined by dashes, such as "0A-FF-...".
            // Removing the dashes and lowercasing leaves a 32-character lowercase hex string.
            string strResult = BitConverter.ToString(md5.ComputeHash(bTemp)).Replace("-", "").ToLower();
            return strResult;
        }
    }
}
