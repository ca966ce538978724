/*
 * Keeps one custom type descriptor per type, shared by every provider that calls it, so each
 * descriptor is created at most once until the cache is cleared.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Lanvolia.WcfClient.Common.TypeDescriptors
{
  public static class TypeDescriptionProviderCache
  {
    private static readonly IDictionary<Type, ICustomTypeDescriptor> Cache = new Dictionary<Type, ICustomTypeDescriptor>();

    public static ICustomTypeDescriptor GetCachedOrCreate(Type objectType, Func<ICustomTypeDescriptor> createCustomTypeDescriptor)
    {
      // The factory runs inside the lock, so concurrent first requests for the same type build
      // just one descriptor.
      lock (Cache)
      {
        ICustomTypeDescriptor typeDescriptor;
        if (!Cache.TryGetValue(objectType, out typeDescriptor))
        {
          Cache[objectType] = typeDescriptor = createCustomTypeDescriptor();
        }

        return typeDescriptor;
      }
    }
    
    public static void ClearCache()
    {
      Cache.Clear();
    }
  }
}
