using System;

namespace Lanvolia.WcfClient.DataAccess.Aspects
{
    /// <summary>
    /// Documents on a service access method the role the server demands for the operation: users of an OEM's role group.
    /// The server checks it; a call without it comes back as a permission fault.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class LanvoliaOemRoleGroupAttribute : Attribute
    {
    }
}
