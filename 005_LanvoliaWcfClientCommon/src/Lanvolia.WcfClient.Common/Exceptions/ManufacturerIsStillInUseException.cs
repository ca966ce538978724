/*
 * Server error for a manufacturer that is still in use. It carries a ManufacturerUsage object,
 * which the private setter fixes at construction.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    using Lanvolia.WcfClient.Common.Entities.Manufacturers;

    [Serializable]
    public class ManufacturerIsStillInUseException : ServerException
    {
        #region Constructors and Destructors

        public ManufacturerIsStillInUseException(string message, string serverStackTrace, Exception innerException, ManufacturerUsage manufacturerUsage)
            : base(message, serverStackTrace, innerException)
        {
            ManufacturerUsage = manufacturerUsage;
        }

        #endregion

        #region Public Properties

        public ManufacturerUsage ManufacturerUsage { get; private set; }

        #endregion
    }
}
