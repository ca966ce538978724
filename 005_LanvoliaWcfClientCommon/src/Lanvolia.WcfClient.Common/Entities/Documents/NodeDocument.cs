/*
 * A Document subtype whose CloneTo maps onto an existing target and whose GetClone maps into a new
 * instance via AutoMapper.
 */
using System;
using AutoMapper;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Entities.Documents
{
    public class NodeDocument : Document, ICloneable<NodeDocument>
    {
        public void CloneTo(NodeDocument target)
        {
            Mapper.Map(this, target);
        }

        public NodeDocument GetClone()
        {
            return Mapper.Map<NodeDocument>(this);
        }
    }
}
