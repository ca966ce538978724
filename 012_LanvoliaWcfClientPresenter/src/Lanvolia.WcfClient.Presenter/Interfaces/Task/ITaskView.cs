using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using TaskStatus = Lanvolia.WcfClient.Common.Enums.TaskStatus;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    /// <summary>
    /// Interface for the task view
    /// </summary>
    public interface ITaskView : IView
    {
        #region Properties

        /// <summary>
        /// The combined list; the typed lists below hold the tasks of one task type each.
        /// </summary>
        IList<WcfClient.Common.Entities.Tasks.Task> AllTasks { get; set; }

        IList<DeviceTask> DeviceTasks { get; set; }
        IList<AddDeviceToMflTask> MflApprovalTasks { get; set; }

        IList<RequestDeviceTask> NewDeviceTasks { get; set; }

        IList<RequestManufacturerTask> NewManufacturerTasks { get; set; }
        IList<RequestNodePermissionTask> PermissionTasks { get; set; }
        IList<AddDeviceToProjectTask> ProjectApprovalTasks { get; set; }

        IList<QSCheckTask> QsTasks { get; set; }
        /// <summary>
        /// Getter only and rebuilt by the view, so the presenter reads the current selection
        /// through it.
        /// </summary>
        List<WcfClient.Common.Entities.Tasks.Task> SelectedTasks { get; }

        IList<TokenTask> TokenTasks { get; set; }
        IList<PartsListNotificationTask> PartsListNotificationTasks { get; set; }
        /// <summary>
        /// Inquiry tasks are held as RelatedInquiryTask, not as the base Task type.
        /// </summary>
        IList<RelatedInquiryTask> InquiryTasks { get; set; }

        /// <summary>
        /// The presenter reads this toggle state to decide which tasks to show.
        /// </summary>
        bool IsOpenTasksButtonChecked { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the the message for asking to start the consilidating tasks
        /// </summary>
        /// <returns></returns>
        string GetTaskConsolidationStartedMessage { get; }   
        
        /// <summary>
        /// Gets the title of the reject task form.
        /// </summary>
        /// <returns></returns>
        string GetRejectTasksFormCaption();

        void EnableCancelButton(bool enable);

        /// <summary>
        /// method to enable/disable the commit button in the ribbon
        /// </summary>
        /// <param name="enable">true/false</param>
        void EnableCommitButton(bool enable);

        void EnableForwardToNodeButton(bool enable);

        void EnableRejectButton(bool enable);

        /// <summary>
        /// method to enable/disable the send to sender button in the ribbon
        /// </summary>
        /// <param name="enable">true/false</param>
        void EnableSendToSenderButton(bool enable);

        /// <summary>
        /// method to enable/disable the send to recipient button in the ribbon
        /// </summary>
        /// <param name="enable">true/false</param>
        void EnableSendToRecipientButton(bool enable);
        
        /// <summary>
        /// Enables/disables the two ribbon buttons that switch the task read states to read/unread
        /// </summary>
        void EnableSwitchReadUnreadStateButtons(bool enable);

        /// <summary>
        /// Recipient and sender statuses come from separate ribbon selections, so each has its own
        /// getter.
        /// </summary>
        List<TaskStatus> GetRecipientTaskStatus();

        List<TaskStatus> GetSenderTaskStatus();

        /// <summary>
        /// Gets the task status which need to be shown when the mode is StructureNodeTasks depending on the checked ribbon button
        /// </summary>
        /// <returns>The selected task status from the ribbons</returns>
        List<TaskStatus> GetStructureNodeTaskStatus();
        
        /// <summary>
        /// allowed task types for my tasks depended on the checked ribbon items
        /// </summary>
        /// <returns>list with allowed task types</returns>
        List<TaskType> GetAllowedTaskTypesForMyTasks();

        /// <summary>
        /// set the visibility for the qs task tab
        /// </summary>
        /// <param name="isVisible"></param>
        void SetQsTaskTabVisibility(bool isVisible);
     
        /// <summary>
        /// The presenter enforces the cancel only when this returns true.
        /// </summary>
        bool AskForEnforceCancelTasks();

        /// <summary>
        /// The cancel and reject failures each have their own message.
        /// </summary>
        void ShowCouldNotCancelDeviceTasksMessage();

        void ShowCouldNotRejectDeviceTasksMessage();

        /// <summary>
        /// The presenter enforces the reject only when this returns true.
        /// </summary>
        bool AskForEnforceRejectTasks();

        void ShowNoPersonsResponsibleForNodeWereFoundMessage();

        /// <summary>
        /// The caption getters below let the presenter take form titles from the view.
        /// </summary>
        string GetTasksResourceName();

        string GetCommitTasksFormCaption();
        
        string GetCancelTasksFormCaption();
        
        string GetForwardTasksToUsersFormCaption();

        string GetForwardTasksToNodeFormCaption();
        
        /// <summary>
        /// Removes only the given tasks from the view; nothing is reloaded.
        /// </summary>
        void RemoveTasks(List<WcfClient.Common.Entities.Tasks.Task> tasksToRemove);
        
        /// <summary>
        /// Redraws the grids from the lists already set, with no new data.
        /// </summary>
        void RefreshGrids();

        /// <summary>
        /// Moves the cursor to the first row of every grid.
        /// </summary>
        void SetGridsCursorPositionToStart();

        void ShowErrorCommitPermissionDoesNotExist();

        /// <summary>
        /// Wraps the specified method call with a waitcursor
        /// </summary>
        /// <param name="action">The method to call</param>
        void DoActionWithWaitCursor(System.Action action);

        /// <summary>
        /// Gets the title of the send task to senders form.
        /// </summary>
        /// <returns></returns>
        string GetSendTasksToSenderFormCaption();

        /// <summary>
        /// Gets the title of the send task to recipient form.
        /// </summary>
        /// <returns></returns>
        string GetSendTasksToRecipientFormCaption();
        
        /// <summary>
        /// Gets the filtered task read states from the ribbon
        /// </summary>
        /// <returns>the selected task read state from the ribbon</returns>
        List<TaskReadState> GetTaskReadStatesForMyTasks();

        /// <summary>
        /// Gets the filtered task read states from the ribbon
        /// </summary>
        /// <returns>the selected task read state from the ribbon</returns>
        List<TaskReadState> GetTaskReadStatesForStructureNodeTasks();

        /// <summary>
        /// The node name and type are for display; the node id is not passed.
        /// </summary>
        void SetSelectedNode(string nodeName, NodeType nodeType);

        /// <summary>
        /// The two flags are given separately, so the view can combine permission and node type
        /// checks itself.
        /// </summary>
        void EnableRefreshButtons(bool permissionToReadTasks, bool isValidNodeType);

        /// <summary>
        /// allowed task types for structure node tasks depended on the checked ribbon items
        /// </summary>
        /// <returns>list with allowed task types</returns>
        List<TaskType> GetAllowedTaskTypesForStructureNodeTasks();

        /// <summary>
        /// Enables or disables the ribbon groups of the my-tasks mode as a whole.
        /// </summary>
        void EnableMyTasksRibbonGroups(bool enable);

        void EnableAddRecipientToTaskButton(bool enable);

        void EnableTaskDetailsButton(bool enable);

        void EnableDeleteRecipientToTask(bool enable);

        /// <summary>
        /// Only a disable is declared; this interface has no matching enable.
        /// </summary>
        void DisableConsolidateTasksButton();
        #endregion
    }
}
