/*
 * Describes NodePermissionEntryForQuickAdministration objects with a ParentChildTypeDescriptor
 * over the parent's default descriptor, marking MultilanguageString as a preserved property type.
 */
using System;
using System.ComponentModel;
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Entities.Userrights;
using Lanvolia.WcfClient.Common.TypeDescriptors.TypeDescriptors;

namespace Lanvolia.WcfClient.Common.TypeDescriptors
{
	internal sealed class NodePermissionEntryForQuickAdministrationTypeDescriptionProvider : TypeDescriptionProvider
	{
		internal NodePermissionEntryForQuickAdministrationTypeDescriptionProvider(TypeDescriptionProvider parent)
			: base(parent)
		{
		}

		public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
		{
			// Needs no language codes, so Register constructs it with only the object-type
			// provider as parent, and no configurator is attached.
			return TypeDescriptionProviderCache.GetCachedOrCreate(objectType, () => new ParentChildTypeDescriptor<NodePermissionEntryForQuickAdministration>(base.GetTypeDescriptor(objectType, instance))
			{
				PreservedPropertyTypes =
				{
					typeof (MultilanguageString),
				}
			});
		}
	}
}
