/*
 * Bundles five CurrentItems collections, one each for documents, addresses, estates, activities
 * and enquiries, as properties of a Settings subclass. Each collection starts as its own new,
 * empty instance and can be swapped through its setter. Import classes reach them through this
 * object, for example to look up existing DSNs for documents, addresses and estates.
 */
using System.Security;
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;

using BelteRel.Solution.Classic.Common;
using BelteRel.Solution.Classic.Common.Database;
using BelteRel.Solution.Classic.Connectors;
using BelteRel.Solution.Classic.Library;
using BelteRel.Solution.Classic.UserInterface;

using BelteRel.Solution.Classic.DataImport.Forms;
using BelteRel.Solution.Classic.DataImport.Engine;
using BelteRel.Solution.Classic.DataImport.PrileLix;
using BelteRel.Solution.Classic.DataImport.PrileLix.Model;

namespace BelteRel.Solution.Classic.DataImport.Standards.Makler2000
{
    #region ConfigCurrentItems

    public class ConfigCurrentItems : Settings
    {
        /// <summary>
        /// Five separate instances, so a lookup only sees the collection it is called on, such as
        /// addresses or estates.
        /// </summary>
        private CurrentItems _currentDocuments = new CurrentItems();
        private CurrentItems _currentAddresses = new CurrentItems();
        private CurrentItems _currentEstates = new CurrentItems();
        private CurrentItems _currentActivities = new CurrentItems();
        private CurrentItems _currentEnquireies = new CurrentItems();

        /// <summary>
        /// Browsable(false) keeps these properties out of PropertyGrid-style editors that show the
        /// other settings.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public CurrentItems CurrentDocuments
        {
            get { return _currentDocuments; }
            set { _currentDocuments = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public CurrentItems CurrentAddresses
        {
            get { return _currentAddresses; }
            set { _currentAddresses = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public CurrentItems CurrentEstates
        {
            get { return _currentEstates; }
            set { _currentEstates = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public CurrentItems CurrentActivities
        {
            get { return _currentActivities; }
            set { _currentActivities = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public CurrentItems CurrentEnquireies
        {
            get { return _currentEnquireies; }
            set { _currentEnquireies = value; }
        }
    }

    #endregion
}
