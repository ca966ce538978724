/*
 * Prism aggregator event whose payload is the saved CatalogArticlePropertyDefinition.
 */
namespace Lanvolia.WcfClient.Common.Events.CatalogArticles
{
  using Entities.CatalogArticles;

  using Microsoft.Practices.Prism.Events;

  public class CatalogArticlePropertyDefinitionSavedEvent : CompositePresentationEvent<CatalogArticlePropertyDefinition>
  {
  }
}
