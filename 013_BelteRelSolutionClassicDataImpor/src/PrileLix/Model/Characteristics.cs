using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using BelteRel.Solution.Classic.DataImport.PrileLix.Data;

namespace BelteRel.Solution.Classic.DataImport.PrileLix.Model
{
    /// <summary>
    /// Enthält eine Ordner-Objekt-Karteikarten Eigenschaften (z.B. Merkmale)
    /// </summary>
    public class Characteristics : List<Characteristic>
    {

        /// <summary>
        /// Fügt ein neues Merkmal hinzu
        /// Nur wenn der Name auch gefüllt ist
        /// </summary>
        /// <param name="name">Name des Merkmals</param>
        public void Add(string name)
        {
            // Empty or null names are skipped silently.
            if (!String.IsNullOrEmpty(name))
                base.Add(new Characteristic(name));
        }

        /// <summary>
        /// Find a Characteristic by name
        /// </summary>
        /// <param name="name">Name</param>
        /// <returns>Characteristic</returns>
        public Characteristic Find(string name)
        {
            // Names are compared without regard to case, using ToUpper.
            if (String.IsNullOrEmpty(name))
                return null;

            foreach (Characteristic characteristic in this)
                if (characteristic.Name.ToUpper() == name.ToUpper())
                    return characteristic;

            return null;
        }

        /// <summary>
        /// Fügt eine Liste von Merkmalen hinzu
        /// Nur wenn der Name auch gefüllt ist und das Merkmal noch nicht enthalten ist
        /// </summary>
        /// <param name="characteristics">Merkmalliste</param>
        public void Add(Characteristics characteristics)
        {
            // Merges by name, skipping empty names and names already present, regardless of case.
            // New Characteristic instances are added, not the given objects.
            foreach (Characteristic chart in characteristics)
                if (!string.IsNullOrEmpty(chart.Name))
                    if (this.Find(chart.Name) == null)
                        this.Add(chart.Name);
        }
    }

    /// <summary>
    /// Enthält die Informationen einer Ordner-Objekt-Karteikarten Eigenschaft (Merkmal)
    /// </summary>
    public class Characteristic
    {

        /// <summary>
        /// Name des Merkmales
        /// </summary>
        [XmlAttribute("Name")]
        public string Name;

        /// <summary>
        /// Initialisiere eine neue Instanz <c>Characteristic</c>.
        /// </summary>
        public Characteristic()
        {
            this.Name = "";
        }

        /// <summary>
        /// Initialisiere eine neue Instanz <c>Characteristic</c> mit Parametern.
        /// </summary>
        /// <param name="name">Name des Merkmals</param>
        public Characteristic(string name)
        {
            this.Name = name;
        }

    }

}
