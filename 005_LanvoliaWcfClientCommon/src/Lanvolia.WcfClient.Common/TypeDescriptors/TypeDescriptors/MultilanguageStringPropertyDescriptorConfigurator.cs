/*
 * Configures parent-child descriptors so that each MultilanguageString child property becomes one
 * column per given language code, handled by MultilanguageStringPropertyDescriptor, while other
 * property types fall back to the base behaviour.
 */
using System;
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Helpers;

namespace Lanvolia.WcfClient.Common.TypeDescriptors.TypeDescriptors
{
  internal class MultilanguageStringPropertyDescriptorConfigurator<TParent> : ParentChildPropertyDescriptorConfigurator<TParent>
  {
    private readonly IEnumerable<string> _lanugageCodes;

    public MultilanguageStringPropertyDescriptorConfigurator(IEnumerable<string> lanugageCodes)
    {
      _lanugageCodes = lanugageCodes;
    }

    public override IEnumerable<object> GetColumnConfig()
    {
      return _lanugageCodes;
    }

    public override bool IsFlattenedType(Type type)
    {
      return type == typeof(Lanvolia.Common.MultilanguageString);
    }

    /// <summary>
    /// Display name and column id come from the same helper call, so they are identical;
    /// columnConfig must be non-null here.
    /// </summary>
    public override string CreateDisplayName(string name, object columnConfig)
    {
      return MultilanguageStringHelper.CreateColumnId(name, columnConfig.ToString());
    }

    public override string CreateColumnId(string name, object columnConfig)
    {
      return MultilanguageStringHelper.CreateColumnId(name, columnConfig.ToString());
    }

    public override Type GetChildPropertyDescriptorType(System.Type childReferencePropertyType, System.Type childPropertyType)
    {
      // For a child reference type X this yields MultilanguageStringPropertyDescriptor<TParent,
      // X>.
      if (childPropertyType == typeof(Lanvolia.Common.MultilanguageString))
      {
        return typeof(MultilanguageStringPropertyDescriptor<,>).MakeGenericType(typeof(TParent), childReferencePropertyType);
      }

      return base.GetChildPropertyDescriptorType(childReferencePropertyType, childPropertyType);
    }
  }
}
