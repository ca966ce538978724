/*
 * Reads and saves a manufacturer's company contact data and logo through the injected service
 * access. Contact data is mapped between CompanyData and its DTO with AutoMapper. Logos travel as
 * raw byte arrays with no conversion.
 */
namespace Lanvolia.WcfClient.Business.Services
{
    using AutoMapper;
    using Autofac;
    using Common.Entities.Manufacturers;
    using DataAccess.Interfaces;
    using Interfaces;
    using Lanvolia.WcfDto.Dtos;
    
    /// <summary>
    /// Unlike the other services here, this class is internal and does not derive from ServiceBase.
    /// </summary>
    internal class ManufacturerCompanyDataService : IManufacturerCompanyDataService
    {
        private readonly IManufacturerCompanyDataServiceAccess _manufacturerCompanyDataServiceAccess;

        public ManufacturerCompanyDataService(IManufacturerCompanyDataServiceAccess manufacturerCompanyDataServiceAccess)
        {
            _manufacturerCompanyDataServiceAccess = manufacturerCompanyDataServiceAccess;
        }

        public CompanyData GetCompanyContactDataForManufacturer(int manufacturerId)
        {
            // The access method has a different name from this one. Its company data DTO is mapped
            // into the contact data entity.
            return Mapper.Map<CompanyDataDto, CompanyData>(_manufacturerCompanyDataServiceAccess.GetManufacturerCompanyDataForManufacturer(manufacturerId));
        }

        public CompanyData SaveCompanyContactData(CompanyData companyData)
        {
            // Returns a new entity mapped from the saved DTO. The argument object is not written
            // back here.
            return Mapper.Map<CompanyDataDto, CompanyData>(_manufacturerCompanyDataServiceAccess.SaveManufacturerCompanyData(Mapper.Map<CompanyData, CompanyDataDto>(companyData)));
        }

        public byte[] GetManufacturerLogoForManufacturer(int manufacturerId)
        {
            return _manufacturerCompanyDataServiceAccess.GetManufacturerLogoForManufacturer(manufacturerId);
        }

        public void SaveManufacturerLogoForManufacturer(int manufacturerId, byte[] logo)
        {
            _manufacturerCompanyDataServiceAccess.SaveManufacturerLogoForManufacturer(manufacturerId, logo);
        }
    }
}
