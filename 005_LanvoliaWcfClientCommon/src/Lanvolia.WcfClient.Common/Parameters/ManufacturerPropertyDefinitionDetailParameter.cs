/*
 * Passes a ManufacturerPropertyDefinition and the calling form to a view, with three independent
 * flags: AllowEdit, EditMode and AllowSwitchEditMode. None of these flags is checked against the
 * others here.
 */
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class ManufacturerPropertyDefinitionDetailParameter : IViewParameter
    {
	public bool AllowSwitchEditMode { get; set; }

	public bool EditMode { get; set; }

	public object CallingForm { get; set; }

	public ManufacturerPropertyDefinition ManufacturerPropertyDefinition { get; set; }

	public bool AllowEdit { get; set; }
    }
}
