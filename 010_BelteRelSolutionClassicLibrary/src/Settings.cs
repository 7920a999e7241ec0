/*
 * Holds settings that map source table columns to BelteRel field types, with a key mapping and an
 * optional input-help name, and checks that mapping against a source DataTable and the connected
 * target. CheckMap looks up the input help and each mapped field type through Core.oDev and
 * appends one result line per check to the caller's message text. For every target that matches
 * exactly one field type, CheckMap copies the DSN, formatting, type and optionally ACL into that
 * MappingField's runtime properties. Those runtime properties are excluded from XML serialization,
 * so after loading they hold their defaults until CheckMap runs. The converter class gives
 * mappings a one-line summary in a property grid.
 */
using System;
using System.Collections.Generic;
using System.Data;

using BelteRel.Solution.Classic.Common;

using System.ComponentModel;
using System.Xml.Serialization;


namespace BelteRel.Solution.Classic.Library
{
    /// <summary>
    /// Settings that map source table columns to BelteRel field types and can check that mapping
    /// against the connected target.
    /// </summary>
    public class SettingsWithFieldMapping : Settings
    {
        /// <summary>
        /// An empty name means no input help is checked and no ACL is filled in by CheckMap.
        /// </summary>
        private string _targetEMSK = "";
        private MappingFields _map = new MappingFields();
        private MappingField _mapKey = new MappingField();

        [DisplayName("Quellfelder zu BelteRel-Feldern zuordnen")]
        [Category("Mapping")]
        public MappingFields Map
        {
            get { return _map; }
            set { _map = value; }
        }

        [DisplayName("Primäre Quellfelder zu primären BelteRel-Feldern zuordnen (Primary-Key-Definition)")]
        [Category("Mapping")]
        public MappingField MapKey
        {
            get { return _mapKey; }
            set { _mapKey = value; }
        }

        [TypeConverter(typeof(GetFFEMSK))]
        [Description("Eingabehilfe aus BelteRel, aus der die Rechte für die Felder ausgelesen werden.")]
        [Category("Mapping")]
        public string TargetEMSK
        {
            get { return _targetEMSK; }
            set { _targetEMSK = value; }
        }

        /// <summary>
        /// Returns false if any check fails, but it still runs every check so that all errors end
        /// up in ResultMessages. The header is appended to the existing text without a line break,
        /// and each later entry starts with CR/LF.
        /// </summary>
        public bool CheckMap(System.Data.DataTable dtSource, ref string ResultMessages)
        {
            bool Result = true;
            ResultMessages = ResultMessages + "Prüfung der Einstellungen";
            string strDsnEMSK = "";

            // The lookup returns an empty DSN when the named input help does not exist in the
            // target. That DSN is reused below to read the default ACL for each field type.
            if (_targetEMSK.ToString() != "")
            {
                strDsnEMSK = BelteRel.Solution.Classic.Common.Core.oDev.EMSK_FindDsnByName(_targetEMSK.ToString());
                if (strDsnEMSK == "")
                {
                    ResultMessages = ResultMessages + "\r\n" + @"FEHLER: Eingabehilfe [" + _targetEMSK.ToString() + @"] in Ziel nicht vorhanden";
                    Result = false;
                }
                else
                {
                    ResultMessages = ResultMessages + "\r\n" + @"OK: Eingabehilfe [" + _targetEMSK.ToString() + @"] in Ziel vorhanden";
                }
            }
            else
            {
                ResultMessages = ResultMessages + "\r\n" + @"OK: Eingabehilfe wurde nicht festgelegt, deshalb keine Prüfung notwendig. Felder erhalten dadurch keine Berechtigungen (ACL bleibt leer).";
            }

            

            ADODB.Recordset rstFldart;
            // The source-column check and the target lookup are independent, so a missing source
            // column still lets the target values be filled.
            foreach (MappingField Current_Mapping in _map)
            {
                if (dtSource.Columns.Contains(Current_Mapping.Source.ToString()))
                {
                    ResultMessages = ResultMessages + "\r\n" + @"OK: Feld [" + Current_Mapping.Source.ToString() + @"] in Quelle vorhanden";
                }
                else
                {
                    ResultMessages = ResultMessages + "\r\n" + @"FEHLER: Feld [" + Current_Mapping.Source.ToString() + @"] in Quelle nicht vorhanden";
                    Result = false;
                }


                rstFldart = BelteRel.Solution.Classic.Common.Core.oDev.FldArt_FindByName(Current_Mapping.Target.ToString());
                // EOF means no matching field type. Exactly one match counts as success. Any other
                // count is reported with its number, for example "2 mal vorhanden" for two
                // matches, and the mapping's runtime values are left unchanged.
                if (rstFldart.EOF)
                {
                    ResultMessages = ResultMessages + "\r\n" + @"FEHLER: BelteRel-Feld [" + Current_Mapping.Target.ToString() + @"] in Ziel nicht vorhanden";
                    Result = false;
                }
                else if (rstFldart.RecordCount == 1)
                {
                    ResultMessages = ResultMessages + "\r\n" + @"OK: BelteRel-Feld [" + Current_Mapping.Target.ToString() + @"] in Ziel vorhanden";

                    // These values are set only in the single-match case, so mappings that fail
                    // keep whatever values they had before.
                    Current_Mapping.TargetDSN = rstFldart.Fields["DSN"].Value.ToString();
                    Current_Mapping.TargetFormat = rstFldart.Fields["FORMATIERUNG"].Value.ToString();
                    // The cast needs the TYP value to be a boxed int.
                    Current_Mapping.TargetType = (int)rstFldart.Fields["TYP"].Value;

                    // Without an input help, TargetACL is not touched and keeps its previous
                    // value, which is empty by default.
                    if(_targetEMSK.ToString() != ""){
                        Current_Mapping.TargetACL = BelteRel.Solution.Classic.Common.Core.oDev.EMSK_GetDefaultACL(strDsnEMSK, rstFldart.Fields["DSN"].Value.ToString());
                    }
                }
                else
                {
                    ResultMessages = ResultMessages + "\r\n" + @"FEHLER: BelteRel Feld [" + Current_Mapping.Target.ToString() + @"] in Ziel " + rstFldart.RecordCount.ToString() + @" mal  vorhanden";
                    Result = false;
                }
            }

            return Result;

        }


    }

    /// <summary>
    /// A plain list of mappings. The attribute lets a property grid expand it.
    /// </summary>
    [TypeConverter(typeof(MappingFieldsExpandableObjectConverter))]
    public class MappingFields : List<MappingField>
    {
    }

    [TypeConverter(typeof(MappingFieldsExpandableObjectConverter))]
    public class MappingField
    {
        private string source = "";
        private string target = "";
        private string targetDSN = "";
        private string targetACL = "";
        private string targetFormat = "";
        private int targetType;

        public string Source
        {
            get { return source; }
            set { source = value; }
        }

        /// <summary>
        /// The converter supplies the selectable field-type names for this property.
        /// </summary>
        [TypeConverter(typeof(Settings.GetFFFldArtTypAll))]
        public string Target
        {
            get { return target; }
            set { target = value; }
        }

        /// <summary>
        /// This property and the three below are filled by CheckMap and are not saved, because of
        /// XmlIgnore.
        /// </summary>
        [Description("Wird zu Laufzeit mit der DSN der Feldart gefüllt.")]
        [ReadOnly(true)]
        [XmlIgnore] 
        public string TargetDSN
        {
            get { return targetDSN; }
            set { targetDSN = value; }
        }

        [Description("Wird zu Laufzeit mit dem Wert für ACL für diese Feldart gefüllt.")]
        [ReadOnly(true)]
        [XmlIgnore] 
        public string TargetACL
        {
            get { return targetACL; }
            set { targetACL = value; }
        }

        [Description("Wird zu Laufzeit mit dem Wert für Formatierung für diese Feldart gefüllt.")]
        [ReadOnly(true)]
        [XmlIgnore] 
        public string TargetFormat
        {
            get { return targetFormat; }
            set { targetFormat = value; }
        }

        [Description("Wird zu Laufzeit mit dem Wert für Typr für diese Feldart gefüllt.")]
        [ReadOnly(true)]
        [XmlIgnore] 
        public int TargetType
        {
            get { return targetType; }
            set { targetType = value; }
        }
    }

    /// <summary>
    /// Lets a property grid expand a MappingField and show it collapsed as a summary string.
    /// </summary>
    public class MappingFieldsExpandableObjectConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context,
               Type destinationType)
        {

            // Also reports MappingField as a conversion target, in addition to what the base
            // converter accepts.
            if (destinationType == typeof(MappingField))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context,
           System.Globalization.CultureInfo culture, object value, 
           Type destinationType)
        {

            // A mapping with Source "Name" and Target "NAME1" becomes "Source: Name Target:
            // NAME1". Any other value or destination type returns an empty string instead of going
            // to the base converter.
            if (destinationType == typeof(string) && value is MappingField)
            {
                MappingField c = (MappingField)value;
                return "Source: " + c.Source.ToString() + " Target: " + c.Target.ToString();
            }
            else
            {
                return "";
            }
        }

        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Type sourceType)
        {

            // Declares that a mapping can be built from a string. This method does not override
            // the actual conversion, so that is left to the base converter.
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

    }
}
