/*
 * Describes a group as a permission source. It links upward through an optional parent id and
 * downward through lists of child group ids and child user ids.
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
    public class GroupDto : PermissionSource
    {
        [DataMember(Order = 1)]
        public string GroupName { get; set; }

        /// <summary>
        /// Null means the group has no parent; nothing here checks that the parent id and the child
        /// lists agree.
        /// </summary>
        [DataMember(Order = 2)]
        public Nullable<Int32> ParentGroupId { get; set; }

        [DataMember(Order = 3)]
        public IList<System.Int32> ChildrenGroupIds { get; set; }

        [DataMember(Order = 4)]
        public IList<System.Int32> ChildrenUserIds { get; set; }        
    }
}
