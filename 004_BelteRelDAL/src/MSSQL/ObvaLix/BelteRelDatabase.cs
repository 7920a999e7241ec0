/*
 * Builds the SQL Server connection string from an INI file and produces the ten-character
 * identifiers (Kennung) used in the Ad, AKT and Obj tables. SeekNextKennung asks the database for
 * the highest existing identifier under a prefix. It then takes the next number and pads the
 * prefix with spaces so that prefix plus number fill exactly ten characters.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace BelteRel.DAL.MSSQL.ObvaLix
{
	internal static class BelteRelDatabase
	{
		/// <summary>
		/// Reads ffPath\SQL\SQL.INI line by line and takes key=value pairs, matching the key in any
		/// letter case. Keys that are missing keep the defaults set above. A stored password is
		/// decrypted before it is put into the string.
		/// </summary>
		internal static string MakeConnetionString(string ffPath)
		{
			string dbServer = ffPath;
			string dbUser = "sa";
			string dbServerName = "";
			string dbName = "BelteRel";
			string dbPassword = "";
			System.IO.StreamReader sr = new System.IO.StreamReader(dbServer + @"\SQL\SQL.INI", System.Text.Encoding.Default);

			while (!sr.EndOfStream)
			{
				string strZeile = sr.ReadLine();
				if (!string.IsNullOrEmpty(strZeile))
				{
					// A non-empty line without '=' gives a one-element array, and reading a1[1]
					// then throws IndexOutOfRangeException when the key matches.
					string[] a1 = strZeile.Split('=');
					if (a1[0].ToUpper() == "LOGINNAME") dbUser = a1[1];
					if (a1[0].ToUpper() == "SERVERNAME") dbServerName = a1[1];
					if (a1[0].ToUpper() == "DATABASENAME") dbName = a1[1];
					if (a1[0].ToUpper() == "PASSWORD") dbPassword = a1[1];
				}
			}

			sr.Close();
			sr.Dispose();

			if (!string.IsNullOrEmpty(dbPassword)) dbPassword = FFCryptConverter.DeCryptString(dbPassword, 5689324);

			StringBuilder connectionStringNew = new StringBuilder();
			connectionStringNew.Append("Integrated Security=False");
			connectionStringNew.Append("; USER ID=" + dbUser);
			connectionStringNew.Append("; Pwd=" + dbPassword);
			connectionStringNew.Append("; Database=" + dbName);
			connectionStringNew.Append("; Server=" + dbServerName);
			string conn = connectionStringNew.ToString();
			return conn;
		}

		/// <summary>
		/// Example: prefix "AD" and number 42 give "AD42", which is shorter than 10. The prefix is
		/// padded to 8, giving "AD" plus six spaces plus "42", ten characters in all. A result of
		/// ten or more characters is returned unpadded.
		/// </summary>
		internal static string MakeKennung(string prefix, int zahl)
		{
			string NrNeu = zahl.ToString();
			string strRes = prefix + NrNeu;
			if (strRes.Length < 10) strRes = prefix.PadRight(10 - NrNeu.Length, ' ') + NrNeu;
			return strRes;
		}

		/// <summary>
		/// Sets pattern to its trimmed text before any '#', or to "" for null. It sets zahl to one
		/// more than the number in the highest matching Kennung, or to 1 when there is none.
		/// </summary>
		private static void GetNextKennungFromDb(string tableName, ref string pattern, ref int zahl, TransactionManager transactionManager)
		{
			if (!string.IsNullOrEmpty(pattern))
			{
				int inx = pattern.IndexOf('#');
				if (inx >= 0) pattern = pattern.Substring(0, inx).Trim();
			}
			else
				pattern = "";
			// In character-code order, ':' comes right after '9'. So "AD:" is an upper bound above
			// "AD" followed by spaces and digits, and the descending TOP 1 returns the largest
			// identifier below that bound.
			string strSuche = pattern + ":";
			string strSQL = "Select TOP 1 Kennung From [" + tableName.Replace("]", "]]") + "] Where Kennung <= @SeekPattern Order By Kennung DESC";

			SqlCommand sqlCmd = new SqlCommand(strSQL);
			sqlCmd.Parameters.Add("SeekPattern", SqlDbType.VarChar);
			sqlCmd.Parameters["SeekPattern"].Value = strSuche;

			DataTable dt1 = DataManager.FillDataTable(sqlCmd, transactionManager);

			zahl = 1;

			if (dt1.Rows.Count > 0)
			{
				// Nr schon vergeben
				string strVorh = DataMapper.MapToString(dt1.Rows[0]["Kennung"]);
				// The row counts only when it begins with the prefix, in any case (an empty prefix: a
				// space), followed by padding spaces and digits only. Otherwise it belongs to a lower
				// prefix and numbering starts at 1.
				if (strVorh.ToUpper().StartsWith(pattern.ToUpper() + (pattern.Length > 0 ? "" : " ")) && strVorh.Substring(pattern.Length).Trim().All(Char.IsDigit))
				{
					// Non-digits, including the prefix and its padding, become '0'. For example,
					// "AD      42" becomes "0000000042", which parses to 42, so zahl becomes 43.
					strVorh = NurZahlen2(strVorh, "0");
					zahl = Int32.Parse(strVorh);
					zahl += 1;
				}
			}
		}

		private static string NurZahlen2(string nr, string strReplace)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < nr.Length; i++)
			{
				char ch = nr[i];
				if (Char.IsDigit(ch)) sb.Append(ch); else sb.Append(strReplace);
			}
			return sb.ToString();
		}

		internal static string SeekNextKennungAd(string pattern, TransactionManager transactionManager)
		{
			return SeekNextKennung("Ad", pattern, transactionManager);
		}

		internal static string SeekNextKennungAkt(string pattern, TransactionManager transactionManager)
		{
			return SeekNextKennung("AKT", pattern, transactionManager);
		}

		internal static string SeekNextKennungObj(string pattern, TransactionManager transactionManager)
		{
			return SeekNextKennung("Obj", pattern, transactionManager);
		}

		/// <summary>
		/// The length check catches a prefix and number together longer than ten characters, which
		/// MakeKennung leaves unpadded.
		/// </summary>
		internal static string SeekNextKennung(string table, string pattern, TransactionManager transactionManager)
		{
			if (string.IsNullOrEmpty(table)) throw new ArgumentNullException("table");
			int nr = 0;
			GetNextKennungFromDb(table, ref pattern, ref nr, transactionManager);
			string strFirma2 = MakeKennung(pattern, nr);

			if (strFirma2.Length != 10) throw new Exception("MakeKennung ist fehlgeschlagen (Länge>10): '" + strFirma2 + "'");

			return strFirma2;
		}
	}
}
