/*
 * Six neutralisation categories for a CAD device, each pinned to an explicit integer value.
 */
using Eplan.EplApi.DataModel;

namespace Lanvolia.WcfClient.Plugins.Eplan2.Data
{
    public enum CadDeviceNeutralisation
    {
        Standard = 0,
        OptionalElectric = 1,
        OptionalFluid = 2,
        OptionalMechanic = 3,
        ReviewClient = 4,
        ReviewSupplier = 5,
    }
}
