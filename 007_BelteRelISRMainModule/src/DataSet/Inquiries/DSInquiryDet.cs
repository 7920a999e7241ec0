/*
 * Holds one search criterion of an inquiry: a field type reference, numeric from/to bounds and
 * text inputs, loaded from and written back to an InquiryDet data object. Save either writes or
 * deletes the database row, depending on whether any value is set and IsDataAssigned holds. It
 * then copies the current values into the Stored* properties, raises a saved notification and
 * creates the snapshot backup that GetBackup reads. The Format* methods build display text from
 * the bounds, using the linked DSFieldType's Formatting string and, for currency field types, the
 * root settings currency.
 */
using System;
using System.Text;
using BelteRel.Common.Nodes;
using BelteRel.Common.Nodes.Enums;
using BelteRel.DAL;
using BelteRel.DAL.Dao;
using BelteRel.DataObjects;
using BelteRel.DataObjects.Enum;
using BelteRel.ISR.MainModule.DataSet.Generic;
using BelteRel.DataObjects.CRM;

namespace BelteRel.ISR.MainModule.DataSet.Inquiries
{
    public class DSInquiryDet : DSSubDataNode<DSInquiryList, DSInquiry, InquiryDet>
    {
        /// <summary>
        /// Marks an open upper bound. The format methods render "ab X" when toNumber equals it.
        /// IsDataAssigned treats FromNumber 0 together with this ToNumber as the default,
        /// unassigned range.
        /// </summary>
        public const double UnlimitedValue = 1E+100D;
        /// <summary>
        /// A FromNumber not above this value counts as having no lower bound, so the from part is
        /// left out of the formatted text.
        /// </summary>
        public const double MinimumValue = 0.0D;

        /// <summary>
        /// Liefert die Backup-NodeInstanz
        /// </summary>
        /// <param name="autoCreateBackup">Backup automatiisch erstellen falls es noch nicht vorhanden ist</param>
        /// <returns>Backup-DS-Node; null wenn nicht vorhanden</returns>
        public DSInquiryDet GetBackup(bool autoCreateBackup)
        {
            // Looks up the Snapshot1 version of the same node id. Without autoCreateBackup this
            // returns null when no snapshot exists yet.
            DSInquiryDet dsBackup = DataManager.GetNode<DSInquiryDet>(NodeID, FFNodeVersionState.Snapshot1);
            if (autoCreateBackup && dsBackup == null)
            {
                // After the backup is created the snapshot is read again, so the caller gets the
                // new copy instead of null.
                DataManager.CreateBackup(NodeID);
                dsBackup = DataManager.GetNode<DSInquiryDet>(NodeID, FFNodeVersionState.Snapshot1);
            }
            return dsBackup;
        }

        /// <summary>
        /// FFNode OnDelete implementieren
        /// </summary>
        protected override void OnDelete()
        {
            // Only nodes flagged MarkForDBDelete that still have a parent inquiry record their id
            // in its DeletedDetDsns. This happens before base.OnDelete runs.
            if (MarkForDBDelete && Parent() != null)
                Parent().DeletedDetDsns.Add(NodeID);

            base.OnDelete();
        }

        /// <summary>
        /// FFNode.OnAdd Methode implementieren
        /// </summary>
        protected override void OnAdd()
        {
            base.OnAdd();
        }

        protected internal override void LoadFromDataObject(InquiryDet dtaObj)
        {
            // A null data object leaves every property unchanged.
            if (dtaObj == null)
                return;

            FieldTypeDSN = dtaObj.FieldTypeDsn;
            FieldTypeOptionDSN = dtaObj.FieldTypeOptionDsn;
            FromInput = dtaObj.FromInput;
            FromNumber = dtaObj.FromNumber;
            Input = dtaObj.Input;
            IsMustField = dtaObj.IsMustField;
            LinkDSN = dtaObj.LinkDsn;
            Quantifier = dtaObj.Quantifier;
            ToInput = dtaObj.ToInput;
            ToNumber = dtaObj.ToNumber;
            ACL = dtaObj.ACL;
            // The Stored* values come from the same data object, so a freshly loaded node starts
            // with stored values equal to its current ones. Save refreshes them later.
            StoredFromInput = dtaObj.FromInput;
            StoredFromNumber = dtaObj.FromNumber;
            StoredToInput = dtaObj.ToInput;
            StoredToNumber = dtaObj.ToNumber;
            StoredInput = dtaObj.Input;
        }

        protected internal override void SaveToDataObject(InquiryDet dtaObj)
        {
            // The finally block pairs EndUpdate with BeginUpdate even when a step throws. The node
            // must sit below a DSInquiry, because FindParent's result is dereferenced directly.
            BeginUpdate();
            try
            {
                dtaObj.DSN = InquiryDetDSN;
                DSInquiry parentInq = FindParent<DSInquiry>();
                dtaObj.InquiryDsn = parentInq.NodeID;
                dtaObj.FieldTypeDsn = FieldTypeDSN;
                dtaObj.FieldTypeOptionDsn = FieldTypeOptionDSN;
                dtaObj.FromInput = FromInput;
                dtaObj.FromNumber = FromNumber;
                dtaObj.Input = Input;
                dtaObj.IsMustField = IsMustField;
                dtaObj.LinkDsn = LinkDSN;
                dtaObj.Quantifier = Quantifier;
                dtaObj.ToInput = ToInput;
                dtaObj.ToNumber = ToNumber;
                dtaObj.ACL = ACL;
            }
            finally
            {
                EndUpdate();
            }
        }

        protected internal override IDao GetDaoInstance(DaoFactory daoFactory)
        {
            return daoFactory.GetInquiryDetDao();
        }

        /// <summary>
        /// Liefert die Parent-ISR-Anfrageinstanz
        /// </summary>
        /// <returns></returns>
        public DSInquiry Parent()
        {
            return base.Parent() as DSInquiry;
        }

        /// <summary>
        /// Formatiert den Eingabestring aus dem Doubleformat des Doublewertes+
        /// DSFieldtype Formatierungswert.
        /// </summary>
        /// <param name="input"></param>
        /// <param name="autoDecimalUse">automatisch .00 abschneiden wenn kein Rest</param>
        /// <param name="autoCurrency">Falls Flaeche ClientCurrency an Text</param>
        /// <returns></returns>
        public string FormatValue(double input, bool autoDecimalUse = true, bool autoCurrency = true)
        {
            StringBuilder sb = new StringBuilder();
            bool isAreaType = false;
            double provValue = Convert.ToDouble(input);
            // isAreaType is true only for Currency field types and controls the currency suffix
            // below.
            isAreaType = FieldType.Type == FieldTypeType.Currency;

            // automatisches entfernen der Nachkommastellen wenn 00 NUR bei hoeheren Werten! 
            // Bei LOW-Value sollen die 00 auftauchen
            if (provValue >= 100)
            {
                if (autoDecimalUse)
                {
                    // For values of 100 or more, a trailing ".00" is cut off the format. With
                    // Formatting "#,##0.00", input 1500 gives "1,500" (separator depends on
                    // culture), while input 50 skips this branch and gives "50.00". The ?? guard
                    // keeps a null Formatting from failing the length check.
                    if ((FieldType.Formatting ?? "").Length > 3 && FieldType.Formatting.Substring(FieldType.Formatting.Length - 3) == ".00")
                        sb.Append(provValue.ToString(FieldType.Formatting.Substring(0, FieldType.Formatting.Length - 3)));
                }
            }

            // Fallback when no trimmed format was applied. A null Formatting yields double's
            // general format here.
            if (sb.ToString() == string.Empty)
                sb.Append(provValue.ToString(FieldType.Formatting));

            if (autoCurrency)
            {
                if (isAreaType)
                {
                    // The currency is appended as a suffix separated by a space, e.g. "1,500 EUR".
                    sb.Append(" " + Root().Settings.Currency);
                }
            }

            return sb.ToString();
        }

        public string FormatShortInput(double fromNumber, double toNumber)
        {
            StringBuilder sb = new StringBuilder();

            // Equal bounds are shown as a single value without "bis".
            if (fromNumber == toNumber)
            {
                sb.Append(FormatValue(fromNumber, true, false));
                return sb.ToString();
            }

            // Von Betrag > MinValue != 0 kann nur Betrag vorhanden sein
            if (this.FromNumber > MinimumValue)
                sb.Append(FormatValue(fromNumber, true, false));

            // "bis" goes through TranslateString here, whereas FormatInput appends the literal
            // German word.
            sb.Append(" " + TranslateString("bis") + " ");
            sb.Append(FormatValue(toNumber, true, false));

            // Wert von unendlich gesetzt: Ausgabenoptimiert "ab "
            if (toNumber == UnlimitedValue)
            {
                // An open upper bound replaces everything built so far. With from 200 and to
                // UnlimitedValue the result is the translated "ab" plus "200". The full Formatting
                // is kept because autoDecimalUse is false.
                sb.Clear();
                sb.Append(TranslateString("ab") + " ");
                sb.Append(FormatValue(fromNumber, false, false));
            }

            // Trim removes the leading space left when the from part was skipped, e.g. " bis 500"
            // becomes "bis 500".
            return sb.ToString().Trim();
        }

        public string FormatInput(double fromNumber, double toNumber)
        {
            StringBuilder sb = new StringBuilder();
            // The currency is placed in front of the values here. Every FormatValue call passes
            // autoCurrency false, so the currency appears only once.
            bool isAreaType = FieldType.Type == FieldTypeType.Currency;
            if (isAreaType)
                sb.Append(Root().Settings.Currency);

            if (fromNumber == toNumber)
            {
                // Example: currency "EUR", from = to = 300, Formatting "0.00" gives "EUR 300.00".
                sb.Append(" " + FormatValue(fromNumber, false, false));
                return sb.ToString();
            }

            // Von Betrag > MinValue != 0 kann nur Betrag vorhanden sein
            if (this.FromNumber > MinimumValue)
                sb.Append(" " + FormatValue(fromNumber, false, false));

            sb.Append(" bis ");
            sb.Append(FormatValue(toNumber, false, false));

            // Wert von unendlich gesetzt: Ausgabenoptimiert "ab "
            if (toNumber == UnlimitedValue)
            {
                // Clearing also drops the currency prefix, so it is appended again before "ab ".
                sb.Clear();
                if (isAreaType)
                {
                    sb.Append(Root().Settings.Currency + " ");
                }
                sb.Append("ab ");
                sb.Append(FormatValue(fromNumber, false, false));
            }

            // For non-currency types the text starts with a space, which Trim removes, e.g. " 100
            // bis 200" becomes "100 bis 200".
            return sb.ToString().Trim();
        }

        public string FormatInput()
        {
            // Formats the node's own current bounds.
            return FormatInput(this.FromNumber, this.ToNumber);
        }

        /// <summary>
        /// Liefert die Guid dieses Datensatzes
        /// </summary>
        public Guid InquiryDetDSN
        {
            get
            {
                return NodeID;
            }
        }

        /// <summary>
        /// FieldType Guid
        /// </summary>
        public Guid FieldTypeDSN
        {
            get { return GetValue(() => FieldTypeDSN); }
            set { SetValue(() => FieldTypeDSN, value); }
        }

        /// <summary>
        /// Value Guid
        /// </summary>
        public Guid FieldTypeOptionDSN
        {
            get { return GetValue(() => FieldTypeOptionDSN); }
            set { SetValue(() => FieldTypeOptionDSN, value); }
        }

        /// <summary>
        /// FromNumber Value
        /// </summary>
        public double FromNumber
        {
            get { return GetValue(() => FromNumber); }
            set { SetValue(() => FromNumber, value); }
        }

        /// <summary>
        /// To-Number Value
        /// </summary>
        public double ToNumber
        {
            get { return GetValue(() => ToNumber); }
            set { SetValue(() => ToNumber, value); }
        }

        /// <summary>
        /// Input Value
        /// </summary>
        public string Input
        {
            get { return GetValue(() => Input); }
            set { SetValue(() => Input, value); }
        }

        /// <summary>
        /// FromInput Value
        /// </summary>
        public string FromInput
        {
            get { return GetValue(() => FromInput); }
            set { SetValue(() => FromInput, value); }
        }

        /// <summary>
        /// ToInput Value
        /// </summary>
        public string ToInput
        {
            get { return GetValue(() => ToInput); }
            set { SetValue(() => ToInput, value); }
        }

        /// <summary>
        /// Link to Parent InquiryDet
        /// </summary>
        public Guid LinkDSN
        {
            get { return GetValue(() => LinkDSN); }
            set { SetValue(() => LinkDSN, value); }
        }

        /// <summary>
        /// Feld als Muss oder Sollte gesetzt
        /// </summary>
        public bool IsMustField
        {
            get { return GetValue(() => IsMustField); }
            set { SetValue(() => IsMustField, value); }
        }

        /// <summary>
        /// Quantifikator fuer Suchkriterien
        /// 
        /// Zurzeit nicht genutzt (ab BelteRel 0.13)
        /// </summary>
        public int Quantifier
        {
            get { return GetValue(() => Quantifier); }
            set { SetValue(() => Quantifier, value); }
        }

        public string ACL
        {
            get { return GetValue(() => ACL); }
            set { SetValue(() => ACL, value); }
        }

        /// <summary>
        /// Letztes gespeicherte InputWert
        /// </summary>
        public string StoredInput { get; internal set; }

        /// <summary>
        /// Letztes gespeicherte Low-InputWert
        /// </summary>
        public string StoredFromInput { get; internal set; }
        /// <summary>
        /// Letztes gespeicherte High-InputWert
        /// </summary>
        public string StoredToInput { get; internal set; }
        /// <summary>
        /// Letztes gespeicherte LowWert
        /// </summary>
        public double StoredFromNumber { get; internal set; }
        /// <summary>
        /// Letztes gespeicherte HighWert
        /// </summary>
        public double StoredToNumber { get; internal set; }

        /// <summary>
        /// Liefert den Feldtypdatensatz
        /// </summary>
        public FieldTypes.DSFieldType FieldType
        {
            get
            {
                // Resolved on each access through the root dataset's field type list by
                // FieldTypeDSN. FormatValue and FormatInput dereference it, so the field type must
                // exist there.
                return FFNode.GetNode<ISRRootNode>(ISRRootNode.RootNodeId).DataSet.FieldTypes.GetDataNode(FieldTypeDSN);
            }
        }

        /// <summary>
        /// Liefert die Feldtypeoption
        /// </summary>
        public FieldTypes.DSFieldTypeOption FieldTypeOption
        {
            get
            {
                // Only returns an option node that is already in the node cache.
                // DSFieldType.GetSubDataNode is the method that loads a missing option from the
                // database.
                return FFNode.GetNode<FieldTypes.DSFieldTypeOption>(FieldTypeOptionDSN);
            }
        }

        public DSInquiryDet PrevSibling()
        {
            return base.PrevSibling() as DSInquiryDet;
        }

        public DSInquiryDet NextSibling()
        {
            return base.NextSibling() as DSInquiryDet;
        }

        public bool MarkForDBDelete
        {
            get { return GetValue(() => MarkForDBDelete); }
            set { SetValue(() => MarkForDBDelete, value); }
        }

        /// <summary>
        /// Speicherung des Datenknotens
        /// </summary>
        public override void Save()
        {
            // A row is written only if some value is non-zero or non-empty and IsDataAssigned is
            // true. Example: FromNumber 0, ToNumber UnlimitedValue and Input "x" pass the first
            // test, but IsDataAssigned is false, so the row is deleted.
            bool add = ((FromNumber != 0) || (ToNumber != 0) || !string.IsNullOrEmpty(FromInput)
                || !string.IsNullOrEmpty(ToInput) || !string.IsNullOrEmpty(Input)) && this.IsDataAssigned;
            IInquiryDetDao inquiryDetDao = DataSet.DaoFactory.GetInquiryDetDao();
            if (add)
            {
                // The existing row is fetched by the node id and overwritten field by field
                // through SaveToDataObject.
                var inquiryDet = inquiryDetDao.GetById(NodeID);
                ((DSDataNode)this).SaveToDataObject(inquiryDet);
                inquiryDetDao.Save(inquiryDet);
            }
            else
            {
                // dont save, if either 0 or empty. If existent, delete
                var inquiryDet = inquiryDetDao.GetById(NodeID);
                // In the empty case whatever GetById returns is passed straight to Delete.
                inquiryDetDao.Delete(inquiryDet);
            }

            // The stored values are refreshed in both branches, so after a delete they reflect the
            // empty state.
            StoredFromInput = FromInput;
            StoredFromNumber = FromNumber;
            StoredToInput = ToInput;
            StoredToNumber = ToNumber;
            StoredInput = Input;

            // call event (asynchron)
            if(add)
                NotifySaved(Enums.DataNodeUpdatedState.Updated);
            else
                NotifySaved(Enums.DataNodeUpdatedState.Deleted);

            // Backup der Node erstellen
            DataManager.CreateBackup(NodeID);
        }

        public bool IsDataAssigned
        {
            get
            {
                // Ist Wert ueberhaupt ein nicht Default-Wert?
                bool isNotDefaultValue = false;

                // The range counts as assigned when FromNumber is non-zero, or when it is 0 and
                // ToNumber is not UnlimitedValue. From 10 gives true, from 0 to 5000 gives true,
                // and from 0 to UnlimitedValue gives false.
                double provValue = this.FromNumber;

                isNotDefaultValue = !provValue.Equals(0.0);
                if (!isNotDefaultValue)
                {
                    isNotDefaultValue = !this.ToNumber.Equals(UnlimitedValue);
                }

                return isNotDefaultValue;
            }
        }

    }
}
