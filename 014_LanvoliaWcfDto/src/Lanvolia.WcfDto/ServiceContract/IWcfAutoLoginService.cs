namespace Lanvolia.WcfDto.ServiceContract
{
    using System;
    using System.ServiceModel;

    using Lanvolia.WcfDto.Attributes;

    /// <summary>
    ///     The i wcf AutoLoginService service interface.
    /// </summary>
    [ServiceContract]
    [StandardFaults]
    public interface IWcfAutoLoginService : IContract
    {
        #region PUBLIC METHODS

        /// <summary>
        ///     Requests the a token for automatic login integration scenario authentication
        /// </summary>
        /// <param name="userName">
        ///     The user name.
        /// </param>
        /// <param name="password">
        ///     The password.
        /// </param>
        /// <returns>
        ///     The <see cref="Guid" />.
        /// </returns>
        [OperationContract]
        Guid? RequestAutoLoginToken(string userName, string password);

        #endregion
    }
}
