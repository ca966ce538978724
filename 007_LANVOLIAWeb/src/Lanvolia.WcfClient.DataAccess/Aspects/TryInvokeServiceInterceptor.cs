using System;
using System.ServiceModel;
using Castle.DynamicProxy;

namespace Lanvolia.WcfClient.DataAccess.Aspects
{
    /// <summary>
    /// Tries a service call on the server: when the server can't be reached, drops the connection or doesn't answer in time,
    /// the call fails with a CommunicationException that names the call (the original stays the inner exception), the one
    /// exception callers catch for a lost connection. Faults the server answers with are the exception policy's.
    /// Calls that answer a Task get the same when the task fails.
    /// </summary>
    public class TryInvokeServiceInterceptor : IInterceptor
    {
        public void Intercept(IInvocation invocation)
        {
            try
            {
                invocation.Proceed();
            }
            catch (Exception exception) when (IsConnectionFailure(exception))
            {
                // The filter runs before the stack unwinds, so other exceptions pass without being
                // caught at all.
                throw ConnectionFailure(invocation, exception);
            }

            var task = invocation.ReturnValue as System.Threading.Tasks.Task;
            if (task != null)
            {
                // The lambda holds the invocation, so a late task failure still names the call.
                invocation.ReturnValue = TaskPolicy.Apply(
                    task,
                    invocation.Method.ReturnType,
                    e => IsConnectionFailure(e) ? ConnectionFailure(invocation, e) : e);
            }
        }

        private static bool IsConnectionFailure(Exception exception)
        {
            // FaultException derives from CommunicationException and is left out so server faults
            // reach the exception policy; TimeoutException isn't a CommunicationException, hence
            // its own test.
            return exception is TimeoutException
                || (exception is CommunicationException && !(exception is FaultException));
        }

        private static Exception ConnectionFailure(IInvocation invocation, Exception exception)
        {
            return new CommunicationException(
                string.Format("The Lanvolia server could not be reached for {0}.{1}: {2}", invocation.Method.DeclaringType.Name, invocation.Method.Name, exception.Message),
                exception);
        }
    }
}
