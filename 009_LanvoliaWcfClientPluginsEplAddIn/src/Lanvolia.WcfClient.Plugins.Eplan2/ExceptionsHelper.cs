using System;
using Eplan.EplApi.Base;

namespace Lanvolia.WcfClient.Plugins.Eplan2
{
    /// <summary>Reports an exception in EPLAN's message list, with its inner exceptions.</summary>
    public static class ExceptionsHelper
    {
        public static void HandleException(this Exception exception)
        {
            Extensions.LogWarning(exception.ToString());
            ToBaseException(exception).FixMessage();
        }

        private static BaseException ToBaseException(Exception exception)
        {
            // Recurses down InnerException, so each level keeps its message, all at Error level.
            return new BaseException(exception.Message, MessageLevel.Error, exception.InnerException == null ? null : ToBaseException(exception.InnerException));
        }
    }
}
