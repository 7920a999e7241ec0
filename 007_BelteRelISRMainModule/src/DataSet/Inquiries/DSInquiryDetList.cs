/*
 * Container for an inquiry's detail nodes; Childs asks DataManager for DSInquiryDet children by
 * this node's ID instead of walking the tree, and the other wrappers cast tree results.
 */
using BelteRel.DataObjects;
using BelteRel.ISR.MainModule.DataSet;
using BelteRel.DataObjects.CRM;

namespace BelteRel.ISR.MainModule.DataSet.Inquiries
{
    public class DSInquiryDetList : DSBaseNode
    {
        #region children

        public new DSInquiry Parent()
        {
            return (DSInquiry)base.Parent();
        }

        public new DSInquiryDet FirstChild()
        {
            return (DSInquiryDet)base.FirstChild();
        }

        public new DSInquiryDet LastChild()
        {
            return (DSInquiryDet)base.LastChild();
        }

        public new DSInquiryDet[] Childs()
        {
            return DataManager.GetChilds<DSInquiryDet>(this.NodeID);
        }

        #endregion
    }
}
