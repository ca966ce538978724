// Stand-in of Autofac.Extras.DynamicProxy (not served by any registry): the attribute that names an interceptor on a type.
using System;
using Autofac.Core;

namespace Autofac.Extras.DynamicProxy
{
    /// <summary>
    /// Names an interceptor (a registered service) that runs around the calls of the class or interface it is put on,
    /// once its registration enables interceptors.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true)]
    public sealed class InterceptAttribute : Attribute
    {
        /// <summary>
        /// This stub names interceptors only by type; Autofac's attribute also accepts a service
        /// name.
        /// </summary>
        public InterceptAttribute(Type interceptorServiceType)
        {
            InterceptorService = new TypedService(interceptorServiceType);
        }

        public Service InterceptorService { get; private set; }
    }
}
