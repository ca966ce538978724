/*
 * Plain request data: a comment, a manufacturer name and company data, with no logic.
 */
using Lanvolia.WcfClient.Common.Entities.Manufacturers;

namespace Lanvolia.WcfClient.Common.Entities.Tasks
{
    public class CreateManufacturerTaskRequest
    {
        #region Public Properties

        public string Comment { get; set; }
        public string ManufacturerName { get; set; }
        public CompanyData CompanyData { get; set; }

        #endregion Public Properties
    }
}
