/*
 * Holds the definition of one step in a business process: the process it belongs to, the keys of
 * the steps that precede it, the activity it should create (type, subject, note, keyword, HTML
 * template), timing spans in seconds, characteristics, attachments and Word templates, and owner
 * and modifier audit fields. Every property is a plain get/set over a backing field, so a list
 * read or assigned through a property is the same list object the step holds. Clone produces a
 * copy intended as a new, unlinked step: it clears the key and the parent list and copies the
 * characteristics list, while the attachment and template lists stay shared with the original.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BelteRel.DataObjects.ProcessControl
{
    public class BusinessProcessStep : IPrimaryKey, ICloneable
    {
        /// <summary>
        /// A new step gets a fresh random key at construction; Clone replaces it with Guid.Empty.
        /// </summary>
        private Guid _DSN = Guid.NewGuid();
        private Guid _BusinessProcessDSN;
        /// <summary>
        /// Preceding steps are held as keys, not object references; the list starts empty, so a new
        /// step has no predecessor.
        /// </summary>
        private List<Guid> _ParentSteps = new List<Guid>();
        private Guid _ActivityTypeDSN;
        private string _ActivitySubject;
        private string _ActivityNote;
        private string _ActivityKeyword;
        private string _ActivityHtmlTemplate;
        private string _StepDescription;
        /// <summary>
        /// These spans are counts of seconds, for example 86400 for one day, stored as long.
        /// </summary>
        private long _ShowInTodoListInSeconds;
        private string _CharacteristicPlaceholder;
        private List<CRM.Characteristic> _ProcessStepCharacteristics = new List<CRM.Characteristic>();
        private string _DoneMessage;
        private string _Address1LinkPlaceholder;
        private string _Address2LinkPlaceholder;
        private long _MustBeDoneInSeconds;
        private List<BusinessProcessStepAttachment> _Attachments = new List<BusinessProcessStepAttachment>();
        private List<BusinessProcessStepAttachment> _WordTemplates = new List<BusinessProcessStepAttachment>();
        /// <summary>
        /// Audit timestamps hold DateTime.MinValue until something sets them.
        /// </summary>
        private DateTime _Owned = System.DateTime.MinValue;
        private DateTime _Modified = System.DateTime.MinValue;
        private Guid _Owner_DSN;
        private Guid _Modifier_DSN;
        /// <summary>
        /// Set to Step explicitly, which is also the enum's zero value.
        /// </summary>
        private Enum.StepType _StepType = DataObjects.Enum.StepType.Step;
        private long _SetDateFromTodayInXSeconds;

        public Guid DSN { get { return _DSN; } set { _DSN = value; } }
        public Guid BusinessProcessDSN { get { return _BusinessProcessDSN; } set { _BusinessProcessDSN = value; } }
        public List<Guid> ParentSteps { get { return _ParentSteps; } set { _ParentSteps = value; } }
        public Guid ActivityTypeDSN { get { return _ActivityTypeDSN; } set { _ActivityTypeDSN = value; } }
        public string StepDescription { get { return _StepDescription; } set { _StepDescription = value; } }
        public string ActivitySubject { get { return _ActivitySubject; } set { _ActivitySubject = value; } }
        public string ActivityNote { get { return _ActivityNote; } set { _ActivityNote = value; } }
        public string ActivityKeyword { get { return _ActivityKeyword; } set { _ActivityKeyword = value; } }
        public string ActivityHtmlTemplate { get { return _ActivityHtmlTemplate; } set { _ActivityHtmlTemplate = value; } }
        public long ShowInTodoListInSeconds { get { return _ShowInTodoListInSeconds; } set { _ShowInTodoListInSeconds = value; } }
        public string CharacteristicPlaceholder { get { return _CharacteristicPlaceholder; } set { _CharacteristicPlaceholder = value; } }
        public List<CRM.Characteristic> ProcessStepCharacteristics { get { return _ProcessStepCharacteristics; } set { _ProcessStepCharacteristics = value; } }
        public string DoneMessage { get { return _DoneMessage; } set { _DoneMessage = value; } }
        public string Address1LinkPlaceholder { get { return _Address1LinkPlaceholder; } set { _Address1LinkPlaceholder = value; } }
        public string Address2LinkPlaceholder { get { return _Address2LinkPlaceholder; } set { _Address2LinkPlaceholder = value; } }
        public long MustBeDoneInSeconds { get { return _MustBeDoneInSeconds; } set { _MustBeDoneInSeconds = value; } }
        public List<BusinessProcessStepAttachment> WordTemplates { get { return _WordTemplates; } set { _WordTemplates = value; } }
        public List<BusinessProcessStepAttachment> Attachments { get { return _Attachments; } set { _Attachments = value; } }
        public DateTime Owned { get { return _Owned; } set { _Owned = value; } }
        public DateTime Modified { get { return _Modified; } set { _Modified = value; } }
        public Guid Owner_DSN { get { return _Owner_DSN; } set { _Owner_DSN = value; } }
        public Guid Modifier_DSN { get { return _Modifier_DSN; } set { _Modifier_DSN = value; } }
        public Enum.StepType StepType { get { return _StepType; } set { _StepType = value; } }
        public long SetDateFromTodayInXSeconds { get { return _SetDateFromTodayInXSeconds; } set { _SetDateFromTodayInXSeconds = value; } }

        /// <summary>
        /// The ICloneable member forwards to the typed Clone, so both paths give the same copy,
        /// returned here as object.
        /// </summary>
        object ICloneable.Clone() { return Clone(); }
        /// <summary>
        /// Returns a shallow copy with its own characteristics and parent lists and an empty key;
        /// Attachments and WordTemplates still point to the original's list objects, so adding to
        /// one shows in the other.
        /// </summary>
        public virtual BusinessProcessStep Clone()
        {
            // MemberwiseClone copies every field: value types by value, and lists and strings by
            // reference.
            BusinessProcessStep ph = this.MemberwiseClone() as BusinessProcessStep;
            // GetRange over the full count builds a new list holding the same Characteristic
            // objects, so the copy's list can change independently while its items stay shared; a
            // null list here throws.
            ph.ProcessStepCharacteristics = this.ProcessStepCharacteristics.GetRange(0, this.ProcessStepCharacteristics.Count);
            // The copy carries no key until the caller assigns one.
            ph.DSN = Guid.Empty;
            // A new list rather than Clear keeps the original step's parent list intact.
            ph.ParentSteps = new List<Guid>(); // No parent will be set
            return ph;
        }

    }
}
