/*
 * Two flags telling whether a company has any manufacturer or any user.
 */
namespace Lanvolia.WcfClient.Common.Entities.Companies
{
    public class CompanyUsage
    {
        #region Public Properties

        public bool HasAnyManufacturer { get; set; }

        public bool HasAnyUser { get; set; }

        #endregion
    }
}
