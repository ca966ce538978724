using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Enums
{
    /// <summary>
    /// Enum of possible job stati.
    /// </summary>
    [DataContract]
    public enum JobStatusEnum
    {
        /// <summary>
        /// Undefined job status.
        /// </summary>
        [EnumMember]
        Undefined = 0,

        /// <summary>
        /// The job has the new status.
        /// </summary>
        [EnumMember]
        New = 1,

        /// <summary>
        /// The job has the running status.
        /// </summary>
        [EnumMember]
        Running = 2,

        /// <summary>
        /// The job has the completed status.
        /// </summary>
        [EnumMember]
        Completed = 3,

        /// <summary>
        /// The job has the error status.
        /// </summary>
        [EnumMember]
        Error = 4,

        /// <summary>
        /// The job has the cancellation requested status.
        /// </summary>
        [EnumMember]
        CancellationRequested = 5,

        /// <summary>
        /// The job has the cancelled status.
        /// </summary>
        [EnumMember]
        Cancelled = 6
    }
}
