/*
 * Empty base type that lets a permission entry point at either a manufacturer or a manufacturer
 * group. Both are registered as subtypes for protobuf-net and DataContractSerializer.
 */
using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Lanvolia.WcfDto.Enums;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    [Serializable]
    [ProtoInclude(2, typeof(ManufacturerGroupDto))]
    [KnownType(typeof(ManufacturerGroupDto))]
    [ProtoInclude(1, typeof(ManufacturerDto))]
    [KnownType(typeof(ManufacturerDto))]
    public class ManufacturerPermissionTarget : BaseItemDto
    {
    }
}
