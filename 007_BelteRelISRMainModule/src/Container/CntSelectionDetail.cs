/*
 * Serializable set of GUID keys for one compared criterion: the inquiry and estate details,
 * address, field type, and the option chosen on each side.
 */
using System;

namespace BelteRel.ISR.MainModule.Container
{
	[Serializable]
	public class CntSelectionDetail
	{
		public System.Guid InquiryDetailDSN { get; set; }
		public System.Guid EstateDetailDSN { get; set; }
		public System.Guid AddressDSN { get; set; }

		public System.Guid FieldTypeDSN { get; set; }
		public System.Guid InquiryFieldTypeOptionDSN { get; set; }
		public System.Guid EstateFieldTypeOptionDSN { get; set; }

	}
}
