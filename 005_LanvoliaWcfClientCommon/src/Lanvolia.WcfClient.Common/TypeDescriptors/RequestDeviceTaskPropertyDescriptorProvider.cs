/*
 * Describes RequestDeviceTask objects the same way as the QSCheckTask provider: a language
 * configurator and preserved type for MultilanguageString, TaskDevice as the sole child property,
 * and its Id exposed as TaskDeviceId.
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
	internal sealed class RequestDeviceTaskPropertyDescriptorProvider : TypeDescriptionProvider
	{
		internal RequestDeviceTaskPropertyDescriptorProvider(TypeDescriptionProvider parent, IList<string> languages)
			: base(parent)
		{
			Languages = languages;
		}

		private IList<string> Languages { get; set; }

		public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
		{
			return TypeDescriptionProviderCache.GetCachedOrCreate(objectType, () =>
			{
				// Languages is the list from Register, sorted by language code there, so the
				// configurator receives the codes in that order.
				var parentChildTypeDescriptor = new ParentChildTypeDescriptor<RequestDeviceTask>(base.GetTypeDescriptor(objectType, instance))
				{
					UserPropertyDescriptorConfigurators =
					{
						[typeof (MultilanguageString)] = new MultilanguageStringPropertyDescriptorConfigurator<RequestDeviceTask>(Languages)
					},
					PreservedPropertyTypes =
					{
						typeof (MultilanguageString),
					},
				};

				parentChildTypeDescriptor.SetChildProperties(
					new Expression<Func<RequestDeviceTask, object>>[]
					{
						x => x.TaskDevice,
					});

				// The override is identified by the TaskDevice expression, the child member name
				// Id and the new name TaskDeviceId.
				parentChildTypeDescriptor.AddChildPropertyNameOverride(x => x.TaskDevice, "Id", "TaskDeviceId");

				return parentChildTypeDescriptor;
			});
		}
	}
}
