// Stand-in of the Lanvolia server: IWcfCompanyService over the in-memory Store; calls belong to the Session's user.
using System;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.Dtos.Request;
using Lanvolia.WcfDto.Dtos.Response;
using Lanvolia.WcfDto.Enums;
using Lanvolia.WcfDto.Faults;
using Lanvolia.WcfDto.ServiceContract;

namespace LanvoliaServer.Services
{
    public class WcfCompanyService : IWcfCompanyService
    {
        public void AddUsersToCompany(IList<int> userIds, int companyId)
        {
            CompanyDto company = Store.Get<CompanyDto>(companyId) ?? throw new ArgumentException("Unknown company " + companyId);
            foreach (UserDto user in Store.Where<UserDto>(("Id", userIds)))
            {
                user.CompanyId = companyId;
                user.CompanyName = company.CompanyName;
            }
        }

        public void RemoveUsersFromCompany(IList<int> userIds) => Store.Where<UserDto>(("Id", userIds)).ForEach(u => { u.CompanyId = null; u.CompanyName = null; });

        public IList<UserWithContactDataDto> GetAllUsersByCompany(int companyId) => WithContactData(a => a.User.CompanyId == companyId);

        public void DeleteCompany(CompanyDto companyDto, bool force)
        {
            if (!force && Store.All<UserDto>().Any(u => u.CompanyId == companyDto.Id))
            {
                throw new System.ServiceModel.FaultException<CompanyIsStillInUseFault>(new CompanyIsStillInUseFault { CompanyId = companyDto.Id.Value, CompanyUsage = new CompanyUsageDto { HasAnyUser = true } }, "CompanyIsStillInUseException");
            }

            RemoveUsersFromCompany(Store.Where<UserDto>(("CompanyId", companyDto.Id)).Select(u => u.Id.Value).ToList());
            Store.Delete(companyDto);
        }

        public CompanyDto SaveCompany(CompanyDto companyDto) => Store.Save(companyDto);

        public IList<CompanyDto> GetAllCompanies() => Store.All<CompanyDto>().ToList();

        public void AddCurrentlyLoggedOnUserToHisCompany()
        {
            Account account = Session.Current;
            CompanyDto company = Store.All<CompanyDto>().FirstOrDefault(c => string.Equals(c.CompanyName, account.ContactData?.CompanyName, StringComparison.OrdinalIgnoreCase));
            if (company != null)
            {
                AddUsersToCompany(new[] { account.User.Id.Value }, company.Id.Value);
            }
        }

        public IList<UserWithContactDataDto> GetAllUsersWhichAreNotAssignedToACompany() => WithContactData(a => a.User.CompanyId == null);

        private static IList<UserWithContactDataDto> WithContactData(Func<Account, bool> filter)
        {
            return Store.Accounts.Where(filter).Select(a => new UserWithContactDataDto { User = a.User, ContactData = a.ContactData }).ToList();
        }
    }
}
