/*
 * Memberless result, tag 1 under JobResultDto, sent for jobs that return no data.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    [Serializable]
    public class NoJobResultDto
        : JobResultDto
    {
    }
}
