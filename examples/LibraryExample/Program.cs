// Example of the library of the classic tools (010): the jobs of Tools, ImageImport and
// SettingsWithFieldMapping on an address, an estate, a field type and an input help that it adds
// through the host, one line of output per job (three for the pictures: each type, again, again
// deleting first). Runs in the host (with its stand-in: BELTEREL_ROOT and a logged-in user);
// argument: a picture file, its path written as on Windows.
using System;
using System.Data;
using System.IO;
using System.Linq;
using ADODB;
using BelteRel.Solution.Classic.Common;
using BelteRel.Solution.Classic.Library;
using BelteRel.Solution.Classic.Library.Tools;

namespace LibraryExample
{
    static class Program
    {
        static string Add(string table, string columns, params object[] values)
        {
            Recordset records = Core.oDevBase.FF_GetRecordset("SELECT * FROM " + table + " WHERE 1=2");
            string dsn = Guid.NewGuid().ToString("B").ToUpperInvariant();
            records.AddNew(new[] { "DSN" }.Concat(columns.Split(',')).ToArray(), new object[] { dsn }.Concat(values).ToArray());
            Core.oDevBase.FF_UpdateRecordset(records);
            return dsn;
        }

        static void Main(string[] args)
        {
            Core.InitDeveloper();
            string address = Add("AD", "IDX_NAME,IDX_Firma,Ort", "Meier", "", "Bonn"), estate = Add("OBJ", "Kennung", "");
            string field = Add("FLDART", "Kürzel,TYP,FORMATIERUNG", "Wohnfläche", 2, "#,##0.00 m²"), inputHelp = Add("EMSK", "NAME", "Wohnung");
            Add("EMSKDet", "EMSK_DSN,FLDART_DSN,DEFAULT_ACL", inputHelp, field, "G{Makler}");
            var tools = new Tools();

            Console.WriteLine("Address: " + tools.GetAddressDetailFieldValue(address));

            Recordset records = Core.oDevBase.FF_GetRecordset("SELECT * FROM OBJ WHERE DSN = '" + estate + "'");
            tools.ChangeKennungInEstateWithDatei(ref records, "W" + DateTime.Now.ToString("MMddHHmmss").Substring(1));
            Core.oDevBase.FF_UpdateRecordset(records);
            string code = records.Fields["Kennung"].Value.ToString().Trim();
            string pictures = Core.GetPath(@"\pic.obj\" + code);
            Console.WriteLine("Estate code: " + code + ", folders " + string.Join(", ", new[] { pictures, Core.GetPath(@"\exposes\" + code) }.Where(Directory.Exists)));

            var types = (ImageImport.Type[])Enum.GetValues(typeof(ImageImport.Type));
            Func<string> list = () => string.Join(", ", Directory.GetFiles(pictures).Select(Path.GetFileName).OrderBy(name => name));
            foreach (var type in types) ImageImport.DoImportImage(args[0], estate, type);
            Console.WriteLine("Pictures: " + list());
            Console.WriteLine("Again: " + string.Join("; ", types.Select(type =>
            {
                try { return type + " " + ImageImport.DoImportImage(args[0], estate, type); }
                catch (Exception e) { return type + " " + e.Message; }
            })));
            foreach (var type in types) ImageImport.DoImportImage(args[0], estate, type, true);
            Console.WriteLine("Again, deleting first: " + list());

            var settings = new SettingsWithFieldMapping { TargetEMSK = "Wohnung", Map = { new MappingField { Source = "Fläche", Target = "Wohnfläche" }, new MappingField { Source = "Preis", Target = "Kaufpreis" } } };
            var source = new DataTable();
            source.Columns.Add("Fläche");
            string messages = "";
            bool valid = settings.CheckMap(source, ref messages);
            Console.WriteLine("Mapping " + (valid ? "valid" : "not valid") + ": " + messages.Replace("\r\n", "; ") + "; Wohnfläche: type " + settings.Map[0].TargetType + ", format " + settings.Map[0].TargetFormat + ", ACL " + settings.Map[0].TargetACL);
        }
    }
}
