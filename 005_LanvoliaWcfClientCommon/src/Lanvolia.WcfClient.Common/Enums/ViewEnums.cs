namespace Lanvolia.WcfClient.Common.Enums
{
    /// <summary>
    /// Callers match views by these string values, not by the constant names. Two differ from their
    /// names: the approved devices view is "NodeApprovedDevices" and the property definitions view
    /// is "ManufacturerPropertiesView". Being const, each value is copied into the calling
    /// assemblies at compile time, so changing one requires rebuilding every consumer.
    /// </summary>
    public static class ViewNames
    {
        #region Node Views
        /// <summary>View-Name des Sicht "ApprovedDevicesView" des Controllers Feature Node-Knoten</summary>
        public const string NodesViewApprovedDevicesView = "NodeApprovedDevices";
        /// <summary>View-Name des Sicht "LinkedMfls" des Controllers Feature Node-Knoten</summary>
        public const string NodesViewLinkedMfls = "NodeLinkedMfls";
        /// <summary>View-Name des Sicht "PartsLists" des Controllers Feature Node-Knoten</summary>
        public const string NodesViewPartsLists = "NodePartsLists";

        /// <summary>View-Name des Sicht "NodeOemSpecificFieldsView" des Controllers Feature Node-Knoten</summary>
        public const string NodesViewOemSpecificFieldsView = "NodeOemSpecificFieldsView";
        /// <summary>View-Name des Sicht "NodeManufacturerSpecificFieldsView" des Controllers Feature Node-Knoten</summary>
        public const string NodesViewManufacturerSpecificFieldsView = "NodeManufacturerSpecificFieldsView";
        /// <summary>View-Name des Sicht "NodeDataView" des Controllers Feature Node-Knoten</summary>
        public const string NodesViewNodeDataView = "NodeDataView";
        #endregion

        #region Manufacturer Views
        /// <summary>View-Name des Sicht "ManufacturerDetailView" des Controllers Feature der Hersteller</summary>
        public const string ManufacturersViewManufacturerDetailView = "ManufacturerDetailView";
        /// <summary>View-Name des Sicht "ManufacturerDeviceDocuments" des Controllers Feature der Hersteller</summary>
        public const string ManufacturersViewManufacturerDeviceDocuments = "ManufacturerDeviceDocuments";
        /// <summary>View-Name des Sicht "ManufacturerDocuments" des Controllers Feature der Hersteller</summary>
        public const string ManufacturersViewManufacturerDocuments = "ManufacturerDocuments";
        /// <summary>View-Name des Sicht "ManufacturerDevices" des Controllers Feature der Hersteller</summary>
        public const string ManufacturersViewManufacturerDevices = "ManufacturerDevices";
        /// <summary>View-Name des Sicht "ManufacturerDeviceClassesView" des Controllers Feature der Hersteller</summary>
        public const string ManufacturersViewManufacturerDeviceClassesView = "ManufacturerDeviceClassesView";
        /// <summary>View-Name des Sicht "ManufacturerCatalogArticlesView" des Controllers Feature der Hersteller</summary>
        public const string ManufacturersViewManufacturerCatalogArticlesView = "ManufacturerCatalogArticlesView";
        /// <summary>View-Name des Sicht "ManufacturerPropertyDefinitions" des Controllers Feature der Hersteller</summary>
        public const string ManufacturersViewManufacturerPropertyDefinitions = "ManufacturerPropertiesView";
        #endregion
    }
}
