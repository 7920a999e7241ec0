using System;
using System.Collections.Generic;
using System.Linq;
using BelteRel.ISR.Common.Enums;
using BelteRel.ISR.Engine.Internal.Interfaces;

namespace BelteRel.ISR.Engine.Internal
{
    /// <summary>
    /// Holds one criterion of a property. It is matched against inquiry details of the same field
    /// type.
    /// </summary>
    internal class EstateDetRecord : IDataRecord
    {
        private List<InquiryDetRecord> _linkedInquiryDets = new List<InquiryDetRecord>();

        /// <summary>
        /// 物件明細が属する物件情報のレコードを取得または設定します。
        /// </summary>
        public EstateRecord Estate { get; set; }

        /// <summary>
        /// 物件明細のDSNを取得または設定します。
        /// </summary>
        public Guid EstateDetDSN { get; set; }

        /// <summary>
        /// 物件明細が「必須項目」かどうかを取得または設定します。
        /// </summary>
        public Boolean Muss { get; set; }

        /// <summary>
        /// 物件明細の評価ウエイトを取得または設定します。
        /// </summary>
        public Int32 Gewichtung { get; set; }

        /// <summary>
        /// 物件明細の項目分類DSNを取得または設定します。
        /// </summary>
        public Guid FieldTypeDSN { get; set; }

        /// <summary>
        /// 物件明細の項目分類の選択区分 (Artauswahl) を取得または設定します。
        /// </summary>
        public ISRFeldartType FieldType { get; set; }

        /// <summary>
        /// 物件明細の項目分類の BewOpt フラグの状態を取得または設定します。
        /// </summary>
        public Boolean FieldTypeBewOpt { get; set; }

        /// <summary>
        /// 物件明細の値を取得または設定します。
        /// </summary>
        public String Wert { get; set; }

        /// <summary>
        /// 物件明細の入力値を取得または設定します。
        /// </summary>
        public String Eingabe { get; set; }

        /// <summary>
        /// 物件明細のオプション DSNを取得または設定します。
        /// </summary>
        public Guid FieldTypeOpDSN { get; set; }

        /// <summary>
        /// 物件明細のVON (文字列)を取得または設定します。
        /// </summary>
        public String VonStr { get; set; }

        /// <summary>
        /// 物件明細のBIS (文字列)を取得または設定します。
        /// </summary>
        public String BisStr { get; set; }

        /// <summary>
        /// 物件明細のVON (数値)を取得または設定します。
        /// </summary>
        public Double VonNum { get; set; }

        /// <summary>
        /// 物件明細のBIS (数値)を取得または設定します。
        /// </summary>
        public Double BisNum { get; set; }

        /// <summary>
        /// 当該物件明細を、引数で指定された反響明細が関連付けます。
        /// 既に関連付けられている場合、関連付けは行われません。
        /// </summary>
        /// <param name="inquiryDet">当該物件明細と関連付ける反響明細。</param>
        public void LinkInquiryDet(InquiryDetRecord inquiryDet)
        {
            // Uses reference equality, so adding the same object again leaves the list unchanged.
            // A different object with an equal DSN is still added.
            if (!_linkedInquiryDets.Contains(inquiryDet))
            {
                // This link is one-way. Call InquiryDetRecord.LinkEstateDet as well if both sides
                // need to see it.
                _linkedInquiryDets.Add(inquiryDet);
            }
        }

        object IDataRecord.RecordKey
        {
            // The EstateDetDSN must not equal any other record's key in the same store. If it
            // does, the store keeps the record added first and silently drops this one.
            get { return EstateDetDSN; }
        }
    }
}
