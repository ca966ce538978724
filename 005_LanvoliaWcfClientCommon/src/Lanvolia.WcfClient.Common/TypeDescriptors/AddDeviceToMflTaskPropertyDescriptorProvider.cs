/*
 * Type description provider for AddDeviceToMflTask. Its lambda, handed to
 * TypeDescriptionProviderCache.GetCachedOrCreate with objectType, wraps the parent provider's
 * descriptor in a ParentChildTypeDescriptor. That descriptor formats MultilanguageString
 * properties for the configured languages and flattens the TaskDevice child into the task's own
 * properties.
 */
namespace Lanvolia.WcfClient.Common.TypeDescriptors
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;

	using Lanvolia.Common;
	using Lanvolia.WcfClient.Common.Entities.Tasks;
	using Lanvolia.WcfClient.Common.TypeDescriptors.TypeDescriptors;

	using Evlevel.Common.Extensions;

	internal sealed class AddDeviceToMflTaskPropertyDescriptorProvider : TypeDescriptionProvider
	{
		#region Constructors and Destructors

		internal AddDeviceToMflTaskPropertyDescriptorProvider(TypeDescriptionProvider parent, IList<string> languages)
			: base(parent)
		{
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
					var typeDescriptor = new ParentChildTypeDescriptor<AddDeviceToMflTask>(base.GetTypeDescriptor(objectType, instance));
					// Properties of type MultilanguageString get a configurator built from
					// Languages. It is cast to the ParentChildPropertyDescriptorConfigurator base
					// type before being stored under that key.
					typeDescriptor.UserPropertyDescriptorConfigurators[typeof(MultilanguageString)] =
						(ParentChildPropertyDescriptorConfigurator<AddDeviceToMflTask>)
						new MultilanguageStringPropertyDescriptorConfigurator<AddDeviceToMflTask>(Languages);

					// we do not want to display sub-type stuff
					typeDescriptor.PreservedPropertyTypes.Add(typeof(MultilanguageString));

					// set child properties
					typeDescriptor.SetChildProperties(x => x.TaskDevice);
					// The TaskDevice child's Id property is given the name TaskDeviceId instead of
					// Id.
					typeDescriptor.AddChildPropertyNameOverride(x => x.TaskDevice, "Id", "TaskDeviceId");

					return typeDescriptor;
				});
		}

		#endregion Public Methods and Operators
	}
}
