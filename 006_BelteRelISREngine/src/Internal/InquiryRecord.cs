/*
 * Holds one inquiry's header values, its detail records, the estates linked to it and a selection
 * rating, and exposes InquiryDSN as its IDataRecord key. The lists are created with the object and
 * returned directly, so callers change them in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelteRel.ISR.Common.Enums;
using BelteRel.ISR.Engine.Internal.Interfaces;

namespace BelteRel.ISR.Engine.Internal
{
    internal class InquiryRecord : IDataRecord
    {
        private List<InquiryDetRecord> _details = new List<InquiryDetRecord>();
        private List<InquiryDetGroup> _fieldTypes = new List<InquiryDetGroup>();
        private List<EstateRecord> _linkedEstates = new List<EstateRecord>();

        /// <summary>
        /// 反響情報のDSNを取得または設定します。
        /// </summary>
        public Guid InquiryDSN { get; set; }

        /// <summary>
        /// 反響情報のIDを取得または設定します。
        /// </summary>
        public String Id { get; set; }

        /// <summary>
        /// 反響情報の優先を取得または設定します。
        /// </summary>
        public Int32 Prio { get; set; }

        /// <summary>
        /// 反響情報の部署Noを取得または設定します。
        /// </summary>
        public Int32 Department { get; set; }

        /// <summary>
        /// 反響情報の更新日時を取得または設定します。
        /// </summary>
        public DateTime Touch { get; set; }

        /// <summary>
        /// 反響情報のEart Noを取得または設定します。
        /// </summary>
        public Int32 EartNr { get; set; }
        
        /// <summary>
        /// 反響情報が属する顧客情報DSNを取得または設定します。
        /// </summary>
        public Guid AddressDSN { get; set; }

        /// <summary>
        /// 反響情報の所有者DSNを取得または設定します。
        /// </summary>
        public Guid OwnerDSN { get; set; }

        /// <summary>
        /// 反響明細のコレクションを取得します。
        /// </summary>
        public List<InquiryDetRecord> Details
        {
            get { return _details; }
        }

        /// <summary>
        /// 物件を評価結果のコレクションに登録します。
        /// </summary>
        /// <param name="estate">登録する物件情報のレコード。</param>
        public void LinkEstate(EstateRecord estate)
        {
            // Duplicates are detected by reference, as EstateRecord declares no Equals override;
            // linking the same estate twice leaves one entry, and the list keeps first-link order.
            if (!_linkedEstates.Contains(estate))
            {
                _linkedEstates.Add(estate);
            }
        }

        /// <summary>
        /// 登録された評価結果のコレクションを取得します。
        /// </summary>
        public List<EstateRecord> LinkedEstates
        {
            get { return _linkedEstates; }
        }

        /// <summary>
        /// 選択マッチングの評価値を取得または設定します。
        /// </summary>
        public Double SelectionRating
        {
            // Plain auto-property with no range check; it reads 0 until a caller assigns it.
            get;
            set;
        }
        
        /// <summary>
        /// 物件DSNを取得または設定します。
        /// </summary>
        public Guid EstateDSN
        {
            // Reads Guid.Empty until assigned, and nothing in this class ties it to the entries of
            // LinkedEstates.
            get;
            set;
        }

        object IDataRecord.RecordKey
        {
            // The key that SelectionEngineData's shared dictionary uses, so a second inquiry with
            // the same InquiryDSN is not stored.
            get { return InquiryDSN; }
        }
    }
}
