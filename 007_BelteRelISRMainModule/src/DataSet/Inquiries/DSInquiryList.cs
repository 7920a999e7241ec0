using System;
using System.Linq;

using BelteRel.Common.Nodes.Interfaces;
using BelteRel.DataObjects;
using BelteRel.DataObjects.Enum;
using BelteRel.ISR.MainModule.DataSet.Generic;

namespace BelteRel.ISR.MainModule.DataSet.Inquiries
{
    /// <summary>
    /// DSInquiryList verwaltet die DSInquiry-Datensaetze die durch den Baum referenziert werden
    /// </summary>
    public class DSInquiryList : DSDataList<DSInquiry>
    {
        #region Overrides of DSDataList<DSInquiry>

        protected internal override bool FullTableRefresh()
        {
            // Never asks for a full table reload; data is refreshed per node instead.
            return false;
        }

        protected internal override void RefreshData()
        {
            BeginUpdate();
            try
            {
                // The list itself is refreshed before its inquiries, all inside a single update
                // block.
                base.RefreshData();

                foreach (DSInquiry inquiry in Childs())
                {
                    inquiry.RefreshData();
                }
            }
            finally
            {
                EndUpdate();
            }
        }
        #endregion

        /// <summary>
        /// Liefert das Anfrageobjekt anhand der PropertyAssist, der Address und des Tradetype.
        /// </summary>
        /// <remarks>
        /// Eine Assist darf per Definition nur einmal pro Tradetype genutzt werden. Eine
        /// Address kann mehrere Vermittlungsaufgaben je Tradetype haben.
        /// </remarks>
        /// <param name="propertyAssistDsn">Assist-Guid</param>
        /// <param name="addressDsn">Address-Guid</param>
        /// <param name="tradeType">Handelsart</param>
        /// <param name="autoCreate">Auch neu anlegen wenn es nicht vorhanden ist</param>
        /// <returns>Anfrageobjekt des per Parameter gesetzten Tripple-Keys</returns>
        public DSInquiry GetInquiry(Guid propertyAssistDsn, Guid addressDsn, TradeType tradeType, bool autoCreate = false)
        {
            // Both the property assist and the trade type must be known, and a given address must
            // be known too; otherwise this throws rather than returning null.
            DataSet.PropertyAssists.DSPropertyAssist pa=DataSet.PropertyAssists.GetDataNode(propertyAssistDsn);
            if (pa == null)
                throw new InvalidOperationException(string.Format("DSInquiryList.GetInquiry unknown propertyAssistDsn {0}", propertyAssistDsn));

            DataSet.Addresses.DSAddress address = null;
            // Guid.Empty means "any address": the address is not checked and is not part of the
            // match.
            if (addressDsn != Guid.Empty)
            {
                address = Root().DataSet.Addresses.GetDataNode(addressDsn);
                if (address == null)
                    throw new InvalidOperationException(string.Format("DSInquiryList.GetInquiry unknown addressDsn {0}", addressDsn));
            }

            ISRTradeType t = Root().TradeTypes.GetByTradeType(tradeType);
            if (t == null)
                throw new InvalidOperationException(string.Format("DSInquiryList.GetInquiry unknown tradeType {0}", tradeType));

            // Returns the first match; with no address given, any inquiry for that assist and
            // trade type can be returned.
            DSInquiry ret = Childs().FirstOrDefault(a => a.PropertyAssistDSN == propertyAssistDsn && a.TradeType == tradeType
                && (address == null || a.AddressDSN == addressDsn));

            if (ret == null && autoCreate)
            {
                // Creates a new inquiry only when autoCreate is set; otherwise the result can be
                // null.
                ret = new DSInquiry();
                ret.PropertyAssistDSN = propertyAssistDsn;
                ret.AddressDSN = addressDsn;
                ret.TradeType = tradeType;

                AddChild(ret);
            }

            return ret;
        }

        /// <summary>
        /// Liefert das Anfrageobjekt anhand der PropertyAssist und der Tradetype.
        /// </summary>
        /// <remarks>
        /// Eine Assist darf per Definition nur einmal pro Tradetype genutzt werden. Eine
        /// Address kann mehrere Vermittlungsaufgaben je Tradetype haben.
        /// </remarks>
        /// <param name="propertyAssistDsn">Assist-Guid</param>
        /// <param name="tradeType">Handelsart</param>
        /// <param name="autoCreate">Auch neu anlegen wenn es nicht vorhanden ist</param>
        /// <returns>Anfrageobjekt des per Parameter gesetzten Tripple-Keys</returns>
        public DSInquiry GetInquiry(Guid propertyAssistDsn, TradeType tradeType, bool autoCreate = false)
        {
            return GetInquiry(propertyAssistDsn, Guid.Empty, tradeType, autoCreate);
        }

        /// <summary>
        /// TEST METHODE!
        /// </summary>
        private void TestSaveInquiryAsNewInquiry()
        {
            // AS NEW TEST
            DSInquiry inq = FirstChild();
            ((INode)inq).SetNodeID(Guid.NewGuid());
        }
    }
}
