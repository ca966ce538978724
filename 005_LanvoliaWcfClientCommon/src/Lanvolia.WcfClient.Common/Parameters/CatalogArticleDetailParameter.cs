using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Interfaces;
using System.Collections.Generic;

namespace Lanvolia.WcfClient.Common.Parameters
{
    /// <summary>
    /// Detail view parameter for one catalog article. Every flag defaults to false, and
    /// CatalogArticle and both collections stay null until the caller assigns them.
    /// </summary>
    public class CatalogArticleDetailParameter : IViewParameter
    {
        public bool AllowSwitchEditMode { get; set; }

        public CatalogArticle CatalogArticle { get; set; }

        public bool EditMode { get; set; }

        public object CallingForm { get; set; }

        ///<summary>
        ///List of device classes corresponding to the companies for which a new device can be requested.
        ///</summary>
        public IEnumerable<DeviceClass> DeviceClassesForManufacturer { get; set; }

        ///<summary>
        ///True if a device can be created from the catalog article.
        ///Create and new device are used in the API signature.
        ///Serves as a flag for a button.
        ///</summary>
        public bool IsAllowedToCreateDeviceFromCatalogArticle { get; set; }


        /// <summary>
        /// Separate from CatalogArticle. Nothing here ties the single article to an entry of this
        /// list.
        /// </summary>
        public List<CatalogArticle> CatalogArticleList { get; set; }
    }
}
