using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

using ADODB;

using BelteRel.Solution.Classic.Common;

namespace BelteRel.Solution.Classic.Library
{
    /// <summary>
    /// Settings kept as an XML file and edited in a property grid; derived classes add the
    /// properties.
    /// </summary>
    public class Settings
    {
        [XmlIgnore]
        [Browsable(false)]
        public string XmlFile { get; set; }

        /// <summary>
        /// Title of the edit dialog.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public string Name { get; set; }

        /// <summary>
        /// Reads XmlFile as the runtime type; without a file this object is returned as it is.
        /// </summary>
        public Settings Load()
        {
            if (!File.Exists(XmlFile))
                return this;

            Settings settings;
            using (var reader = new StreamReader(XmlFile))
                settings = (Settings)new XmlSerializer(GetType()).Deserialize(reader);
            settings.XmlFile = XmlFile;
            settings.Name = Name;
            return settings;
        }

        public void Save()
        {
            using (var writer = new StreamWriter(XmlFile))
                new XmlSerializer(GetType()).Serialize(writer, this);
        }

        /// <summary>
        /// Shows the properties in a modal dialog and saves them on OK.
        /// </summary>
        public void Edit()
        {
            using (Form dialog = Dialog(Name, new PropertyGrid { SelectedObject = this }))
            {
                dialog.Size = new System.Drawing.Size(500, 500);
                if (dialog.ShowDialog() == DialogResult.OK)
                    Save();
            }
        }

        /// <summary>
        /// A dialog with the content above an OK button.
        /// </summary>
        internal static Form Dialog(string title, Control content)
        {
            var dialog = new Form { Text = title, StartPosition = FormStartPosition.CenterScreen, ShowInTaskbar = false };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            content.Dock = DockStyle.Fill;
            dialog.Controls.Add(content);
            dialog.Controls.Add(ok);
            dialog.AcceptButton = ok;
            return dialog;
        }

        /// <summary>
        /// Offers Defaults, or else the first column of what Sql finds in BelteRel, as a drop-down
        /// list.
        /// </summary>
        public class PropertiesDefaultValues : StringConverter
        {
            public string[] Defaults;
            public string Sql;

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (Defaults != null || Sql == null)
                    return new StandardValuesCollection(Defaults);

                var values = new List<string>();
                for (Recordset rs = Core.oDevBase.FF_GetRecordset(Sql); !rs.EOF; rs.MoveNext())
                    values.Add(rs.Fields[0].Value.ToString());
                return new StandardValuesCollection(values);
            }
        }

        public class GetFFEMSK : PropertiesDefaultValues
        {
            public GetFFEMSK() { Sql = "Select Name from EMSK where aktiv = 1 order by Name"; }
        }

        public class GetFFEMSKObj : PropertiesDefaultValues
        {
            public GetFFEMSKObj() { Sql = "Select Name from EMSK where aktiv = 1 and objekt = 1 order by Name"; }
        }

        public class GetFFEMSKAnf : PropertiesDefaultValues
        {
            public GetFFEMSKAnf() { Sql = "Select Name from EMSK where aktiv = 1 and interessent = 1 order by Name"; }
        }

        public class GetFFFldArtTypAll : PropertiesDefaultValues
        {
            public GetFFFldArtTypAll() { Sql = "Select kürzel from Fldart where aktiv = 1 order by kürzel"; }
        }

        public class GetFFFldArtTypOptionValues : PropertiesDefaultValues
        {
            public GetFFFldArtTypOptionValues() { Sql = "Select Bezeichnung from FLDARTOP order by Bezeichnung"; }
        }

        public class GetFFMKM : PropertiesDefaultValues
        {
            public GetFFMKM() { Sql = "Select Merkmal from MKM where aktiv = 1 order by Merkmal"; }
        }

        public class GetFFAktivitaetenarten : PropertiesDefaultValues
        {
            public GetFFAktivitaetenarten() { Sql = "Select Name from Aktivitätenarten where aktiv = 1 order by Name"; }
        }
    }
}
