/*
 * Holds one estate's header values, its detail records and the inquiries linked to it, and exposes
 * EstateDSN as its IDataRecord key. Both lists are created with the object and handed out
 * directly, so callers add to or read them in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelteRel.ISR.Common.Enums;
using BelteRel.ISR.Engine.Internal.Interfaces;

namespace BelteRel.ISR.Engine.Internal
{
    internal class EstateRecord : IDataRecord
    {
        /// <summary>
        /// Never null; the Details property returns this same list, so details added through it are
        /// stored here.
        /// </summary>
        private List<EstateDetRecord> _details = new List<EstateDetRecord>();
        private List<InquiryRecord> _linkedInquiries = new List<InquiryRecord>();

        public Guid EstateDSN { get; set; }
        public Int32 Prio { get; set; }
        public String Id { get; set; }
        public String Title { get; set; }
        public String File { get; set; }
        public Int32 DepartmentNo { get; set; }
        public DateTime Touch { get; set; }
        public Int32 EartNr { get; set; }
        public Guid OwnerDSN { get; set; }

        /// <summary>
        /// 明細 (Detail) のコレクションを取得します。
        /// </summary>
        public List<EstateDetRecord> Details { get { return _details; } }

        /// <summary>
        /// この評価対象の物件 (Estate) がリンクされた反響 (Inquiry) を追加します。
        /// </summary>
        /// <param name="inquiry">リンクされる反響 (Inquiry)。</param>
        public void LinkInquiry(InquiryRecord inquiry)
        {
            // EstateRecord and InquiryRecord declare no Equals override, so Contains compares
            // references: linking the same object twice keeps one entry, while two distinct
            // objects with equal InquiryDSN both stay.
            if (!_linkedInquiries.Contains(inquiry))
            {
                _linkedInquiries.Add(inquiry);
            }
        }

        /// <summary>
        /// この評価対象の物件 (Estate) がリンクされた反響 (Inquiry) のコレクションを取得します。
        /// </summary>
        public List<InquiryRecord> LinkedInquiries
        {
            get { return _linkedInquiries; }
        }

        /// <summary>
        /// Implemented explicitly, so the key is reached only through an IDataRecord reference.
        /// SelectionEngineData uses it to ignore a later record with the same EstateDSN.
        /// </summary>
        object IDataRecord.RecordKey
        {
            get { return EstateDSN; }
        }
    }
}
