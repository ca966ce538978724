/*
 * Type description provider for DeviceImportEntry. Its descriptor is built in the lambda passed to
 * TypeDescriptionProviderCache.GetCachedOrCreate with objectType, starting from the parent
 * provider's descriptor. MultilanguageString properties get a configurator built from Languages.
 * The entry's AdditionalProperties list goes to SetChildListProperties, keyed by
 * DevicePropertyDefinitionId with Value as the value. It uses the same
 * DevicePropertyDefinitionSetup.CreateDevicePropertyColumnKey factory as the composed-device
 * provider.
 */
namespace Lanvolia.WcfClient.Common.TypeDescriptors
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;

	using Lanvolia.Common;
	using Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties;
	using Lanvolia.WcfClient.Common.Entities.Devices.DevicesImport;
	using Lanvolia.WcfClient.Common.TypeDescriptors.TypeDescriptors;

	using Evlevel.Common.Extensions;

	internal sealed class DeviceImportEntryTypeDescriptionProvider : TypeDescriptionProvider
	{
		#region Fields

		/// <summary>
		/// The import entry whose AdditionalProperties list is rendered. The factory lambda reads
		/// this field rather than the instance argument of GetTypeDescriptor.
		/// </summary>
		private readonly DeviceImportEntry _instance;
		#endregion Fields

		#region Constructors and Destructors

		internal DeviceImportEntryTypeDescriptionProvider(TypeDescriptionProvider parent, DeviceImportEntry instance, IList<string> languages)
			: base(parent)
		{
			_instance = instance;
			Languages = languages;
		}

		#endregion Constructors and Destructors

		#region Properties

		private IList<string> Languages { get; set; }

		#endregion Properties

		#region Public Methods and Operators

		public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
		{
			return TypeDescriptionProviderCache.GetCachedOrCreate(
				objectType,
				() =>
				{
					var typeDescriptor = new ParentChildTypeDescriptor<DeviceImportEntry>(base.GetTypeDescriptor(objectType, instance));
					// The cast stores the language-aware configurator as its
					// ParentChildPropertyDescriptorConfigurator base type under the
					// MultilanguageString key.
					typeDescriptor.UserPropertyDescriptorConfigurators[typeof(MultilanguageString)] =
						(ParentChildPropertyDescriptorConfigurator<DeviceImportEntry>)
						new MultilanguageStringPropertyDescriptorConfigurator<DeviceImportEntry>(Languages);

					// we do not want to display sub-type stuff
					typeDescriptor.PreservedPropertyTypes.Add(typeof(MultilanguageString));

					// DeviceProperties are not entities, but have to be rendered as list
					typeDescriptor.SetChildListProperties(
						_instance,
						x => x.AdditionalProperties,
						ExpressionExtensions.PropertyName<DevicePropertyImportEntry>(
							x => x.DevicePropertyDefinitionId),
						ExpressionExtensions.PropertyName<DevicePropertyImportEntry>(
							x => x.Value),
						DevicePropertyDefinitionSetup
							.CreateDevicePropertyColumnKey);

					return typeDescriptor;
				});
		}

		#endregion Public Methods and Operators
	}
}
