/*
 * Describes QSCheckTask objects. The default descriptor is wrapped in a ParentChildTypeDescriptor
 * whose MultilanguageString properties get a language configurator and are preserved. TaskDevice
 * is declared a child property, and that child's Id is given another name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.TypeDescriptors.TypeDescriptors;

namespace Lanvolia.WcfClient.Common.TypeDescriptors
{
	internal sealed class QSCheckTaskPropertyDescriptorProvider : TypeDescriptionProvider
	{
		internal QSCheckTaskPropertyDescriptorProvider(TypeDescriptionProvider parent, IList<string> languages)
			: base(parent)
		{
			Languages = languages;
		}

		private IList<string> Languages { get; set; }

		public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
		{
			return TypeDescriptionProviderCache.GetCachedOrCreate(objectType, () =>
			{
				var parentChildTypeDescriptor = new ParentChildTypeDescriptor<QSCheckTask>(base.GetTypeDescriptor(objectType, instance))
				{
					UserPropertyDescriptorConfigurators =
					{
						[typeof (MultilanguageString)] = new MultilanguageStringPropertyDescriptorConfigurator<QSCheckTask>(Languages)
					},
					PreservedPropertyTypes =
					{
						typeof (MultilanguageString),
					},
				};

				parentChildTypeDescriptor.SetChildProperties(
					new Expression<Func<QSCheckTask, object>>[]
					{
						x => x.TaskDevice,
					});

				// Maps the Id member reached through TaskDevice to the name TaskDeviceId; the call
				// comes after SetChildProperties has made TaskDevice a child property.
				parentChildTypeDescriptor.AddChildPropertyNameOverride(x => x.TaskDevice, "Id", "TaskDeviceId");

				return parentChildTypeDescriptor;
			});
		}
	}
}
