/*
 * Marks a document as a device cover image; it adds no members to DocumentDto.
 */
using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [Serializable]
    [DataContract]
    public class DeviceCoverImageDocumentDto : DocumentDto
    {
    }
}
