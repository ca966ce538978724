/*
 * An item with a settable, nullable parent id, used to build hierarchies.
 */
using System;

namespace Lanvolia.WcfClient.Common.Interfaces
{
    public interface IBaseItemHierarchically : IBaseItem
    {
        Int32? ParentId { get; set; }
    }
}
