/*
 * Filters manufacturer permission entries; the function is nullable, so a filter can be sent
 * without choosing one.
 */
using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class ManufacturerPermissionFilterDto : HierarchyPermissionFilterDto
    {

        [DataMember(Order = 1)]
        public Nullable<Lanvolia.WcfDto.Enums.ManufacturerPermissionFunctionEnum> PermissionFunction { get; set; }
    }
}
