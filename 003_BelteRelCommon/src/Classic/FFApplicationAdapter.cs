/*
 * Wraps the BelteRel COM automation objects behind typed members. The main application object and
 * the developer object are created lazily the first time either property is read. Most members
 * forward to those late-bound objects and wrap any returned recordset in FFRecordSetAdapter. Pane
 * adapters are cached per name, and the language pack sits in a static field shared by all
 * instances. Input parsing goes through an in-memory ADODB recordset that the COM side fills in.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using ADODB;
using BelteRel;
using BelteRel.Common.Enums;
using BelteRel.Common.Structs;
using BelteRel.Common.Tools;
using BelteRel.DataObjects;
using BelteRel.DataObjects.Enum;
using Microsoft.VisualBasic;

namespace BelteRel.Common.Classic {
	public class FFApplicationAdapter
	{

		private dynamic _oleApplication;
		private dynamic _oleDeveloperApplication;
		/// <summary>
		/// Static, so the first instance to read LanguagePack fixes the translation flags for every
		/// instance.
		/// </summary>
		private static FFLanguagePackAdapter _languagePack;
		private FFCommandsAdapter _commands;

		private bool _blnTranslateUI = false;
		private bool _blnTranslateContent = false;

		/// <summary>
		/// Cache of pane adapters keyed by exact pane name, searched linearly by Panes.
		/// </summary>
		private List<Tuple<string, FFPaneAdapter>> _panes = new List<Tuple<string, FFPaneAdapter>>();

		public FFApplicationAdapter() {
			_blnTranslateContent = false;
			_blnTranslateUI = false;
		}

		private void initFFObjects()
		{
			if (_oleApplication == null)
			{
				_oleApplication = Interaction.CreateObject("BelteRel.Application");
			}
			if (_oleDeveloperApplication == null)
			{
				// The developer object is created only after the application object exists,
				// because it is bound to it on the next line.
				_oleDeveloperApplication = Interaction.CreateObject("FFDeveloper.Application");

				_oleDeveloperApplication.BelteRel_SetApplication( _oleApplication);
			}
		}

		public dynamic OleApplication
		{
			get
			{
			    this.initFFObjects();
				return _oleApplication;
			}
		}

		public dynamic OleDeveloperApplication
		{
			get
			{
				this.initFFObjects();
				return _oleDeveloperApplication;
			}
		}

		public FFLanguagePackAdapter LanguagePack
		{
			get
			{
				// Built once with the flags current at that moment, so setLangpackSettings must
				// run before the first read to have any effect.
				if (_languagePack == null)
					_languagePack = new FFLanguagePackAdapter(this, _blnTranslateUI, _blnTranslateContent);
					

				return _languagePack;
			}
		}

		public FFCommandsAdapter Commands
		{
			get
			{
				if (_commands == null)
					_commands = new FFCommandsAdapter(this);

				return _commands;
			}
		}

		public string BelteRelPath
		{
			get
			{
				return OleApplication.Folder;
			}
		}

		public string ActivePaneName
		{
			get
			{
				return OleApplication.ActivePaneName();
			}
		}

		public FFPaneAdapter Panes(string strPanme)
		{
			// Names are compared with ordinal, case-sensitive equality, so "F_AD" and "f_ad" would
			// get separate adapters.
			Tuple<string, FFPaneAdapter> oTuple = _panes.FirstOrDefault(a => a.Item1 == strPanme);
			if (oTuple ==  null)
			{
				oTuple = new Tuple<string, FFPaneAdapter>(
					strPanme, 
					new FFPaneAdapter(this, strPanme)
				);
				_panes.Add(oTuple);

			}
			return oTuple.Item2;
		}

		public FFRecordSetAdapter GetRecordset(string sql, string dbPassword = "")
		{
			dynamic oleRecordset;
			// A null or empty password falls through to the one-argument overload.
			if (!string.IsNullOrEmpty(dbPassword))
			{
				oleRecordset = OleApplication.GetRecordset(sql, dbPassword);
			}
			else
			{
				oleRecordset = OleApplication.GetRecordset(sql);
			}
			return new FFRecordSetAdapter(oleRecordset);
		}

		public FFRecordSetAdapter GetCurrentUserRS()
		{
			dynamic oleRecordset = OleApplication.CurrentUserRS;
			return new FFRecordSetAdapter(oleRecordset);
		}

		public void RedrawCommandBar()
		{
			OleApplication.RedrawCommandBar();
		} 

		public void ADShowAndEditDSN(Guid dsn)
		{
			this.ADShowDSN(dsn);

			// The DSN is already shown at this point, and any failure while selecting the tab is
			// ignored.
			try
			{
				this.Panes("F_AD").TabSelectedItem = 4;
			}
			catch (Exception)
			{
				return;
			}
		}

		public void ADShowDSN(Guid dsn)
		{
			OleDeveloperApplication.AD_ShowDSN(FFTools.FFGuid(dsn));
		}

		public void AnfShowDSN(Guid dsn)
		{
			OleDeveloperApplication.ANF_ShowDSN(FFTools.FFGuid(dsn));
		}

		public void ObjShowDSN(Guid dsn)
		{
			OleDeveloperApplication.OBJ_ShowDSN(FFTools.FFGuid(dsn));
		}

		public string MainControlCaption
		{
			get
			{
				return this.OleApplication.Caption;
			}
			set
			{
				this.OleApplication.Caption = value;
			}
		} 
		
		[Obsolete("Use BelteRel.ISR.Engine.ParseEingabe.ParseInput() instead")]
		public FFParseData ParseInput(FieldTypeType fieldType, string input)
		{
			int feldTyp = (int)fieldType;
			double von_num = 0;
			double bis_num = 0;
			string von_str = null;
			string bis_str = null;
			// The outputs start as 0 and null, and FFParseData receives those unchanged if parsing
			// fails.
			this.ParseEingabe(input, feldTyp, ref von_num, ref bis_num, ref von_str, ref bis_str);

			return new FFParseData(input, von_str, bis_str, von_num, bis_num);
		}
		
		[Obsolete("Use BelteRel.ISR.Engine.ParseEingabe.ParseAndFill() instead")]
		public string ParseEingabe(string eingabe, int feldTyp, ref double vonNum, ref double bisNum, ref string vonStr, ref string bisStr)
		{
			// Builds a disconnected, client-side recordset with one row holding the input, and the
			// COM parser writes the range bounds into the other four fields of that row.
			ADODB.Recordset m_RS = new ADODB.RecordsetClass();

			m_RS.ActiveConnection = null;
			m_RS.CursorLocation = CursorLocationEnum.adUseClient;
			m_RS.LockType = LockTypeEnum.adLockOptimistic;
			m_RS.Fields.Append("EINGABE", DataTypeEnum.adVarChar, 1000, FieldAttributeEnum.adFldUpdatable, Type.Missing);
			m_RS.Fields.Append("VON_STR", DataTypeEnum.adVarChar, 1000, FieldAttributeEnum.adFldUpdatable, Type.Missing);
			m_RS.Fields.Append("BIS_STR", DataTypeEnum.adVarChar, 1000, FieldAttributeEnum.adFldUpdatable, Type.Missing);
			m_RS.Fields.Append("VON_NUM", DataTypeEnum.adDouble, 1000, FieldAttributeEnum.adFldUpdatable, Type.Missing);
			m_RS.Fields.Append("BIS_NUM", DataTypeEnum.adDouble, 1000, FieldAttributeEnum.adFldUpdatable, Type.Missing);

			unchecked
			{
				m_RS.Open(Missing.Value, Missing.Value, CursorTypeEnum.adOpenUnspecified, LockTypeEnum.adLockUnspecified, -1);
			}

			m_RS.AddNew(Missing.Value, Missing.Value);

			m_RS.Fields["EINGABE"].Value = eingabe;
			// If the COM call or a conversion throws, the ref outputs keep whatever values they
			// held when the exception occurred.
			try
			{
				string strResult = OleApplication.ParseAndFill(ref m_RS, feldTyp);
				vonStr = m_RS.Fields["VON_STR"].Value.ToString();
				bisStr = m_RS.Fields["BIS_STR"].Value.ToString();

				vonNum = Convert.ToDouble(m_RS.Fields["VON_NUM"].Value);
				bisNum = Convert.ToDouble(m_RS.Fields["BIS_NUM"].Value);
			}
			catch { }

			// The temporary row is removed and the recordset closed whether or not parsing
			// succeeded.
			m_RS.Delete(AffectEnum.adAffectCurrent);
			m_RS.Close();

			return eingabe;
		}

		public bool CurrentUserIsAuthorized(Guid ownerDSN, string acl,
			BelteRel.Common.Enums.FFAuthorizationType authorizationType, string sInfo = "")
		{
			// A null sInfo does not equal string.Empty, so null is passed on through the
			// four-argument call.
			if (sInfo == string.Empty)
				return OleApplication.CurrentUser_is_berechtigt2(ownerDSN.ToString(), acl, authorizationType);
			else
				return OleApplication.CurrentUser_is_berechtigt2(ownerDSN.ToString(), acl, authorizationType, sInfo);
		}

		public string CurrentUserGetValue(string section, string key, string defaultValue)
		{
			return OleApplication.CurrentUser_GetValue(section, key, defaultValue);
		}

		public void CurrentUserSaveValue(string section, string key, string value)
		{
			OleApplication.CurrentUser_SaveValue(section, key, value);
		}

		public Image getContactPicture(Guid adressDSN)
		{
			try
			{
				string strFile = string.Empty;
				strFile = OleApplication.GetPreviewContactPicture(adressDSN.ToString());
				// Returns null when the file does not exist or when anything throws. Otherwise the
				// caller owns the returned Image.
				if (File.Exists(strFile))
				{
					Image oImg = Image.FromFile(strFile); 
					return oImg;
				}

				return null;
			}
			catch
			{
				return null;
			}
		}

		public void setLangpackSettings(bool blnTranslateUI, bool blnTranslateContent)
		{
			// This only affects a language pack that has not been created yet.
			_blnTranslateContent = blnTranslateContent;
			_blnTranslateUI = blnTranslateUI;
		}
	}
}
