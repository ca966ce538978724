/*
 * Passes a Manufacturer, the calling form and an EditMode flag to a view, as an IViewParameter. It
 * has no logic.
 */
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class ManufacturerCatalogArticlePropertyDefinitionsConfigurationParameter : IViewParameter
    {
	public Manufacturer Manufacturer { get; set; }
	public object CallingForm { get; set; }
	public bool EditMode { get; set; }
    }
}
