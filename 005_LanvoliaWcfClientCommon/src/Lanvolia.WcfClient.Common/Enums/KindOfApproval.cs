namespace Lanvolia.WcfClient.Common.Enums
{
    public enum KindOfApproval
    {
        None = 0,
        Device = 1,
        Universal = 2,
        Equivocal = 999 // aggregate result for Device and Universal
    }
}
