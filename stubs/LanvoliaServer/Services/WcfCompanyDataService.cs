// Stand-in of the Lanvolia server: IWcfCompanyDataService over the in-memory Store; calls belong to the Session's user.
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
    public class WcfCompanyDataService : IWcfCompanyDataService
    {
        public CompanyDataDto GetCompanyDataForManufacturer(int manufacturerId) => WcfDocumentUploadService.Of<CompanyDataDto>("Manufacturer", manufacturerId).FirstOrDefault();

        public CompanyDataDto SaveCompanyData(CompanyDataDto companyDataDto) => Store.Save(companyDataDto);

        public byte[] GetCompanyLogoForManufacturer(int manufacturerId) => Logos.TryGetValue(manufacturerId, out byte[] logo) ? logo : null;

        public void SaveCompanyLogoForManufacturer(int manufacturerId, byte[] logo) => Logos[manufacturerId] = logo;

        /// <summary>A new company's data is saved under the company's own id (CompaniesPresenter sets it so).</summary>
        public CompanyDataDto GetCompanyDataForCompany(int companyId) => WcfDocumentUploadService.Of<CompanyDataDto>("Company", companyId).FirstOrDefault() ?? Store.Get<CompanyDataDto>(companyId);

        public CompanyDataDto GetCompanyByOwnBusinessEmailAddressDomain()
        {
            string mail = Session.Current.ContactData?.BusinessEmailAddress;
            if (mail == null || mail.IndexOf('@') <= 0)
            {
                throw Session.Fault<MailDomainCouldNotBeParsedFault>();
            }

            string domain = mail.Substring(mail.IndexOf('@') + 1);
            return Store.All<CompanyDataDto>().FirstOrDefault(c => (c.EmailAddress ?? string.Empty).EndsWith("@" + domain, StringComparison.OrdinalIgnoreCase) || (c.WebPage ?? string.Empty).IndexOf(domain, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        private static readonly Dictionary<int, byte[]> Logos = new Dictionary<int, byte[]>();
    }
}
