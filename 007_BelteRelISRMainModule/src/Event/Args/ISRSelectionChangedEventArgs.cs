using System;
using BelteRel.ISR.Common.Enums;

namespace BelteRel.ISR.MainModule.Event.Args
{
	/// <summary>
	/// Enthält Informationen zu einem auf dem ISR geänderten Auswahl-DSN.
	/// </summary>
    public class ISRSelectionChangedEventArgs : EventArgs
    {
		/// <summary>
		/// Only created inside this assembly. Old and new kind and DSN are both passed so handlers
		/// can tell what the selection moved from and to; none of them can change afterwards.
		/// </summary>
		internal ISRSelectionChangedEventArgs(ISRSelectionKind oldSelectionKind, ISRSelectionKind newSelectionKind, Guid oldDataSetDSN, Guid newDataSetDSN)
		{
			OldSelectionKind = oldSelectionKind;
			NewSelectionKind = newSelectionKind;

			OldDataSetDSN = oldDataSetDSN;
			NewDataSetDSN = newDataSetDSN;
		}

		/// <summary>
		/// Gibt den vorherigen Auswahlmodus zurück.
		/// </summary>
		public ISRSelectionKind OldSelectionKind { get; private set; }

		/// <summary>
		/// Gibt den neuen Auswahlmodus zurück.
		/// </summary>
		public ISRSelectionKind NewSelectionKind { get; private set; }

		/// <summary>
		/// Gibt die DSN des alten ausgewählten Elements im ISR zurück.
		/// </summary>
		public Guid OldDataSetDSN { get; private set; }

		/// <summary>
		/// Gibt die DSN des neuen ausgewählten Elements im ISR zurück.
		/// </summary>
		public Guid NewDataSetDSN { get; private set; }
	}
}
