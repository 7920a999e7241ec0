namespace BelteRel.ISR.Engine
{
    /// <summary>
    /// 反響／物件の選択マッチング機能で、処理再開始の対象を表す列挙体です。
    /// </summary>
    public enum ISREngineMode
    {
        /// <summary>
        /// 物件を対象に再開始を行います。
        /// </summary>
        Estate,
        /// <summary>
        /// 反響を対象に再開始を行います。
        /// </summary>
        Inquiry,
        /// <summary>
        /// 反響を対象に再開始を行い、DSNが指定された反響を対象外とします。
        /// </summary>
        InquiryWithoutInquiryDSN,
        /// <summary>
        /// 反響を対象に再開始を行い、顧客DSNが指定された反響を対象外とします。
        /// </summary>
        InquiryWithoutAddressDSN,
    }
}
