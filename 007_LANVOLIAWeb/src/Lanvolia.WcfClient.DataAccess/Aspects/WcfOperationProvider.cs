using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using Castle.DynamicProxy;

namespace Lanvolia.WcfClient.DataAccess.Aspects
{
    /// <summary>
    /// Hands the calls of a service access interface marked [WcfServiceProvider] on to the access class, once it is sure that the
    /// class works over a channel of the WCF service contract the interface names: an access wired to another service fails
    /// with an InvalidOperationException instead of calling the wrong server service.
    /// </summary>
    public class WcfOperationProvider : IInterceptor
    {
        /// <summary>
        /// Checked once per pair of access class and contract. GetOrAdd may run HoldsChannelOf more
        /// than once at the same time; it gives the same result.
        /// </summary>
        private static readonly ConcurrentDictionary<Tuple<Type, Type>, bool> Checked = new ConcurrentDictionary<Tuple<Type, Type>, bool>();

        public void Intercept(IInvocation invocation)
        {
            // Only the attribute of the interface declaring the method counts, so a method of a
            // base interface is checked against that interface's contract.
            var provider = invocation.Method.DeclaringType.GetCustomAttribute<WcfServiceProviderAttribute>();
            // A proxy without target has no access class to check and goes straight to Proceed.
            if (provider != null && invocation.InvocationTarget != null
                && !Checked.GetOrAdd(Tuple.Create(invocation.InvocationTarget.GetType(), provider.ServiceContractType), HoldsChannelOf))
            {
                throw new InvalidOperationException(string.Format(
                    "{0} does not work over the service {1} that {2} names.",
                    invocation.InvocationTarget.GetType().Name, provider.ServiceContractType.Name, invocation.Method.DeclaringType.Name));
            }

            invocation.Proceed();
        }

        private static bool HoldsChannelOf(Tuple<Type, Type> accessAndContract)
        {
            // Private fields declared in a base class aren't returned, so a channel held only
            // there doesn't count.
            return accessAndContract.Item1
                .GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Any(field => accessAndContract.Item2.IsAssignableFrom(field.FieldType));
        }
    }
}
