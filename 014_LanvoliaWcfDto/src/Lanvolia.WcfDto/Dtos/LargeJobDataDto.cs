/*
 * Wraps the Guid token that report job results carry instead of the report rows; an unset token is
 * Guid.Empty.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    [Serializable]
    public class LargeJobDataDto
    {
        #region Properties

        [DataMember(Order = 1)]
        public Guid LargeJobDataToken { get; set; }
        #endregion
    }
}
