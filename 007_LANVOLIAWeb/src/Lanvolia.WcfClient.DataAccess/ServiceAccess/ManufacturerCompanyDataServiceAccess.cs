/*
 * Reads and saves manufacturer company data and logos through the injected WCF company data
 * service, mapping the manufacturer-specific names used here to the service's company-data
 * operations. Logos move as raw byte arrays in both directions, with no check or conversion in
 * this class.
 */
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Lanvolia.WcfDto.ServiceContract;

namespace Lanvolia.WcfClient.DataAccess.ServiceAccess
{
    public class ManufacturerCompanyDataServiceAccess : IManufacturerCompanyDataServiceAccess
    {
        private readonly IWcfCompanyDataService _companyDataService;

        public ManufacturerCompanyDataServiceAccess(IWcfCompanyDataService companyDataService)
        {
            _companyDataService = companyDataService;
        }

        public CompanyDataDto GetManufacturerCompanyDataForManufacturer(int manufacturerId)
        {
            return _companyDataService.GetCompanyDataForManufacturer(manufacturerId);
        }

        public CompanyDataDto SaveManufacturerCompanyData(CompanyDataDto companyDataDto)
        {
            return _companyDataService.SaveCompanyData(companyDataDto);
        }

        public byte[] GetManufacturerLogoForManufacturer(int manufacturerId)
        {
            return _companyDataService.GetCompanyLogoForManufacturer(manufacturerId);
        }

        public void SaveManufacturerLogoForManufacturer(int manufacturerId, byte[] logo)
        {
            // The logo array is sent whole as given, with no size or format check on this side.
            _companyDataService.SaveCompanyLogoForManufacturer(manufacturerId, logo);
        }
    }
}
