/*
 * Read-only node for one option of a field type, filled from a FieldTypeOption data object; saving
 * back throws NotSupportedException. Description translates the raw description lazily through the
 * application's language pack, using the parent field type's OriginalName, and caches the result.
 */
using System;
using System.Linq;
using BelteRel.Common.Classic;
using BelteRel.Common.Enums;
using BelteRel.Common.Nodes;
using BelteRel.DAL;
using BelteRel.DAL.Dao;
using BelteRel.DataObjects.CRM;
using BelteRel.ISR.MainModule.DataSet.Generic;
using BelteRel.ISR.MainModule.DataSet.PropertyAssists;

namespace BelteRel.ISR.MainModule.DataSet.FieldTypes
{
	public class DSFieldTypeOption : DSSubDataNode<DSFieldTypeList, DSFieldType, BelteRel.DataObjects.CRM.FieldTypeOption>
	{
		/// <summary>
		/// Cached translation, where empty means it has not been translated yet.
		/// </summary>
		private string _bindingDescription = string.Empty;
		/// <summary>
		/// Untranslated description as loaded, used as the translation source.
		/// </summary>
		private string _dtaObjDescription;
		protected internal override IDao GetDaoInstance(DaoFactory daoFactory)
		{
			return daoFactory.GetFieldTypeOptionDao();
		}

		/// <summary>
		/// Read-Only DSN
		/// </summary>
		public Guid FieldTypOptionDSN { get { return NodeID; } }

		protected internal override void LoadFromDataObject(BelteRel.DataObjects.CRM.FieldTypeOption dtaObj)
		{
			_dtaObjDescription = dtaObj.Description;
			Short = dtaObj.Short;
			Value = dtaObj.Value;
		}

		protected internal override void SaveToDataObject(BelteRel.DataObjects.CRM.FieldTypeOption dtaObj)
		{
			throw new NotSupportedException();
		}

		public string Description
		{
			get {
				string strDescription = _bindingDescription;
				// A translation is attempted only when nothing is cached and a raw description
				// exists. If the translation comes back empty, it is tried again on the next read.
				if (string.IsNullOrEmpty(strDescription) && !string.IsNullOrEmpty(_dtaObjDescription)) {
					ISRRootNode rootNode = FFNode.GetNode<ISRRootNode>(ISRRootNode.RootNodeId);
					FFLanguagePackAdapter objLanguagePack = rootNode.FFApplication.LanguagePack;
					// Finds the parent field type among the field type list's direct children by
					// DSN, to obtain the OriginalName used in the translation.
					var fieldType = rootNode.DataSet.FieldTypes.Childs().FirstOrDefault(a => a.FieldTypeDSN == Parent().FieldTypeDSN);
					_bindingDescription = objLanguagePack.TranslateContent(FFContentTableType.fldart, _dtaObjDescription, FFContentFieldNameType.fldart, fieldType.OriginalName);
					strDescription = _bindingDescription;
				}
				return strDescription;
			}
		}

		public string Value { get; set; }
		public string Short { get; set; }

		[Obsolete("So, wie es hier implementiert ist, wäre das nicht Parent, sondern Root. Die Prüfung auf die ersten zwei Stellen funktioniert aber auch nur in deutschen Systemen. In einem Schweizer System sind die Werte anders aufgebaut. Siehe FF-8429.")]
		public bool IsParent {
			get {
				// True exactly when Value has two characters. For example, "12" gives true and
				// "1234" gives false.
				if (Value.Length == 2) {
					return true;
				} else {
					return false;
				}
			}
		}

		public DSFieldType Parent()
		{
			return base.Parent();
		}

		public override string ToString()
		{
			return Description;
		}
	}
}
