/*
 * Defines how a job crosses the service boundary. JobDto holds a job's type, status, timestamps,
 * creator, allowed functions and result text. JobDetailsDto bundles one JobDto with its parameters
 * and its result. Parameters and Result are typed as base classes, and the concrete subtype is
 * chosen through the registrations on JobParametersDto and JobResultDto. The DataMember Order
 * values fix the sequence in which DataContractSerializer writes the members.
 */
using Lanvolia.WcfDto.Enums;
using ProtoBuf;
using ProtoBuf.Serializers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    [Serializable]
    public class JobDetailsDto
    {
        #region Properties

        [DataMember(Order = 1)]
        public JobDto Job { get; set; }

        [DataMember(Order = 3)]
        public JobParametersDto Parameters { get; set; }

        [DataMember(Order = 4)]
        public JobResultDto Result { get; set; }
        #endregion
    }

    [DataContract]
    [Serializable]
    public class JobDto
    {
        public JobDto()
        {
            // DataContractSerializer creates instances without running constructors. This empty
            // list is therefore only guaranteed for objects built in code. A deserialized JobDto
            // whose payload has no AllowedJobFunctions member keeps that list null.
            AllowedJobFunctions = new Collection<AllowedJobFunctionEnum>();
        }

        [DataMember(Order = 1)]
        public int Id { get; set; }

        [DataMember(Order = 2)]
        public JobTypeEnum JobType { get; set; }

        [DataMember(Order = 3)]
        public JobStatusEnum JobStatus { get; set; }

        [DataMember(Order = 4)]
        public string ParameterText { get; set; }

        [DataMember(Order = 5)]
        public DateTime DateCreated { get; set; }

        [DataMember(Order = 6)]
        public DateTime? StartedAt { get; set; }

        [DataMember(Order = 7)]
        public DateTime? FinishedAt { get; set; }

        [DataMember(Order = 8)]
        public int? UserIdCreated { get; set; }

        [DataMember(Order = 9)]
        public string UserNameCreated { get; set; }

        [DataMember(Order = 10)]
        public IList<AllowedJobFunctionEnum> AllowedJobFunctions { get; set; }

        [DataMember(Order = 11)]
        public string ResultText { get; set; }

        [DataMember(Order = 12)]
        public bool? CompletedWithIssue { get; set; }

        [DataMember(Order = 13)]
        public bool IsJobDataCleanedUp { get; set; }
    }
}
