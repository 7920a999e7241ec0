/*
 * Keeps a list of phone numbers and converts it to and from text with one number per line and area
 * code, number and comment separated by tabs. Parse reads that text, ToString writes it with CRLF
 * breaks, and ToString(oldValue) lays the current numbers over previously stored text.
 */
using System.Collections.Generic;

namespace BelteRel.Solution.Classic.DataImport.PrileLix.Model
{
    public class PhoneNumbers : List<PhoneNumber>
    {
        [ObvaLixAttribute("FAX", "string")]
        public string Telefax;

        public PhoneNumber Add(string pre, string main, string comment)
        {
            var item = new PhoneNumber(this);
            item.Pre = pre;
            item.Main = main;
            item.Comment = comment;
            this.Add(item);
            return item;
        }

        public PhoneNumber Add(string pre, string main)
        {
            return this.Add(pre, main, string.Empty);
        }

        public void Parse(string phone)
        {
            if (!string.IsNullOrEmpty(phone))
            {
                // CRLF becomes LF first, so text written by ToString splits back into its original
                // lines.
                phone = phone.Replace("\r\n", "\n");
                var phones = phone.Split('\n');

                foreach (string p in phones)
                {
                    var item = new PhoneNumber(this);
                    string[] data = p.Split('\t');
                    // Lines with fewer than three tab fields, such as an empty line, are skipped;
                    // fields after the third are ignored.
                    if (data.Length >= 3)
                    {
                        item.Pre = data[0];
                        item.Main = data[1];
                        item.Comment = data[2];
                        this.Add(item);
                    }
                }
            }
        }

        public override string ToString()
        {
            // Stays null for an empty list, so the result is then null, not an empty string.
            string phone = null;

            foreach (var number in this)
            {
                if (phone == null)
                {
                    phone = number.ToString();
                }
                else
                {
                    phone = phone + "\r\n" + number.ToString();
                }
            }

            return phone;
        }

        public string ToString(string oldValue)
        {
            var numI = new PhoneNumbers();
            numI.Parse(oldValue);
            // If the old text has no more numbers than this list, the current list wins outright;
            // otherwise it overwrites the first old entries, e.g. three old lines and one current
            // number keep old lines two and three.
            if (numI.Count <= this.Count)
            {
                return this.ToString();
            }
            else
            {
                for (int i = 0; i < this.Count; i++)
                {
                    numI[i] = this[i];
                }
                return numI.ToString();
            }
        }
    }

	public class PhoneNumber
	{
        PhoneNumbers _phoneNumbers;

        public PhoneNumber()
        {

        }
		public PhoneNumber(PhoneNumbers phoneNumbers)
		{
			_phoneNumbers = phoneNumbers;
		}

        [System.Xml.Serialization.XmlAttribute("AreaCode")]
		public string Pre;

        [System.Xml.Serialization.XmlAttribute("Number")]
        public string Main;

        [System.Xml.Serialization.XmlAttribute("Comment")]
        public string Comment;

		public override string ToString()
		{
			return this.Pre + "\t" + this.Main + "\t" + this.Comment;
		}
	}
}
