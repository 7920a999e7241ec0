/*
 * Gathers the values of one database record into a Details list and moves them to and from model
 * objects. Init copies every non-empty column of the main row. For any table other than Archiv,
 * InitFldart then appends one entry per joined detail row, with the value chosen by the FldArt
 * type. GetObject and SetObject walk the public fields marked with ObvaLixAttribute and match them
 * to entries through FFMapping.MapField. The keys therefore follow whatever mapping FFMapping has
 * loaded.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using Microsoft.VisualBasic;
using BelteRel.Solution.Classic.DataImport.PrileLix.ModelData;
using BelteRel.Solution.Classic.DataImport.PrileLix.Model;

namespace BelteRel.Solution.Classic.DataImport.PrileLix.Data {
    public class ObvaLixDetails {
        #region Data
        /// <summary>
        /// Set by the three-argument Init; it picks the query and columns and is spliced into the
        /// detail query.
        /// </summary>
        private string _tableName;
        private DataTable _dtDet;
        private DataRow _rowMain;
        /// <summary>
        /// The working list all other methods read and change; the three-argument Init creates it
        /// and the one-argument Init hands one in.
        /// </summary>
        private Details _details;
        #endregion Data

        #region Methods
        public Details GetDetails() {
            return _details;
        }

        /// <summary>
        /// Adopts the given list by reference. No table or row is set, so afterwards only the
        /// list-based methods apply.
        /// </summary>
        public void Init(Details details) {
            _details = details;
        }

        public void Init(string tableName, DataRow rowMain, bool onlyForBrochure) {
            _tableName = tableName;
            _rowMain = rowMain;
            _details = new Details();

            Detail det;
            // Each column becomes an entry named after the column. STAMP is skipped, empty values
            // are left out, and a column that fails to read is skipped silently.
            foreach (DataColumn col in _rowMain.Table.Columns) {
                det = new Detail();
                det.Name = col.ColumnName;
                try {
                    if (det.Name.ToUpper() != "STAMP") {
                        det.Value = FFUtil.k(_rowMain[det.Name]);
                        if (!string.IsNullOrEmpty(det.Value)) {
                            _details.Add(det);
                        }
                    }
                } catch (Exception) {
                }
            }

            // The Archiv table gets no detail rows; the comparison ignores case.
            if (_tableName.ToUpper() != "ARCHIV") {
                InitFldart(onlyForBrochure);
            }
        }

        private void InitFldart(bool onlyForBrochure) {
            string query;
            // Ad uses its own join through Details and Emsk, so each entry carries its category
            // name. Every other table uses a detail table named after it with the suffix Det,
            // written XXX here.
            if (_tableName.ToUpper() == "AD")
                query = "SELECT FldArt.Kürzel, FldArt.Typ, DetailsDet.Eingabe, DetailsDet.von_Num, DetailsDet.bis_Num, DetailsDet.Link_Dsn, FldArtOp.Bezeichnung, Emsk.Name as DetailsCategory " +
                        "FROM Ad " +
                        "INNER JOIN Details ON Ad.Dsn=Details.Ad_Dsn " +
                        "INNER JOIN Emsk ON Emsk.Dsn=Details.Emsk_Dsn " +
                        "INNER JOIN DetailsDet ON DetailsDet.Details_Dsn=Details.Dsn " +
                        "INNER JOIN FldArt ON FldArt.Dsn=DetailsDet.FldArt_Dsn " +
                        "LEFT JOIN FldArtOp ON FldArtOp.Dsn=DetailsDet.FldArtOp_Dsn " +
                        "WHERE Ad.Dsn = @dsn §OnlyForBrochure§ ORDER BY DetailsCategory, Kürzel";
            else
                query = "SELECT FldArt.Kürzel, FldArt.Typ, XXXDet.Eingabe, XXXDet.von_Num, XXXDet.bis_Num, XXXDet.Link_Dsn, §GEWICHTUNG§ FldArtOp.Bezeichnung, NULL AS DetailsCategory " +
                        "FROM XXX " +
                        "INNER JOIN XXXDet ON XXXDet.XXX_Dsn=XXX.Dsn " +
                        "INNER JOIN FldArt ON FldArt.Dsn=XXXDet.FldArt_Dsn " +
                        "LEFT JOIN FldArtOp ON FldArtOp.Dsn=XXXDet.FldArtOp_Dsn " +
                        "WHERE XXX.Dsn = @dsn §OnlyForBrochure§ ORDER BY DetailsCategory, Kürzel";

            // Only Obj and Anf detail tables are queried for the Muß and Gewichtung columns.
            bool haveMuss = (_tableName.ToUpper() == "OBJ" || _tableName.ToUpper() == "ANF");
            if (haveMuss) {
                // This runs before XXX is replaced below, because the inserted column list itself
                // contains XXX; for Obj it becomes ObjDet.Muß, ObjDet.Gewichtung. The Ad query has
                // no such marker.
                query = query.Replace("§GEWICHTUNG§", "XXXDet.Muß, XXXDet.Gewichtung,");
            } else {
                query = query.Replace("§GEWICHTUNG§", "");
            }
            if (onlyForBrochure) {
                // Limits the rows to field types flagged with Expose=1.
                query = query.Replace("§OnlyForBrochure§", "AND FldArt.Expose=1");
            } else {
                query = query.Replace("§OnlyForBrochure§", "");
            }
            query = query.Replace("XXX", _tableName);
            // The key comes from the main row's dsn column and is bound as a parameter.
            _dtDet = ObvaLix.FillDataTable(query, new SqlParameter("@dsn", _rowMain["dsn"].ToString()));

            Detail detail;
            string strValue;
            string quantifier;
            foreach (DataRow row in _dtDet.Rows) {
                detail = new Detail();
                try {
                    detail.Name = FFUtil.k(row["Kürzel"]);
                    // Only Ad entries get a type: the category name from Emsk.
                    if (_tableName.ToUpper() != "AD") detail.Type = null;
                    else detail.Type = FFUtil.k(row["DetailsCategory"]);
                    // Typ picks the column holding the value: 0 the option text from FldArtOp, 1
                    // and 2 von_Num, 4 von_Num passed through FFUtil.BoolToString, 7 the linked
                    // Dsn, and any other the free text Eingabe.
                    switch (row["Typ"].ToString()) {
                        case "0":		//Characteristic
                            detail.Value = FFUtil.k(row["Bezeichnung"]);
                            break;
                        case "1":		//Decimal
                        case "2":		//AnyInput
                            detail.Value = FFUtil.k(row["von_num"]);
                            break;
                        case "4":		//JaNein
                            detail.Value = FFUtil.BoolToString(FFUtil.k(row["von_num"]));
                            break;
                        case "7":       //Link
                            detail.Value = FFUtil.k(row["Link_Dsn"]);
                            break;
                        default:
                            detail.Value = FFUtil.k(row["Eingabe"]);
                            break;
                    }

                    if (haveMuss) {
                        strValue = FFUtil.k(row["Muß"]);
                        // Must is set only for a non-empty value other than "0". An empty
                        // Gewichtung or a Gewichtung of 5 leaves Quantifier unset.
                        if (!string.IsNullOrEmpty(strValue) && strValue != "0") {
                            detail.Must = "true";
                        }
                        quantifier = FFUtil.k(row["Gewichtung"]);
                        if (!string.IsNullOrEmpty(quantifier) && quantifier != "5") {
                            detail.Quantifier = quantifier;
                        }
                    }

                    // Entries with an empty value are dropped, and a row that throws while being
                    // read is skipped.
                    if (!string.IsNullOrEmpty(detail.Value)) {
                        _details.Add(detail);
                    }
                } catch (Exception) {
                }
            }
        }

        /// <summary>
        /// Applies defaults by mapped name. An empty default value removes the entry; any other
        /// value is written through Details.Set with the default's length, Must and Quantifier. A
        /// null list or an unnamed default is ignored.
        /// </summary>
        public void SetDefaultDetails(Details defaultDetails) {
            if (defaultDetails == null) return;

            string key;
            string value;
            foreach (Detail det in defaultDetails) {
                if (!string.IsNullOrEmpty(det.Name)) {
                    key = FFMapping.MapField(det.Name);
                    value = det.Value;
                    if (string.IsNullOrEmpty(value)) {
                        _details.Remove(key);
                    } else {
                        _details.Set(null, key, value, det.MaxLength, det.Must, det.Quantifier, null);
                    }
                }
            }
        }
        /// <summary>
        /// RemoveValue and GetValue both map the name before the lookup, so callers pass the
        /// unmapped name.
        /// </summary>
        public string RemoveValue(string name) {
            name = FFMapping.MapField(name);
            string value = _details.Remove(name);
            return value;
        }
        public string GetValue(string name) {
            name = FFMapping.MapField(name);
            string value = _details.Find(name);
            return value;
        }
        /// <summary>
        /// Moves matching entries into the object's public fields. The key is the mapped field
        /// name, or the mapped DbField when the field name has no mapping. Each entry found is
        /// removed, so whatever is left afterwards was not claimed by a field. Fields must be
        /// strings, since the text is assigned directly.
        /// </summary>
        public object GetObject(object obj) {
            FieldInfo[] fields = obj.GetType().GetFields();
            object[] attrs;
            foreach (FieldInfo fi in fields) {
                attrs = fi.GetCustomAttributes(false);
                foreach (object attr in attrs) {
                    if (attr is ObvaLixAttribute) {
                        ObvaLixAttribute fdbAttr = (ObvaLixAttribute)attr;
                        if (!string.IsNullOrEmpty(fdbAttr.DbField)) {
                            string key = FFMapping.MapField(fi.Name);
                            if (key == fi.Name) {
                                key = FFMapping.MapField(fdbAttr.DbField);
                            }
                            string value = _details.Remove(key);
                            if (!string.IsNullOrEmpty(value)) {
                                // For type bool the text passes through FFUtil.BoolToString; for
                                // type int a value of "0" becomes null and clears the field. Other
                                // types are assigned unchanged.
                                switch (fdbAttr.DbFieldType) {
                                    case "bool":
                                        value = FFUtil.BoolToString(value);
                                        break;
                                    case "int":
                                        if (value == "0") {
                                            value = null;
                                        }
                                        break;
                                }
                                fi.SetValue(obj, value);
                            }
                        }
                    }
                }
            }
            return obj;
        }
        /// <summary>
        /// Adds the object's field values where no entry exists yet; an existing entry keeps its
        /// value and only takes the attribute's MaxLength. Unlike GetObject, an unmapped field name
        /// falls back to DbField as written, without mapping it. Null field values add nothing, and
        /// each field must be a string because of the cast.
        /// </summary>
        public object SetObject(object obj) {
            FieldInfo[] fields = obj.GetType().GetFields();
            object[] attrs;
            foreach (FieldInfo fi in fields) {
                attrs = fi.GetCustomAttributes(false);
                foreach (object attr in attrs) {
                    if (attr is ObvaLixAttribute) {
                        ObvaLixAttribute fdbAttr = (ObvaLixAttribute)attr;
                        if (!string.IsNullOrEmpty(fdbAttr.DbField)) {
                            string key = FFMapping.MapField(fi.Name);
                            if (key == fi.Name) {
                                key = fdbAttr.DbField;
                            }
                            string value;
                            Detail detail = _details.FindItem(key);
                            if (detail == null) {
                                value = (string)fi.GetValue(obj);
                                if (value != null) {
                                    _details.Add(key, value, fdbAttr.MaxLength, null, null);
                                }
                            } else {
                                detail.MaxLength = fdbAttr.MaxLength;
                            }
                        }
                    }
                }
            }
            return obj;
        }
        #endregion Methods
    }
}
