/*
 * Represents one property-assist record as a data-set node. It copies the record's fields into
 * change-tracked properties and translates its name lazily through the application language pack.
 * On refresh it loads the record's detail rows as child DSPropertyAssistDet nodes. The node is
 * read-only from this side, since saving back to the data object throws. It also has helpers that
 * clear a container's controls before quick-selection controls are built from the detail children.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using BelteRel.Common;
using BelteRel.Common.Classic;
using BelteRel.Common.Enums;
using BelteRel.Common.Nodes;
using BelteRel.DataObjects.CRM;
using BelteRel.DataObjects.Enum;
using BelteRel.DAL;
using BelteRel.DAL.Dao;
using BelteRel.ISR.MainModule.DataSet.Generic;

namespace BelteRel.ISR.MainModule.DataSet.PropertyAssists
{
	public class DSPropertyAssist : DSDataNode<DSPropertyAssistList, PropertyAssist>
	{
		/// <summary>
		/// Always clears parentControl first, then iterates the detail children returned by
		/// base.Childs().
		/// </summary>
		public void AddQuickSelControls(Control parentControl)
		{
			RemoveQuickSelControls(parentControl);

			foreach (DSPropertyAssistDet dtaObj in base.Childs())
			{
			}
		}

		public void RemoveQuickSelControls(Control parentControl)
		{
			// Takes index 0 until the collection is empty instead of using foreach, because
			// removing items while enumerating the same collection would alter it mid-loop. Each
			// removed control is disposed, so callers must not hold on to or reuse them.
			while (parentControl.Controls.Count > 0)
			{
				Control lbl = parentControl.Controls[0];
				parentControl.Controls.Remove(lbl);
				lbl.Dispose();
			}
		}

		protected internal override void SaveToDataObject(PropertyAssist dtaObj)
		{
			// Saving is not supported for this node, so any save attempt ends in this exception.
			throw new NotSupportedException();
		}

		protected internal override void LoadFromDataObject(PropertyAssist dtaObj)
		{
			// Only the raw name is stored here; translation is deferred until Name is first read.
			_dtaObjName = dtaObj.Name;

			this.EART = (TradeType)dtaObj.EART;

			this.Estate = dtaObj.ShowWindowEstate;

			this.Inquiry = dtaObj.ShowWindowInquiry;

			this.Details = dtaObj.ShowWindowDetails;

			this.Contracts = dtaObj.ShowWindowContracts;

			this.Documents = dtaObj.ShowWindowDocuments;

			this.Activities = dtaObj.ShowWindowActivities;

			this.Projects = dtaObj.ShowWindowProjects;

			this.Touch = dtaObj.Touch;

			this.Created = dtaObj.Created;

			this.LngCompanyNo = dtaObj.LngCompanyNo;

			this.Groups = dtaObj.Groups;

			this.Active = dtaObj.Active;

			this.ActiveState = dtaObj.ActiveState;

			this.MergeTargets = dtaObj.MergeTargets;

			this.Notice = dtaObj.Notice;

			this.DefaultNotice = dtaObj.DefaultNotice;
		}

		protected internal override IDao GetDaoInstance(DaoFactory daoFactory)
		{
			return daoFactory.GetPropertyAssistDao();
		}

		protected internal override void RefreshData()
		{
			// The base refresh runs before the detail children are reloaded.
			base.RefreshData();

			// EndUpdate sits in finally so the update bracket closes even when the DAO query
			// throws.
			this.BeginUpdate();
			try
			{
				var dao = DataSet.DaoFactory.GetPropertyAssistDetDao();

				// Details arrive in field-type sort order, so newly created children are added in
				// that order.
				var dtaObjs = dao.GetAllDetailsByIdOrderedByFieldTypeSortOrder(this.NodeID);

				foreach (var dtaObj in dtaObjs)
				{
					// A node already registered under the row's DSN is reused and only reloaded.
					// Otherwise a new one is created and attached as a child. For two rows where
					// the first DSN is known and the second is not, the first is reloaded and the
					// second is created, added, then loaded.
					DSPropertyAssistDet node = FFNode.GetNode<DSPropertyAssistDet>(dtaObj.DSN);

					if (node == null)
					{
						node = FFNode.CreateNode<DSPropertyAssistDet>(dtaObj.DSN);

						this.AddChild(node);
					}

					node.LoadFromDataObject(dtaObj);
				}
			}
			finally
			{
				this.EndUpdate();
			}
		}

		/// <summary>
		/// Raw, untranslated name as set by LoadFromDataObject.
		/// </summary>
		private string _dtaObjName = string.Empty;

		/// <summary>
		/// Cached translated name; an empty value means no translation is cached yet.
		/// </summary>
		private string _bindingName = string.Empty;
		public string Name
		{
			get
			{
				var returnValue = _bindingName;
				// Translates against the emsk table type through the root node's language pack on
				// the first read that finds no cache and a raw name. If the translation comes back
				// empty, the next read tries again. If the raw name is empty, an empty string is
				// returned.
				if (string.IsNullOrEmpty(returnValue) && !string.IsNullOrEmpty(this._dtaObjName))
				{
					var rootnode = FFNode.GetNode<ISRRootNode>(ISRRootNode.RootNodeId);
					var langfactory = rootnode.FFApplication.LanguagePack;
					_bindingName = langfactory.TranslateValue(FFGUITableType.emsk, this._dtaObjName);
					returnValue = _bindingName;
				}
				return returnValue;
			}
		}


		/// <summary>
		/// This property and those below store values through GetValue/SetValue, keyed by the
		/// property expression. Their private setters leave LoadFromDataObject as the only writer
		/// in this class.
		/// </summary>
		public TradeType EART
		{
			get { return GetValue(() => this.EART); }
			private set { SetValue(() => this.EART, value, true); }
		}


		public bool Estate
       {
           get { return GetValue(() => this.Estate); }
           private set { SetValue(() => this.Estate, value, true); }
       }


		public bool Inquiry
		{
			get { return GetValue(() => this.Inquiry); }
			private set { SetValue(() => this.Inquiry, value, true); }
		}


		public bool Details
		{
			get { return GetValue(() => this.Details); }
			private set { SetValue(() => this.Details, value, true); }
		}


		public bool Contracts
		{
			get { return GetValue(() => this.Contracts); }
			private set { SetValue(() => this.Contracts, value, true); }
		}


		public bool Documents
		{
			get { return GetValue(() => this.Documents); }
			private set { SetValue(() => this.Documents, value, true); }
		}


		public bool Activities
		{
			get { return GetValue(() => this.Activities); }
			private set { SetValue(() => this.Activities, value, true); }
		}


		public bool Projects
		{
			get { return GetValue(() => this.Projects); }
			private set { SetValue(() => this.Projects, value, true); }
		}


		public DateTime Touch
		{
			get { return GetValue(() => this.Touch); }
			private set { SetValue(() => this.Touch, value, true); }
		}


		public DateTime Created
		{
			get { return GetValue(() => this.Created); }
			private set { SetValue(() => this.Created, value, true); }
		}


		public int LngCompanyNo
		{
			get { return GetValue(() => this.LngCompanyNo); }
			private set { SetValue(() => this.LngCompanyNo, value, true); }
		}


		public string Groups
		{
			get { return GetValue(() => this.Groups); }
			private set { SetValue(() => this.Groups, value, true); }
		}


		public bool Active
		{
			get { return GetValue(() => this.Active); }
			private set { SetValue(() => this.Active, value, true); }
		}

		public string MergeTargets
		{
			get { return GetValue(() => this.MergeTargets); }
			private set { SetValue(() => this.MergeTargets, value, true); }
		}


		public bool ActiveState
		{
			get { return GetValue(() => this.ActiveState); }
			private set { SetValue(() => this.ActiveState, value, true); }
		}


		public string Notice
		{
			get { return GetValue(() => this.Notice); }
			private set { SetValue(() => this.Notice, value, true); }
		}


		public string DefaultNotice
		{
			get { return GetValue(() => this.DefaultNotice); }
			private set { SetValue(() => this.DefaultNotice, value, true); }
		}

		/// <summary>
		/// Looks up this node's children by NodeID through DataManager, typed as detail nodes.
		/// </summary>
		public DSPropertyAssistDet[] Childs()
		{
			return DataManager.GetChilds<DSPropertyAssistDet>(this.NodeID);
		}

		/// <summary>
		/// The as-casts here and in the sibling methods return null when the base node is not of
		/// the expected type.
		/// </summary>
		public DSPropertyAssistList Parent()
		{
			return base.Parent() as DSPropertyAssistList;
		}

		public DSPropertyAssist PrevSibling()
		{
			return base.PrevSibling() as DSPropertyAssist;
		}

		public DSPropertyAssist NextSibling()
		{
			return base.NextSibling() as DSPropertyAssist;
		}
	}
}
