/*
 * Splits an inquiry's details by FieldTypeDSN. The InquiryDetGroups constructor walks the details
 * once, opens a group the first time a field type appears and appends each detail to it; each
 * group points back to its collection. The grouping is a snapshot taken at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelteRel.ISR.Common.Enums;
using BelteRel.ISR.Engine.Internal.Interfaces;

namespace BelteRel.ISR.Engine.Internal
{
    internal class InquiryDetGroup
    {
        private List<InquiryDetRecord> _details = new List<InquiryDetRecord>();

        public Guid FieldTypeDSN
        {
            get;
            set;
        }

        public InquiryDetGroups Groups
        {
            get;
            set;
        }

        public List<InquiryDetRecord> Details
        {
            get { return _details; }
        }
    }

    internal class InquiryDetGroups
    {
        private List<InquiryDetGroup> _data = new List<InquiryDetGroup>();

        public InquiryDetGroups(InquiryRecord inquiry)
        {
            this.Inquiry = inquiry;
            foreach (InquiryDetRecord det in Inquiry.Details)
            {
                // Linear search over the groups built so far; for example, details with field
                // types A, B, A give two groups in first-seen order, and group A holds the first
                // and third detail.
                InquiryDetGroup group = _data.FirstOrDefault(a => a.FieldTypeDSN == det.FieldTypeDSN);
                if (group == null)
                {
                    group = new InquiryDetGroup();
                    group.Groups = this;
                    group.FieldTypeDSN = det.FieldTypeDSN;
                    _data.Add(group);
                }
                group.Details.Add(det);
            }
        }

        public List<InquiryDetGroup> Groups
        {
            get { return _data; }
        }

        public InquiryRecord Inquiry { get; private set; }
    }
}
