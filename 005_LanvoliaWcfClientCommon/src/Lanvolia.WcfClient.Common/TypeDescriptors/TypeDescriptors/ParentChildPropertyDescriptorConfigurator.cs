/*
 * Default, overridable settings for building parent-child property descriptors: one column per
 * child property, names used unchanged, no flattened types, and plain
 * ParentChildPropertyDescriptor instances.
 */
using System;
using System.Collections.Generic;

namespace Lanvolia.WcfClient.Common.TypeDescriptors.TypeDescriptors
{
  public class ParentChildPropertyDescriptorConfigurator<TParent>
  {
    public virtual IEnumerable<object> GetColumnConfig()
    {
      // A single null entry yields exactly one column whose configuration is null.
      return new object[1];
    }

    public virtual bool IsFlattenedType(Type type)
    {
      return false;
    }

    public virtual string CreateDisplayName(string name, object columnConfig)
    {
      return name;
    }

    public virtual string CreateColumnId(string name, object columnConfig)
    {
      return name;
    }

    // A hook to allow customizing the created property descriptors
    public virtual Type GetChildPropertyDescriptorType(System.Type childReferencePropertyType, System.Type childPropertyType)
    {
      return typeof(ParentChildPropertyDescriptor<,>).MakeGenericType(typeof(TParent), childReferencePropertyType);
    }
  }
}
