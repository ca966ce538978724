using System.Collections.Generic;
using System.Runtime.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos.Request
{
    /// <summary>
    /// Contains the web call parameters for default filter.
    /// </summary>
    [DataContract]
    public class DefaultTaskFilterRequestDto : TaskFilterRequestDto
    {
        #region Construction and Destruction

        /// <summary>
        /// Starts both status lists empty rather than null, but only for instances built in code,
        /// because DataContractSerializer does not run constructors when reading.
        /// </summary>
        public DefaultTaskFilterRequestDto()
        {
            this.SenderTaskStatus = new List<TaskStatusEnum>();
            this.RecipientTaskStatus = new List<TaskStatusEnum>();
        }

        #endregion Construction and Destruction

        #region Public Properties

        /// <summary>
        /// Task statuses on the recipient side.
        /// </summary>
        [DataMember(Order = 3)]
        public IList<TaskStatusEnum> RecipientTaskStatus { get; set; }

        /// <summary>
        /// Task statuses on the sender side.
        /// </summary>
        [DataMember(Order = 4)]
        public IList<TaskStatusEnum> SenderTaskStatus { get; set; }

        #endregion Public Properties
    }
}
