/*
 * Bundles a company, its company data and a list of users so they travel as one object.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Users;

namespace Lanvolia.WcfClient.Common.Entities.Companies
{
    public class CompanyWithCompanyData
    {
        #region Public Properties

        public Company Company { get; set; }

        public CompanyData CompanyData { get; set; }

        public List<User> Users { get; set; }

        #endregion
    }
}
