/*
 * Serves company calls from two contracts. Membership and deletion go to the company service,
 * while the company data record comes from the company data service. Every method is a direct
 * pass-through, so validation, rights and the meaning of "currently logged on" all rest with the
 * server. Several methods are renamed on the way, so search by contract name when tracing a call.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class CompanyServiceAccess : ICompanyServiceAccess
    {
        private readonly IWcfCompanyService _companyService;
        private readonly IWcfCompanyDataService _companyDataService;

        public CompanyServiceAccess(IWcfCompanyService companyService, IWcfCompanyDataService companyDataService)
        {
            _companyService = companyService;
            _companyDataService = companyDataService;
        }

        public IList<CompanyDto> GetAllCompanies()
        {
            return _companyService.GetAllCompanies();
        }

        public CompanyDto SaveCompany(CompanyDto companyDto)
        {
            return _companyService.SaveCompany(companyDto);
        }

        public void DeleteCompany(CompanyDto companyDto, bool forceDeletion)
        {
            _companyService.DeleteCompany(companyDto, forceDeletion);
        }

        public IList<UserWithContactDataDto> GetAllEmployeesForCompany(int companyId)
        {
            // Employees here are the server's users for the company, returned with their contact
            // data.
            return _companyService.GetAllUsersByCompany(companyId);
        }

        public void AddEmployeesToCompany(List<int> userIds, int companyId)
        {
            // The user ids list and the company id go out unchanged. Duplicate or empty lists are
            // the server's to handle.
            _companyService.AddUsersToCompany(userIds, companyId);
        }

        public void RemoveUsersFromCompany(List<int> userIds)
        {
            // No company id is sent, so the server decides where each listed user is removed from.
            _companyService.RemoveUsersFromCompany(userIds);
        }

        public CompanyDataDto GetCompanyDataForCompany(int companyId)
        {
            return _companyDataService.GetCompanyDataForCompany(companyId);
        }

        public CompanyDataDto SaveCompanyDataForCompany(CompanyDataDto companyDataDto)
        {
            return _companyDataService.SaveCompanyData(companyDataDto);
        }

        public CompanyDataDto SuggestCompanyAffiliationForDomain()
        {
            // No argument is passed, so the domain the suggestion rests on is worked out on the
            // server side.
            return _companyDataService.GetCompanyByOwnBusinessEmailAddressDomain();
        }

        public void AddCurrentlyLoggedOnUserToHisCompany()
        {
            _companyService.AddCurrentlyLoggedOnUserToHisCompany();
        }

        public IList<UserWithContactDataDto> GetAllUsersWhichAreNotAssignedToACompany()
        {
            return _companyService.GetAllUsersWhichAreNotAssignedToACompany();
        }
    }
}
