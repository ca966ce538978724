/*
 * Describes NodeDeviceLinkHistoryActionEntryForNode objects with a ParentChildTypeDescriptor over
 * the parent's default descriptor, listing MultilanguageString as a preserved property type.
 */
using System;
using System.ComponentModel;
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Entities.NodeLinks;
using Lanvolia.WcfClient.Common.TypeDescriptors.TypeDescriptors;

namespace Lanvolia.WcfClient.Common.TypeDescriptors
{
	internal sealed class NodeDeviceLinkHistoryActionEntryForNodeTypeDescriptionProvider : TypeDescriptionProvider
	{
		internal NodeDeviceLinkHistoryActionEntryForNodeTypeDescriptionProvider(TypeDescriptionProvider parent)
			: base(parent)
		{
		}

		public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
		{
			// No language list is taken, so no MultilanguageString configurator is set; only the
			// preserved-type entry is added.
			return TypeDescriptionProviderCache.GetCachedOrCreate(objectType, () => new ParentChildTypeDescriptor<NodeDeviceLinkHistoryActionEntryForNode>(base.GetTypeDescriptor(objectType, instance))
			{
				PreservedPropertyTypes =
				{
					typeof (MultilanguageString),
				}
			});
		}
	}
}
