namespace Lanvolia.WcfDto.ServiceContract
{
    using System.ServiceModel;

    using Lanvolia.WcfDto.Attributes;
    using Lanvolia.WcfDto.Dtos.Request;
    using Lanvolia.WcfDto.Faults;

    /// <summary>
    /// The i wcf client service.
    /// </summary>
    [ServiceContract]
    [StandardFaults]
    public interface IWcfClientService : IContract
    {
        #region PUBLIC METHODS

        /// <summary>
        /// The heartbeat.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(PasswordIsExpiredFault))]
        void Heartbeat();

        /// <summary>
        ///     The send mail.
        /// </summary>
        /// <param name="sendMailRequestDto">
        ///     The send mail request dto.
        /// </param>
        [OperationContract]
        void Send(SendMailRequestDto sendMailRequestDto);

        #endregion
    }
}
