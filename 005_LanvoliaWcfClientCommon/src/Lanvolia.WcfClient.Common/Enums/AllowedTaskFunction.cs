namespace Lanvolia.WcfClient.Common.Enums
{
    /// <summary>
    /// enum <see cref="AllowedTaskFunction"/>
    /// This enum defines the preconditions of the user-right functions related to the entity task
    /// are allowed for a user depending on the task's status, type and owner
    /// </summary>
    public enum AllowedTaskFunction
    {
        // ==> "Task-Kommentar aktualisieren"
        IsUpdatingCommentAllowed,

        // ==> "Task-Daten aktualisieren"
        IsUpdatingDataAllowed,

        // ==> "Task-Knoten aktualisieren"
        IsUpdatingNodeAllowed,

        // ==> "Task abschließen"
        IsCommittingAllowed,

        // ==> "Task ablehnen"
        IsRejectingAllowed,

        // ==> "Task absagen"
        IsCancelingAllowed,

        // ==> "Task abbrechen"
        IsClosingAllowed,

        // ==> "Rückfrage-Task an Eigentümer-Knoten senden"
        IsForwardingToNodeAllowed,

        // ==> "Task an Empfänger senden"
        IsSendingToRecipientAllowed,

        // ==> "Task an Absender senden"
        IsSendingToSenderAllowed,

        // ==> "Empfänger hinzufügen"
        IsAddingRecipientsAllowed,

        // ==> "Empfänger entfernen"
        IsRemovingRecipientsAllowed,

        // ==> "Klärungsbedarf-Task erstellen"
        IsAddingInquiryTaskAllowed,
    }
}
