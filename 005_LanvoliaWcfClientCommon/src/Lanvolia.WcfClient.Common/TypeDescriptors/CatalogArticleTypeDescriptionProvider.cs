/*
 * Type description provider for CatalogArticle. The descriptor it builds, inside the factory
 * passed to TypeDescriptionProviderCache.GetCachedOrCreate with objectType, formats
 * MultilanguageString properties for the configured languages. It also hands
 * SetChildListProperties the article's Properties list, the PropertyDefinitionId key name, the
 * PropertyValue value name and a column-key factory. Unlike the device providers, it adds nothing
 * to PreservedPropertyTypes.
 */
namespace Lanvolia.WcfClient.Common.TypeDescriptors
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;

	using Lanvolia.Common;
	using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
	using Lanvolia.WcfClient.Common.TypeDescriptors.TypeDescriptors;

	using Evlevel.Common.Extensions;

	internal class CatalogArticleTypeDescriptionProvider : TypeDescriptionProvider
	{
		#region Fields

		/// <summary>
		/// The article whose Properties list supplies the dynamic entries. The lambda reads this
		/// field, not the instance argument given to GetTypeDescriptor.
		/// </summary>
		private readonly CatalogArticle _instance;
		#endregion Fields

		#region Constructors and Destructors

		public CatalogArticleTypeDescriptionProvider(TypeDescriptionProvider parent, CatalogArticle instance, IList<string> languages)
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
					var typeDescriptor = new ParentChildTypeDescriptor<CatalogArticle>(base.GetTypeDescriptor(objectType, instance));
					// The configurator is built from Languages and stored as the
					// ParentChildPropertyDescriptorConfigurator base type under the
					// MultilanguageString key.
					typeDescriptor.UserPropertyDescriptorConfigurators[typeof(MultilanguageString)] =
						(ParentChildPropertyDescriptorConfigurator<CatalogArticle>)
						new MultilanguageStringPropertyDescriptorConfigurator<CatalogArticle>(Languages);

					// CatalogArticles themselves have no actual entities behind them
					// but use a dynamic object list
					typeDescriptor.SetChildListProperties(
						_instance,
						x => x.Properties,
						ExpressionExtensions.PropertyName<CatalogArticleProperty>(
							x => x.PropertyDefinitionId),
						"PropertyValue",
						CatalogArticlePropertyDefinitionSetup
							.CreateCatalogArticlePropertyColumnKey);

					return typeDescriptor;
				});
		}

		#endregion Public Methods and Operators
	}
}
