namespace Lanvolia.WcfDto.Dtos
{
    using System;
    using System.Runtime.Serialization;

    using Enums;

    /// <summary>
    /// The server exception DTO.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ServerExceptionDto : ApplicationException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ServerExceptionDto" /> class.
        /// </summary>
        /// <param name="type">Exception type</param>
        /// <param name="message">Exception message</param>
        public ServerExceptionDto(ServerExceptionTypeEnum type, string message)
            : base(message)
        {
            // The message is held by the base exception. ExceptionType is the one member this
            // class adds, so a catcher can branch on the kind of failure without parsing message
            // text.
            this.ExceptionType = type;
        }

        /// <summary>
        /// Gets or sets the exception type
        /// </summary>
        [DataMember(Order = 1)]
        public ServerExceptionTypeEnum ExceptionType { get; set; }
    }
}
