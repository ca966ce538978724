/*
 * Reads a property's value from any object through a PropertyDescriptor, with the extended object
 * as the receiver.
 */
using System.ComponentModel;

namespace Lanvolia.WcfClient.Common.Extensions
{
    public static class ObjectExtensions
    {
        public static object GetForPropertyDescriptor(this object source, PropertyDescriptor pd)
        {
            return pd.GetValue(source);
        }
    }
}
