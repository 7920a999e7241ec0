using System;
using System.Linq.Expressions;

using BelteRel.Common.Classic;
using BelteRel.Common.Enums;
using BelteRel.Common.Nodes;
using BelteRel.Common.Nodes.Enums;
using BelteRel.Common.Nodes.Interfaces;
using BelteRel.DAL;
using BelteRel.DAL.Dao;
using BelteRel.DataObjects;
using BelteRel.DataObjects.CRM;
using BelteRel.DataObjects.Enum;
using BelteRel.ISR.MainModule.DataSet.Generic;
using BelteRel.ISR.MainModule.DataSet.Inquiries;

namespace BelteRel.ISR.MainModule.DataSet.FieldTypes
{
    /// <summary>
    /// Verwaltet eine technische Informationseinheit aus dem BelteRel-System (ISR-Variante)
    /// </summary>
    public class DSFieldType : DSDataNode<DSFieldTypeList, FieldType>
    {
        /// <summary>
        /// Variable fuer den Wert der Eigenschaft DtaObjName
        /// </summary>
        private string _dtaObjName;
        /// <summary>
        /// Cache for the translated name; empty means it has not been translated yet.
        /// </summary>
        private string _bindingName = string.Empty;

        /// <summary>
        /// Laedt diesen Datensatz aus dem Datenbankmodell
        /// </summary>
        /// <param name="dtaObj">Datenbankmodel</param>
        protected internal override void LoadFromDataObject(FieldType dtaObj)
        {
            // Alle Feldtypen der Bridge bishin zu den Feldern und Feldinhalten liegt im 
            // DataObject.Tablename/field vor. Es waere suboptimal wenn man dies yem-Weise anders aufbauen wuerde
            // daher nehmen wir den dafuer zustaendigen Typ

            Active = dtaObj.Active;
            LabelExtern = dtaObj.LabelExtern;
            Type = dtaObj.Type;

            // The raw name is kept so that Name can translate it later.
            _dtaObjName = dtaObj.Name;
            OriginalName = dtaObj.Name;
            Interval = dtaObj.Interval;
            Loading = dtaObj.Loading;
            Plausibility = dtaObj.Plausibility;
            Selection = dtaObj.Selection;
            Formatting = dtaObj.Formatting;
            Sort = dtaObj.Sort;
            Must = dtaObj.Must;
        }

        /// <summary>
        /// Speichert die Client oder Address-Informationen in den Datenbank hinterlegten Datensatz
        /// </summary>
        /// <param name="dtaObj">Zieldatenbankmodel fuer die WerteEingabe</param>
        protected internal override void SaveToDataObject(FieldType dtaObj)
        {
            // nicht erlaubt, ausser es sollen F-Typen eingetragen werden
            throw new NotSupportedException();
        }

        protected internal override IDao GetDaoInstance(DaoFactory daoFactory)
        {
            return daoFactory.GetFieldTypeDao();
        }


        /// <summary>
        /// Aktualisierungsbenachrichtigung, nachdem die Daten im Engine aktualisiert wurden.
        /// </summary>
        /// <param name="state"></param>
        protected internal override void DataNodeUpdated(Enums.DataNodeUpdatedState state)
        {
            switch (state)
            {
                case Enums.DataNodeUpdatedState.Updated :
                    // After an update the parent list's name lookup is refreshed under the
                    // translated Name.
                    Parent().SetFieldTypeByName(Name, this);
                    break;

            }
        }

        #region parent/children navigation
        public new DSFieldTypeList Parent()
        {
            return base.Parent();
        }

        public new DSFieldType NextSibling()
        {
            return (DSFieldType)base.NextSibling();
        }

        public new DSFieldType PrevSibling()
        {
            return (DSFieldType)base.PrevSibling();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Liefert den Datensatzschluessel
        /// </summary>
        public Guid FieldTypeDSN
        {
            get { return NodeID; }
        }

        /// <summary>
        /// Feldname
        /// </summary>
        public string Name
        {
            get
            {
                // Wenn die User-Language anders als der aktuelle gespeicherte Name ist
                // wird der mit dieser Sprache verknuepfte Text als Caption zurueckgeliefert
                string ret = _bindingName;

                // Translates the name once, on first access, and as a side effect also sets
                // Caption; if the translation returns empty, it is tried again on the next call.
                if (string.IsNullOrEmpty(ret) && !string.IsNullOrEmpty(_dtaObjName))
                {
                    ISRRootNode root = FFNode.GetNode<ISRRootNode>(ISRRootNode.RootNodeId);
                    FFLanguagePackAdapter lp = root.FFApplication.LanguagePack;
                    _bindingName = lp.TranslateContent(FFContentTableType.MASTER, _dtaObjName, FFContentFieldNameType.TRANSLATE_NAME);
                    ret = _bindingName;
                    Caption=ret;
                }
                return ret;
            }
        }

        /// <summary>
        /// Englischer Name des Eintrages
        /// </summary>
        public string OriginalName
        {
            get { return GetValue(() => OriginalName); }
            set { SetValue(() => OriginalName, value); }
        }

        /// <summary>
        /// true wird das Feld in der SW angezeigt
        /// </summary>
        public bool Active
        {
            get { return GetValue(() => Active); }
            set { SetValue(() => Active, value); }
        }

        /// <summary>
        /// Liefert oder setzt den Typ dieses Eintrages
        /// </summary>
        public FieldTypeType Type
        {
            get { return GetValue(() => Type); }
            set { SetValue(() => Type, value); }
        }

        /// <summary>
        /// Liefert den LabelExtern den Text der in XML, FTP und Edit verwendetet
        /// </summary>
        public string LabelExtern
        {
            get { return GetValue(() => LabelExtern); }
            set { SetValue(() => LabelExtern, value); }
        }

        /// <summary>
        /// Ueberschrift des Wertes mit adjustierten Leerzeichen
        /// z.B. 
        ///     "Referenznummer: "
        ///     "Preis:                "
        /// </summary>
        public string AdjustedCaption // nicht zu verwechseln mit Caption!
        {
            get { return GetValue(() => AdjustedCaption); }
            set { SetValue(() => AdjustedCaption, value); }
        }

        /// <summary>
        /// Liefert die i18n nach Sprache und Tabelle definierten Bezeichnung fuer dieses Feld
        /// </summary>
        public string Caption
        {
            get { return GetValue(() => Caption); }
            set { SetValue(() => Caption, value); }
        }

        /// <summary>
        /// EstateDetFrom min value
        /// </summary>
        public double EstateDetFromMin
        {
            get { return GetValue(() => EstateDetFromMin); }
            set { SetValue(() => EstateDetFromMin, value); }
        }

        /// <summary>
        /// EstateDetFrom max value
        /// </summary>
        public double EstateDetFromMax
        {
            get { return GetValue(() => EstateDetFromMax); }
            set { SetValue(() => EstateDetFromMax, value); }
        }

        /// <summary>
        /// EstateDetFrom average value
        /// </summary>
        public double EstateDetFromAvg
        {
            get { return GetValue(() => EstateDetFromAvg); }
            set { SetValue(() => EstateDetFromAvg, value); }
        }

        /// <summary>
        /// EstateDetTo min value
        /// </summary>
        public double EstateDetToMin
        {
            get { return GetValue(() => EstateDetToMin); }
            set { SetValue(() => EstateDetToMin, value); }
        }

        /// <summary>
        /// EstateDetTo max value
        /// </summary>
        public double EstateDetToMax
        {
            get { return GetValue(() => EstateDetToMax); }
            set { SetValue(() => EstateDetToMax, value); }
        }

        /// <summary>
        /// EstateDetTo avgerage value
        /// </summary>
        public double EstateDetToAVG
        {
            get { return GetValue(() => EstateDetToAVG); }
            set { SetValue(() => EstateDetToAVG, value); }
        }

        /// <summary>
        /// Minimum From Value
        /// </summary>
        public double MinEstateFromValue
        {
            get { return GetValue(() => MinEstateFromValue); }
            set { SetValue(() => MinEstateFromValue, value); }
        }

        /// <summary>
        /// Maximum From Value
        /// </summary>
        public double MaxEstateFromValue
        {
            get { return GetValue(() => MaxEstateFromValue); }
            set { SetValue(() => MaxEstateFromValue, value); }
        }

        /// <summary>
        /// Minimum Estate To Value
        /// </summary>
        public double MinEstateToValue
        {
            get { return GetValue(() => MinEstateToValue); }
            set { SetValue(() => MinEstateToValue, value); }
        }

        /// <summary>
        /// Maximum Estate To Value
        /// </summary>
        public double MaxEstateToValue
        {
            get { return GetValue(() => MaxEstateToValue); }
            set { SetValue(() => MaxEstateToValue, value); }
        }

        /// <summary>
        /// Sortierfeld fuer die Seite Eingabe
        /// </summary>
        public string Sort
        {
            get { return GetValue(() => Sort); }
            set { SetValue(() => Sort, value); }
        }

        /// <summary>
        /// true wenn Werteort per von bis Eintrag
        /// </summary>
        public bool Interval
        {
            get { return GetValue(() => Interval); }
            set { SetValue(() => Interval, value); }
        }

        /// <summary>
        /// Belastung des Eintrages
        /// </summary>
        public int Loading
        {
            get { return GetValue(() => Loading); }
            set { SetValue(() => Loading, value); }
        }

        /// <summary>
        /// Plausibilitaet der Eintrags
        /// </summary>
        public string Plausibility
        {
            get { return GetValue(() => Plausibility); }
            set { SetValue(() => Plausibility, value); }
        }

        /// <summary>
        /// Selektionsmoeglichkeit bei der Suche (d.h. wird in der GUI eine Auswahlliste kundengodisch angeboten)
        /// </summary>
        public bool Selection
        {
            get { return GetValue(() => Selection); }
            set { SetValue(() => Selection, value); }
        }

        /// <summary>
        /// Muss-Feld ist der Wert ist zwingend bei der Suche angegeben werden muss
        /// </summary>
        public bool Must
        {
            get { return GetValue(() => Must); }
            set { SetValue(() => Must, value); }
        }

        /// <summary>
        /// Formatierung Wert (VBScript)
        /// </summary>
        public string Formatting
        {
            get { return GetValue(() => Formatting); }
            set { SetValue(() => Formatting, value); }
        }

        #endregion


        /// <summary>
        /// Liefert die FieldTypeOption. Will kann einen Value auswaehlen, der bei der Suche genutzt wird.
        /// </summary>
        /// <param name="fieldTypeOptionDsn"></param>
        /// <returns></returns>
        public DSFieldTypeOption GetSubDataNode(Guid fieldTypeOptionDsn)
        {
            // Checks nodes already loaded first, and reads from the DAO only when none is found.
            DSFieldTypeOption ret = FFNode.GetNode<DSFieldTypeOption>(fieldTypeOptionDsn);
            if (ret == null)
            {
                IFieldTypeOptionDao dao = DataSet.DaoFactory.GetFieldTypeOptionDao();
                FieldTypeOption dtaObj = dao.GetById(fieldTypeOptionDsn);
                if (dtaObj != null)
                {
                    // An option that belongs to another field type is rejected instead of being
                    // attached as a child here.
                    if (dtaObj.FieldTypeDSN != NodeID)
                        throw new InvalidOperationException("DSFieldType.GetSubDataNode fieldTypeDSN match error");

                    ret = new DSFieldTypeOption();
                    ret.LoadFromDataObject(dtaObj);

                    AddChild(ret);
                }
            }
            // Null when the option exists neither in memory nor in the database.
            return ret;
        }

    }
}
