namespace Lanvolia.WcfDto.ServiceContract
{
    using System.ServiceModel;

    using Lanvolia.WcfDto.Attributes;
    using Lanvolia.WcfDto.Dtos;
    using Lanvolia.WcfDto.Faults;

    /// <summary>
    /// The interface for the company data wcf service.
    /// </summary>
    [ServiceContract]
    [StandardFaults]
    public interface IWcfCompanyDataService : IContract
    {
        #region PUBLIC METHODS

        /// <summary>
        /// Gets the company data for manufacturer.
        /// </summary>
        /// <param name="manufacturerId">
        /// The manufacturer id.
        /// </param>
        /// <returns>
        /// The <see cref="CompanyDataDto"/>.
        /// </returns>
        [OperationContract]
        CompanyDataDto GetCompanyDataForManufacturer(int manufacturerId);

        /// <summary>
        /// Saves the company data.
        /// </summary>
        /// <param name="companyDataDto">
        /// The company data dto.
        /// </param>
        /// <returns>
        /// The <see cref="CompanyDataDto"/>.
        /// </returns>
        [OperationContract]
        CompanyDataDto SaveCompanyData(CompanyDataDto companyDataDto);

        /// <summary>
        /// Gets the company logo for manufacturer.
        /// </summary>
        /// <param name="manufacturerId">
        /// The manufacturer id.
        /// </param>
        /// <returns>
        /// The logo data.
        /// </returns>
        [OperationContract]
        byte[] GetCompanyLogoForManufacturer(int manufacturerId);

        /// <summary>
        /// Saves the company logo for manufacturer.
        /// </summary>
        /// <param name="manufacturerId">
        /// The manufacturer id.
        /// </param>
        /// <param name="logo">
        /// The logo.
        /// </param>
        [OperationContract]
        void SaveCompanyLogoForManufacturer(int manufacturerId, byte[] logo);

        /// <summary>
        /// Gets the company data for company.
        /// </summary>
        /// <param name="companyId">
        /// The company id.
        /// </param>
        /// <returns>
        /// The <see cref="CompanyDataDto"/>.
        /// </returns>
        [OperationContract]
        CompanyDataDto GetCompanyDataForCompany(int companyId);

        /// <summary>
        /// Gets the company by the domain of the own business email address.
        /// </summary>
        /// <returns>
        /// The <see cref="CompanyDataDto"/>.
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(NotAllowedForUsersWithFreemailDomainFault))]
        [FaultContract(typeof(MailDomainCouldNotBeParsedFault))]
        CompanyDataDto GetCompanyByOwnBusinessEmailAddressDomain();

        #endregion
    }
}
