/*
 * Keeps summary text for an inquiry's chosen estate types: a count caption, and a tooltip with a
 * header. OnAdd subscribes to the node's own PropertyChanged and UpdateStateChanged, and OnDelete
 * unsubscribes. A change of ChildsCount refreshes the caption at once. The tooltip is rebuilt
 * immediately when the node is free; otherwise a flag defers the rebuild until the update state
 * returns to Free. Children come from DataManager as DSInquiryDet items.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using BelteRel.Common.Nodes.Interfaces;
using BelteRel.Common.Interfaces;
using BelteRel.DataObjects;
using BelteRel.Common.EvArgs;
using BelteRel.ISR.MainModule.DataSet.FieldTypes;
using BelteRel.ISR.MainModule.DataSet.PropertyAssists;
using BelteRel.ISR.MainModule.DataSet;

namespace BelteRel.ISR.MainModule.DataSet.Inquiries
{
    public class DSInquiryEstateTypeList : DSBaseNode
    {
        #region tooltip & header info
        /// <summary>
        /// Set when ChildsCount changed during an update; cleared by the update-state handler once
        /// the tooltip is rebuilt.
        /// </summary>
        private bool _invalidate = false;
        /// <summary>
        /// Lists each child's field type option description, one per line, and builds the header as
        /// the trade type caption, a dash and the property assistant's name; without an assistant
        /// the header stays empty. With no children the method returns early and the old texts
        /// stay.
        /// </summary>
        private void updateToolTipText()
        {
            var estateTypes = new StringBuilder();
            var header = new StringBuilder();
            if (ChildsCount == 0)
                return;
            foreach (DSInquiryDet item in Childs())
            {
                var ett = default(DSFieldTypeOption);
                if (item.FieldTypeOptionDSN != Guid.Empty)
                {
                    ett = BelteRel.Common.Nodes.FFNode.GetNode<DSFieldTypeOption>(item.FieldTypeOptionDSN);
                    if (ett != null)
                        estateTypes.AppendLine(ett.Description);
                }
            }
            var propAsistent = default(DSPropertyAssist);
            if (Parent().PropertyAssistDSN != Guid.Empty)
                propAsistent = Root().DataSet.PropertyAssists.GetDataNode(Parent().PropertyAssistDSN);
            if (propAsistent != null)
            {
                var tradeType = Root().TradeTypes.GetByTradeType(Parent().TradeType);
                header.Append(tradeType.Caption);
                header.Append(" - ");
                header.Append(propAsistent.Name);
            }
            // Each text is written only when it differs, so unchanged text is not set again.
            if (EstateTypesToolTip != estateTypes.ToString())
                EstateTypesToolTip = estateTypes.ToString();
            if (EstateTypesToolTipHeader != header.ToString())
                EstateTypesToolTipHeader = header.ToString();
        }

        /// <summary>
        /// Zero children leave the caption as it was; one child uses the singular text, and more
        /// put the count into the translated plural format, so 3 children give that text with 3
        /// inserted.
        /// </summary>
        private void updateEstateTypesInfoCaptions()
        {
            if (ChildsCount == 1)
                EstateTypesInfoCaption = Root().TranslateString("1 Objektart gewählt");
            if (ChildsCount > 1)
                EstateTypesInfoCaption = string.Format(Root().TranslateString("{0} Objektarten gewählt"), ChildsCount);
        }
        #endregion
        #region children

        public new DSInquiryDet[] Childs()
        {
            return DataManager.GetChilds<DSInquiryDet>(this.NodeID);
        }
        #endregion
        #region wrappers

        public string EstateTypesInfoCaption
        {
            get { return GetValue<string>(() => EstateTypesInfoCaption); }
            private set { SetValue<string>(() => EstateTypesInfoCaption, value, true); }
        }

        public string EstateTypesToolTip
        {
            get { return GetValue<string>(() => EstateTypesToolTip); }
            private set { SetValue<string>(() => EstateTypesToolTip, value, true); }
        }

        public string EstateTypesToolTipHeader
        {
            get { return GetValue<string>(() => EstateTypesToolTipHeader); }
            private set { SetValue<string>(() => EstateTypesToolTipHeader, value, true); }
        }

        #endregion
        #region events

        private void dsInquiryEstateTypeList_UpdateStateChanged(object sender, FFUpdateStateEventArgs e)
        {
            if (CurrentUpdateState == BelteRel.Common.Enums.FFUpdateState.Free)
                if (_invalidate)
                {
                    _invalidate = false;
                    updateToolTipText();
                }
        }

        private void dsInquiryEstateTypeList_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The caption updates regardless of update state; only the tooltip waits.
            if (e.PropertyName == "ChildsCount")
            {
                updateEstateTypesInfoCaptions();
                if (CurrentUpdateState == BelteRel.Common.Enums.FFUpdateState.Free)
                    updateToolTipText();
                else
                    _invalidate = true;
            }
        }
        #endregion
        protected override void OnAdd()
        {
            base.OnAdd();
            this.UpdateStateChanged += new EventHandler<FFUpdateStateEventArgs>(dsInquiryEstateTypeList_UpdateStateChanged);
            this.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(dsInquiryEstateTypeList_PropertyChanged);
        }

        /// <summary>
        /// The handlers are removed before base.OnDelete, mirroring their addition in OnAdd.
        /// </summary>
        protected override void OnDelete()
        {
            this.UpdateStateChanged -= new EventHandler<FFUpdateStateEventArgs>(dsInquiryEstateTypeList_UpdateStateChanged);
            this.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(dsInquiryEstateTypeList_PropertyChanged);
            base.OnDelete();
        }

        /// <summary>
        /// Returns null rather than throwing when the parent is not a DSInquiry.
        /// </summary>
        public new DSInquiry Parent()
        {
            return base.Parent() as DSInquiry;
        }
    }
}
