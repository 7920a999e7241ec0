/*
 * Wraps a late-bound add-in object that the application's Get_oFF() result returns for a named
 * consumer, and exposes its indexed parameter values and assignment state. Init must run first: it
 * fetches the object, stores it and checks IsAssigned, and all other members call into the stored
 * object.
 */
using System;
using Microsoft.VisualBasic.CompilerServices;

namespace BelteRel.Solution.Classic.Interop
{
	public class FFAddIn
	{
		public Application oApplication;

		/// <summary>
		/// Holds the late-bound add-in; null until Init stores it.
		/// </summary>
		private object m_oAddIn;

		[System.Runtime.CompilerServices.IndexerName("Param")]
		public string this[int nIndex]
		{
			get 
			{ 
				return Conversions.ToString(NewLateBinding.LateGet(m_oAddIn, null, "AddInParamValue", new object[]
				{
					nIndex
				}, null, null, new bool[] { true }));
			}
			set 
			{	
				NewLateBinding.LateSet(m_oAddIn, null, "AddInParamValue", new object[]
				{
					nIndex, 
					value
				}, null, null);
			}
		}

		public bool IsAssigned
		{
			get
			{
				return 
					Conversions.ToBoolean(NewLateBinding.LateGet(this.m_oAddIn, null, "IsAssigned", new object[0], null, null, null));
			}
		}

		public FFAddIn(Application oApp)
		{
			this.oApplication = oApp;
		}

		public void Init(string sConsumer)
		{
			try
			{
				object[] args = new object[]
				{
					sConsumer
				};
				bool[] copyBack = new bool[] { true };
				object addIn = NewLateBinding.LateGet(this.oApplication.Get_oFF(), null, "AddInConsumer", args, null, null, copyBack);
				// Uses the argument value written back by the call, so the error message below
				// names it.
				if (copyBack[0])
				{
					sConsumer = (string)Conversions.ChangeType(args[0], typeof(string));
				}
				// Stored before the check because IsAssigned reads this field.
				this.m_oAddIn = addIn;
				if (!this.IsAssigned)
				{
					throw new Exception("Der Consumer konnte nicht gefunden werden");
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				// Every failure, including the unassigned case, is rethrown wrapped with the
				// consumer name.
				throw new Exception("Fehler beim Initialisieren der Addin-Schnittstelle für das Addin " + sConsumer, ex);
			}
		}
	}
}
