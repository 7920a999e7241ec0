using System;

namespace BelteRel.DataObjects.CRM
{
    /// <summary>
    /// A property assistant (table EMSK): a template of detail fields and the windows it shows.
    /// </summary>
    public class PropertyAssist : IPrimaryKey
    {
        public Guid DSN { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// The trade type code, as in TradeType.
        /// </summary>
        public int EART { get; set; }
        public bool ShowWindowEstate { get; set; }
        public bool ShowWindowInquiry { get; set; }
        public bool ShowWindowDetails { get; set; }
        public bool ShowWindowContracts { get; set; }
        public bool ShowWindowDocuments { get; set; }
        public bool ShowWindowActivities { get; set; }
        public bool ShowWindowProjects { get; set; }
        public DateTime Touch { get; set; }
        public DateTime Created { get; set; }
        public int LngCompanyNo { get; set; }
        public string Groups { get; set; }
        public bool Active { get; set; }
        public bool ActiveState { get; set; }
        public string MergeTargets { get; set; }
        public string Notice { get; set; }
        public string DefaultNotice { get; set; }
    }
}
