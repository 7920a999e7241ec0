/*
 * Gives each stored record a key for lookup and duplicate checks.
 */
using System;

namespace BelteRel.ISR.Engine.Internal.Interfaces
{
    internal interface IDataRecord
    {
        Object RecordKey { get; }
    }
}
