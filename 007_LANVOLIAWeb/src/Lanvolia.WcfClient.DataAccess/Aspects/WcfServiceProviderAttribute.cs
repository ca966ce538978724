using System;

namespace Lanvolia.WcfClient.DataAccess.Aspects
{
    /// <summary>
    /// Names on a service access interface the WCF service contract that provides its operations.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface, AllowMultiple = false, Inherited = true)]
    public sealed class WcfServiceProviderAttribute : Attribute
    {
        /// <summary>
        /// Compared by IsAssignableFrom with the field types of the access class, so this is the
        /// channel's contract interface.
        /// </summary>
        public WcfServiceProviderAttribute(Type serviceContractType)
        {
            ServiceContractType = serviceContractType;
        }

        public Type ServiceContractType { get; private set; }
    }
}
