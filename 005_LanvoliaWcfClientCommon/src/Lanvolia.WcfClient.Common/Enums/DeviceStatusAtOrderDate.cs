namespace Lanvolia.WcfClient.Common.Enums
{
    public enum DeviceStatusAtOrderDate
    {
        Undefined = 0,
        /// <summary>
        /// These numbers match DeviceStatus for the names both enums share.
        /// </summary>
        Locked = 6,
        Active = 9,
        Temporary = 10,
        Erroneous = 11,
        Equivocal = 999 // aggregate result für a) Active, Temporary, Erroneous b) DeviceStatus-Changes c) DeviceString-ChangeHistory
    }
}
