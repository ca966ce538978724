/*
 * Three flags reporting where a device class is used; each is false until set.
 */
namespace Lanvolia.WcfClient.Common.Entities.Devices
{
    public class DeviceClassUsage
    {
        #region Public Properties

        public bool UsedInAnyDevice { get; set; }

        public bool UsedInAnyCatalogArticle { get; set; }

        public bool UsedInAnyCatalogArticlePropertyDefinition { get; set; }

        #endregion Public Properties
    }
}
