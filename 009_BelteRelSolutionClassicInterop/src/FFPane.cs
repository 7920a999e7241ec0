/*
 * Wraps a pane object looked up by name from the application and reaches it only through late
 * binding, so the pane's members are resolved when the code runs. Init must run after
 * oFFApplication is assigned and before any other member, because every other member reads the
 * stored pane object or its name. Simple members forward property reads, calls and control lookups
 * to the pane. The calendar and Gantt helpers walk a grid control row by row and hide or show each
 * row by comparing its column 3 text, upper-cased, against the requested characteristics. Lookup
 * failures in Init are rethrown with translated messages.
 */
using ADODB;
using BelteRel.Classic;
using BelteRel.Solution.Classic.Interop.InterfaceBelteRel.controls;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Runtime.CompilerServices;

namespace BelteRel.Solution.Classic.Interop
{
	/// <summary>
	/// One instance stands for one named pane; the pane name is fixed by the single Init call.
	/// </summary>
	public class FFPane
	{
		/// <summary>
		/// Must be set by the caller before Init, which reads the pane from it; the calendar and
		/// Gantt helpers also use it to run application commands.
		/// </summary>
		public FFApplication oFFApplication;

		/// <summary>
		/// The late-bound pane object returned by Panes(name); null until Init has run.
		/// </summary>
		private object m_oFFPane;

		/// <summary>
		/// Built in Init from the pane object and exposed unchanged through List.
		/// </summary>
		private FFPaneList m_oFFPaneList;

		/// <summary>
		/// Assigned only at the end of Init, so Name stays null if the lookup throws.
		/// </summary>
		private string m_strPaneName;

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
		public void Init(string strPaneName)
		{
			Exception ex;
			try
			{
				FFPane fFPane = this;
				object oFFPane = oFFApplication.Get_oFF();
				string memberName = "Panes";
				object[] array = new object[1]
				{
					strPaneName
				};
				object[] array2 = array;
				// Copy-back lets a by-reference change made by Panes flow into strPaneName, so the
				// later messages and the stored name use the updated value.
				bool[] copyBack = new bool[1]
				{
					true
				};
				object value = NewLateBinding.LateGet(oFFPane, null, memberName, array2, null, null, copyBack);
				if (copyBack[0])
				{
					strPaneName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(array[0]), typeof(string));
				}
				// The pane is stored before the list wrapper is created, because the wrapper is
				// built from this field.
				fFPane.m_oFFPane = RuntimeHelpers.GetObjectValue(value);
				m_oFFPaneList = new FFPaneList(RuntimeHelpers.GetObjectValue(m_oFFPane));
			}
			catch (System.Security.SecurityException ex2)
			{
				ProjectData.SetProjectError(ex2);
				ex = ex2;
				throw new Exception(LanguagePack.TranslateStringUnicode("Es ist ein SecurityException aufgetreten.\\r\\nWahrscheinlich versuchen Sie dieses Programm von einem Netzlaufwerk zu starten.\\r\\nVer\u00e4ndern Sie die Startoptionen so, dass das Programm lokal ausgef\u00fchrt wird."), ex);
			}
			catch (System.Exception ex3)
			{
				ProjectData.SetProjectError(ex3);
				Exception ex4 = ex3;
				throw new Exception(string.Format(LanguagePack.TranslateStringUnicode("Es ist ein Fehler beim Zugriff auf die Pane '{0}' aufgetreten."), strPaneName), ex4);
			}
			// This check runs outside the try, so the raised error reaches the caller directly
			// instead of being rewrapped by the catch blocks above.
			if (m_oFFPane == null)
			{
				Information.Err().Raise(-2147221504, "FFPane.Init", string.Format(LanguagePack.TranslateStringUnicode("Pane '{0}' nicht gefunden"), strPaneName), null, null);
			}
			m_strPaneName = strPaneName;
		}

		/// <summary>
		/// Available only on the pane named F_ISR, compared without regard to case; every other
		/// pane returns null. The value is reached through Control, then NetControl, then
		/// SelectionApiList, and a new wrapper is built on each read. Name must already be set by
		/// Init because Equals is called on it.
		/// </summary>
		public FFSelectionApiList FFSelectionApiList
		{
			get
			{
				if (Name.Equals("F_ISR", StringComparison.OrdinalIgnoreCase))
				{
					try
					{
						return new FFSelectionApiList(RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(NewLateBinding.LateGet(Control, null, "NetControl", new object[0], null, null, null), null, "SelectionApiList", new object[0], null, null, null)));
					}
					catch (Exception ex)
					{
						ProjectData.SetProjectError(ex);
						Exception ex2 = ex;
						// The cause's message is put into the text and the original exception is
						// kept as the inner exception.
						throw new Exception(string.Format(LanguagePack.TranslateStringUnicode("Es ist ein Fehler beim Zugriff auf die Selection aufgetreten. Ursache: {0}"), ex2.Message), ex2);
					}
				}
				return null;
			}
		}

		public object Pane => m_oFFPane;

		public string Name => m_strPaneName;

		/// <summary>
		/// Reads the pane's rs property and casts it to an ADODB Recordset. A value of any other
		/// type raises InvalidCastException.
		/// </summary>
		public Recordset RS()
		{
			return (Recordset)NewLateBinding.LateGet(m_oFFPane, null, "rs", new object[0], null, null, null);
		}

		public void Show()
		{
			NewLateBinding.LateCall(m_oFFPane, null, "Show", new object[0], null, null, null, true);
		}

		/// <summary>
		/// Returns an empty string when the pane's DSN property is null, and otherwise returns its
		/// string conversion.
		/// </summary>
		public string Dsn()
		{
			if (NewLateBinding.LateGet(m_oFFPane, null, "DSN", new object[0], null, null, null) == null)
			{
				return "";
			}
			return Conversions.ToString(NewLateBinding.LateGet(m_oFFPane, null, "dsn", new object[0], null, null, null));
		}

		/// <summary>
		/// Forwards the string to the pane's FindDsn. Copy-back only updates the local parameter,
		/// so the caller's variable never changes.
		/// </summary>
		public void FindDSN(string strDSN)
		{
			object oFFPane = m_oFFPane;
			string memberName = "FindDsn";
			object[] array = new object[1]
			{
				strDSN
			};
			object[] array2 = array;
			bool[] copyBack = new bool[1]
			{
				true
			};
			NewLateBinding.LateCall(oFFPane, null, memberName, array2, null, null, copyBack, true);
			if (copyBack[0])
			{
				strDSN = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(array[0]), typeof(string));
			}
		}

		/// <summary>
		/// Passes the where text unchanged to the pane's Find method.
		/// </summary>
		public void Find(string strWhere)
		{
			object oFFPane = m_oFFPane;
			string memberName = "Find";
			object[] array = new object[1]
			{
				strWhere
			};
			object[] array2 = array;
			bool[] copyBack = new bool[1]
			{
				true
			};
			NewLateBinding.LateCall(oFFPane, null, memberName, array2, null, null, copyBack, true);
			if (copyBack[0])
			{
				strWhere = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(array[0]), typeof(string));
			}
		}

		/// <summary>
		/// Forwards the string to the pane's FindVorgang, in the same way as FindDSN.
		/// </summary>
		public void FindVorgang(string strDSN)
		{
			object oFFPane = m_oFFPane;
			string memberName = "FindVorgang";
			object[] array = new object[1]
			{
				strDSN
			};
			object[] array2 = array;
			bool[] copyBack = new bool[1]
			{
				true
			};
			NewLateBinding.LateCall(oFFPane, null, memberName, array2, null, null, copyBack, true);
			if (copyBack[0])
			{
				strDSN = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(array[0]), typeof(string));
			}
		}

		/// <summary>
		/// Reads and writes the pane's Caption late-bound. The getter converts the returned value
		/// to a string.
		/// </summary>
		public string Caption
		{
			get
			{
				return Conversions.ToString(NewLateBinding.LateGet(m_oFFPane, null, "Caption", new object[0], null, null, null));
			}
			set
			{
				object oFFPane = m_oFFPane;
				string memberName = "Caption";
				object[] array = new object[1]
				{
					value
				};
				NewLateBinding.LateSet(oFFPane, null, memberName, array, null, null);
			}
		}

		public FFPaneList List => m_oFFPaneList;

		/// <summary>
		/// Acts only when the pane name, upper-cased, equals F_OBJ, and does nothing on any other
		/// pane. It selects tab number Tab of the pane's ssTab control by setting that tab's
		/// Selected to true.
		/// </summary>
		public void SelectTab(int Tab)
		{
			string text = Strings.UCase(Name);
			if (Operators.CompareString(text, "F_OBJ", TextCompare: false) == 0)
			{
				object value = NewLateBinding.LateGet(NewLateBinding.LateGet(m_oFFPane, null, "Controls", new object[1]
				{
					"ssTab"
				}, null, null, null), null, "Tabs", new object[1]
				{
					Tab
				}, null, null, null);
				NewLateBinding.LateSetComplex(value, null, "Selected", new object[1]
				{
					true
				}, null, null, OptimisticSet: false, RValueBase: true);
			}
		}

		/// <summary>
		/// Returns the named control from the pane as an untyped object, or whatever the pane
		/// returns for an unknown name.
		/// </summary>
		public object Controls(string sControlName)
		{
			object oFFPane = m_oFFPane;
			string memberName = "Controls";
			object[] array = new object[1]
			{
				sControlName
			};
			object[] array2 = array;
			bool[] copyBack = new bool[1]
			{
				true
			};
			object result = NewLateBinding.LateGet(oFFPane, null, memberName, array2, null, null, copyBack);
			if (copyBack[0])
			{
				sControlName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(array[0]), typeof(string));
				return result;
			}
			return result;
		}

		/// <summary>
		/// Runs the CALENDAR command first, then walks rows 1 through maxrows of LIS_MKM_CALENDAR.
		/// A row stays visible only when its column 3 text equals strCharactertistic, both
		/// upper-cased. Example: texts "a", "B", "c" and characteristic "b" leave rows 1 and 3
		/// hidden and row 2 shown. When maxrows is 0, no rows are touched, and ctlCalendar1 is
		/// refreshed at the end either way.
		/// </summary>
		public void SelectCalendarCharacteristic(string strCharactertistic)
		{
			oFFApplication.Commands().Execute("CALENDAR");
			object oFFPane = m_oFFPane;
			string memberName = "Controls";
			int arg = 1;
			object value = NewLateBinding.LateGet(oFFPane, null, memberName, new object[1]
			{
				"LIS_MKM_CALENDAR"
			}, null, null, null);
			int num = Conversions.ToInteger(NewLateBinding.LateGet(value, null, "maxrows", new object[0], null, null, null));
			// Checked arithmetic throws on overflow. With the loop's "<", the bound num + 1 makes
			// the last row visited equal to maxrows.
			int num2 = checked(num + 1);
			for (int i = arg; i < num2; i++)
			{
				// Row and col select the cell that the following Text read returns, so they must
				// be set first.
				NewLateBinding.LateSetComplex(value, null, "Row", new object[1]
				{
					i
				}, null, null, OptimisticSet: false, RValueBase: true);
				NewLateBinding.LateSetComplex(value, null, "col", new object[1]
				{
					3
				}, null, null, OptimisticSet: false, RValueBase: true);
				Type typeFromHandle = typeof(Strings);
				string memberName2 = "UCase";
				object[] array = new object[1]
				{
					RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(value, null, "Text", new object[0], null, null, null))
				};
				object[] array2 = array;
				object[] array3 = array2;
				bool[] copyBack = new bool[1]
				{
					true
				};
				// UCase is called late-bound on Strings; if copy-back applies, the value is
				// written back to the grid's Text.
				object value2 = NewLateBinding.LateGet(null, typeFromHandle, memberName2, array3, null, null, copyBack);
				if (copyBack[0])
				{
					NewLateBinding.LateSetComplex(value, null, "Text", new object[1]
					{
						RuntimeHelpers.GetObjectValue(array2[0])
					}, null, null, OptimisticSet: true, RValueBase: true);
				}
				// Binary comparison, so the match ignores case only because both sides are
				// upper-cased first.
				if (Operators.ConditionalCompareObjectEqual(value2, Strings.UCase(strCharactertistic), TextCompare: false))
				{
					NewLateBinding.LateSetComplex(value, null, "rowhidden", new object[1]
					{
						false
					}, null, null, OptimisticSet: false, RValueBase: true);
				}
				else
				{
					NewLateBinding.LateSetComplex(value, null, "rowhidden", new object[1]
					{
						true
					}, null, null, OptimisticSet: false, RValueBase: true);
				}
			}
			value = null;
			NewLateBinding.LateCall(NewLateBinding.LateGet(m_oFFPane, null, "Controls", new object[1]
			{
				"ctlCalendar1"
			}, null, null, null), null, "Refresh", new object[0], null, null, null, true);
		}

		/// <summary>
		/// Looks up the named control on the pane and sets its text property; the control is not
		/// checked to be a textbox.
		/// </summary>
		public void SetTextOfTextbox(string textBoxName, string text)
		{
			object oFFPane = m_oFFPane;
			string memberName = "Controls";
			object[] array = new object[1]
			{
				textBoxName
			};
			object[] array2 = array;
			bool[] copyBack = new bool[1]
			{
				true
			};
			object value = NewLateBinding.LateGet(oFFPane, null, memberName, array2, null, null, copyBack);
			if (copyBack[0])
			{
				textBoxName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(array[0]), typeof(string));
			}
			NewLateBinding.LateSetComplex(value, null, "text", new object[1]
			{
				text
			}, null, null, OptimisticSet: false, RValueBase: true);
		}

		/// <summary>
		/// Reads the named control's text property and converts it to a string.
		/// </summary>
		public string GetTextOfTextbox(string textBoxName)
		{
			object oFFPane = m_oFFPane;
			string memberName = "Controls";
			object[] array = new object[1]
			{
				textBoxName
			};
			object[] array2 = array;
			bool[] copyBack = new bool[1]
			{
				true
			};
			object value = NewLateBinding.LateGet(oFFPane, null, memberName, array2, null, null, copyBack);
			if (copyBack[0])
			{
				textBoxName = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(array[0]), typeof(string));
			}
			return Conversions.ToString(NewLateBinding.LateGet(value, null, "text", new object[0], null, null, null));
		}

		/// <summary>
		/// Re-read from the pane on every access; none of these control accessors cache the result.
		/// </summary>
		public object Control => NewLateBinding.LateGet(m_oFFPane, null, "Control", new object[0], null, null, null);

		public object fen => NewLateBinding.LateGet(NewLateBinding.LateGet(m_oFFPane, null, "Control", new object[0], null, null, null), null, "fen", new object[0], null, null, null);

		/// <summary>
		/// Reads Control.fen.isNetControl and converts it to a boolean.
		/// </summary>
		public bool fen_isNetControl => Conversions.ToBoolean(NewLateBinding.LateGet(NewLateBinding.LateGet(NewLateBinding.LateGet(m_oFFPane, null, "Control", new object[0], null, null, null), null, "fen", new object[0], null, null, null), null, "isNetControl", new object[0], null, null, null));

		/// <summary>
		/// Forwards the command only when the pane's Control reports IsNetControl true, and
		/// otherwise does nothing. Control is resolved again for the call itself.
		/// </summary>
		public void ExecuteCommandWithParam(string strCommand, string strParam)
		{
			if (Conversions.ToBoolean(NewLateBinding.LateGet(NewLateBinding.LateGet(m_oFFPane, null, "Control", new object[0], null, null, null), null, "IsNetControl", new object[0], null, null, null)))
			{
				object oFFPane = NewLateBinding.LateGet(m_oFFPane, null, "Control", new object[0], null, null, null);
				string memberName = "ExecuteCommandWithParam";
				object[] array = new object[2]
				{
					strCommand,
					strParam
				};
				object[] array2 = array;
				bool[] copyBack = new bool[2]
				{
					true,
					true
				};
				NewLateBinding.LateCall(oFFPane, null, memberName, array2, null, null, copyBack, true);
				if (copyBack[0])
				{
					strCommand = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(array[0]), typeof(string));
				}
				if (copyBack[1])
				{
					strParam = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(array[1]), typeof(string));
				}
			}
		}

		/// <summary>
		/// Returns the string result of the control's ExecuteCommandWithResult, or an empty string
		/// when the control is not a net control.
		/// </summary>
		public string ExecuteCommandWithResult(string strCommand, string strParam)
		{
			if (Conversions.ToBoolean(NewLateBinding.LateGet(NewLateBinding.LateGet(m_oFFPane, null, "Control", new object[0], null, null, null), null, "IsNetControl", new object[0], null, null, null)))
			{
				object oFFPane = NewLateBinding.LateGet(m_oFFPane, null, "Control", new object[0], null, null, null);
				string memberName = "ExecuteCommandWithResult";
				object[] array = new object[2]
				{
					strCommand,
					strParam
				};
				object[] array2 = array;
				bool[] copyBack = new bool[2]
				{
					true,
					true
				};
				object result = NewLateBinding.LateGet(oFFPane, null, memberName, array2, null, null, copyBack);
				if (copyBack[0])
				{
					strCommand = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(array[0]), typeof(string));
				}
				if (copyBack[1])
				{
					strParam = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(array[1]), typeof(string));
				}
				return Conversions.ToString(result);
			}
			return "";
		}

		/// <summary>
		/// Asks the pane's Control for its selected calendar items and converts the answer to a
		/// string.
		/// </summary>
		public string getSelectedCalendarItems()
		{
			return Conversions.ToString(NewLateBinding.LateGet(NewLateBinding.LateGet(m_oFFPane, null, "Control", new object[0], null, null, null), null, "getSelectedCalendarItems", new object[0], null, null, null));
		}

		/// <summary>
		/// Runs the CALENDAR command, then works in two passes over the LIS_MKM grid. The first
		/// pass hides every row. The second pass unhides a row when its column 3 text matches any
		/// pipe-separated entry, and it never hides a row again. Example: "A|B" shows rows whose
		/// text is a or b in any case. An empty list splits into one empty entry, which matches
		/// rows with empty text. The screen is updated through the application's Refresh command.
		/// </summary>
		public void viewCalendarCharacteristics(string strListMkm)
		{
			oFFApplication.Commands().Execute("CALENDAR");
			object oFFPane = m_oFFPane;
			string memberName = "Controls";
			int num = 0;
			object value = NewLateBinding.LateGet(oFFPane, null, memberName, new object[1]
			{
				"LIS_MKM"
			}, null, null, null);
			int arg = 1;
			int num2 = Conversions.ToInteger(NewLateBinding.LateGet(value, null, "maxrows", new object[0], null, null, null));
			num = arg;
			while (num <= num2)
			{
				NewLateBinding.LateSetComplex(value, null, "Row", new object[1]
				{
					num
				}, null, null, OptimisticSet: false, RValueBase: true);
				NewLateBinding.LateSetComplex(value, null, "rowhidden", new object[1]
				{
					true
				}, null, null, OptimisticSet: false, RValueBase: true);
				checked
				{
					num++;
				}
			}
			int arg2 = 1;
			// maxrows is read again after hiding, so the second pass uses the grid's current row
			// count.
			int num3 = Conversions.ToInteger(NewLateBinding.LateGet(value, null, "maxrows", new object[0], null, null, null));
			for (num = arg2; num <= num3; num = checked(num + 1))
			{
				// The list is split again for each row. Every entry sets Row and col before the
				// read, so the cell position holds for each comparison.
				string[] array = strListMkm.Split('|');
				foreach (string text in array)
				{
					NewLateBinding.LateSetComplex(value, null, "Row", new object[1]
					{
						num
					}, null, null, OptimisticSet: false, RValueBase: true);
					NewLateBinding.LateSetComplex(value, null, "col", new object[1]
					{
						3
					}, null, null, OptimisticSet: false, RValueBase: true);
					Type typeFromHandle = typeof(Strings);
					string memberName2 = "UCase";
					object[] array2 = new object[1]
					{
						RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(value, null, "Text", new object[0], null, null, null))
					};
					object[] copyBack = array2;
					bool[] copyBack2 = new bool[1]
					{
						true
					};
					object obj = NewLateBinding.LateGet(null, typeFromHandle, memberName2, copyBack, null, null, copyBack2);
					if (copyBack2[0])
					{
						NewLateBinding.LateSetComplex(value, null, "Text", new object[1]
						{
							RuntimeHelpers.GetObjectValue(copyBack[0])
						}, null, null, OptimisticSet: true, RValueBase: true);
					}
					if (Operators.CompareString(obj.ToString(), Strings.UCase(text), TextCompare: false) == 0)
					{
						NewLateBinding.LateSetComplex(value, null, "rowhidden", new object[1]
						{
							false
						}, null, null, OptimisticSet: false, RValueBase: true);
					}
				}
			}
			value = null;
			oFFApplication.Commands().Execute("Refresh");
		}

		/// <summary>
		/// Does the same as viewCalendarCharacteristics after running the GANTT command, but on the
		/// LIS_MKM_GANTT grid.
		/// </summary>
		public void viewGanttCharacteristics(string strListMkm)
		{
			oFFApplication.Commands().Execute("GANTT");
			// The grid comes from pane F_VOR through the application, not from the pane this
			// instance wraps.
			object value = oFFApplication.Panes("F_VOR").Controls("LIS_MKM_GANTT");
			int arg = 1;
			int num = Conversions.ToInteger(NewLateBinding.LateGet(value, null, "maxrows", new object[0], null, null, null));
			int num2 = arg;
			while (num2 <= num)
			{
				NewLateBinding.LateSetComplex(value, null, "Row", new object[1]
				{
					num2
				}, null, null, OptimisticSet: false, RValueBase: true);
				NewLateBinding.LateSetComplex(value, null, "rowhidden", new object[1]
				{
					true
				}, null, null, OptimisticSet: false, RValueBase: true);
				checked
				{
					num2++;
				}
			}
			int arg2 = 1;
			int num3 = Conversions.ToInteger(NewLateBinding.LateGet(value, null, "maxrows", new object[0], null, null, null));
			for (num2 = arg2; num2 <= num3; num2 = checked(num2 + 1))
			{
				string[] array = strListMkm.Split('|');
				foreach (string text in array)
				{
					NewLateBinding.LateSetComplex(value, null, "Row", new object[1]
					{
						num2
					}, null, null, OptimisticSet: false, RValueBase: true);
					NewLateBinding.LateSetComplex(value, null, "col", new object[1]
					{
						3
					}, null, null, OptimisticSet: false, RValueBase: true);
					Type typeFromHandle = typeof(Strings);
					string memberName = "UCase";
					object[] array2 = new object[1]
					{
						RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(value, null, "Text", new object[0], null, null, null))
					};
					object[] arguments = array2;
					bool[] copyBack = new bool[1]
					{
						true
					};
					object obj = NewLateBinding.LateGet(null, typeFromHandle, memberName, arguments, null, null, copyBack);
					if (copyBack[0])
					{
						NewLateBinding.LateSetComplex(value, null, "Text", new object[1]
						{
							RuntimeHelpers.GetObjectValue(array2[0])
						}, null, null, OptimisticSet: true, RValueBase: true);
					}
					if (Operators.CompareString(obj.ToString(), Strings.UCase(text), TextCompare: false) == 0)
					{
						NewLateBinding.LateSetComplex(value, null, "rowhidden", new object[1]
						{
							false
						}, null, null, OptimisticSet: false, RValueBase: true);
					}
				}
			}
			value = null;
			// Refreshes the Gantt control first and then runs the application-wide Refresh
			// command.
			NewLateBinding.LateCall(oFFApplication.Panes("F_VOR").Controls("ctlgantt1"), null, "Refresh", new object[0], null, null, null, true);
			oFFApplication.Commands().Execute("Refresh");
		}
	}
}
