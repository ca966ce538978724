using System;
using System.Runtime.Serialization;



namespace Lanvolia.WcfDto.Dtos
{
    /// <summary>
    /// Contains infos about a running session.
    /// </summary>
    [DataContract]
    public class SessionDetailsDto
    {
        /// <summary>
        /// The debug information about the client.
        /// </summary>
        [DataMember(Order=1)]
        public ClientDebugInformationDto ClientDebugInformation { get; set; }

        /// <summary>
        /// The time stamp when the the session is expiring.
        /// </summary>
        [DataMember(Order=3)]
        public DateTime SessionExpiresAt { get; set; }

        /// <summary>
        /// The time stamp when the session is starting.
        /// </summary>
        [DataMember(Order=2)]
        public DateTime SessionStartedAt { get; set; }
      
    }

}
