/*
 * Supplies the type descriptor for UserWithContactData: a ParentChildTypeDescriptor over the
 * parent provider's descriptor, with MultilanguageString as a preserved property type and
 * ContactData as the child property.
 */
using System;
using System.ComponentModel;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.TypeDescriptors.TypeDescriptors;

namespace Lanvolia.WcfClient.Common.TypeDescriptors
{
  internal sealed class UserWithContactDataPropertyDescriptorProvider : TypeDescriptionProvider
  {
    internal UserWithContactDataPropertyDescriptorProvider(TypeDescriptionProvider parent) : base(parent)
    {
    }

    public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
    {
      // Created once per objectType through the shared cache and reused for every later instance.
      return TypeDescriptionProviderCache.GetCachedOrCreate(objectType, () =>
      {
        var hierarchicalTypeDescriptor = new ParentChildTypeDescriptor<UserWithContactData>(base.GetTypeDescriptor(objectType, instance));
        hierarchicalTypeDescriptor.PreservedPropertyTypes.Add(typeof (Lanvolia.Common.MultilanguageString));
        hierarchicalTypeDescriptor.SetChildProperties(task => task.ContactData);
        return hierarchicalTypeDescriptor;
      });
    }
  }
}
