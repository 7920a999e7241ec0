/*
 * Wraps a CRM characteristic record as a node in the module's data set so other code can read its
 * values. A DSCharacteristicList owns these nodes. When that list is added, or when it loads or
 * refreshes a node, it asks GetDaoInstance for the characteristic DAO and passes each fetched
 * Characteristic through LoadFromDataObject. Every property has a private setter, so loading from
 * a record is the only way values change, and writing back is refused. Values are held through the
 * base class's GetValue and SetValue, which each property calls with a lambda that points at
 * itself.
 */
using System;
using BelteRel.DataObjects.CRM;
using BelteRel.ISR.MainModule.DataSet.Generic;
using BelteRel.DAL.Dao;
using BelteRel.DAL;
using System.Drawing;

namespace BelteRel.ISR.MainModule.DataSet.Characteristics
{
    public class DSCharacteristic : DSDataNode<DSCharacteristicList, Characteristic>
    {
        /// <summary>
        /// Writing a characteristic back to its record is refused with NotSupportedException, so
        /// any save path that reaches this node fails; these nodes are only filled from the store.
        /// </summary>
        protected internal override void SaveToDataObject(Characteristic dtaObj) 
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Copies every field of the record onto this node's properties in one pass. DSDataList
        /// calls it after AddChild and again on each refresh, so a changed record overwrites every
        /// value here. A field added to Characteristic stays invisible until a line is added below
        /// and a matching property is declared.
        /// </summary>
        protected internal override void LoadFromDataObject(Characteristic dtaObj)
        {
            Name = dtaObj.Name;
            Abbreviation = dtaObj.Abbreviation;
            CharacteristicGroup = dtaObj.CharacteristicGroup;
            IsActive = dtaObj.IsActive;
            BackColor = dtaObj.BackColor;
            FrontColor = dtaObj.FrontColor;
            IsAvailableForAdresses = dtaObj.IsAvailableForAdresses;
            IsAvailableForAktivities = dtaObj.IsAvailableForAktivities;
            IsAvailableForContracts = dtaObj.IsAvailableForContracts;
            IsAvailableForDetails = dtaObj.IsAvailableForDetails;
            IsAvailableForDocuments = dtaObj.IsAvailableForDocuments;
            IsAvailableForInqueries = dtaObj.IsAvailableForInqueries;
            IsAvailableForObjects = dtaObj.IsAvailableForObjects;
            IsAvailableForProcesses = dtaObj.IsAvailableForProcesses;
            IsAvailableForProjects = dtaObj.IsAvailableForProjects;
            Note = dtaObj.Note;
            Sort = dtaObj.Sort;
            UserName = dtaObj.UserName;
            Owned = dtaObj.Owned;
            Modified = dtaObj.Modified;
        }
        /// <summary>
        /// Supplies the DAO that DSDataList uses for GetById and GetAll on characteristics; the
        /// list also builds a throwaway node in its OnAdd just to call this.
        /// </summary>
        protected internal override IDao GetDaoInstance(DaoFactory daoFactory)
        {
            return daoFactory.GetCharacteristicDao();
        }

        #region properties

        /// <summary>
        /// Each property reads and writes through the base class's value store, passing a lambda
        /// that refers to the property itself; the private setter keeps LoadFromDataObject as the
        /// only writer.
        /// </summary>
        public string Name
        {
            get { return GetValue<string>(() => Name); }
            private set { SetValue<string>(() => Name, value, true); }
        }

        public string Abbreviation
        {
            get { return GetValue<string>(() => Abbreviation); }
            private set { SetValue<string>(() => Abbreviation, value, true); }
        }

        public string CharacteristicGroup
        {
            get { return GetValue<string>(() => CharacteristicGroup); }
            private set { SetValue<string>(() => CharacteristicGroup, value, true); }
        }

        public bool IsActive
        {
            get { return GetValue<bool>(() => IsActive); }
            private set { SetValue<bool>(() => IsActive, value, true); }
        }

        /// <summary>
        /// Background and foreground colours are taken over from the record as System.Drawing
        /// colours, without conversion.
        /// </summary>
        public Color BackColor
        {
            get { return GetValue<Color>(() => BackColor); }
            private set { SetValue<Color>(() => BackColor, value, true); }
        }

        public Color FrontColor
        {
            get { return GetValue<Color>(() => FrontColor); }
            private set { SetValue<Color>(() => FrontColor, value, true); }
        }

        /// <summary>
        /// The IsAvailableFor flags mirror the record's per-area switches one to one; their
        /// spellings follow the record's member names, which the copy in LoadFromDataObject must
        /// match to compile.
        /// </summary>
        public bool IsAvailableForAdresses
        {
            get { return GetValue<bool>(() => IsAvailableForAdresses); }
            private set { SetValue<bool>(() => IsAvailableForAdresses, value, true); }
        }

        public bool IsAvailableForAktivities
        {
            get { return GetValue<bool>(() => IsAvailableForAktivities); }
            private set { SetValue<bool>(() => IsAvailableForAktivities, value, true); }
        }

        public bool IsAvailableForContracts
        {
            get { return GetValue<bool>(() => IsAvailableForContracts); }
            private set { SetValue<bool>(() => IsAvailableForContracts, value, true); }
        }

        public bool IsAvailableForDetails
        {
            get { return GetValue<bool>(() => IsAvailableForDetails); }
            private set { SetValue<bool>(() => IsAvailableForDetails, value, true); }
        }

        public bool IsAvailableForDocuments
        {
            get { return GetValue<bool>(() => IsAvailableForDocuments); }
            private set { SetValue<bool>(() => IsAvailableForDocuments, value, true); }
        }

        public bool IsAvailableForInqueries
        {
            get { return GetValue<bool>(() => IsAvailableForInqueries); }
            private set { SetValue<bool>(() => IsAvailableForInqueries, value, true); }
        }

        public bool IsAvailableForObjects
        {
            get { return GetValue<bool>(() => IsAvailableForObjects); }
            private set { SetValue<bool>(() => IsAvailableForObjects, value, true); }
        }

        public bool IsAvailableForProcesses
        {
            get { return GetValue<bool>(() => IsAvailableForProcesses); }
            private set { SetValue<bool>(() => IsAvailableForProcesses, value, true); }
        }

        public bool IsAvailableForProjects
        {
            get { return GetValue<bool>(() => IsAvailableForProjects); }
            private set { SetValue<bool>(() => IsAvailableForProjects, value, true); }
        }

        public string Note
        {
            get { return GetValue<string>(() => Note); }
            private set { SetValue<string>(() => Note, value, true); }
        }

        /// <summary>
        /// Sort is held as text, exactly as the record supplies it.
        /// </summary>
        public string Sort
        {
            get { return GetValue<string>(() => Sort); }
            private set { SetValue<string>(() => Sort, value, true); }
        }

        public string UserName
        {
            get { return GetValue<string>(() => UserName); }
            private set { SetValue<string>(() => UserName, value, true); }
        }

        /// <summary>
        /// Owned and Modified are copied unchanged from the record's timestamps.
        /// </summary>
        public DateTime Owned
        {
            get { return GetValue<DateTime>(() => Owned); }
            private set { SetValue<DateTime>(() => Owned, value, true); }
        }

        public DateTime Modified
        {
            get { return GetValue<DateTime>(() => Modified); }
            private set { SetValue<DateTime>(() => Modified, value, true); }
        }

        #endregion
    }
}
