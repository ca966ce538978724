/*
 * Describes DeviceWithNeglectedDocumentInformation objects by wrapping the parent's default
 * descriptor in a ParentChildTypeDescriptor whose MultilanguageString properties get a
 * configurator built from the language codes and are listed as preserved types.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.TypeDescriptors.TypeDescriptors;

namespace Lanvolia.WcfClient.Common.TypeDescriptors
{
	internal sealed class DeviceWithNeglectedDocumentInformationTypeDescriptionProvider : TypeDescriptionProvider
	{
		private readonly DeviceWithNeglectedDocumentInformation _instance;
		private readonly IList<string> _languages;

		internal DeviceWithNeglectedDocumentInformationTypeDescriptionProvider(TypeDescriptionProvider parent, DeviceWithNeglectedDocumentInformation instance, IList<string> languages)
			: base(parent)
		{
			_instance = instance;
			_languages = languages;
		}

		public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
		{
			// The factory captures this call's objectType and instance; when it runs is decided by
			// TypeDescriptionProviderCache, which Register clears before registering providers.
			return TypeDescriptionProviderCache.GetCachedOrCreate(objectType, () => new ParentChildTypeDescriptor<DeviceWithNeglectedDocumentInformation>(base.GetTypeDescriptor(objectType, instance))
			{
				UserPropertyDescriptorConfigurators =
				{
					[typeof(MultilanguageString)] = new MultilanguageStringPropertyDescriptorConfigurator<DeviceWithNeglectedDocumentInformation>(_languages),
				},
				PreservedPropertyTypes =
				{
					typeof (MultilanguageString),
				},
			});
		}
	}
}
