/*
 * Results of an update run; UpdateSuccessful is zero, the default value.
 */
namespace Lanvolia.WcfClient.Common.Entities
{
    public enum UpdateFinishedState
    {
        UpdateSuccessful = 0,
        UpdateFailed,
        NoUpdateAvailable
    }
}
