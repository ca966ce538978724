namespace Lanvolia.WcfClient.Common.Interfaces
{
    /// <summary>
    /// Marks a task whose device status matters for the task (the add-device tasks).
    /// </summary>
    public interface IHaveDeviceStatusForTasks
    {
    }
}
