/*
 * Forwards blob-file operations to the late-bound blob object that the assigned application
 * exposes: reading source file names and info recordsets, opening, saving and deleting files, and
 * checking them out and in. Each public method fetches that object anew through Get_oBlob, calls
 * the member of the same name by dynamic dispatch, and converts the result with the Visual Basic
 * runtime conversions. oApplication must be assigned before any call.
 */
using ADODB;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace BelteRel.Solution.Classic.Interop
{
    public class FFBlob
    {
        public Application oApplication;

        public FFBlob()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl((System.Runtime.CompilerServices.MethodImplOptions)((int)System.Runtime.CompilerServices.MethodImplOptions.NoInlining | (int)System.Runtime.CompilerServices.MethodImplOptions.NoOptimization))]
        private dynamic Get_oBlob()
        {
            // The cast to object makes the result dynamic, so every member used on it below is
            // resolved only at run time.
            dynamic Blob = (object)oApplication.Get_oBlob();

            // Err.Raise throws here, so callers get a translated error instead of a null
            // dereference on the dynamic call.
            if ((Blob is null))
            {
            Information.Err().Raise(-2147221504, "FFBlob.Get_oBlob", BelteRel.Classic.LanguagePack.TranslateStringUnicode("BelteRel.Application-Interface 'oBlob' wurde nicht initialisiert."));
            }

            return Blob;
        }

        public string GetSourceFilename(string strBlobDsn)
        {
            return Conversions.ToString(Get_oBlob().GetSourceFilename(strBlobDsn));
        }

        public Recordset GetBlobInfos(string strLinkDsn)
        {
            return (Recordset)Get_oBlob().GetBlobInfos(strLinkDsn);
        }

        public string OpenBlobFile(string strBlobDsn, string strLinkDsn, long BlobTyp)
        {
            return Conversions.ToString(Get_oBlob().OpenBlobFile(strBlobDsn, strLinkDsn, BlobTyp));
        }

        /// <summary>
        /// strInfo is passed on by reference, so any text the blob object writes into it reaches
        /// the caller.
        /// </summary>
        public void DeleteBlobFile(string strBlobDsn, string strLinkDsn, long BlobTyp, ref string strInfo)
        {
            Get_oBlob().DeleteBlobFile(strBlobDsn, strLinkDsn, BlobTyp, ref strInfo);
        }

        public void SaveBlobFile(string strPathAndFileName, string strLinkDsn, long blobTyp, string strBlobDsn = "", bool blnSendAsAttachment = false)
        {
            // Every argument goes by reference, but the C# parameters are by-value copies, so
            // changes the blob object makes to them do not reach the caller.
            Get_oBlob().SaveBlobFile(ref strPathAndFileName, ref strLinkDsn, ref blobTyp, ref strBlobDsn, ref blnSendAsAttachment);
        }

        public string CheckOut(string strBlobDsn, string strAktDsn, ref string strInfo)
        {
            return Conversions.ToString(Get_oBlob().CheckOut(strBlobDsn, strAktDsn, ref strInfo));
        }

        public string CheckIn(string strBlobDsn, string strAktDsn, BLOB_TYPE BlobType, ref string strInfo)
        {
            return Conversions.ToString(Get_oBlob().Checkin(strBlobDsn, strAktDsn, BlobType, ref strInfo));
        }

        /// <summary>
        /// Only CheckIn takes this enum; the other methods take the blob type as a plain long.
        /// </summary>
        public enum BLOB_TYPE
        {
            blobword = 1,
            blobole = 2,
            blobarchiv = 3,
            blobsound = 4,
            blobexcel = 5,
            BlobAttachment = 6,
            BlobAttachmentLink = 7,
            BlobContactPicture = 8
        }
    }
}
