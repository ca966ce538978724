using System;

namespace Lanvolia.WcfClient.Common.Enums
{
    /// <summary>Statuswerte für Task</summary>
    [Flags]
    public enum TaskStatus
    {
        /// <summary> Ungültiger Wert </summary>
        Undefined           = 0,
        /// <summary> In Bearbeitung bei Empfänger </summary>
        InProcessRecipient  = 1,
        /// <summary> Abgeschlossen </summary>
        Done                = 2,
        /// <summary> Abgelehnt </summary>
        Rejected            = 3,
        /// <summary> Zurückgezogen </summary>
        Canceled            = 8,
        /// <summary> Wartet </summary>
        Waiting             = 10,
        /// <summary> In Bearbeitung bei Sender </summary>
        InProcessSender     = 11,
    }

    /// <summary>Tasktypen</summary>
    [Flags]
    public enum TaskType
    {
        /// <summary> Ungültiger Wert </summary>
        Undefined           = 0,
        /// <summary>Aufgabe beim Qualitätssicherer</summary>
        QSCheck             = 1,
        DeviceTask          = 2,

        AddDeviceToMfl      = 3,
        #region In Future
        /// <summary>
        /// Value 5 is not used between the reserved entries 4, 6 and 7.
        /// </summary>
        RequestNewDevice    = 4,
        RequestNewManufacturer = 6,
        RequestPermissions = 7,
        #endregion
        /// <summary>
        /// Numbering continues at 8 after the reserved values; 8 to 11 are consecutive.
        /// </summary>
        RequestDeviceForProject = 8,
        TokenTask               = 9,
        PartsListNotification   = 10,
        /// <summary>InquiryTask - neue Anfrage von MFL an Hersteller oder Lieferanten zur Bezugsfreigabe etc. </summary>
        InquiryTask           = 11
    }


    /// <summary>Aktionen für Tasks</summary>
    public enum TaskAction
    {
        /// <summary> Abbrechen </summary>
        Cancel           = 0,
        /// <summary> Bestätigen </summary>
        Commit           = 1,
        /// <summary> Ablehnen </summary>
        Reject           = 2,
        /// <summary> Weitergeben </summary>
        Forward          = 3,
        /// <summary> Zurück zum Empfänger </summary>
        ReturnToRecipient= 4,
        /// <summary> Zurück zum Sender </summary>
        ReturnToSender   = 5,
		/// <summary>
		/// Recipient Hinzufügen
		/// </summary>
		AddRecipients = 6,
		/// <summary>
		/// Recipient Entfernen
		/// </summary>
	    RemoveRecipient = 7
    }

    /// <summary>
    /// Members start at 1, so default(TaskReadState) is 0, which is neither Read nor Unread.
    /// </summary>
    public enum TaskReadState
    {
        Read    = 1,
        Unread  = 2
    }

    /// <summary>
    /// System is 0, so an origin that was never set reads as System.
    /// </summary>
    public enum TaskCreationOrigin
    {
        System = 0,
        User = 1
    }
}
