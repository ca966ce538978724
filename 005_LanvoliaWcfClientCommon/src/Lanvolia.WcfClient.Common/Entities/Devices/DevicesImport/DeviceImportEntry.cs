/*
 * One row of a device import, with each field held as raw text or multilanguage text before
 * conversion. Each row also carries one additional-property entry per registered device property
 * definition. The constructor calls EnsureDynamicProperties, so DevicePropertyDefinitionSetup.All
 * must be initialised before any entry is created. After AdditionalProperties is replaced, for
 * example by deserialisation, the method can be called again to fill gaps and restore order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.Common;
using Lanvolia.Common.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties;

namespace Lanvolia.WcfClient.Common.Entities.Devices.DevicesImport
{
    public class DeviceImportEntry : IHaveDynamicProperties
    {
        public DeviceImportEntry()
        {
            // Throws InvalidOperationException if definitions have not been loaded yet.
            this.EnsureDynamicProperties();
        }

        public IList<DevicePropertyImportEntry> AdditionalProperties { get; set; }

        public string ArticleNumber { get; set; }

        public string ArticleType { get; set; }

        public string CertificateCCC { get; set; }

        public string CertificateCE { get; set; }

        public string CertificateCSA { get; set; }

        public string CertificateUL { get; set; }

        public MultilanguageString Denomination { get; set; }

        public string Depth { get; set; }

        public MultilanguageString Description { get; set; }

        public string DeviceClass { get; set; }

        public MultilanguageString DeviceType { get; set; }

        public string Diameter { get; set; }

        public string FirstTimeMaintainedAt { get; set; }

        public string FourthTimeMaintainedAt { get; set; }

        public string Height { get; set; }

        public string Length { get; set; }

        public string Manufacturer { get; set; }

        public string LanvoliaId { get; set; }

        public string NodeChapterNumberPath { get; set; }

        public string Note { get; set; }

        public string PackingUnit { get; set; }

        public string PerformanceLevel { get; set; }

        public MultilanguageString Remark { get; set; }

        public string RepairTag { get; set; }

        public string SecondTimeMaintainedAt { get; set; }

        public string ServiceLife { get; set; }

        public string SparePartAvailability { get; set; }

        public string Td1 { get; set; }

        public string Td2 { get; set; }

        public string Tg1 { get; set; }

        public string Tg2 { get; set; }

        public string Tg3 { get; set; }

        public string ThirdTimeMaintainedAt { get; set; }

        public string Width { get; set; }

        public string ListPriceInEuro { get; set; }

        public string Standard { get; set; }

        public string AdditionalManufacturerInformation { get; set; }

        #region Public Methods and Operators

        /// <summary>
        /// Adds an empty-valued entry for each registered definition not yet present, then sorts by
        /// definition id. For example, with definitions 3 and 5 and existing entries [5:"x"], the
        /// result is [3:"", 5:"x"].
        /// </summary>
        public void EnsureDynamicProperties()
        {
            if (DevicePropertyDefinitionSetup.All == null)
            {
                throw new InvalidOperationException("No DevicePropertyDefinitions were loaded!");
            }

            if (this.AdditionalProperties == null)
            {
                this.AdditionalProperties = new List<DevicePropertyImportEntry>();
            }

            // Missing definitions are looked up only when counts differ; equal counts skip the
            // fill entirely.
            if (this.AdditionalProperties.Count != DevicePropertyDefinitionSetup.All.Count)
            {
                // Snapshot of the definition ids already present, used to find which definitions
                // still need an entry.
                var existingProperties = this.AdditionalProperties.Select(x => x.DevicePropertyDefinitionId).ToList();
                foreach (var propertyDefinition in
                    DevicePropertyDefinitionSetup.All.Where(x => !existingProperties.Contains(x.Key)).Select(x => x.Value))
                {
                    // All is built only from definitions that had an Id, so the converted id comes
                    // from a set value.
                    this.AdditionalProperties.Add(
                        new DevicePropertyImportEntry
                            {
                                DevicePropertyDefinitionId = Convert.ToInt32(propertyDefinition.Id),
                                Value = string.Empty
                            });
                }
            }

            // Sorting gives every row the same property order. The list is replaced with a new
            // List, so a reference to the old list held elsewhere does not see the sort.
            this.AdditionalProperties = this.AdditionalProperties.OrderBy(x => x.DevicePropertyDefinitionId).ToList();
        }

        #endregion
    }
}
