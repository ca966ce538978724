namespace Lanvolia.WcfDto.ServiceContract
{
    using System.ServiceModel;

    using Lanvolia.WcfDto.Attributes;
    using Lanvolia.WcfDto.Dtos;

    /// <summary>
    /// The interface for the contact data wcf service.
    /// </summary>
    [ServiceContract]
    [StandardFaults]
    public interface IWcfContactDataService : IContract
    {
        #region PUBLIC METHODS

        /// <summary>
        /// Gets the contact data for a user.
        /// </summary>
        /// <param name="userId">
        /// The user id.
        /// </param>
        /// <returns>
        /// The <see cref="ContactDataDto"/>.
        /// </returns>
        [OperationContract]
        ContactDataDto GetContactDataForUser(int userId);

        /// <summary>
        /// Saves the contact data.
        /// </summary>
        /// <param name="dto">
        /// The dto.
        /// </param>
        /// <returns>
        /// The <see cref="ContactDataDto"/>.
        /// </returns>
        [OperationContract]
        ContactDataDto SaveContactData(ContactDataDto dto);

        #endregion
    }
}
