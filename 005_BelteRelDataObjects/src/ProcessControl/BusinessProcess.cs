using System;
using System.Collections.Generic;

namespace BelteRel.DataObjects.ProcessControl
{
    /// <summary>
    /// Definition of a business process: who may start it, its start characteristics and its steps.
    /// </summary>
    public class BusinessProcess : IPrimaryKey
    {
        /// <summary>
        /// Compared with the State of a BusinessProcessActive; Active is a started, running process.
        /// </summary>
        public enum BusinessProcessState
        {
            Active = Enum.ActiveProcessState.Started
        }

        public Guid DSN { get; set; }
        public string BusinessProcessName { get; set; }
        public Guid StartActivityType_DSN { get; set; }
        public string AttachmentFileName { get; set; }
        public bool HasNavigatorIcon { get; set; }
        public Guid DoAfterProcess_DSN { get; set; }
        public DateTime ValidFrom { get; set; }
        public DateTime ValidTo { get; set; }
        public Guid NewVersionOfProcess_DSN { get; set; }
        public DateTime Modified { get; set; }
        public Guid Modifier_DSN { get; set; }
        public DateTime Owned { get; set; }
        public Guid Owner_DSN { get; set; }
        public string AccessControlList { get; set; }
        public int ArchiveStatus { get; set; }
        public string Note { get; set; }
        public int MinDurationInDays { get; set; }
        public string AuthorityDescriptionForActivity { get; set; }
        public List<CRM.UserGroup> ProcessUserGroups { get; set; } = new List<CRM.UserGroup>();
        public List<CRM.Characteristic> ProcessCharacteristics { get; set; } = new List<CRM.Characteristic>();
        public List<BusinessProcessStep> ProcessSteps { get; set; } = new List<BusinessProcessStep>();
    }
}
