/*
 * Declares reading and saving one manufacturer's company data and logo; the logo travels as a
 * whole byte array in both directions.
 */
using Lanvolia.WcfDto.Dtos;

namespace Lanvolia.WcfClient.DataAccess.Interfaces
{
    public interface IManufacturerCompanyDataServiceAccess : IServiceAccess
    {
        CompanyDataDto GetManufacturerCompanyDataForManufacturer(int manufacturerId);
        CompanyDataDto SaveManufacturerCompanyData(CompanyDataDto companyDataDto);
        byte[] GetManufacturerLogoForManufacturer(int manufacturerId);
        void SaveManufacturerLogoForManufacturer(int manufacturerId, byte[] logo);
    }
}
