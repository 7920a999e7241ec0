/*
 * Represents one estate as a node loaded from an Estate data object, with its detail rows held as
 * DSEstateDet children that are fetched through the data manager. RefreshDetails loads those
 * details inside a DAO transaction and reuses existing nodes by DSN. It then rebuilds the display
 * captions (prospect, address, price, ID-title, country/place) from the children, the first
 * address and the loaded fields. ShortPicFileName finds a picture file on disk through a
 * late-bound COM picture object and caches the first match. IsAuthorized checks the owner and ACL
 * against the current user unless root settings turn the check off.
 */
using System;
using System.Runtime.InteropServices;
using System.Data;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using DevExpress.XtraTreeList.Nodes;
using BelteRel;
using BelteRel.Common;
using BelteRel.Common.Enums;
using BelteRel.Common.Nodes;
using BelteRel.Common.Tools;
using BelteRel.Common.Structs;
using BelteRel.DAL;
using BelteRel.DataObjects;
using BelteRel.DataObjects.CRM;
using BelteRel.DAL.Dao;
using BelteRel.DAL.Dao.Generic;
using BelteRel.ISR.Common.Enums;
using BelteRel.ISR.MainModule.DataSet.Generic;
using BelteRel.ISR.MainModule.DataSet.FieldTypes;
using BelteRel.ISR.MainModule.DataSet.Addresses;

namespace BelteRel.ISR.MainModule.DataSet.Estates
{
    /// <summary>
    /// Each estate node is keyed by NodeID, which EstateDSN exposes; LoadFromDataObject does not
    /// set the caption properties, so they are filled only when RefreshDetails runs.
    /// </summary>
    public class DSEstate
        : DSDataNode<DSEstateList, Estate>
    {
        #region public properties

        /// <summary>
        /// Set only by refreshAddressCaption; the flag tells whether AddressCaption differs from
        /// the empty string.
        /// </summary>
        public bool AddressCaptionExists { get { return GetValue(() => AddressCaptionExists); } private set { SetValue(() => AddressCaptionExists, value); } }
        public string AddressCaption { get { return GetValue(() => AddressCaption); } private set { SetValue(() => AddressCaption, value); } }

        /// <summary>
        /// Set only by refreshPriceCaption, from the first child whose field type node is
        /// PriceGuid.
        /// </summary>
        public bool PriceCaptionExists { get { return GetValue(() => PriceCaptionExists); } private set { SetValue(() => PriceCaptionExists, value); } }
        public string PriceCaption { get { return GetValue(() => PriceCaption); } private set { SetValue(() => PriceCaption, value); } }

        /// <summary>
        /// Set only by refreshProspectCaption, from the name of Address1.
        /// </summary>
        public bool ProspectCaptionExists { get { return GetValue(() => ProspectCaptionExists); } private set { SetValue(() => ProspectCaptionExists, value); } }
        public string ProspectCaption { get { return GetValue(() => ProspectCaption); } private set { SetValue(() => ProspectCaption, value); } }

        /// <summary>
        /// Built by refreshIDTitleCaption; unlike the other captions it has a public setter, so a
        /// caller's value lasts until the next RefreshDetails.
        /// </summary>
        public string IDTitleCaption { get { return GetValue(() => IDTitleCaption); } set { SetValue(() => IDTitleCaption, value); } }

        /// <summary>
        /// Joins IdWithoutBlank and Title with a dash, so "A12" and "Villa" give "A12 - Villa"; a
        /// null part concatenates as empty, so a null IdWithoutBlank gives " - Villa".
        /// </summary>
        private void refreshIDTitleCaption()
        {
            this.IDTitleCaption = this.IdWithoutBlank + " - " + this.Title;
        }

        /// <summary>
        /// The contact caption is the name of the first address; without an address or its name it is empty
        /// and ProspectCaptionExists becomes false.
        /// </summary>
        private void refreshProspectCaption()
        {
            DSAddress lAddress = this.Address1;
            if (lAddress != null)
            {
                this.ProspectCaption = lAddress.Name ?? String.Empty;
            }
            else
            {
                this.ProspectCaption = String.Empty;
            }
            this.ProspectCaptionExists = this.ProspectCaption != String.Empty;
        }

        /// <summary>
        /// Gets the estate dsn.
        /// </summary>
        /// <value>The estate dsn.</value>
        public Guid EstateDSN { get { return this.NodeID; } }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public string IdWithoutBlank { get { return GetValue(() => IdWithoutBlank); } private set { SetValue(() => IdWithoutBlank, value); } }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public string Identify { get { return GetValue(() => Identify); } private set { SetValue(() => Identify, value); } }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title { get { return GetValue(() => Title); } private set { SetValue(() => Title, value); } }

        /// <summary>
        /// Gets or sets the file.
        /// </summary>
        /// <value>The file.</value>
        public string File { get { return GetValue(() => File); } private set { SetValue(() => File, value); } }

        /// <summary>
        /// Gets or sets the parent DSN.
        /// </summary>
        /// <value>The parent DSN.</value>
        public Guid ParentDSN { get { return GetValue(() => ParentDSN); } private set { SetValue(() => ParentDSN, value); } }

        /// <summary>
        /// Gets or sets the address1 DSN.
        /// </summary>
        /// <value>The address1 DSN.</value>
        public Guid Address1DSN { get { return GetValue(() => Address1DSN); } private set { SetValue(() => Address1DSN, value); } }

        /// <summary>
        /// Gets or sets the address2 DSN.
        /// </summary>
        /// <value>The address2 DSN.</value>
        public Guid Address2DSN { get { return GetValue(() => Address2DSN); } private set { SetValue(() => Address2DSN, value); } }

        /// <summary>
        /// Gets or sets the prio.
        /// </summary>
        /// <value>The prio.</value>
        public Int32 Prio { get { return GetValue(() => Prio); } set { SetValue(() => Prio, value); } }

        /// <summary>
        /// Gets or sets the owner DSN.
        /// </summary>
        /// <value>The owner DSN.</value>
        public Guid OwnerDSN { get { return GetValue(() => OwnerDSN); } set { SetValue(() => OwnerDSN, value); } }

        /// <summary>
        /// Gets or sets the ACL.
        /// </summary>
        /// <value>The ACL.</value>
        public string ACL { get { return GetValue(() => ACL); } set { SetValue(() => ACL, value); } }

        /// <summary>
        /// Gets or sets the notice.
        /// </summary>
        /// <value>The notice.</value>
        public string Notice { get { return GetValue(() => Notice); } set { SetValue(() => Notice, value); } }

        /// <summary>
        /// Gets or sets the geo coordinate.
        /// </summary>
        /// <value>The geo coordinate.</value>
        public FFGeoCoordinate GeoCoordinate { get { return GetValue(() => GeoCoordinate); } set { SetValue(() => GeoCoordinate, value); } }

        /// <summary>
        /// Gets the childs.
        /// </summary>
        /// <returns></returns>
        public DSEstateDet[] Childs()
        {
            // The data manager is queried by NodeID on every call and nothing is cached, so each
            // caption method sees the children that RefreshDetails has just added.
            return this.DataManager.GetChilds<DSEstateDet>(this.NodeID);
        }

        /// <summary>
        /// Gets the short pic file name.
        /// </summary>
        /// <value>The short pic file name.</value>
        public string ShortPicFileName
        {
            get
            {
                // The value is cached through GetValue/SetValue. An empty value starts the lookup,
                // and only a found file is stored, so a failed search runs again on the next read.
                // Without a root node the lookup is skipped and the empty value is returned.
                ISRRootNode lISRRootNode = this.Root();
                String lStr = this.GetValue(() => ShortPicFileName);
                if (String.IsNullOrEmpty(lStr))
                {
                    if (lISRRootNode != null)
                    {
                        dynamic lFFPicObj;
                        // The object is created late-bound from its COM ProgID and used through
                        // dynamic, so the member calls below are resolved only at run time.
                        System.Type lFFPicObjType = System.Type.GetTypeFromProgID("clacastdc10.cPicObj");
                        lFFPicObj = Activator.CreateInstance(lFFPicObjType);

                        //Mandant
                        lFFPicObj.Init(this.Root().OleConnectionString, this.Root().BelteRelPath);

                        //Files
                        string lsPicFile = File;
                        const string cMarker = "!!WILDCARD!!";
                        const string cWildcard = "*";

                        // Opens the picture directory for this estate's File under the root's
                        // picture path; the MakeFileName call below relies on this being done
                        // first.
                        lFFPicObj.OpenDir(this.Root().BelteRelPicObjPath, lsPicFile);

                        // MakeFileName is asked for the first original file with cMarker in both
                        // variable slots. Replacing every marker with "*" turns the returned name
                        // into a search pattern, so any text in those slots matches.
                        string lsCompleFileName = lFFPicObj.MakeFileName(FFPicType.OriginalFile, 1, cMarker, cMarker);
                        lsCompleFileName = lsCompleFileName.Replace(cMarker, cWildcard);

                        // The directory and the pattern are split because DirectoryInfo.GetFiles
                        // searches one directory and takes only a file-name pattern.
                        String lsDir = Path.GetDirectoryName(lsCompleFileName);
                        String lsFileName = Path.GetFileName(lsCompleFileName);

                        DirectoryInfo lDirInfo = new DirectoryInfo(lsDir);

                        // If the directory does not exist, nothing is cached and the empty value
                        // that was read is returned.
                        if (lDirInfo.Exists)
                        {
                            FileInfo lFileInfo;
                            // Only the first file GetFiles returns is used: its full path is
                            // cached and the loop breaks, so with several matches the result
                            // follows the file system's enumeration order.
                            foreach (FileInfo lFileInfo_loopVariable in lDirInfo.GetFiles(lsFileName))
                            {
                                lFileInfo = lFileInfo_loopVariable;
                                lStr = lFileInfo.FullName;
                                this.SetValue(() => ShortPicFileName, lStr);
                                break;
                            }
                        }
                    }
                }
                return lStr;
            }
        }
        #endregion

        #region Overrides of DSDataNode

        /// <summary>
        /// Determines whether the specified auth type is authorized.
        /// </summary>
        /// <param name="authType">Type of the auth.</param>
        /// <returns>
        /// 	<c>true</c> if the specified auth type is authorized; otherwise, <c>false</c>.
        /// </returns>
        protected internal override Boolean IsAuthorized(FFAuthorizationType authType)
        {
            // Either root setting lets every authorization type pass without looking at the owner
            // or the ACL.
            if (this.Root().Settings.NonePermissionEntriesShow
                             || this.Root().Settings.RunWithoutBelteRel)
            {
                return true;
            }

            // Otherwise the application decides, using this node's OwnerDSN and ACL, both filled
            // by LoadFromDataObject, with an empty string as the last argument.
            return (this.Root().FFApplication.CurrentUserIsAuthorized(this.OwnerDSN,
                                                                      this.ACL,
                                                                      authType,
                                                                      String.Empty));
        }

        /// <summary>
        /// Gets the dao instance.
        /// </summary>
        /// <param name="daoFactory">The dao factory.</param>
        /// <returns></returns>
        protected internal override IDao GetDaoInstance(DaoFactory daoFactory)
        {
            return daoFactory.GetEstateDao();
        }

        /// <summary>
        /// Loads from data object.
        /// </summary>
        /// <param name="dtaObj">The dta obj.</param>
        protected internal override void LoadFromDataObject(Estate dtaObj)
        {
            // Copies the data object into observable properties. EstateDSN is not loaded because
            // it is the node's NodeID, and the captions are left for RefreshDetails.
            this.IdWithoutBlank = dtaObj.IdWithoutBlank;
            this.Identify = dtaObj.Id;
            this.Title = dtaObj.Title;
            this.File = dtaObj.File;
            this.ParentDSN = dtaObj.ParentDSN;
            this.Address1DSN = dtaObj.Address1DSN;
            this.Address2DSN = dtaObj.Address2DSN;

            this.OwnerDSN = dtaObj.OwnerDSN;
            this.ACL = dtaObj.ACL;

            // Latitude and Longitude are combined into a single FFGeoCoordinate value.
            this.GeoCoordinate = new FFGeoCoordinate(dtaObj.Latitude, dtaObj.Longitude);
            this.Notice = dtaObj.Notice;
        }

        /// <summary>
        /// Saves to data object.
        /// </summary>
        /// <param name="dtaObj">The dta obj.</param>
        protected internal override void SaveToDataObject(Estate dtaObj)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Refreshes the data.
        /// </summary>
        protected internal override void RefreshData()
        {
            base.RefreshData();
        }

        protected internal override void RefreshDetails()
        {
            IEstateDetDao lEstateDetDao = this.DataSet.DaoFactory.GetEstateDetDao();
            // All detail reads share one transaction. On any failure it is rolled back and the
            // exception rethrown, so the caption refresh after the try block is skipped and the
            // previous captions remain.
            int transId = this.DataSet.DaoFactory.BeginTransaction();
            try
            {
                DSEstateDet lDSEstateDet;
                foreach (EstateDet lEstateDet in lEstateDetDao.GetAllDetailsById(this.EstateDSN, Guid.Empty))
                {
                    // An existing detail node is found by DSN and reloaded in place, so repeated
                    // refreshes update children instead of duplicating them; only an unknown DSN
                    // creates a node attached to this estate. Children whose rows are no longer
                    // returned are not removed here.
                    lDSEstateDet = FFNode.GetNode<DSEstateDet>(lEstateDet.DSN);
                    if (lDSEstateDet == null)
                    {
                        lDSEstateDet = FFNode.CreateNode<DSEstateDet>(lEstateDet.DSN);
                        this.AddChild(lDSEstateDet);
                    }
                    lDSEstateDet.LoadFromDataObject(lEstateDet);
                }
                this.DataSet.DaoFactory.CommitTransaction(transId);
            }
            catch (Exception)
            {
                this.DataSet.DaoFactory.RollbackTransaction(transId);
                throw;
            }

            // The captions are rebuilt only after the details are loaded, because the address,
            // price and country/place captions read Childs().
            refreshProspectCaption();
            refreshAddressCaption();
            refreshPriceCaption();
            refreshIDTitleCaption();
            refreshCountryPlaceCaption();
        }

        private void refreshCountryPlaceCaption()
        {
            String s = String.Empty;
            // Takes the Input of the first child whose FieldTypeDSN equals the root's
            // CountryPlacePostCodeDSN setting; with no match the caption becomes empty. Input
            // already falls back to FromInput when the loaded Input is null.
            DSEstateDet det = Childs().FirstOrDefault(a => a.FieldTypeDSN == this.Root().Settings.CountryPlacePostCodeDSN);
            if (det != null)
            {
                s = det.Input;
            }
            this.CountryPlaceCaption = s;
        }

        private void refreshAddressCaption()
        {
            // The street field type comes from a root setting, while lHouseNoID is a fixed GUID;
            // both are compared with each child's FieldTypeDSN.
            Guid lStreetID = Root().Settings.StreetFieldTypeDSN;
            Guid lHouseNoID = new System.Guid("10009967-3606-9922-0028-00001B3B30F6");

            String lStreet = String.Empty;
            String lHouseNo = String.Empty;

            // The loop does not stop at a match, so if several children share a field type the
            // last one in Childs() order wins.
            foreach (DSEstateDet a in this.Childs())
            {
                if (a.FieldTypeDSN == lStreetID)
                    lStreet = a.Input;
                if (a.FieldTypeDSN == lHouseNoID)
                    lHouseNo = a.Input;
            }

            // Street and house number are joined by StringTools.ConcatinateStrings with ", " as
            // the separator, and the flag is taken from the joined result.
            this.AddressCaption = StringTools.ConcatinateStrings(", ", lStreet, lHouseNo);
            this.AddressCaptionExists = this.AddressCaption != String.Empty;
        }

        private void refreshPriceCaption()
        {
            String s = String.Empty;
            Guid PriceGuid = new System.Guid("{10009943-3133-9002-0028-00001B3B30F6}");
            foreach (DSEstateDet a in this.Childs())
            {
                // This method resolves each child's FieldType node and compares its NodeID with
                // PriceGuid, skipping children whose field type node is not found; the first match
                // ends the search.
                if (a.FieldType != null && a.FieldType.NodeID == PriceGuid)
                {
                    s = a.Input.ToString();
                    break;
                }
            }
            this.PriceCaption = s;

            this.PriceCaptionExists = this.PriceCaption != String.Empty;
        }

        public DSAddress Address1
        {
            // Resolved on each access from the root data set's address list by Address1DSN;
            // refreshProspectCaption treats a null result as having no address.
            get { return this.Root().DataSet.Addresses.GetDataNode(this.Address1DSN); }
        }
        #endregion


        /// <summary>
        /// Set only by refreshCountryPlaceCaption, during RefreshDetails.
        /// </summary>
        public string CountryPlaceCaption { get { return GetValue(() => CountryPlaceCaption); } private set { SetValue(() => CountryPlaceCaption, value); } }
    }
}
