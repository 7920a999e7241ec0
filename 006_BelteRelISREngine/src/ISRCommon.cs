namespace BelteRel.ISR.Engine
{
    using System;
    using System.Collections.Generic;
    using BelteRel.DataObjects.Enum;
    using BelteRel.ISR.Common.Enums;

    /// <summary>
    /// One criterion of an inquiry. The numeric range FromNo..ToNo and the text range
    /// FromStr..ToStr sit side by side, and FieldTypeType indicates which of them is meant.
    /// </summary>
    public class ISRInquiryDetOptionValue
    {
        public Guid InquiryDetDSN { get; set; }
        public Guid FieldTypeDSN { get; set; }
        public Guid FieldTypeOpDSN { get; set; }
        public FieldTypeType FieldTypeType { get; set; }
        public Object Value { get; set; }
        public Double FromNo { get; set; }
        public Double ToNo { get; set; }
        public String FromStr { get; set; }
        public String ToStr { get; set; }
        /// <summary>
        /// Optionales Kritieru, muss laut Struktur nicht erfüllt werden!
        /// </summary>
        public Boolean Optional { get; set; }
        /// <summary>
        /// Die Gewichtung gibt Anhaltspunkte für die Berechnung der Übereinstimmungswertung
        /// </summary>
        public ISRWeightType Weigthing { get; set; }
    }

    /// <summary>
    /// Enthält die Konfiguration für die Auswertung einer Suchanfrage bzw. der Bewertung eines bestimmten Objektes.
    /// </summary>
    public sealed class ISRSelektionOptions : ICloneable
    {
        /// <summary>
        /// Null here means no department filter, as the property comments describe.
        /// </summary>
        private Nullable<Int32> _abteilungsNrAnfragen = null;
        private Nullable<Int32> _abteilungsNrObjekte = null;

        /// <summary>
        /// Created once per instance and exposed only through a getter, so callers fill this list
        /// in place and cannot replace it.
        /// </summary>
        private List<ISRInquiryDetOptionValue> _inquiryDetOptionsList = new List<ISRInquiryDetOptionValue>();

        /// <summary>
        /// Legt fest, ob das Objekt und alle Anfragen neu ausgewertet werden (wird beim ändern von Kriterien benötigt)
        /// </summary>
        public Boolean FullRefresh { get; set; }
        /// <summary>
        /// EART Vermittlung / Miete / Kauf (noch nicht im Produkt)
        /// </summary>
        public Int32 EART { get; set; }
        /// <summary>
        /// Zugangsschlüssel zum Baukasten (relevant für die Ermittlung der DataTranform-Parameter in Abhängigkeit von EART)
        /// </summary>
        public Guid PropertyAssistDsn { get; set; }
        /// <summary>
        /// Anfragen, die nicht mehr aktiv sind, müssen nicht erzeugt werden
        /// </summary>
        public Boolean AktiveAnfragen { get; set; }
        /// <summary>
        /// Objekte, die nicht mehr aktiv sind, müssen nicht erzeugt werden
        /// </summary>
        public Boolean AktiveObjekte { get; set; }

        /// <summary>
        /// Flag legt fest, ob auch mit Objekten gematched werden soll, bei denen noch nicht alle Pflicht-Kriterien
        /// erfüllt/vorhanden sind
        /// </summary>
        public Boolean ZweifelObjekt { get; set; }
        /// <summary>
        /// Nur Anfragen, die auch im Alg.-Bereich relevant sind, sollen berücksichtigt werden
        /// </summary>
        public Boolean AlgAnfragen { get; set; }
        /// <summary>
        /// Liste der Anfragen 
        /// </summary>
        public Guid SelectionInquiryDsn { get; set; }
        /// <summary>
        /// Liste aller Objekte eines bestimmten Suchauftrags
        /// </summary>
        public Guid SelectionAddressDsn { get; set; }
        /// <summary>
        /// Nachfrageliste (evtl. nicht benötigt)
        /// </summary>
        public Guid SelectionEstateDsn { get; set; }
        /// <summary>
        /// Möglichkeit eine Anfrage/Objekte von der (Heiss-) Matching-Berechnung auszuschliessen
        /// </summary>
        public int PrioMin { get; set; }
        /// <summary>
        /// Möglichkeit eine Anfrage/Objekte von der (Heiss-) Matching-Berechnung auszuschliessen
        /// </summary>
        public int PrioMax { get; set; }

        /// <summary>
        /// Falls nicht null werden AnfrageMatch bzw Anfragen entsprechend gefiltert.
        /// Falls null werden alle Anfragen verwendet
        /// </summary>
        public Nullable<Int32> AbteilungsNrAnfragen
        {
            // Plain pass-through; the null/non-null filter rule is applied by the code that reads
            // this option, not here.
            get { return this._abteilungsNrAnfragen; }
            set { this._abteilungsNrAnfragen = value; }
        }
        /// <summary>
        /// Falls nicht null werden ObjektMatch bzw Objekte entsprechend gefiltert.
        /// Falls null werden alle Objekte angezeigt.
        /// Objekte deren Abteilungsnr = 0 wird weder für Anfragen, noch für Objekte angezeigt!
        /// </summary>
        public Nullable<Int32> AbteilungsNrObjekte
        {
            get { return this._abteilungsNrObjekte; }
            set { this._abteilungsNrObjekte = value; }
        }

        // Gibt an ab welchem Wert die Objekt/Anfragelisten zu sehen sind
        public Int32 ListeAb { get; set; }
        // Gibt an ab welchem Wert das Objektdetail im Kurzformat angezeigt wird
        public Int32 KurzAb { get; set; }
        // Gibt an ab welchem Wert das Objektdetail im Langformat angezeigt wird
        public Int32 LangAb { get; set; }
        /// <summary>
        /// Settings without a description; their meaning comes from the code that reads them.
        /// </summary>
        public Boolean Insertion { get; set; }
        public ISREngineMode EngineMode { get; set; }
        public Double? FixedObjektPreis { get; set; }
        public String Archiv { get; set; }

        /// <summary>
        /// Explicit interface implementation: Clone is reachable only through an ICloneable
        /// reference. It builds a new instance whose InquiryDetOptions list is a fresh, empty list,
        /// so the clone never shares that list with the source.
        /// </summary>
        object ICloneable.Clone()
        {
            return new ISRSelektionOptions()
            {
                AbteilungsNrAnfragen = this.AbteilungsNrAnfragen,
                AbteilungsNrObjekte = this.AbteilungsNrObjekte,
                SelectionAddressDsn = this.SelectionAddressDsn,
                AktiveAnfragen = this.AktiveAnfragen,
                AktiveObjekte = this.AktiveObjekte,
                AlgAnfragen = this.AlgAnfragen,
                SelectionInquiryDsn = this.SelectionInquiryDsn,
                FullRefresh = this.FullRefresh,
                Insertion = this.Insertion,
                KurzAb = this.KurzAb,
                LangAb = this.LangAb,
                ListeAb = this.ListeAb,
                SelectionEstateDsn = this.SelectionEstateDsn,
                PrioMax = this.PrioMax,
                PrioMin = this.PrioMin,
                EngineMode = this.EngineMode,
                ZweifelObjekt = this.ZweifelObjekt,
                EART = this.EART,
                PropertyAssistDsn = this.PropertyAssistDsn,
                FixedObjektPreis = this.FixedObjektPreis,
                Archiv = this.Archiv
            };
        }

        /// <summary>
        /// Read-only reference to the mutable list; changes made through it affect these options
        /// directly.
        /// </summary>
        public List<ISRInquiryDetOptionValue> InquiryDetOptions
        {
            get { return this._inquiryDetOptionsList; }
        }
    }

    public sealed class ISRProgressChangeEventArgs : EventArgs
    {
        /// <summary>
        /// Internal, so only the engine raises progress events; the values are fixed at
        /// construction.
        /// </summary>
        internal ISRProgressChangeEventArgs(String statusMessage, Int32 step, Int32 currentValue, Int32 minimum, Int32 maximum)
        {
            this.StatusMessage = statusMessage;
            this.CurrentValue = currentValue;
            this.Step = step;
            this.Minimum = minimum;
            this.Maximum = maximum;
        }

        /// <summary>
        /// Step, CurrentValue, Minimum and Maximum are passed on exactly as given; nothing here
        /// checks that CurrentValue lies between Minimum and Maximum.
        /// </summary>
        public String StatusMessage { get; private set; }
        public Int32 CurrentValue { get; private set; }
        public Int32 Step { get; private set; }
        public Int32 Minimum { get; private set; }
        public Int32 Maximum { get; private set; }
    }

    /// <summary>
    /// Das Ergebnis einer Berechnung eines Objektes/Anfrage-Paares.
    /// </summary>
    public sealed class ISREngineResult
    {
        /// <summary>
        /// The setters are internal, so the engine assigns the pair keys and consumers can only
        /// read them.
        /// </summary>
        public Guid InquiryDSN { get; internal set; }
        public Guid EstateDSN { get; internal set; }
        public Guid AddressDSN { get; internal set; }

        /// <summary>
        /// Created with the instance and never replaced, so Details is never null; an empty list
        /// means no criterion details were recorded.
        /// </summary>
        private List<ISREngineResultDetail> _details = new List<ISREngineResultDetail>();

        /// <summary>
        /// Die Details, die zu diesem Ergebnis zugeordnet sind
        /// </summary>
        public List<ISREngineResultDetail> Details { get { return this._details; } }
        /// <summary>
        /// Die Gesamtwertung für die Anfrage-Objekt-Kombination
        /// </summary>
        public Int32 SelectionRating { get; set; }
        /// <summary>
        /// Die Beschreibung für die Wertung
        /// </summary>
        public String RatingDescription { get; set; }
    }

    /// <summary>
    /// Beschreibung der einzelnen Kriterien, die ein Anfragewert mit einem Objektwert zu vergleichen hat.
    /// </summary>
    public sealed class ISREngineResultDetail
    {
        /// <summary>
        /// Das übergeordnete Ergebnis
        /// </summary>
        public ISREngineResult Result { get; internal set; }
        /// <summary>
        /// Der Verweis auf die Gegebenheit des Objektes
        /// </summary>
        public Guid EstateDetDSN { get; internal set; }
        /// <summary>
        /// Der Verweis auf die Gegebenheit der Anfrage
        /// </summary>
        public Guid InquiryDetDSN { get; internal set; }
        /// <summary>
        /// DSNs of the field type and of the operators on both sides, kept so that each side of the
        /// comparison can be traced.
        /// </summary>
        public Guid FieldTypeDSN { get; internal set; }
        public Guid InquiryDetFieldTypeOpDSN { get; internal set; }
        public Guid EstateDetFieldTypeOpDSN { get; internal set; }

        /// <summary>
        /// Textlicher Erläuterung zur Wertung des Kriteriums
        /// </summary>
        public String PartialRatingDescription { get; internal set; }
        /// <summary>
        /// Die Wertung des Kriteriums
        /// </summary>
        public Int32 PartialRating { get; internal set; }
        /// <summary>
        /// Die beste Wertung für ein Kriterium
        /// </summary>
        public Int32 BestPartialRating { get; internal set; }
        /// <summary>
        /// Die triviale (uneffektive) Wertung ist die Summe der bisher erhaltenen Kriterien-Wertungen
        /// </summary>
        public Int32 RunningRating { get; internal set; }
        /// <summary>
        /// Die Gewichtung dieses Kriteriums
        /// </summary>
        public Int32 Gewichtung { get; internal set; }
        /// <summary>
        /// Ist das Kriterium erfüllt
        /// </summary>
        public Boolean EinsOK { get; internal set; }

        /// <summary>
        /// Starts as true, so a detail counts toward the overall rating unless the engine
        /// explicitly excludes it.
        /// </summary>
        private bool _integratedIntoTotalResult = true;
        /// <summary>
        /// Drückt aus ob in die Gesamtwertung die PartialRating eingeht
        /// </summary>
        public Boolean IntegratedIntoTotalResult
        {
            get { return this._integratedIntoTotalResult; }
            internal set { this._integratedIntoTotalResult = value; }
        }
    }
}
