/*
 * Public exception type; its internal constructors limit creating it to this assembly, while any
 * caller can catch it.
 */
namespace BelteRel.ISR.Engine.Exceptions
{
    using System;

    public class ISREngineLockedException : Exception
    {
        internal ISREngineLockedException() { }
        internal ISREngineLockedException(string message) : base(message) { }
    }
}
