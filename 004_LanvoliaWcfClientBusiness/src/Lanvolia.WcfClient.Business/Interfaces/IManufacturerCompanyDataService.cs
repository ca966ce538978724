namespace Lanvolia.WcfClient.Business.Interfaces
{
    using Lanvolia.WcfClient.Common.Entities.Manufacturers;

    /// <summary>
    /// The i manufacturer company data service.
    /// </summary>
    public interface IManufacturerCompanyDataService
    {
        /// <summary>
        /// The get company contact data for manufacturer.
        /// </summary>
        /// <param name="manufacturerId">
        /// The manufacturer id.
        /// </param>
        /// <returns>
        /// The <see cref="CompanyData"/>.
        /// </returns>
        CompanyData GetCompanyContactDataForManufacturer(int manufacturerId);

        /// <summary>
        /// The save company contact data.
        /// </summary>
        /// <param name="companyData">
        /// The company data.
        /// </param>
        /// <returns>
        /// The <see cref="CompanyData"/>.
        /// </returns>
        CompanyData SaveCompanyContactData(CompanyData companyData);

        /// <summary>
        /// The get manufacturer logo for manufacturer.
        /// </summary>
        /// <param name="manufacturerId">
        /// The manufacturer id.
        /// </param>
        /// <returns>
        /// The <see cref="byte[]"/>.
        /// </returns>
        byte[] GetManufacturerLogoForManufacturer(int manufacturerId);

        /// <summary>
        /// The save manufacturer logo for manufacturer.
        /// </summary>
        /// <param name="manufacturerId">
        /// The manufacturer id.
        /// </param>
        /// <param name="logo">
        /// The logo.
        /// </param>
        void SaveManufacturerLogoForManufacturer(int manufacturerId, byte[] logo);
    }
}
