/*
 * Node tied to one inquiry detail: the constructor keeps the detail and subscribes to its
 * PropertyChanged. The wrappers cast tree neighbours to the estate-type list and to sibling nodes
 * of this type.
 */
using BelteRel.DataObjects;
using System.ComponentModel;
using BelteRel.DataObjects.CRM;

namespace BelteRel.ISR.MainModule.DataSet.Inquiries
{
    internal class DSInquiryDetEstateType : DSBaseNode
    {
        #region init
        private DSInquiryDet _owner;

        
        public DSInquiryDetEstateType(DSInquiryDet owner)
        {
            _owner = owner;
            _owner.PropertyChanged += new PropertyChangedEventHandler(_owner_PropertyChanged);
        }
        private void _owner_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
        #endregion
        #region children

        /// <summary>
        /// The parent is cast directly, so a parent of any other type throws InvalidCastException.
        /// </summary>
        public new DSInquiryEstateTypeList Parent()
        {
            return (DSInquiryEstateTypeList)base.Parent();
        }

        public new DSInquiryDetEstateType NextSibling()
        {
            return (DSInquiryDetEstateType)base.NextSibling();
        }

        public new DSInquiryDetEstateType PrevSibling()
        {
            return (DSInquiryDetEstateType)base.PrevSibling();
        }

        #endregion
    }
}
