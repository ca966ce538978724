/*
 * Maps permission-function enum values to the names of the columns they govern, and GetColumns
 * returns the list for a given permission. The static constructor fills fixed entries from Device
 * property expressions. SetDevicePropertyColumns adds or replaces the entries for reading and
 * updating device properties at runtime. Both public methods lock on the dictionary itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lanvolia.Common.Helper;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties;
using Lanvolia.WcfClient.Common.Enums;

namespace Lanvolia.WcfClient.Common.Helpers
{
    public static class PermissionColumnMapping
    {
        /// <summary>
        /// Keys are values from several enum types boxed as object. A boxed enum equals another
        /// only if both type and value match, so equal numbers from different enums do not collide.
        /// </summary>
        private static readonly Dictionary<object, IList<string>> Mapping;
        static PermissionColumnMapping()
        {
            Mapping = new Dictionary<object, IList<string>>();

            List<string> deviceMaintenancePropertyNames = ExpressionHelper.CreatePropertyList<Device>(
                x => x.FirstTimeMaintainedAt,
                x => x.SecondTimeMaintainedAt,
                x => x.ThirdTimeMaintainedAt,
                x => x.FourthTimeMaintainedAt,
                x => x.RepairTag,
                x => x.ServiceLife,
                x => x.SparePartAvailability).ToList();
            // Read and update share one list instance, so any change made to it through one key is
            // seen through the other.
            Mapping[ManufacturerPermissionFunction.ReadMaintenanceHistoryData] = deviceMaintenancePropertyNames;
            Mapping[ManufacturerPermissionFunction.UpdateMaintenanceHistoryData] = deviceMaintenancePropertyNames;

            List<string> deviceNamePropertyNames = ExpressionHelper.CreatePropertyList<Device>(x => x.UserNameUpdated, x => x.UserNameCreated).ToList();
            Mapping[GlobalPermissionFunction.ReadContactPersons] = deviceNamePropertyNames;
        }

        public static IEnumerable<string> GetColumns(object permissionKey)
        {
            lock (Mapping)
            {
                IList<string> permissionFunctions;
                // An unmapped key throws. ReadDeviceProperties and UpdateDeviceProperties stay
                // unmapped until SetDevicePropertyColumns has run.
                if (!Mapping.TryGetValue(permissionKey, out permissionFunctions))
                    throw new Exception("No column mapping for permission key: " + permissionKey);
                // The stored list itself is returned, so callers use it outside the lock.
                return permissionFunctions;
            }
        }

        public static void SetDevicePropertyColumns(IEnumerable<DevicePropertyDefinitionSetup> properties)
        {
            lock (Mapping)
            {
                // Definitions without an Id are skipped, and each remaining Id becomes a column
                // key. Each call replaces the previous lists for both keys; an input of only
                // Id-less definitions maps both keys to an empty list.
                List<string> propertyNames = properties.Where(x => x.Id.HasValue).Select(x =>
                    DevicePropertyDefinitionSetup.CreateDevicePropertyColumnKey(x.Id.GetValueOrDefault())
                ).ToList();

                Mapping[NodePermissionFunction.ReadDeviceProperties] = propertyNames;
                Mapping[NodePermissionFunction.UpdateDeviceProperties] = propertyNames;
            }
        }
    }
}
