/*
 * Records one running instance of a process step: which step definition it follows, which active
 * process owns it, the activity it produced, its due time, whether an overdue message has been
 * sent, who finished it and when, and the step that follows it. All members are plain properties.
 * Unlike BusinessProcessStep, no key is generated, so DSN starts as Guid.Empty.
 */
using System;

namespace BelteRel.DataObjects.ProcessControl
{
    public class BusinessProcessStepActive : IPrimaryKey
    {
        private Guid _DSN;
        private Guid _BusinessProcessStepsDSN;
        private Guid _BusinesProcessActiveDSN;
        /// <summary>
        /// Each instance starts with its own new Activity object, so Activity is never null unless
        /// a caller assigns null.
        /// </summary>
        private CRM.Activity _Activity = new DataObjects.CRM.Activity();
        private DateTime _MustBeDoneUntil;
        private bool _SentOverdueMessage;
        private Guid _DoneUserDSN;
        private DateTime _DoneDate;
        private Guid _SuccessorBusinessProcessStepsDSN;


        public Guid DSN { get { return _DSN; } set { _DSN = value; } }
        public Guid BusinessProcessStepsDSN { get { return _BusinessProcessStepsDSN; } set { _BusinessProcessStepsDSN = value; } }
        public CRM.Activity Activity { get { return _Activity; } set { _Activity = value; } }
        public DateTime MustBeDoneUntil { get { return _MustBeDoneUntil; } set { _MustBeDoneUntil = value; } }
        public bool SentOverdueMessage { get { return _SentOverdueMessage; } set { _SentOverdueMessage = value; } }
        public DateTime DoneDate { get { return _DoneDate; } set { _DoneDate = value; } }
        public Guid DoneUserDSN { get { return _DoneUserDSN; } set { _DoneUserDSN = value; } }
        public Guid BusinesProcessActiveDSN
        {
            get { return _BusinesProcessActiveDSN; }
            set { _BusinesProcessActiveDSN = value; }
        }
        public Guid SuccessorBusinessProcessStepsDSN
        {
            get { return _SuccessorBusinessProcessStepsDSN; }
            set { _SuccessorBusinessProcessStepsDSN = value; }
        }
    }
}
