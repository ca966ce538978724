/*
 * Generic type description provider for any ComposedDevice subtype. Its descriptor, built in the
 * factory given to TypeDescriptionProviderCache.GetCachedOrCreate with objectType, formats
 * MultilanguageString properties for the configured languages. It also passes the DeviceProperties
 * list of the constructor's device to SetChildListProperties, keyed by PropertyDefinitionId with
 * PropertyValue as the value. Finally, it flattens DeviceCaeRuplan as child properties and adds
 * that type to PreservedPropertyTypes.
 */
namespace Lanvolia.WcfClient.Common.TypeDescriptors
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;

	using Lanvolia.Common;
	using Lanvolia.WcfClient.Common.Entities.Devices;
	using Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties;
	using Lanvolia.WcfClient.Common.TypeDescriptors.TypeDescriptors;

	using Evlevel.Common.Extensions;

	/// <summary>
	/// The type parameter gives ParentChildTypeDescriptor and the configurator the concrete
	/// subtype, so property selectors such as x.DeviceProperties are checked against it.
	/// </summary>
	internal class ComposedDeviceTypeDescriptionProvider<TComposedDevice> : TypeDescriptionProvider where TComposedDevice : ComposedDevice
	{
		#region Fields

		/// <summary>
		/// The device whose DeviceProperties list is rendered. The lambda captures this field, not
		/// the instance argument passed to GetTypeDescriptor.
		/// </summary>
		private readonly TComposedDevice _instance;
		#endregion Fields

		#region Constructors and Destructors

		public ComposedDeviceTypeDescriptionProvider(TypeDescriptionProvider parent, TComposedDevice instance, IList<string> languages)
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
					var typeDescriptor = new ParentChildTypeDescriptor<TComposedDevice>(base.GetTypeDescriptor(objectType, instance));
					typeDescriptor.UserPropertyDescriptorConfigurators[typeof(MultilanguageString)] =
						(ParentChildPropertyDescriptorConfigurator<TComposedDevice>)
						new MultilanguageStringPropertyDescriptorConfigurator<TComposedDevice>(Languages);

					// we do not want to display sub-type stuff
					typeDescriptor.PreservedPropertyTypes.Add(typeof(MultilanguageString));

					// DeviceProperties are not entities, but have to be rendered as list
					typeDescriptor.SetChildListProperties(
						_instance,
						x => x.DeviceProperties,
						ExpressionExtensions.PropertyName<DeviceProperty>(
							x => x.PropertyDefinitionId),
						ExpressionExtensions.PropertyName<DeviceProperty>(
							x => x.PropertyValue),
						 DevicePropertyDefinitionSetup
							.CreateDevicePropertyColumnKey);
					typeDescriptor.PreservedPropertyTypes.Add(typeof(MultilanguageString));

					// DeviceCaeRuplan is set up as child properties, and its type is added to
					// PreservedPropertyTypes alongside MultilanguageString.
					typeDescriptor.SetChildProperties(x => x.DeviceCaeRuplan);
					typeDescriptor.PreservedPropertyTypes.Add(typeof(DeviceCaeRuplan));

					return typeDescriptor;
				});
		}

		#endregion Public Methods and Operators
	}
}
