namespace Lanvolia.WcfClient.Common.Enums
{
    /// <summary>
    /// Aufgezählte functionalen Rechte
    /// </summary>
	public enum NodePermissionFunction
	{
        #region Rights for methods wich operate on nodes

        /// <summary>
        /// Recht um Knoten lesen zu dürfen.
        /// </summary>
        ReadNode=10200,

        /// <summary>
        /// Recht um Knoten hinzufügen zu dürfen.
        /// </summary>
        AddNode = 10201,

        /// <summary>
        /// Recht um Knoten ändern zu dürfen.
        /// </summary>
        UpdateNode = 10202,

        /// <summary>
        /// Recht um Knoten entfernen zu dürfen.
        /// </summary>
        DeleteNode = 10203,

        /// <summary>
        /// Rechte um Rtf-Manager zu verwalten
        /// </summary>
        ReadRtf              = 10210,
		/// <summary>
		/// Rtf rights skip 10211. ExportRtfForBqf takes 10229, just below the Mfl block at 10230.
		/// </summary>
		UpdateRtf			 = 10212,
		ExportRtfForBqf		 = 10229,

        /// <summary>
        /// Rechte um Mfls zu verwalten
        /// </summary>
        ReadLinkedMfls = 10230,
        /// <summary>
        /// Within a block the last digit gives the operation: 0 read, 1 add, 2 update, 3 delete.
        /// Example: PartsList is 10240 to 10243.
        /// </summary>
        AddLinkedMfls = 10231,
        UpdateLinkedMfls = 10232,
        DeleteLinkedMfls = 10233,

        /// <summary>
        /// Rechte um Stücklisten zu verwalten
        /// </summary>
        ReadPartsList = 10240,
        AddPartsList = 10241,
        UpdatePartsList = 10242,
        DeletePartsList = 10243,

        /// <summary>
        /// Rechte um Knoten-Geräte-Beziehungen zu verwalten
        /// </summary>
        ReadNodeDeviceLink = 10250,
        AddNodeDeviceLink = 10251,
        /// <summary>
        /// There is no update right here. 10252 stays free so that delete keeps the 3 slot.
        /// </summary>
        DeleteNodeDeviceLink = 10253,

        /// <summary>
        /// Rechte um Tokens zu verwalten
        /// </summary>
        ReadToken = 10260,
        AddToken = 10261,
        UpdateToken = 10262,
        DeleteToken = 10263,

        /// <summary>
        /// Rechte für Eigenschaften von Gerätetypen-Datensätzen
        /// </summary>
		ReadManufacturerProperties = 10273,
		/// <summary>
		/// Manufacturer (10273/10274), device (10275/10276) and OEM definition (10277/10278) rights
		/// come as read/update pairs rather than in the 0 to 3 pattern.
		/// </summary>
		UpdateManufacturerProperties = 10274,

        /// <summary>
        ///  Rechte für Eigenschaften von Gerätegruppen-Datensätzen
        /// </summary>
        ReadDeviceProperties = 10275,
        UpdateDeviceProperties = 10276,

        /// <summary>
        ///  Rechte für OEM-Eigenschaftsdefinitionen
        /// </summary>
        ReadOemPropertyDefinitions = 10277,
        UpdateOemPropertyDefinitions = 10278,

        /// <summary>
        /// Rechte die Benutzerrechte zu lesen
        /// </summary>
        ReadAllUserPermissions = 10280,
        ReadOemUserPermissions = 10281,
        UpdateOemUserPermissions = 10282,

        /// <summary>
        /// Rechte auf der Lieferantenseite
        /// </summary>
        ReadSupplierUserPermissions = 10283,
        UpdateSupplierUserPermissions = 10284,

        /// <summary>
        /// Rechte auf den Datensätze zum Einfrieren
        /// </summary>
        ReadStoredApprovedDevices = 10290,
        AddStoredApprovedDevices = 10291,
        UpdateStoredApprovedDevices = 10292,
        DeleteStoredApprovedDevices = 10293,

        /// <summary>
        /// Rechte für Aufgaben
        /// </summary>
        ReadTask = 10294,
        UpdateTask = 10295,

        /// <summary>
        /// Rechte um Knoten-Dokumente zu verwalten
        /// </summary>
        ReadNodeDocuments = 10300,
        UpdateNodeDocuments = 10302,

        #endregion

		/// <summary>
		/// 10101 sits outside both the 102xx node-method range and the regions.
		/// </summary>
		CreateNodeLogBook	 = 10101,

		#region User Roles for Nodes

		/// <summary>
		/// Roles use 110xx on the OEM side and 111xx on the supplier side. Each side runs manager,
		/// read-only, read-write in that order.
		/// </summary>
		NodeManager			 = 11001,
		OemUserReadOnly		 = 11002,
		OemUserReadWrite	 = 11003,

		SupplierManager		 = 11101,
		SupplierUserReadOnly = 11102,
		SupplierUserReadWrite= 11103,

		#endregion

		/// <summary>Nutzer hat uneingeschränktes Recht in jedem Fall. Globales Recht</summary>
		AllUserRights        =19999   //*DONT Change  warning this right is also comparing in db
	}
}
