/*
 * Adapts company, company-data and employee operations between client entities and service DTOs.
 * Calls map their inputs with the static AutoMapper Mapper where needed, forward them to the
 * injected ICompanyServiceAccess, and map any returned DTOs back. The class keeps no state beyond
 * that access object, so calls can come in any order and each one is a single round trip.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Companies;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.Business.Services
{
    public class CompanyService : ServiceBase, ICompanyService
    {
        private readonly ICompanyServiceAccess _companyServiceAccess;

        public CompanyService(ICompanyServiceAccess companyServiceAccess)
        {
            _companyServiceAccess = companyServiceAccess;
        }

        public List<Company> GetAllCompanies()
        {
            var companyDtos = _companyServiceAccess.GetAllCompanies();
            // The access result is copied with ToList because this mapping is declared from
            // List<CompanyDto>; the result is a new list of Company objects built by the mapper.
            var mappedCompanies = Mapper.Map<List<CompanyDto>, List<Company>>(companyDtos.ToList());

            return mappedCompanies;
        }

        public Company SaveCompany(Company company)
        {
            var companyDto = Mapper.Map<Company, CompanyDto>(company);

            // The DTO returned by the service is mapped, not the input, so whatever the service
            // changes while saving reaches the caller in a fresh Company. The passed company
            // object is not updated.
            var updatedCompanyDto = _companyServiceAccess.SaveCompany(companyDto);

            var mappedCompany = Mapper.Map<CompanyDto, Company>(updatedCompanyDto);

            return mappedCompany;
        }

        public void DeleteCompany(Company company, bool forceDeletion)
        {
            var mappedCompany = Mapper.Map<Company, CompanyDto>(company);

            _companyServiceAccess.DeleteCompany(mappedCompany, forceDeletion);
        }

        public List<UserWithContactData> GetAllEmployeesForCompany(int companyId)
        {
            var userWithContactDataDtos = _companyServiceAccess.GetAllEmployeesForCompany(companyId);
            return Mapper.Map<List<UserWithContactDataDto>, List<UserWithContactData>>(userWithContactDataDtos.ToList());
        }

        public void AddEmployeesToCompany(List<User> users, int companyId)
        {
            // Only user ids are sent. A user whose nullable Id is unset makes Value throw
            // InvalidOperationException while the id list is built, so the service is not called
            // and no user of the batch is added.
            _companyServiceAccess.AddEmployeesToCompany(users.Select(u => u.Id.Value).ToList(), companyId);
        }

        public void RemoveUsersFromCompany(List<int> userIds)
        {
            _companyServiceAccess.RemoveUsersFromCompany(userIds);
        }

        public CompanyData SuggestCompanyAffiliationForDomain()
        {
            var mappedCompanyData = Mapper.Map<CompanyDataDto, CompanyData>(_companyServiceAccess.SuggestCompanyAffiliationForDomain());
            return mappedCompanyData;
        }

        public CompanyData GetCompanyDataForCompany(int companyId)
        {
            var companyDataDto = _companyServiceAccess.GetCompanyDataForCompany(companyId);
            var mappedCompanyData = Mapper.Map<CompanyDataDto, CompanyData>(companyDataDto);

            return mappedCompanyData;
        }

        public CompanyData SaveCompanyDataForCompany(CompanyData companyData)
        {
            var companyDataDto = Mapper.Map<CompanyData, CompanyDataDto>(companyData);
            // The returned DTO, mapped back, is the result; the caller should use it instead of
            // the companyData it passed in to see values set by the service.
            return Mapper.Map<CompanyDataDto, CompanyData>(_companyServiceAccess.SaveCompanyDataForCompany(companyDataDto));
        }

        public void AddCurrentlyLoggedOnUserToHisCompany()
        {
            _companyServiceAccess.AddCurrentlyLoggedOnUserToHisCompany();
        }

        public List<UserWithContactData> GetAllUsersWhichAreNotAssignedToACompany()
        {
            var usersWithContactData = _companyServiceAccess.GetAllUsersWhichAreNotAssignedToACompany();
            return Mapper.Map<List<UserWithContactDataDto>, List<UserWithContactData>>(usersWithContactData.ToList());
        }
    }
}
