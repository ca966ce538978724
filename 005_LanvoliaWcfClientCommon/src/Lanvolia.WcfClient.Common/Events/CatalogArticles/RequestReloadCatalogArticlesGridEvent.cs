/*
 * Prism aggregator event whose payload is a single string.
 */
namespace Lanvolia.WcfClient.Common.Events.CatalogArticles
{
  using Microsoft.Practices.Prism.Events;

  public class RequestReloadCatalogArticlesGridEvent : CompositePresentationEvent<string>
  {
  }
}
