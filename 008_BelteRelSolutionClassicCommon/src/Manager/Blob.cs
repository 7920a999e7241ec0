/*
 * Exports stored binary rows from the Blob table to files in a given directory, and records a list
 * of IDs as a container row in that table. The three export methods run the same loop: query Blob
 * rows, choose a file name, pick an extension from lngTyp, then let FieldToFile create the file
 * and write lngSize bytes of the Blob column. Type 7 rows name a file already on disk and are only
 * reported, never written. SqlText doubles single quotes for every value placed in a SQL string
 * literal.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using BelteRel.Solution.Classic.Common.Database;

namespace BelteRel.Solution.Classic.Common.Manager
{
    public static class Blob
    {
        public static StringCollection SaveBlobFiles(string path, string strDsn)
        {
            var files = new StringCollection();
            // A missing target directory ends the export before any query runs and gives an empty
            // collection.
            if (!Directory.Exists(path)) return files;

            // Selects every row linked to strDsn through uidLink_Dsn, newest file date first; this
            // order is the order of paths in the result.
            string strSql = "SELECT * FROM Blob WHERE uidLink_Dsn='" + SqlText(strDsn) + "' ORDER BY dtmFileDate DESC, strSourceFileName, Dsn";
            DataTable dt = Connectivity.GetDataTable(strSql);
            foreach (DataRow row in dt.Rows)
            {
                string fileName = Utils.ToSafeString(row["strSourceFileName"]);
                // A type 7 row's stored path is reported only if that file exists, and the row is
                // skipped otherwise; the switch below then nulls its name, so nothing is written
                // for it.
                if (Utils.ToSafeString(row["lngTyp"]) == "7")
                {
                    if (!File.Exists(fileName)) continue;
                    files.Add(fileName);
                }
                // Rows without a source name are named after strDsn; for example, strDsn abc with
                // type 3 becomes abc.tif in path.
                if (fileName == "") fileName = strDsn;
                // Path.Combine returns the second part unchanged when it is rooted, so an absolute
                // stored name is written there rather than under path.
                fileName = Path.Combine(path, fileName);

                // Type 6 keeps the name as is, 3 adds .tif and 8 adds .bmp; any other type gets a
                // null name, which FieldToFile turns into null, so the row adds nothing.
                switch (Utils.ToSafeString(row["lngTyp"]))
                {
                    case "6":
                        break;
                    case "3":
                        fileName += ".tif";
                        break;
                    case "8":
                        fileName += ".bmp";
                        break;
                    default:
                        fileName = null;
                        break;
                }

                fileName = FieldToFile(fileName, row["Blob"], Utils.ToSafeInt(row["lngSize"]));
                if (!string.IsNullOrEmpty(fileName)) files.Add(fileName);
            }
            return files;
        }

        /// <summary>
        /// Exports rows whose own Dsn equals strDsn and returns one path; each file written or
        /// found replaces the previous value, so the last in query order wins, and an empty string
        /// means nothing was exported.
        /// </summary>
        public static string SaveBlobFile(string path, string strDsn)
        {
            string strReturn = "";
            if (!Directory.Exists(path)) return strReturn;

            string strSql = "SELECT * FROM Blob WHERE Dsn='" + SqlText(strDsn) + "' ORDER BY dtmFileDate DESC, strSourceFileName, Dsn";
            DataTable dt = Connectivity.GetDataTable(strSql);
            foreach (DataRow row in dt.Rows)
            {
                string fileName = Utils.ToSafeString(row["strSourceFileName"]);
                if (Utils.ToSafeString(row["lngTyp"]) == "7")
                {
                    if (!File.Exists(fileName)) continue;
                    strReturn = fileName;
                }
                if (fileName == "") fileName = strDsn;
                fileName = Path.Combine(path, fileName);

                switch (Utils.ToSafeString(row["lngTyp"]))
                {
                    case "6":
                        break;
                    case "3":
                        fileName += ".tif";
                        break;
                    case "8":
                        fileName += ".bmp";
                        break;
                    default:
                        fileName = null;
                        break;
                }

                fileName = FieldToFile(fileName, row["Blob"], Utils.ToSafeInt(row["lngSize"]));
                if (!string.IsNullOrEmpty(fileName)) strReturn = fileName;
            }
            return strReturn;
        }

        /// <summary>
        /// Lets the caller choose the file name; an empty fileName falls back to the row's stored
        /// source name and then to strDsn.
        /// </summary>
        public static string SaveBlobFile(string path, string fileName, string strDsn)
        {
            string strReturn = "";
            if (!Directory.Exists(path)) return strReturn;

            string strSql = "SELECT * FROM Blob WHERE Dsn='" + SqlText(strDsn) + "' ORDER BY dtmFileDate DESC, strSourceFileName, Dsn";
            DataTable dt = Connectivity.GetDataTable(strSql);
            foreach (DataRow row in dt.Rows)
            {
                if (fileName.ToString() == "") fileName = Utils.ToSafeString(row["strSourceFileName"]);
                if (Utils.ToSafeString(row["lngTyp"]) == "7")
                {
                    // For type 7 the name is checked as given, before it is combined with path.
                    if (!File.Exists(fileName)) continue;
                    strReturn = fileName;
                }
                if (fileName == "") fileName = strDsn;
                fileName = Path.Combine(path, fileName);

                switch (Utils.ToSafeString(row["lngTyp"]))
                {
                    case "6":
                        break;
                    case "3":
                        fileName += ".tif";
                        break;
                    case "8":
                        fileName += ".bmp";
                        break;
                    default:
                        fileName = null;
                        break;
                }

                fileName = FieldToFile(fileName, row["Blob"], Utils.ToSafeInt(row["lngSize"]));
                if (!string.IsNullOrEmpty(fileName)) strReturn = fileName;
            }
            return strReturn;
        }

        /// <summary>
        /// Creates or overwrites fileName and writes the first blobLength bytes of blobField, which
        /// must be a byte array; returns the path, or null for a null or empty name or a failed
        /// write.
        /// </summary>
        private static string FieldToFile(string fileName, object blobField, int blobLength)
        {
            if (string.IsNullOrEmpty(fileName)) return null;

            // File.Create is outside the try, so its exceptions reach the caller; later failures,
            // such as a non-byte-array field or a length beyond the array, close the stream and
            // return null, leaving the created file in place.
            FileStream stream = File.Create(fileName);
            try
            {
                stream.Write((byte[])blobField, 0, blobLength);
                stream.Close();
                return fileName;
            }
            catch (Exception)
            {
                stream.Close();
                return null;
            }
        }

        /// <summary>
        /// Stores DSNs as a type 6 ".BelteRelContainer" blob linked to AktDSN. Its content is an ADO
        /// rowset XML with one z:row per ID, with PANENAME set to "F_" plus the main table.
        /// </summary>
        public static void SaveContainer(Typs.MainTable MainTableContainer, string FilenameContainer, string DSNs, string AktDSN)
        {
            string strHeader = "";
            string strFooter = "";
            string strRows = "";
            string strSql = "";

            // Pieces are used as given; a list such as 'a','b' from Panes.DSNs keeps its quotes,
            // which SqlText then doubles.
            string[] arrDsns = DSNs.Split(',');

            // Every quote in the XML is written doubled because the whole text is placed in a SQL
            // string literal below, where the server reads each pair as one quote.
            strHeader += "<xml xmlns:s=''uuid:BDC6E3F0-6DA3-11d1-A2A3-00AA00C14882''\r\n";
            strHeader += "xmlns:dt=''uuid:C2F41010-65B3-11d1-A29F-00AA00C14882''\r\n";
            strHeader += "xmlns:rs=''urn:schemas-microsoft-com:rowset''\r\n";
            strHeader += "\txmlns:z=''#RowsetSchema''>\r\n";
            strHeader += "\t<s:Schema id=''RowsetSchema''>\r\n";
            strHeader += "\t<s:ElementType name=''row'' content=''eltOnly'' rs:updatable=''true''>\r\n";
            strHeader += "\t<s:AttributeType name=''PANENAME'' rs:number=''1'' rs:write=''true''>\r\n";
            strHeader += "\t\t\t<s:datatype dt:type=''string'' rs:dbtype=''str'' dt:maxLength=''100'' rs:precision=''0'' rs:maybenull=''false''/>\r\n";
            strHeader += "\t</s:AttributeType>\r\n";
            strHeader += "\t<s:AttributeType name=''DSN'' rs:number=''2'' rs:write=''true''>\r\n";
            strHeader += "\t<s:datatype dt:type=''uuid'' dt:maxLength=''16'' rs:precision=''0'' rs:fixedlength=''true'' rs:maybenull=''false''/>\r\n";
            strHeader += "\t</s:AttributeType>\r\n";
            strHeader += "\t<s:extends type=''rs:rowbase''/>\r\n";
            strHeader += "\t</s:ElementType>\r\n";
            strHeader += "\t</s:Schema>\r\n";
            strHeader += "\t<rs:data>\r\n";
            strHeader += "\t<rs:insert>\r\n";

            strFooter += "</rs:insert>\r\n";
            strFooter += "</rs:data>\r\n";
            strFooter += "</xml>\r\n";

            foreach (string dsn in arrDsns)
            {
                // For the piece 'x' this gives DSN=''x'', stored as DSN='x'; MainTableContainer is
                // written by its enum name.
                strRows = strRows + "<z:row PANENAME=''F_" + MainTableContainer + "'' DSN=" + SqlText(dsn) + "/>\r\n";
            }

            strSql += "INSERT blob (";
            strSql += "strSourceFilename,";
            strSql += "DSN,";
            strSql += "lngSize,";
            strSql += "lngTyp,";
            strSql += "strFulltext,";
            strSql += "strLinkTable,";
            strSql += "uidLINK_DSN,";
            strSql += "dtmFileDate,";
            strSql += "Blob,";
            strSql += "blnFullTextIsUptoDate,";
            strSql += "mail_attachment";
            strSql += ")";
            strSql += "Values(";
            strSql = strSql + "'" + SqlText(FilenameContainer) + ".BelteRelContainer',";
            strSql = strSql + "'" + Core.oFFUtil.NewGUID() + "',";
            // lngSize is the length of the stored XML, where each doubled quote is one. Type 6 marks
            // the row as a container; type 6 rows are later exported without an extension.
            strSql = strSql + (strHeader + strRows + strFooter).Replace("''", "'").Length + ",";
            strSql += "6,";
            strSql += "'',";
            strSql = strSql + "'" + MainTableContainer + "',";
            strSql = strSql + "'" + SqlText(AktDSN) + "',";
            strSql += "\tGetDate(),";
            // The XML goes in without SqlText because its quotes are already doubled.
            strSql = strSql + "'" + strHeader + strRows + strFooter + "',";
            strSql += "0,";
            strSql += "0";
            strSql += ")";

            Connectivity.ExecuteQuery(strSql);
        }

        /// <summary>
        /// Null becomes an empty string and each quote is doubled, so it's becomes it''s.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
