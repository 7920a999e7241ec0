/*
 * Holds agency contact data plus export metadata; ID and Version have fixed defaults, and
 * ExportDate is the local short date at construction.
 */
using System;

namespace BelteRel.Solution.Classic.Common.Model
{
    public class Agency
    {
        public string Name;
        public string Street;
        public string Zipcode;
        public string City;
        public string Phone;
        public string Mobile;
        public string Fax;
        public string Email;
        public string Generator;
        public string ID = "00";
        public string Version = "1.0";
        public string ExportDate = DateTime.Now.ToShortDateString();
    }
}
