/*
 * A Document subtype that clones through the static AutoMapper mapper, either onto an existing
 * target or into a new ManufacturerDocument, so results follow the configured mapping.
 */
using System;
using AutoMapper;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Devices;

namespace Lanvolia.WcfClient.Common.Entities.Documents
{
    public class ManufacturerDocument : Document, ICloneable<ManufacturerDocument>
    {
        public void CloneTo(ManufacturerDocument target)
        {
            Mapper.Map(this, target);
        }

        public ManufacturerDocument GetClone()
        {
            return Mapper.Map<ManufacturerDocument>(this);
        }
    }
}
