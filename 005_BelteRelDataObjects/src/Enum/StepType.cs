/*
 * Marks a process step as an ordinary step (0) or a decision (1).
 */
using System;

namespace BelteRel.DataObjects.Enum
{
    public enum StepType
    {
        Step = 0, 
        Decision = 1
    }
}
