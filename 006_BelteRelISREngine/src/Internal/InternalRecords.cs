/*
 * Pairs an inquiry-side record with an estate-side record and exposes, through IDataRecord, a
 * composite key built from both DSNs.
 */
namespace BelteRel.ISR.Engine.Internal
{
    using System;
    using BelteRel.ISR.Engine.Internal.Interfaces;

    internal class InquiryDetEstateDetMatchRecord : IDataRecord
    {
        public InquiryDetRecord InquiryDet { get; set; }
        public EstateDetRecord EstateDet { get; set; }

        Object IDataRecord.RecordKey
        {
            // Inquiry must be non-null or this getter throws; a missing estate detail is keyed as
            // Guid.Empty, so an unmatched inquiry detail still gets a key.
            get
            {
                Guid inqiryDetDsn = this.InquiryDet.InquiryDetDSN;
                Guid estateDetDsn = Guid.Empty;

                if (this.EstateDet != null)
                    estateDetDsn = this.EstateDet.EstateDetDSN;

                return new Tuple<Guid, Guid>(inqiryDetDsn, estateDetDsn);
            }
        }
    }

    internal class InquiryEstateMatchRecord : IDataRecord
    {
        public InquiryRecord Inquiry { get; set; }
        public EstateRecord Estate { get; set; }

        Object IDataRecord.RecordKey
        {
            get
            {
                Guid inquiryDsn = this.Inquiry.InquiryDSN;
                Guid estateDsn = Guid.Empty;

                if (this.Estate != null)
                    estateDsn = this.Estate.EstateDSN;

                // Tuple compares by value, so equal DSN pairs give equal keys, e.g. (A, Empty) for
                // inquiry A with no estate.
                return new Tuple<Guid, Guid>(inquiryDsn, estateDsn);
            }
        }
    }
}
