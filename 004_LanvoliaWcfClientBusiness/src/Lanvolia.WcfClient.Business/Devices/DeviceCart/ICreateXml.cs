/*
 * Declares XML helpers: two methods build a string from column names and a sequence of items, each
 * also taking a Func that receives an item and a string and returns a string, and one parses file
 * content into an XDocument.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.PartsLists;

namespace Lanvolia.WcfClient.Business.Devices.DeviceCart
{
    public interface ICreateXml
    {
        string ForSavingDeviceCart(IList<string> columnNames, IEnumerable<ComposedDevice> composedDevices,
            Func<ComposedDevice, string, string> func);

        XDocument FromLoadedDeviceCart(string fileContent);
        string ForSavingPartsListCart(IList<string> columnNames, IEnumerable<PartsListItem> partsListItems,
            Func<PartsListItem, string, string> func);
    }
}
