using System;
using System.Collections;
using BelteRel.ISR.MainModule.Enums;

namespace BelteRel.ISR.MainModule.Settings.Internal
{
    /// <summary>
    /// Datum einer benutzerdefinierten Kartenverknüpfung
    /// </summary>
    internal class CustomMapping : IEnumerable
    {
        #region Properties

        /// <summary>
        /// Name der Karte, der ihr in der ControlList zugewiesen wurde
        /// </summary>
        public string CustomMappingName { get; set; }

        /// <summary>
        /// Guid des Elements, welches mit der Karte verknüpft werden soll
        /// </summary>
        public Guid CustomMappingLink { get; set; }

        /// <summary>
        /// Kind of link between the map and the linked element.
        /// </summary>
        public CustomMappingType CustomMappingType { get; set; }

        #endregion

        #region IEnumerable

        /// <summary>
        /// Enumerating an instance always yields no items.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            yield break;
        }

        #endregion
    }
}
