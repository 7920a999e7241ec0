/*
 * Reads settings from the Std table, such as the salutation and the identifier prefixes for each
 * record kind. The first call loads the first row into a static field. Every later call, whatever
 * transaction manager it is given, reads from that cached row, so changes made to Std later are
 * not seen.
 */
using System.Data.SqlClient;
using System.Data;

namespace BelteRel.DAL.MSSQL.ObvaLix
{
	public static class TableStd
	{
		private static DataRow _rowStd;

		private static string GetStd(string field, TransactionManager transactionManager)
		{
			if (_rowStd == null)
			{
				SqlCommand sqlSelect = new SqlCommand("SELECT * FROM Std");
				_rowStd = DataManager.FillDataRow(sqlSelect, transactionManager);
			}
			// A field name that is not a column of the row throws from the DataRow indexer.
			var val = DataMapper.MapToString(_rowStd[field]);
			return val;
		}

		internal static string GetSalutation(TransactionManager transactionManager)
		{
			return GetStd("Anrede", transactionManager);
		}

		internal static string GetActivityIdPrefix(TransactionManager transactionManager)
		{
			return GetStd("Kennung_Akt", transactionManager);
		}

		internal static string GetAddressIdPrefix(TransactionManager transactionManager)
		{
			return GetStd("Kennung_Ad", transactionManager);
		}

		internal static string GetInquiryIdPrefix(TransactionManager transactionManager)
		{
			return GetStd("Kennung_Anf", transactionManager);
		}

		internal static string GetEstateIdPrefix(TransactionManager transactionManager)
		{
			return GetStd("Kennung_Obj", transactionManager);
		}


		internal static string GetProjectIdPrefix(TransactionManager transactionManager)
		{
			return GetStd("Kennung_Projekte", transactionManager);
		}
	}
}
