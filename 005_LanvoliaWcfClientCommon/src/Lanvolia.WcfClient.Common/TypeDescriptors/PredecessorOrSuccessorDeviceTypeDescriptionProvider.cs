/*
 * Describes PredecessorOrSuccessor objects with a ParentChildTypeDescriptor over the default
 * descriptor, keeping MultilanguageString as a preserved type and declaring Device as a child
 * property.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Entities.Devices.PredecessorAndSuccesor;
using Lanvolia.WcfClient.Common.TypeDescriptors.TypeDescriptors;

namespace Lanvolia.WcfClient.Common.TypeDescriptors
{
	internal sealed class PredecessorOrSuccessorDeviceTypeDescriptionProvider : TypeDescriptionProvider
	{
		internal PredecessorOrSuccessorDeviceTypeDescriptionProvider(TypeDescriptionProvider parent)
			: base(parent)
		{
		}

		public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
		{
			return TypeDescriptionProviderCache.GetCachedOrCreate(objectType, () =>
			{
				var parentChildTypeDescriptor = new ParentChildTypeDescriptor<PredecessorOrSuccessor>(base.GetTypeDescriptor(objectType, instance))
				{
					PreservedPropertyTypes =
					{
						typeof (MultilanguageString),
					},
				};

				// Device is the one child property; the descriptor is fully configured inside the
				// factory before it is returned, so the cache never receives a half-built one.
				parentChildTypeDescriptor.SetChildProperties(
					new Expression<Func<PredecessorOrSuccessor, object>>[]
					{
						x => x.Device,
					});

				return parentChildTypeDescriptor;
			});
		}
	}
}
