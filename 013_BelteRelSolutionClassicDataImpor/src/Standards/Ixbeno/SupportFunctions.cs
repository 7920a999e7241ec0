/*
 * Computes the next option value for a field type by reading its highest-ordered Wert row. The
 * result is at least 10000, and one above that Wert when the Wert is larger.
 */
using System;
using System.Security.Cryptography;
using ADODB;
using ICSharpCode.SharpZipLib.Zip;

namespace BelteRel.Solution.Classic.DataImport.Standards.Ixbeno
{
	public static class SupportFunctions
	{
		public static int GetNextOptionWert(string fldDsn)
		{
			string sBefehl = "select Top 1 * from fldartop where fldart_dsn = '" + (fldDsn ?? string.Empty).Replace("'", "''") + "' order by Wert desc";
			ADODB.Recordset rs = BelteRel.Solution.Classic.Common.Core.oDevBase.FF_GetRecordset(sBefehl);
			int iIndex = 10000;
			if (rs.EOF == false)
			{
				do
				{
					int iWert = 0;
					try
					{
						// Values that cannot be parsed or lie outside the Int16 range count as 0
						// and give 10000. For example, 10005 gives 10006.
						iWert = Convert.ToInt16(rs.Fields["Wert"].Value.ToString().Trim());
					}
					catch (Exception)
					{ }
					if (iWert >= iIndex)
						iIndex = iWert + 1;
					rs.MoveNext();
				}
				while (rs.EOF == false);
			}
			return iIndex;
		}
	}
}
