namespace Lanvolia.WcfClient.Common.Enums
{
    /// <summary>
    /// Every member has an explicit number; the "0 +" prefix does not change it, e.g. 0 + 71 is 71.
    /// </summary>
    public enum GlobalPermissionFunction
    {
        Undefined = 0,
        
        /// <summary>
        /// per user global permission function to allow export to Excel
        /// </summary>
        ExcelExport = 0 + 50,

        /// <summary>
        /// overwrite existing values in device import
        /// </summary>
        OverwriteExistingValuesInDeviceImport = 0 + 55,

        // 0051-0099 Administration functions
        UpdateConfigData = 0 + 71,

        UpdateUserAttributes = 0 + 72,

        // 0101-0799 U S E R      A N D      G R O U P      M A N A G E M E N T
        // 0101-0149 M A N A G E M E N T      (as well as F U N C T I O N S I N     N O D E      W I N D O W , FN s for Address Management,)
        // 0101-0119 General functions (search ext.etc)
        UserSearchExtended = 0 + 101,

        UserSearchAtOwnDomain = 0 + 102,

        // Log in as different user
        LogOnAs = 0 + 120,

        ShowOnlineUsers = 0 + 121,

        SendEMailTo = 0 + 122,  // all users all over the system

        ShowAllUsers = 0 + 123, // all users within same domain (i.e. company)

        // 0130-0139 Contact Information / events

        EditContactDataOfAllUsers = 0 + 130,

        ReadContactPersons = 0 + 135,

        /// <summary>
        /// user right which allows a user to edit all user rights
        /// </summary>
        AdminUserRights = 0 + 140,

        ShowRootAtOemSelection = 0 + 150,

        ShowPartsListAlsoAtMflNodeItems = 0 + 160,

        EditDeviceSubstitutionComparable = 0 + 582,

        GetDevicesByToken = 0 + 590,

        /// <summary>
        /// Export manufacturers as XML
        /// </summary>
        ExportManufacturers = 0 + 591,

        DeviceTask = 602,

        AddDeviceToMflTask = 0 + 603,

        RequestDeviceTask = 0 + 604,

        RequestManufacturerTask = 606,

        RequestNodePermissionTask = 0 + 607,

        AddDeviceToProjectTask = 0 + 608,

        /// <summary>
        /// 0901 is decimal 901, because C# has no octal literals.
        /// </summary>
        EditManufacturers = 0901,

        EditDeviceTypes = 902,

        AddDeviceTypes = 903,

        /// <summary>
        /// the user is automatically a recipient of all new manufacturers and devices and is able to accept these
        /// </summary>
        RecipientForNewManufacturerTask = 0 + 1010, // Neuer Hersteller benötigt Freigabe

        /// <summary>
        /// Together with RecipientForNewManufacturerTask this forms the 1010-1012 recipient group.
        /// </summary>
        RecipientForNewDeviceTask = 0 + 1011,

        RecipientForQsTask = 0 + 1012,

        /// <summary>
        /// shows the beta functions to the current user
        /// </summary>
        EnableBetaFeatures = 0 + 2001,

        EnableBetaFeaturesForExternUsers = 0 + 2002,

        /// <summary>
        /// designates the availability of the module
        /// </summary>
        ModuleDevicesCart = 0 + 3001,

        /// <summary>
        /// Right to show Job Management
        /// </summary>
        ManageJobs = 0 + 4001, //Viewing/Managing Jobs

        /// <summary>
        /// 9999 lies above every other value.
        /// </summary>
        AllUserRights = 9999
    }
}
