/*
 * Shared fields of permission-setting requests: source, action and optional validity span. Each
 * subtype has paired ProtoInclude and KnownType attributes so protobuf-net and
 * DataContractSerializer both resolve it.
 */
using System;
using System.Runtime.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos.Request
{
    [DataContract]
    [KnownType(typeof(UserDto))]
    [KnownType(typeof(GroupDto))]
    [ProtoBuf.ProtoInclude(1, typeof(SetGlobalPermissionRequestDto))]
    [KnownType(typeof(SetGlobalPermissionRequestDto))]
    [ProtoBuf.ProtoInclude(2, typeof(SetManufacturerPermissionRequestDto))]
    [KnownType(typeof(SetManufacturerPermissionRequestDto))]
    [ProtoBuf.ProtoInclude(3, typeof(SetNodePermissionRequestDto))]
    [KnownType(typeof(SetNodePermissionRequestDto))]
    public class SetPermissionRequestDto : RequestDto
    {
        /// <summary>
        /// Nullable, unlike the token request's span, so it may be left unset.
        /// </summary>
        [DataMember(Order = 101)]
        public TimeSpan? PeriodOfValidity { get; set; }

        [DataMember(Order = 102)]
        public PermissionActionEnum PermissionAction { get; set; }

        /// <summary>
        /// Orders 100 to 102 avoid the ProtoInclude tags 1 to 3 declared here, since protobuf-net
        /// reads them as field numbers.
        /// </summary>
        [DataMember(Order = 100)]
        public PermissionSource PermissionSource { get; set; }
    }
}
