/*
 * Describes a device with its linked nodes, documents, properties and related devices, and keeps
 * its property list in step with the loaded property definitions. The constructor and
 * EnsureDynamicProperties run the same private fill step. That step adds an empty DeviceProperty
 * for each missing definition, sorts the list by definition id and supplies a default
 * DeviceCaeRuplan. Property definitions must be loaded before any instance is created, because
 * construction throws otherwise. Cloning goes through AutoMapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Lanvolia.Common.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties;
using Lanvolia.WcfClient.Common.Entities.Devices.PredecessorAndSuccesor;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Entities.NodeLinks;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Entities.Devices
{
    public class ComposedDevice : Device, IHaveDynamicProperties, ICloneable<ComposedDevice>, ICloneTo<ComposedDevice>
    {
        #region Constructors

        /// <summary>
        /// Construction runs the fill step first, so creating a ComposedDevice or any subclass
        /// throws InvalidOperationException while DevicePropertyDefinitionSetup.All is null.
        /// Afterwards DeviceProperties, DeviceCaeRuplan, Nodes and NodeDeviceLinks are non-null;
        /// the other lists stay null.
        /// </summary>
        public ComposedDevice()
        {
            EnsureDynamicPropertiesInternal();

            Nodes = new List<Node>();
            NodeDeviceLinks = new List<NodeDeviceLink>();
        }

        #endregion Constructors

        public List<PredecessorOrSuccessor> Compareables { get; set; }

        public DeviceCaeRuplan DeviceCaeRuplan { get; set; }

        public List<DeviceProperty> DeviceProperties { get; set; }

        public List<DeviceDocumentLink> DocumentLinks { get; set; }

        public List<DeviceDocument> Documents { get; set; }

        public List<NodeDeviceLink> NodeDeviceLinks { get; set; }

        public List<Node> Nodes { get; set; }

        public List<PredecessorOrSuccessor> Successors { get; set; }

        public IList<DeviceGroupItem> DeviceGroupItems { get; set; }

        #region Methods

        public void CloneTo(ComposedDevice target)
        {
            Mapper.Map(this, target);
        }

        /// <summary>
        /// Builds the copy that GetClone returns, mapped into a new instance by the static mapper;
        /// subclasses may override it to change what GetClone produces.
        /// </summary>
        protected virtual ComposedDevice CreateClone()
        {
            return Mapper.Map<ComposedDevice>(this);
        }

        #endregion Methods

        #region DevicePropertyHolder

        /// <summary>
        /// Adds empty properties for devices which has no entry for currently available property definitions
        /// </summary>
        /// <exception cref="InvalidOperationException">No DevicePropertyDefinitions were loaded!</exception>
        public virtual void EnsureDynamicProperties()
        {
            EnsureDynamicPropertiesInternal();
        }

        private void EnsureDynamicPropertiesInternal()
        {
            // Checked before anything is touched, so a failed call leaves the device unchanged.
            if (DevicePropertyDefinitionSetup.All == null)
            {
                throw new InvalidOperationException("No DevicePropertyDefinitions were loaded!");
            }

            if (DeviceProperties == null)
            {
                DeviceProperties = new List<DeviceProperty>();
            }

            // The fill runs only when the counts differ; equal counts are taken as complete.
            // Example: definitions keyed 1, 2, 3 and one stored property with id 2 lead to 1 and 3
            // being added with empty values, and the sort then gives 1, 2, 3.
            if (DeviceProperties.Count != DevicePropertyDefinitionSetup.All.Count)
            {
                // Stored ids are matched against the definition keys, while new entries take their
                // id from the definition's Id converted to int.
                var existingProperties = DeviceProperties.Select(x => x.PropertyDefinitionId).ToList();

                foreach (
                    var propertyDefinition in
                        DevicePropertyDefinitionSetup.All.Where(x => !existingProperties.Contains(x.Key)).ToList()
                            .Select(x => x.Value))
                {
                    DeviceProperties.Add(new DeviceProperty
                    {
                        PropertyDefinitionId = Convert.ToInt32(propertyDefinition.Id),
                        PropertyValue = string.Empty
                    });
                }
            }

            // Assigns a new sorted list, so a reference held to the previous list keeps the old
            // order.
            DeviceProperties = DeviceProperties.OrderBy(x => x.PropertyDefinitionId).ToList();

            if (DeviceCaeRuplan == null)
            {
                DeviceCaeRuplan = new DeviceCaeRuplan();
            }
        }

        #endregion DevicePropertyHolder

        public ComposedDevice GetClone()
        {
            return CreateClone();
        }
    }
}
