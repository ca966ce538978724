/*
 * Definition of a custom device property, tied to an OEM id, with a multilanguage name and
 * creation and update audit fields. CloneTo copies onto an existing instance and GetClone creates
 * a new one, both through AutoMapper's static Mapper.
 */
using System;
using Lanvolia.Common;
using Lanvolia.WcfClient.Common.Interfaces;
using AutoMapper;
using Evlevel.Common.Extensions;

namespace Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties
{
    public class DevicePropertyDefinition : IIdentity
    {
        public DevicePropertyDefinition()
        {
            // Assigning a string to a MultilanguageString property compiles only through a
            // conversion from string defined on that type.
            this.PropertyName = string.Empty;
        }

        /// <summary>
        ///     Name of the property
        /// </summary>
        public MultilanguageString PropertyName { get; set; }

        public int OemId { get; set; }

        public int? Id { get; set; }

        public DateTime DateCreated { get; set; }

        public string UserNameCreated { get; set; }

        public DateTime DateUpdated { get; set; }

        public string UserNameUpdated { get; set; }

        public void CloneTo(DevicePropertyDefinition target)
        {
            Mapper.Map(this, target);
        }

        public DevicePropertyDefinition GetClone()
        {
            return Mapper.Map<DevicePropertyDefinition>(this);
        }
    }
}
