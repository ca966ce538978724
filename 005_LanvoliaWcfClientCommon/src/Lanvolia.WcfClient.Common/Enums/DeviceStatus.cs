namespace Lanvolia.WcfClient.Common.Enums
{
    public enum DeviceStatus
    {
        Undefined = 0,
        /// <summary>
        /// Values are explicit and not contiguous; 12, 13 and 999 are marked as client-only or
        /// search-only.
        /// </summary>
        Locked = 6,
        Active = 9,
        Temporary = 10,
        Erroneous = 11,
        UniversalApproval = 12, // nur im Client: Status einer Universalfreigabe
        Deleted = 13, // nur im Client: ein vom Server als gelöscht gemeldetes Gerät
        FakeDeleted = 999 // findet sich in den Suchergebnissen einer MFL-Suche
    }
}
