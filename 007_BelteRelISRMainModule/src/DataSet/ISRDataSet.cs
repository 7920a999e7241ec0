/*
 * Root node of the module's data lists. When added to the tree, it creates the DAO factory and
 * then the eleven list nodes. Each list property finds its list by type among the children.
 * Refresh calls RefreshData on every child that is a DSBaseNode, and Reset empties five of the
 * lists. GetFilteredFieldTypeOptions asks the DAO which options apply to a field type and property
 * assist, then returns the already loaded option nodes for those DSNs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelteRel.Common.Enums;
using BelteRel.Common.Nodes;
using BelteRel.Common.Nodes.Enums;
using BelteRel.Common.Nodes.Interfaces;
using BelteRel.DAL;
using BelteRel.DAL.Dao;
using BelteRel.ISR.MainModule.DataSet.Generic;

namespace BelteRel.ISR.MainModule.DataSet
{
	public class ISRDataSet : ISRBaseNode
	{
		protected override void OnAdd()
		{
			base.OnAdd();
			// Created before the lists are added, because lists read it through DataSet.DaoFactory
			// when they refresh, as DSFieldTypeList.RefreshData does.
			DaoFactory = new DaoFactory(Root().BelteRelPath);
			AddChild(new FieldTypes.DSFieldTypeList());
			AddChild(new PropertyAssists.DSPropertyAssistList());
			AddChild(new Addresses.DSAddressList());
			AddChild(new Users.DSUserList());
			AddChild(new Priorities.DSPriorityList());
			AddChild(new Divisions.DSDivisionList());
			AddChild(new ActivityStates.DSActivityStateList());
			AddChild(new ContactTypes.DSContactTypeList());
			AddChild(new Characteristics.DSCharacteristicList());
			AddChild(new Estates.DSEstateList());
			AddChild(new Inquiries.DSInquiryList());
		}

		public string TranslateContent(FFContentTableType table, string source, FFContentFieldNameType fieldName)
		{
			// When RunWithoutBelteRel is set, the source text is returned untranslated.
			if (!(BelteRel.ISR.MainModule.Properties.Settings.Default.RunWithoutBelteRel)) {
				return Root().FFApplication.LanguagePack.TranslateContent(table, source, fieldName);
			} else {
				return source;
			}
		}


		#region Properties
		public FieldTypes.DSFieldTypeList FieldTypes {
			// Each list property returns the first node of its list type found by FindFirst.
			get { return FindFirst<FieldTypes.DSFieldTypeList>(false, MatchOptionsType.IsEqual); }
		}

		public Inquiries.DSInquiryList Inquiries {
			get { return FindFirst<Inquiries.DSInquiryList>(false, MatchOptionsType.IsEqual); }
		}

		public Estates.DSEstateList Estates {
			get { return FindFirst<Estates.DSEstateList>(false, MatchOptionsType.IsEqual); }
		}

		public Addresses.DSAddressList Addresses {
			get { return FindFirst<Addresses.DSAddressList>(false, MatchOptionsType.IsEqual); }
		}

		public PropertyAssists.DSPropertyAssistList PropertyAssists {
			get { return FindFirst<PropertyAssists.DSPropertyAssistList>(false, MatchOptionsType.IsEqual); }
		}

		public Divisions.DSDivisionList Divisions {
			get { return FindFirst<Divisions.DSDivisionList>(false, MatchOptionsType.IsEqual); }
		}

		public Priorities.DSPriorityList Priorities {
			get { return FindFirst<Priorities.DSPriorityList>(false, MatchOptionsType.IsEqual); }
		}

		public Characteristics.DSCharacteristicList Characteristics {
			get { return FindFirst<Characteristics.DSCharacteristicList>(false, MatchOptionsType.IsEqual); }
		}


		public ActivityStates.DSActivityStateList ActivityStateList {
			get { return FindFirst<ActivityStates.DSActivityStateList>(false, MatchOptionsType.IsEqual); }
		}

		public Users.DSUserList Users {
			get { return FindFirst<Users.DSUserList>(false, MatchOptionsType.IsEqual); }
		}

		public ContactTypes.DSContactTypeList ContactTypes {
			get { return this.FindFirst<ContactTypes.DSContactTypeList>(false, MatchOptionsType.IsEqual); }
		}



		internal DaoFactory DaoFactory {
			// Stored through GetValue/SetValue keyed by the property expression, and the private
			// setter leaves OnAdd as the only writer.
			get { return GetValue(() => DaoFactory); }
			private set { SetValue(() => DaoFactory, value); }
		}

		#endregion

		#region Methods

		internal void Reset()
		{
			// Only estates, inquiries, addresses, divisions and characteristics are cleared. The
			// other six lists keep their nodes.
			Estates.DeleteChilds();
			Inquiries.DeleteChilds();
			Addresses.DeleteChilds();
			Divisions.DeleteChilds();
			Characteristics.DeleteChilds();
		}

		internal void Refresh()
		{
			BeginUpdate();
			try {
				// Iterates a copied list of children, so refreshes that change the child
				// collection do not disturb the loop. Every child must be an ISRBaseNode, or the
				// cast throws.
				foreach (INode objNode in base.Childs().ToList())
				{
					ISRBaseNode objBaseNode = (ISRBaseNode)objNode;
					if (typeof(DSBaseNode).IsAssignableFrom(objBaseNode.GetType())) {
						((DSBaseNode)objBaseNode).RefreshData();
					}
				}
			} finally {
				EndUpdate();
			}
		}

		public DSDataList FirstChild()
		{
			// Throws InvalidCastException if the first child is not a DSDataList, and the same
			// holds for LastChild.
			return (DSDataList)base.FirstChild();
		}

		public DSDataList LastChild()
		{
			return (DSDataList)base.LastChild();
		}

		public FieldTypes.DSFieldTypeOption[] GetFilteredFieldTypeOptions(FieldTypes.DSFieldType fieldType, PropertyAssists.DSPropertyAssist propertyAssist)
		{
			if (fieldType == null) {
				throw new ArgumentNullException("fieldType");
			}

			if (propertyAssist == null) {
				throw new ArgumentNullException("propertyAssist");
			}

			List<FieldTypes.DSFieldTypeOption> objReturnCollection = new List<FieldTypes.DSFieldTypeOption>();

			IFieldTypeOptionDao objFieldTypeOptionDao = DaoFactory.GetFieldTypeOptionDao();
			// The DAO decides which options match the property assist and field type, passed as
			// their NodeIDs.
			var options = objFieldTypeOptionDao.GetByPropertyAssistDSNFieldTypeDSNFilteredByOPFilter(propertyAssist.NodeID, fieldType.NodeID);

			foreach (BelteRel.DataObjects.CRM.FieldTypeOption objFieldTypeOption in options) {
				// Maps each DSN to a node loaded earlier, typically by
				// DSFieldTypeList.RefreshData, keeping the DAO's order.
				objReturnCollection.Add(FFNode.GetNode<FieldTypes.DSFieldTypeOption>(objFieldTypeOption.DSN));
			}

			return objReturnCollection.ToArray();
		}
		#endregion
	}
}
