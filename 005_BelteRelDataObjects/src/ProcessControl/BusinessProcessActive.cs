using System;
using BelteRel.DataObjects.Enum;

namespace BelteRel.DataObjects.ProcessControl
{
    /// <summary>
    /// One started run of a business process.
    /// </summary>
    public class BusinessProcessActive : IPrimaryKey
    {
        public Guid DSN { get; set; }
        /// <summary>
        /// Never null on a new object, so a run read from a row can carry its process key.
        /// </summary>
        public BusinessProcess Process { get; set; } = new BusinessProcess();
        public Guid StartActivityDsn { get; set; }
        public DateTime StartDate { get; set; }
        public Guid StartUserDsn { get; set; }
        public ActiveProcessState State { get; set; }
    }
}
