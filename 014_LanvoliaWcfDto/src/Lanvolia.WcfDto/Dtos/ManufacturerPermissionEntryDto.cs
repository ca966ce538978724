/*
 * Grants one manufacturer permission function on a target that is either a manufacturer or a
 * manufacturer group.
 */
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos
{
	[DataContract]
    [KnownType(typeof(ManufacturerDto))]
    [KnownType(typeof(ManufacturerGroupDto))]
    public class ManufacturerPermissionEntryDto : HierarchyPermissionEntryDto
	{
		/// <summary>
		/// Declared as the base target type, so the KnownType attributes above let
		/// DataContractSerializer read back either concrete subtype.
		/// </summary>
		[DataMember(Order = 1)]
		public ManufacturerPermissionTarget PermissionTarget { get; set; }

        [DataMember(Order = 2)]
        public Lanvolia.WcfDto.Enums.ManufacturerPermissionFunctionEnum PermissionFunction { get; set; }
    }
}
