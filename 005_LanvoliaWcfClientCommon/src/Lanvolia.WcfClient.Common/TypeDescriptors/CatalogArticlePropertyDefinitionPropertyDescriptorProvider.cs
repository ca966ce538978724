/*
 * Supplies the component-model descriptor for CatalogArticleProperty objects. It wraps the
 * parent's default descriptor in a ParentChildTypeDescriptor typed on
 * CatalogArticlePropertyDefinition, and that descriptor's MultilanguageString properties are
 * handled by a configurator built from the language codes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
using Lanvolia.WcfClient.Common.TypeDescriptors.TypeDescriptors;

namespace Lanvolia.WcfClient.Common.TypeDescriptors
{
	internal sealed class CatalogArticlePropertyDefinitionPropertyDescriptorProvider : TypeDescriptionProvider
	{
		internal CatalogArticlePropertyDefinitionPropertyDescriptorProvider(TypeDescriptionProvider parent, IList<string> languages)
			: base(parent)
		{
			Languages = languages;
		}

		private IList<string> Languages { get; set; }

		public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
		{
			// Only a MultilanguageString configurator is set here; no preserved property types are
			// listed.
			return TypeDescriptionProviderCache.GetCachedOrCreate(objectType, () => new ParentChildTypeDescriptor<CatalogArticlePropertyDefinition>(base.GetTypeDescriptor(objectType, instance))
			{
				UserPropertyDescriptorConfigurators =
				{
					[typeof(MultilanguageString)] = new MultilanguageStringPropertyDescriptorConfigurator<CatalogArticlePropertyDefinition>(Languages)
				},
			});
		}
	}
}
