/*
 * Contracts for objects that report their initialization state with change events, and for update
 * controllers that count open BeginUpdate calls against EndUpdate calls.
 */
using System;
using BelteRel.Common.Enums;
using BelteRel.Common.EvArgs;

namespace BelteRel.Common.Interfaces
{
    public interface IFFInitializer
    {
        FFInitializerState InitializationState { get; }
        event EventHandler<FFInitStateEventArgs> InitStateChanged;
        event EventHandler<EventArgs> Initialized;
    }

    public interface IFFUpdateController
    {
        void BeginUpdate();
        void EndUpdate();
        int OpenUpdatesCount { get; }
        FFUpdateState CurrentUpdateState { get; }
    }
}
