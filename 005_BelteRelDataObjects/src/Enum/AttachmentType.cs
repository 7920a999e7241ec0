/*
 * Attachment storage kinds numbered 2 to 8; no member has value 0, so an unset field matches none
 * of them.
 */
using System;

namespace BelteRel.DataObjects.Enum
{
	/// <summary>
	/// Selected AttachmentType
	/// </summary>
	public enum AttachmentType
	{
		BlobOleFile = 2,
		BlobArchivFile = 3,
		BlobSoundFile = 4,
		BlobExcelFile = 5,
		BlobAttachment = 6,
		BlobAttachmentLink = 7,
		BlobContactPicture = 8
	}
}
