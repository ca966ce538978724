/*
 * Declares company management on top of IServiceAccess: reading, saving and deleting companies,
 * assigning employees to companies and removing them, and reading and saving per-company data. Two
 * calls take no arguments at all, so whatever user or domain they concern is not supplied by the
 * caller.
 */
using System.Collections.Generic;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface ICompanyServiceAccess : IServiceAccess
    {
        IList<CompanyDto> GetAllCompanies();
        CompanyDto SaveCompany(CompanyDto companyDto);
        void DeleteCompany(CompanyDto companyDto, bool forceDeletion);
        IList<UserWithContactDataDto> GetAllEmployeesForCompany(int companyId);
        void AddEmployeesToCompany(List<int> userIds, int companyId);
        void RemoveUsersFromCompany(List<int> userIds);
        CompanyDataDto GetCompanyDataForCompany(int companyId);
        CompanyDataDto SaveCompanyDataForCompany(CompanyDataDto companyDataDto);
        CompanyDataDto SuggestCompanyAffiliationForDomain();
        void AddCurrentlyLoggedOnUserToHisCompany();
        IList<UserWithContactDataDto> GetAllUsersWhichAreNotAssignedToACompany();
    }
}
