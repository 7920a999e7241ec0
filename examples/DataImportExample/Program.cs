// Example of 013's XML import (PrileLix.cImporter): imports an FFImport file twice and prints, per
// run, the records the importer added and what its log files say. Without a file it writes one with
// the model: an address, an estate with details and a characteristic, an activity linked to both.
// Arguments: the root folder that holds SQL\SQL.INI, the login name of a user with Chef=1 and his
// password, optionally an FFImport file (.xml, or .zip holding <name>.xml and the attachments).
using System;
using System.IO;
using System.Linq;
using BelteRel.Solution.Classic.DataImport.PrileLix;
using BelteRel.Solution.Classic.DataImport.PrileLix.Model;
using Infragistics.Win.UltraWinEditors;
using File = System.IO.File;

namespace DataImportExample
{
    static class Program
    {
        static string NewId() => Guid.NewGuid().ToString().ToUpper();

        static void Main(string[] args)
        {
            string root = args[0], user = args[1], password = args[2], file = args.Length > 3 ? args[3] : Path.Combine(root, "Import", "Beispiel_1.xml");
            if (args.Length < 4)
            {
                var ffImport = new FFImport();
                var address = new Address { Name = "Anna Berg", Company = "Berg GmbH", City = "Ulm" };
                address.Id.Extern = address.Id.Dsn = NewId();
                address.Emails.Add("anna@example.com");
                var estate = new Estate { Title = "Altbau am See", TradeType = "BUY", Price = "250000" };
                estate.Id.Extern = estate.Id.Dsn = NewId();
                estate.Id.AddressProspect = address.Id.Extern;
                estate.Details.Add("Zimmer", "3");
                estate.Characteristics.Add("Wichtig");
                var activity = new Activity { Subject = "Besichtigung Altbau", ActivityType = "Besichtigung", Date = "2026-12-01 10:00" };
                activity.Id.Extern = activity.Id.Dsn = NewId();
                (activity.Id.Address, activity.Id.Estate) = (address.Id.Extern, estate.Id.Extern);
                ffImport.Addresses.Add(address);
                ffImport.Estates.Add(estate);
                ffImport.Activities.Add(activity);
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                GenericXmlFile<FFImport>.SaveXml(ffImport, file);
            }

            // The second run finds the records again by their ids and updates them.
            for (int run = 1; run <= 2; run++)
            {
                var importer = new cImporter();
                UltraTextEditor info = null;
                importer.DoInit(root, user, password, false, ref info);
                try { importer.DoImport(file); }
                finally { importer.DoDone(false); }
                string log = Path.ChangeExtension(file, null);
                Func<string, string[]> lines = ext => File.Exists(log + ext) ? File.ReadAllLines(log + ext, GenericXmlFile<FFImport>.EncodingDefault) : new string[0];
                Console.WriteLine("Run " + run + ": " + Path.GetFileName(file) + "; new: " + string.Join(", ", lines(".log").Where(l => l.Contains("~~~New ")).Select(l => l.Trim().Substring(7)))
                    + "; not found: " + string.Join(", ", lines(".notfound")) + "; warnings: " + lines(".warn").Length + "; errors: " + lines(".err").Count(l => l.StartsWith(">>>>")));
            }
        }
    }
}
