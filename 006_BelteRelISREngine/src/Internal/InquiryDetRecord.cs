using System;
using System.Collections.Generic;
using System.Linq;
using BelteRel.ISR.Common.Enums;
using BelteRel.ISR.Engine.Internal.Interfaces;

namespace BelteRel.ISR.Engine.Internal
{
    /// <summary>
    /// Holds one criterion of an inquiry. It keeps the property details it has been matched to.
    /// </summary>
    internal class InquiryDetRecord : IDataRecord
    {
        private List<EstateDetRecord> _linkedEstateDets = new List<EstateDetRecord>();
        /// <summary>
        /// 反響明細のDSNを取得または設定します。
        /// </summary>
        public Guid InquiryDetDSN { get; set; }

        /// <summary>
        /// 反響明細の属する反響情報のレコードを取得または設定します。
        /// </summary>
        public InquiryRecord Inquiry { get; set; }

        /// <summary>
        /// 反響明細が「必須項目」かどうかを取得または設定します。
        /// </summary>
        public Boolean Muss { get; set; }

        /// <summary>
        /// 反響明細の評価ウエイトを取得または設定します。
        /// </summary>
        public Int32 Gewichtung { get; set; }

        /// <summary>
        /// 反響明細の項目分類の選択区分 (Artauswahl) を取得または設定します。
        /// </summary>
        public ISRFeldartType FeldartType { get; set; }

        /// <summary>
        /// 反響明細の項目分類DSNを取得または設定します。
        /// </summary>
        public Guid FieldTypeDSN { get; set; }

        /// <summary>
        /// 反響明細の項目分類の BewOpt フラグの状態を取得または設定します。
        /// </summary>
        public Boolean FieldTypeBewOpt { get; set; }

        /// <summary>
        /// 反響明細の値を取得または設定します。
        /// </summary>
        public String Wert { get; set; }

        /// <summary>
        /// 反響明細の入力値を取得または設定します。
        /// </summary>
        public String Eingabe { get; set; }

        /// <summary>
        /// 反響明細のVON (文字列)を取得または設定します。
        /// </summary>
        public String VonStr { get; set; }

        /// <summary>
        /// 反響明細のBIS (文字列)を取得または設定します。
        /// </summary>
        public String BisStr { get; set; }

        /// <summary>
        /// 反響明細のVON (数値)を取得または設定します。
        /// </summary>
        public Double VonNum { get; set; }

        /// <summary>
        /// 反響明細のBIS (数値)を取得または設定します。
        /// </summary>
        public Double BisNum { get; set; }

        /// <summary>
        /// 反響明細のオプションDSNを取得または設定します。
        /// </summary>
        public Guid FieldTypeOpDSN { get; set; }

        /// <summary>
        /// 当該反響明細を、引数で指定された物件明細が関連付けます。
        /// 既に関連付けられている場合、関連付けは行われません。
        /// </summary>
        /// <param name="estateDet">当該反響明細と関連付ける物件明細。</param>
        public void LinkEstateDet(EstateDetRecord estateDet)
        {
            // Uses reference equality. Linking the same estate detail twice adds it only once, so
            // callers can link without checking first.
            if (!_linkedEstateDets.Contains(estateDet))
            {
                _linkedEstateDets.Add(estateDet);
            }
        }

        /// <summary>
        /// 当該反響明細に関連付くけられている物件明細のコレクションを取得します。
        /// </summary>
        public List<EstateDetRecord> LinkedEstateDets
        {
            // Returns the list itself, not a copy. Changes made through it bypass the duplicate
            // check in LinkEstateDet.
            get { return _linkedEstateDets; }
        }

        /// <summary>
        /// 引数で指定された物件情報のレコードと関連付けた物件明細を取得します。
        /// 該当する物件明細が見つからない場合、nullが返されます。
        /// </summary>
        /// <param name="estate">関連付く物件明細の物件情報のレコード。</param>
        /// <returns>関連付く物件明細のレコード。</returns>
        public EstateDetRecord GetLinkByEstate(EstateRecord estate)
        {
            // If nothing matches, the method returns null, and that includes an empty link list.
            // Callers must check for null.
            EstateDetRecord result = null;
            foreach (EstateDetRecord link in _linkedEstateDets)
            {
                // Compares references, because EstateRecord defines no == operator. If several
                // linked details belong to the same estate, the first one linked wins.
                if (link.Estate == estate)
                {
                    result = link;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Because keys are shared across types, this DSN must be unique among estate, estate
        /// detail and inquiry keys too.
        /// </summary>
        object IDataRecord.RecordKey
        {
            get { return InquiryDetDSN; }
        }
    }
}
