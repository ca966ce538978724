/*
 * Describes a manufacturer group as a permission target, with an optional parent group and lists
 * of child group ids and child manufacturer ids.
 */
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    [Serializable]
    public class ManufacturerGroupDto : ManufacturerPermissionTarget
    {
        [DataMember(Order = 1)]
        public string ManufacturerGroupName { get; set; }

        /// <summary>
        /// A null parent id means a group with no parent; the child lists are independent of it and
        /// may themselves be null.
        /// </summary>
        [DataMember(Order = 2)]
        public Nullable<System.Int32> ParentGroupId { get; set; }

        [DataMember(Order = 3)]
        public IList<System.Int32> ChildrenGroupIds { get; set; }

        [DataMember(Order = 4)]
        public IList<System.Int32> ChildrenManufacturerIds { get; set; }        
    }
}
