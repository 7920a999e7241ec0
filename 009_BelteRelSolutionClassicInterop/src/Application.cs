/*
 * Wraps late-bound automation objects for a host application and a developer add-on behind one
 * object. The constructor builds the typed wrappers once and hands each a back-reference, while
 * the untyped object fields stay null until one of the three Init methods fills them. InitBelteRel
 * attaches to an already running instance and waits for login. InitDeveloper builds on that and
 * adds the developer objects. InitConnector instead creates a new developer instance with
 * credentials. Each Init starts from a cleared state via Done and calls Done again when it reports
 * failure.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Interaction = Microsoft.VisualBasic.Interaction;
using System.Runtime.CompilerServices;

namespace BelteRel.Solution.Classic.Interop
{
	public class Application
	{
		/// <summary>
		/// Records which Init path last succeeded; Done sets it back to itNone.
		/// </summary>
		public enum enumInitType
		{
			itNone,
			itBelterel,
			itDeveloper,
			itConnector
		}

		private Application.enumInitType m_InitType;

		/// <summary>
		/// Late-bound objects returned by the Get_ methods; null until an Init call assigns them
		/// and again after Done.
		/// </summary>
		private object m_oFF;

		private object m_oDev;

		private object m_oUtil;

		private object m_oDbIni;

		private object m_oBlob;

		private object m_oBase;

		private object m_oTools;

		/// <summary>
		/// Typed wrappers created once in the constructor; Done does not replace these, except the
		/// add-in.
		/// </summary>
		private FFApplication m_oFFApplication;

		private DevApplication m_oDevApplication;

		private FFUtil m_oFFUtil;

		private ObvaLixIni m_oObvaLixIni;

		private FFBlob m_oFFBlob;

		private DevBase m_oDevBase;

		private DevTools m_oDevTools;

		private FFAddIn m_oFFAddIn;

		public FFApplication oFFApplication
		{
			get
			{
				return this.m_oFFApplication;
			}
		}

		public DevApplication oDevApplication
		{
			get
			{
				return this.m_oDevApplication;
			}
		}

		public FFUtil oFFUtil
		{
			get
			{
				return this.m_oFFUtil;
			}
		}

		public ObvaLixIni oObvaLixIni
		{
			get
			{
				return this.m_oObvaLixIni;
			}
		}

		public FFBlob oFFBlob
		{
			get
			{
				return this.m_oFFBlob;
			}
		}

		public DevBase oDevBase
		{
			get
			{
				return this.m_oDevBase;
			}
		}

		public DevTools oDevTools
		{
			get
			{
				return this.m_oDevTools;
			}
		}

		public FFAddIn oFFAddIn
		{
			get
			{
				return this.m_oFFAddIn;
			}
		}

		/// <summary>
		/// Each wrapper gets this instance as its owner, so it can reach the late-bound objects
		/// through the Get_ methods.
		/// </summary>
		public Application()
		{
			this.m_oFFApplication = new FFApplication();
			this.m_oFFApplication.oApplication = this;
			this.m_oDevApplication = new DevApplication();
			this.m_oDevApplication.oApplication = this;
			this.m_oFFUtil = new FFUtil();
			this.m_oFFUtil.oApplication = this;
			this.m_oObvaLixIni = new ObvaLixIni();
			this.m_oObvaLixIni.oApplication = this;
			this.m_oFFBlob = new FFBlob();
			this.m_oFFBlob.oApplication = this;
			this.m_oDevBase = new DevBase();
			this.m_oDevBase.oApplication = this;
			this.m_oDevTools = new DevTools();
			this.m_oDevTools.oApplication = this;
			this.m_oFFAddIn = new FFAddIn(this);
		}

		/// <summary>
		/// Clears the late-bound objects, gives the add-in a fresh instance and resets the init
		/// type; it returns false in every case.
		/// </summary>
		public bool Done()
		{
			this.m_oFF = null;
			this.m_oUtil = null;
			this.m_oDev = null;
			this.m_oDbIni = null;
			this.m_oBlob = null;
			this.m_oBase = null;
			this.m_oTools = null;
			this.m_oFFAddIn = new FFAddIn(this);
			this.m_InitType = Application.enumInitType.itNone;
			return false;
		}

		public object Get_oFF()
		{
			return this.m_oFF;
		}

		public object Get_oDev()
		{
			return this.m_oDev;
		}

		public object Get_oUtil()
		{
			return this.m_oUtil;
		}

		public object Get_oDbIni()
		{
			return this.m_oDbIni;
		}

		public object Get_oBlob()
		{
			return this.m_oBlob;
		}

		public object Get_oBase()
		{
			return this.m_oBase;
		}

		public object Get_oTools()
		{
			return this.m_oTools;
		}

		public object Get_oAddIn()
		{
			return this.m_oFFAddIn;
		}

		/// <summary>
		/// Any failure, including the inner tagged one, leaves here wrapped as "**InitBelteRel 2".
		/// It returns false only when login is not seen within the wait.
		/// </summary>
		public bool InitBelteRel()
		{
			bool result = false;
			try
			{
				this.Done();
				try
				{
					this.m_oFF = RuntimeHelpers.GetObjectValue(Interaction.GetObject("", "BelteRel.Application"));
				}
				catch (Exception exc)
				{
					ProjectData.SetProjectError(exc);
					throw new Exception("**InitBelteRel 1", exc);
				}
				DateTime dtStart = DateTime.Now;
				// Spins without pausing until IsLoggedIn equals true or at least 60 whole seconds
				// have passed since dtStart.
				do
				{
				}
				while (!Conversions.ToBoolean(Operators.OrObject(Operators.CompareObjectEqual(NewLateBinding.LateGet(this.m_oFF, null, "IsLoggedIn", new object[0], null, null, null), true, false), DateAndTime.DateDiff(DateInterval.Second, dtStart, DateTime.Now, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1) >= 60L)));
				// IsLoggedIn is read again, because the loop may also have ended on the timeout.
				if (Operators.ConditionalCompareObjectEqual(RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(this.m_oFF, null, "IsLoggedIn", new object[0], null, null, null)), true, false))
				{
					result = true;
					this.m_oUtil = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(this.m_oFF, null, "Util", new object[0], null, null, null));
					this.m_oDbIni = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(this.m_oFF, null, "DbIni", new object[0], null, null, null));
					this.m_oBlob = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(this.m_oFF, null, "Blob", new object[0], null, null, null));
					this.m_InitType = Application.enumInitType.itBelterel;
				}
			}
			catch (Exception exc)
			{
				ProjectData.SetProjectError(exc);
				throw new Exception("**InitBelteRel 2", exc);
			}
			if (!result)
			{
				this.Done();
			}
			return result;
		}

		/// <summary>
		/// InitBelteRel runs first and already calls Done, so no separate reset is needed here. Its
		/// exceptions are rewrapped as "**InitDeveloper 2".
		/// </summary>
		public bool InitDeveloper()
		{
			bool result = false;
			try
			{
				result = this.InitBelteRel();
				if (result)
				{
					try
					{
						this.m_oDev = RuntimeHelpers.GetObjectValue(Interaction.GetObject("", "FFDeveloper.Application"));
					}
					catch (Exception exc)
					{
						ProjectData.SetProjectError(exc);
						throw new Exception("**InitDeveloper 1", exc);
					}
					object[] args = new object[]
					{
						RuntimeHelpers.GetObjectValue(this.m_oFF)
					};
					// The host object is passed by reference; if the callee writes a different
					// object back, m_oFF is replaced with it.
					bool[] copyBack = new bool[]
					{
						true
					};
					NewLateBinding.LateCall(this.m_oDev, null, "BelteRel_SetApplication", args, null, null, copyBack, true);
					if (copyBack[0])
					{
						this.m_oFF = RuntimeHelpers.GetObjectValue(args[0]);
					}
					this.m_oBase = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(this.m_oDev, null, "oBase", new object[0], null, null, null));
					this.m_oTools = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(this.m_oDev, null, "oTools", new object[0], null, null, null));
					this.m_InitType = Application.enumInitType.itDeveloper;
				}
			}
			catch (Exception exc)
			{
				ProjectData.SetProjectError(exc);
				throw new Exception("**InitDeveloper 2", exc);
			}
			if (!result)
			{
				this.Done();
			}
			return result;
		}

		/// <summary>
		/// Unlike the other Init methods, this one swallows every exception and returns false after
		/// calling Done.
		/// </summary>
		public bool InitConnector(string strBelteRelPath, string strUser, string strPassword)
		{
			bool flag = false;
			try
			{
				this.Done();
				this.m_oDev = RuntimeHelpers.GetObjectValue(Interaction.CreateObject("FFDeveloper.Application", ""));
				object[] args = new object[]
				{
					strBelteRelPath,
					strUser,
					strPassword
				};
				bool[] copyBack = new bool[]
				{
					true,
					true,
					true
				};
				NewLateBinding.LateCall(this.m_oDev, null, "BelteRel_InitConnector", args, null, null, copyBack, true);
				if (copyBack[0])
				{
					strBelteRelPath = Conversions.ToString(RuntimeHelpers.GetObjectValue(args[0]));
				}
				if (copyBack[1])
				{
					strUser = Conversions.ToString(RuntimeHelpers.GetObjectValue(args[1]));
				}
				if (copyBack[2])
				{
					strPassword = Conversions.ToString(RuntimeHelpers.GetObjectValue(args[2]));
				}
				// Only a reported init type equal to 2 counts as success; any other value falls
				// through to Done.
				if (Operators.ConditionalCompareObjectEqual(RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(this.m_oDev, null, "BelteRel_InitType", new object[0], null, null, null)), 2, false))
				{
					this.m_InitType = Application.enumInitType.itConnector;
					this.m_oUtil = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(this.m_oDev, null, "oUtil", new object[0], null, null, null));
					this.m_oBase = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(this.m_oDev, null, "oBase", new object[0], null, null, null));
					this.m_oDbIni = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(this.m_oDev, null, "oDbIni", new object[0], null, null, null));
					this.m_oFF = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(this.m_oDev, null, "BelteRel_Application", new object[0], null, null, null));
					this.m_oBlob = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(this.m_oDev, null, "oBlob", new object[0], null, null, null));
					this.m_oTools = RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(this.m_oDev, null, "oTools", new object[0], null, null, null));
					flag = true;
				}
			}
			catch (Exception exc)
			{
				ProjectData.SetProjectError(exc);
				flag = false;
				ProjectData.ClearProjectError();
			}
			if (!flag)
			{
				this.Done();
			}
			return flag;
		}
	}
}
