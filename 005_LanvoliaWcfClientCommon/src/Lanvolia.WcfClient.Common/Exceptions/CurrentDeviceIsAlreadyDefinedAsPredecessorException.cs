/*
 * Server error for a device already set as a predecessor. The base class reports the server's
 * stack trace as StackTrace.
 */
namespace Lanvolia.WcfClient.Common.Exceptions
{
  using System;

  [Serializable]
  public class CurrentDeviceIsAlreadyDefinedAsPredecessorException : ServerException
  {
      #region Constructors and Destructors

      public CurrentDeviceIsAlreadyDefinedAsPredecessorException(string message, string serverStackTrace, Exception innerException)
          : base(message, serverStackTrace, innerException)
      {
      }

      #endregion
  }
}
