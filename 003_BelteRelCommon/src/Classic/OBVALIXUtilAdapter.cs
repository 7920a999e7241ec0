/*
 * Wraps a late-bound COM utility object, created on first use, that builds a kennung string for a
 * table through a new ADO recordset, and releases that object on dispose.
 */
using System;
using System.Runtime.InteropServices;
using ADODB;
using Microsoft.VisualBasic;

namespace BelteRel.Common.Classic
{
	public class OBVALIXUtilAdapter : IDisposable
	{
		private bool _IsDisposed = false;

		private dynamic _oleDBUtil;
		public dynamic OleDBUtil
		{
			get
			{
				if (_oleDBUtil == null)
				{
					// If the ProgID is not registered, CreateObject throws.
					_oleDBUtil = Interaction.CreateObject("clacastdc10.cDBUtil");
				}
				return _oleDBUtil;
			}
		}

		public string MakeKennung(string oleConnectionString, string tableName)
		{
			// Passes "#" as the default kennung.
			return MakeKennung(oleConnectionString, "#", tableName);
		}

		public string MakeKennung(string oleConnectionString, string kennung, string tableName)
		{
			// Each call hands the COM method its own new recordset.
			Recordset rs = new ADODB.RecordsetClass();
			string strKennung = OleDBUtil.mdb_make_kennung(oleConnectionString, rs, kennung, tableName);
			return strKennung;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool blnDisposing)
		{
			if (!_IsDisposed)
			{
				if (_oleDBUtil != null)
				{
					Marshal.ReleaseComObject(_oleDBUtil);
					// Clearing the field means a later OleDBUtil access creates a fresh COM object
					// even after dispose.
					_oleDBUtil = null;
				}
			}
			_IsDisposed = true;
		}
	}
}
