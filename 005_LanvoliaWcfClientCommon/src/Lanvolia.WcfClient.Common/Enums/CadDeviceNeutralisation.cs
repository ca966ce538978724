namespace Lanvolia.WcfClient.Common.Enums
{
    public enum CadDeviceNeutralisation
    {
        Standard = 0,
        OptionalElectric = 1,
        OptionalFluid = 2,
        OptionalMechanic = 3,
        ReviewClient = 4,
        ReviewSupplier = 5,
        Equivocal = 999 // aggregate result for Standard, OptionalElectric, OptionalFluid, OptionalMechanic

    }
}
