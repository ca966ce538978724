/*
 * Declares company management: listing, saving and deleting companies, adding and removing
 * employees, reading and saving CompanyData, suggesting an affiliation, and listing users without
 * a company.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Companies;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Users;

namespace Lanvolia.WcfClient.Business.Interfaces
{
    public interface ICompanyService
    {
        List<Company> GetAllCompanies();
        Company SaveCompany(Company company);
        void DeleteCompany(Company company, bool forceDeletion);
        List<UserWithContactData> GetAllEmployeesForCompany(int companyId);
        /// <summary>
        /// Users are added as full User objects with a company id, while RemoveUsersFromCompany
        /// takes only user ids and no company id.
        /// </summary>
        void AddEmployeesToCompany(List<User> users, int companyId);
        void RemoveUsersFromCompany(List<int> userIds);
        CompanyData SuggestCompanyAffiliationForDomain();
        CompanyData GetCompanyDataForCompany(int companyId);
        CompanyData SaveCompanyDataForCompany(CompanyData companyData);
        void AddCurrentlyLoggedOnUserToHisCompany();
        List<UserWithContactData> GetAllUsersWhichAreNotAssignedToACompany();
    }
}
