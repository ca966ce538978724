namespace Lanvolia.WcfDto.ServiceContract
{
    using System.Collections.Generic;
    using System.ServiceModel;

    using Lanvolia.WcfDto.Attributes;
    using Lanvolia.WcfDto.Dtos;

    /// <summary>
    ///     The company WCF service interface.
    /// </summary>
    [ServiceContract]
    [StandardFaults]
    public interface IWcfCompanyService : IContract
    {
        #region PUBLIC METHODS

        /// <summary>
        /// Adds the users to a company.
        /// </summary>
        /// <param name="userIds">
        /// Ids of all users that should be added to a company.
        /// </param>
        /// <param name="companyId">
        /// Id of the company
        /// </param>
        [OperationContract]
        void AddUsersToCompany(IList<int> userIds, int companyId);

        /// <summary>
        /// Removes the users from a company.
        /// </summary>
        /// <param name="userIds">
        /// The user Ids.
        /// </param>
        [OperationContract]
        void RemoveUsersFromCompany(IList<int> userIds);

        /// <summary>
        /// Returns a list of all users by a company.
        /// </summary>
        /// <param name="companyId">
        /// Id of the company
        /// </param>
        /// <returns>
        /// the list of users assigned to a company.
        /// </returns>
        [OperationContract]
        IList<UserWithContactDataDto> GetAllUsersByCompany(int companyId);

        /// <summary>
        /// Deletes a company.
        /// </summary>
        /// <param name="companyDto">
        /// The company.
        /// </param>
        /// <param name="force">
        /// Force deletion even if the company could be still in use?
        /// </param>
        [OperationContract]
        [FaultContract(typeof(Faults.CompanyIsStillInUseFault))]
        void DeleteCompany(CompanyDto companyDto, bool force);

        /// <summary>
        /// Saves the company
        /// </summary>
        /// <param name="companyDto">
        /// The company dto.
        /// </param>
        /// <returns>
        /// The <see cref="CompanyDto"/>.
        /// </returns>
        [OperationContract]
        CompanyDto SaveCompany(CompanyDto companyDto);

        /// <summary>
        /// Gets all Companies.
        /// </summary>
        /// <returns>
        /// a list of all companies.
        /// </returns>
        [OperationContract]
        IList<CompanyDto> GetAllCompanies();

        /// <summary>
        /// Adds the currently logged on user to his company.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Faults.MailDomainCouldNotBeParsedFault))]
        [FaultContract(typeof(Faults.NotAllowedForUsersWithFreemailDomainFault))]
        void AddCurrentlyLoggedOnUserToHisCompany();

        /// <summary>
        /// Gets all users which are not assigned to a company.
        /// </summary>
        /// <returns>a user dto list</returns>
        [OperationContract]
        IList<UserWithContactDataDto> GetAllUsersWhichAreNotAssignedToACompany();

        #endregion
    }
}
