/*
 * Supplies the component-model type descriptor for TaskComment: a ParentChildTypeDescriptor over
 * the parent provider's descriptor, with User as a preserved property type, UserCreated as the
 * child property, and the child's Text renamed to RedundantUserName.
 */
using System;
using System.ComponentModel;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.TypeDescriptors.TypeDescriptors;

namespace Lanvolia.WcfClient.Common.TypeDescriptors
{
  internal sealed class TaskCommentProvider : TypeDescriptionProvider
  {
    internal TaskCommentProvider(TypeDescriptionProvider parent) : base(parent)
    {
    }

    public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
    {
      // Built only on the first request for this objectType; later calls, whatever instance they
      // pass, get the cached descriptor.
      return TypeDescriptionProviderCache.GetCachedOrCreate(objectType, () =>
      {
        var hierarchicalTypeDescriptor = new ParentChildTypeDescriptor<TaskComment>(base.GetTypeDescriptor(objectType, instance));
        hierarchicalTypeDescriptor.PreservedPropertyTypes.Add(typeof(User));
        hierarchicalTypeDescriptor.SetChildProperties(task => task.UserCreated);
        hierarchicalTypeDescriptor.AddChildPropertyNameOverride(task => task.UserCreated, "Text", "RedundantUserName");
        return hierarchicalTypeDescriptor;
      });
    }
  }
}
