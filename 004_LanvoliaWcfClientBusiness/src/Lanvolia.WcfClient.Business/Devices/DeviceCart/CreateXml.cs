/*
 * Builds and parses the XML used to save and load carts of devices and parts-list items. Both save
 * methods first write a field list that names the chosen columns. Then they write one element per
 * item, holding its Id and one child per column whose text comes from the caller's func. The whole
 * tree is serialised to a string. Loading only parses text back into an XDocument, and reading the
 * columns out of it is left to the caller.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.PartsLists;

namespace Lanvolia.WcfClient.Business.Devices.DeviceCart
{
    public interface ICreateXml
    {
        /// <summary>
        /// Provides XMLDocument as string with the Id and the given columns of all Devices.
        /// Column values are provided by func.
        /// </summary>
        /// <returns>
        /// XMLDocument as string.
        /// </returns>
        string ForSavingDeviceCart(IList<string> columnNames, IEnumerable<ComposedDevice> composedDevices, System.Func<ComposedDevice, string, string> func);

        string ForSavingPartsListCart(IList<string> columnNames, IEnumerable<PartsListItem> partsListItems, System.Func<PartsListItem, string, string> func);

        /// <summary>
        /// Provides XMLDocument for loaded XMLDocument as string.
        /// </summary>
        /// <returns>
        /// XMLDocument as XDocument.
        /// </returns>
        XDocument FromLoadedDeviceCart(string fileContent);
    }

    public class CreateXml : ICreateXml
    {
        public string ForSavingDeviceCart(IList<string> columnNames, IEnumerable<ComposedDevice> composedDevices, System.Func<ComposedDevice, string, string> func)
        {
            // Column names are stored verbatim here, spaces included, while the per-device
            // elements below use the underscored form.
            var deviceFields = new XElement("DeviceFields",
                from c in columnNames
                select new XElement("DeviceField", c));
            var devices = new XElement("Devices",
                from d in composedDevices
                select
                    new XElement("Device", new XElement("Id", d.Id.Value), from c in columnNames
                                                                           select
                                                                               new XElement(c.Replace(' ', '_'), func.Invoke(d, c))));
            // XDocument.ToString writes indented output without an XML declaration.
            return new XDocument(new XElement("Root", deviceFields, devices)).ToString();
        }

        public string ForSavingPartsListCart(IList<string> columnNames, IEnumerable<PartsListItem> partsListItems, System.Func<PartsListItem, string, string> func)
        {
            var deviceFields = new XElement("PartsListItemFields",
                from c in columnNames
                select new XElement("PartsListItemField", c));
            var devices = new XElement("PartsListItem",
                from d in partsListItems
                select
                    new XElement("PartsListItem", new XElement("Id", d.Id.Value), from c in columnNames
                                                                           select
                                                                               new XElement(c.Replace(' ', '_'), func.Invoke(d, c))));
            return new XDocument(new XElement("Root", deviceFields, devices)).ToString();
        }

        public XDocument FromLoadedDeviceCart(string fileContent)
        {
            // XDocument.Parse throws XmlException on malformed text. No structure check follows,
            // so any well-formed XML is returned as is.
            return XDocument.Parse(fileContent);
        }
    }
}
