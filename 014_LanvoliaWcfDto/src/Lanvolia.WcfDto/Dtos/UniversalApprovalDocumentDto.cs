/*
 * A DocumentDto subtype with no added members and an empty constructor.
 */
using System;
using System.Runtime.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos
{
    [Serializable]
    [DataContract]
    public class UniversalApprovalDocumentDto : DocumentDto
    {
        public UniversalApprovalDocumentDto()
        {
        }
    }
}
