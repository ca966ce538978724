namespace Lanvolia.WcfClient.Common.Exceptions
{
    using System;

    /// <summary>
    /// Base for server-reported errors: message and inner exception go to Exception, and the stack
    /// trace is kept separately.
    /// </summary>
    [Serializable]
    public class ServerException : Exception
    {
        #region Constructors and Destructors

        public ServerException(string message, string serverStackTrace, Exception innerException)
            : base(message, innerException)
        {
            // A null serverStackTrace makes StackTrace null, even after a local throw.
            _stackTrace = serverStackTrace;
        }

        #endregion

        #region Public Properties

        // Exception.StackTrace is a virtual property, which can be overridden.
        // We will do this now, in order to propagate the original StackTrace to the client ...
        public override string StackTrace  { get  {   return _stackTrace; } }

        #endregion

        #region Fields

        private readonly string _stackTrace;

        #endregion
    }
}
