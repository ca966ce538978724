/*
 * Describes DeviceWithApprovementCountInformation objects to the component model by wrapping the
 * default descriptor in a ParentChildTypeDescriptor. MultilanguageString properties get a language
 * configurator and are kept as preserved types. The DeviceProperties and
 * ApprovedNodeDeviceLinkInformationEntries lists are set up as child lists against a sample
 * instance. DeviceCaeRuplan becomes a child property whose type is preserved as well.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties;
using Lanvolia.WcfClient.Common.TypeDescriptors.TypeDescriptors;
using Evlevel.Common.Extensions;

namespace Lanvolia.WcfClient.Common.TypeDescriptors
{
	internal sealed class DeviceWithApprovementCountInformationTypeDescriptionProvider : TypeDescriptionProvider
	{
		/// <summary>
		/// Sample object handed to SetChildListProperties; Register passes a freshly constructed
		/// one.
		/// </summary>
		private readonly DeviceWithApprovementCountInformation _instance;
		private readonly IList<string> _languages;

		internal DeviceWithApprovementCountInformationTypeDescriptionProvider(TypeDescriptionProvider parent, DeviceWithApprovementCountInformation instance, IList<string> languages)
			: base(parent)
		{
			_instance = instance;
			_languages = languages;
		}

		public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
		{
			return TypeDescriptionProviderCache.GetCachedOrCreate(objectType, () =>
			{
				var typeDescriptor = new ParentChildTypeDescriptor<DeviceWithApprovementCountInformation>(base.GetTypeDescriptor(objectType, instance))
				{
					UserPropertyDescriptorConfigurators =
					{
						[typeof (MultilanguageString)] = new MultilanguageStringPropertyDescriptorConfigurator<DeviceWithApprovementCountInformation>(_languages),
					},
					PreservedPropertyTypes =
					{
						typeof (MultilanguageString),
					},
				};

				// DeviceProperties items are described by their PropertyDefinitionId and
				// PropertyValue members, with column keys from
				// DevicePropertyDefinitionSetup.CreateDevicePropertyColumnKey; the member names
				// come from expressions, so renaming either property is checked by the compiler.
				typeDescriptor.SetChildListProperties(
					_instance,
					x => x.DeviceProperties,
					ExpressionExtensions.PropertyName((DeviceProperty x) => x.PropertyDefinitionId),
					ExpressionExtensions.PropertyName((DeviceProperty x) => x.PropertyValue),
					DevicePropertyDefinitionSetup.CreateDevicePropertyColumnKey);

				typeDescriptor.SetChildProperties(
					new Expression<Func<DeviceWithApprovementCountInformation, object>>[]
					{
						x => x.DeviceCaeRuplan
					});

				typeDescriptor.PreservedPropertyTypes.Add(typeof (DeviceCaeRuplan));

				typeDescriptor.SetChildListProperties(_instance, x => x.ApprovedNodeDeviceLinkInformationEntries);

				return typeDescriptor;
			});
		}
	}
}
