namespace Lanvolia.WcfClient.Common.Enums
{
    /// <summary>
    /// enum <see cref="AllowedJobFunction"/>
    /// This enum defines the preconditions of the user-right functions related to the entity job
    /// are allowed for a user depending on the job's status, type and owner
    /// </summary>
    public enum AllowedJobFunction
    {
        // ==> "Job abbrechen"
        IsCancelingAllowed,

        // ==> "Job Details lesen"
        IsReadingDetailsAllowed
    }
}
