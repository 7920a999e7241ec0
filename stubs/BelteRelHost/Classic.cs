// Stand-in for the host: the members of its language pack that 002 (BelteRel.Classic) reaches. The host's
// language is the section [Language] of <root>\BelteRelHost.ini, "text=translation" per line; a text it
// has no translation for comes back as given (a host in its own language has none).
namespace BelteRelHost
{
    public partial class LanguagePack
    {
        /// <summary>A value of a field type's or option's column (table 1 FLDART, 2 FLDARTOP; field 1 Kürzel ... 5 Notiz).</summary>
        public string TranslateContent(int table, string source, int field, string parent) => Translate(source);

        /// <summary>A value of the GUI tables (activity types, characteristics, input helps and their groups and notes).</summary>
        public string TranslateValue(int table, string value) => Translate(value);

        private static string Translate(string text) => text == "" ? text : Host.IniGet("Language", text, text, Host.SettingsFile);
    }
}
