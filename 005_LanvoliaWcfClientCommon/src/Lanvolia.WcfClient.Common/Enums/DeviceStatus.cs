namespace Lanvolia.WcfClient.Common.Enums
{
    public enum DeviceStatus
    {
        Undefined = 0,
        Locked = 6,
        Active = 9,
        Temporary = 10,
        Erroneous = 11,
        FakeDeleted = 999 // findet sich in den Suchergebnissen einer MFL-Suche
    }
}
