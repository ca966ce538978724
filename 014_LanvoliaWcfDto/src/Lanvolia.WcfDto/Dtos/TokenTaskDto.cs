using System;
using System.Runtime.Serialization;

using Lanvolia.WcfDto.Enums;


namespace Lanvolia.WcfDto.Dtos
{
    /// <summary>
    /// This class is a data transfer object for class Lanvolia.BusinessLayer.Interfaces.BoundaryConditions.ITokenTask.
    /// It inherits from class TaskDto and adds some more attributes.
    /// </summary>
    /// <remarks>
    /// Do not change this class.
    /// Any kind of changes may cause data loss in existing databases.
    /// This class maps the entity TokenTask.
    /// Attribute TokenId refers to the superior Token.Id attribute. Link shall be created.
    /// </remarks>
    [DataContract]
    public class TokenTaskDto : TaskDto
    {


        /// <summary>
        /// The id of the token entity relation.
        /// </summary>
        [DataMember(Order = 1)]
        public int TokenId { get; set; }

        /// <summary>
        /// The value of the Token.
        /// </summary>
        [DataMember(Order = 2)]
        public Guid? TokenValue { get; set; }


    }

}
