/*
 * Shows the inquiry tasks attached to one task and lets the user open or create them. On view load
 * it creates a cancellation source, subscribes to inquiry-task saves, reads the inquired task from
 * the view parameter, loads its inquiry tasks into the view, then sets the create button. A save
 * for the same task reloads the list, and cleanup unsubscribes. Opening and creating both publish
 * a CreateShellRequest on the event aggregator rather than building views here.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Tasks;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters.Tasks;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using Lanvolia.WcfClient.Presenter.Interfaces.Task;
using Microsoft.Practices.Prism.Events;

namespace Lanvolia.WcfClient.Presenter.Tasks
{
    public class ShowAccompanyingInquiryTasksPresenter : SessionPresenter<IShowAccompanyingInquiryTasksView>, IShowAccompanyingInquiryTasksPresenter
    {
        #region fields

        private readonly IEventAggregator _eventAggregator;
        private readonly IInquiryTaskService _inquiryTaskService;
        /// <summary>
        /// Assigned only in OnViewLoadedAsync and shared by every load, so CancelPendingRequests
        /// and save-triggered reloads require the view to have been loaded first.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Kept so UpdateViewButtons can read the allowed functions after the load completes.
        /// </summary>
        private Lanvolia.WcfClient.Common.Entities.Tasks.Task _inquiredTask;

        #endregion
        #region ctor

        public ShowAccompanyingInquiryTasksPresenter(IApplicationContextProvider applicationContextProvider, 
            IEventAggregator eventAggregator, IInquiryTaskService inquiryTaskService, IShowMessage showMessage)
            : base(applicationContextProvider, showMessage)
        {
            _eventAggregator = eventAggregator;
            _inquiryTaskService = inquiryTaskService;
        }

        #endregion
        #region methods
        public async Task OnViewLoadedAsync()
        {
            _cancellationTokenSource = new CancellationTokenSource();
            
            // Subscribing before the first await means a save published while the initial load is
            // running still triggers a reload.
            RegisterEvents();

            try
            {
                // Only cancellation is caught below; a parameter of another type or a task without
                // an Id throws out of this method.
                var parameter = (ShowAccompanyingInquiryTasksParameter)Parameter;
                _inquiredTask = parameter.InquiredTask;
                await LoadInquiryTasksAsync(parameter.InquiredTask.Id.Value, _cancellationTokenSource.Token);
                // Reached only after a load that was not cancelled; a cancelled load leaves the
                // button state unchanged.
                UpdateViewButtons();
            }
            catch (OperationCanceledException)
            {
                //do nothing
            }
        }

        public void ShowInquiryTaskDetailView()
        {
            ShowEditInquiryTaskShell(View.SelectedInquiryTask);
        }
        
        public void CancelPendingRequests()
        {
            _cancellationTokenSource.Cancel();
        }

        public void CreateInquiryTask()
        {
            var eventArgs = new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.TaskInquiryTask,
                Parameter = new TaskInquiryTaskParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    InquiredTask = (Parameter as ShowAccompanyingInquiryTasksParameter)?.InquiredTask
                },
            };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(eventArgs);
        }

        public override void OnViewCleanup()
        {
            // Unsubscribing before base cleanup keeps a later save from reloading into a view
            // being torn down.
            UnregisterEvents();

            base.OnViewCleanup();
        }

        private void UpdateViewButtons()
        {
            // The button is enabled only when the task's allowed functions include adding inquiry
            // tasks.
            View.EnableCreateInquiryTaskButton(_inquiredTask.AllowedTaskFunctions.Contains(AllowedTaskFunction.IsAddingInquiryTaskAllowed));
        }

        private void RegisterEvents()
        {
            _eventAggregator.GetEvent<InquiryTaskSavedEvent>().Subscribe(InquiryTaskSaved);
        }

        private void UnregisterEvents()
        {
            _eventAggregator.GetEvent<InquiryTaskSavedEvent>().Unsubscribe(InquiryTaskSaved);
        }

        /// <summary>
        /// Async void so it fits the event subscription signature; only cancellation is handled,
        /// when the form closes mid-load.
        /// </summary>
        private async void InquiryTaskSaved(int taskId)
        {
            try
            {
                var parameter = Parameter as ShowAccompanyingInquiryTasksParameter;
                // Lifted nullable comparison: a saved id 42 against an inquired Id 42 reloads,
                // while a null parameter, task or Id compares false and skips the reload.
                if (taskId == parameter?.InquiredTask?.Id)
                {
                    await LoadInquiryTasksAsync(parameter.InquiredTask.Id.Value, _cancellationTokenSource.Token);
                }
            }
            catch (OperationCanceledException)
            {
                //ok, when the parent form has been closed while loading data
            }
        }

        private async Task LoadInquiryTasksAsync(int taskId, CancellationToken cancellationToken)
        {
            var inquiryTasks = await _inquiryTaskService.GetInquiryTasksForAsync(((ShowAccompanyingInquiryTasksParameter)Parameter).InquiredTask.Id.Value, _cancellationTokenSource.Token);
            // The fetched result replaces the view's whole list.
            View.InquiryTasks = inquiryTasks;
        }


        private void ShowEditInquiryTaskShell(Lanvolia.WcfClient.Common.Entities.Tasks.InquiryTask inquiryTask)
        {
            var parameter = new TaskEditInquiryTaskParameter
            {
                CallingForm = View.ParentFormOrSelf,
                Task = inquiryTask
            };

            // Uses the same shell name as CreateInquiryTask; only the parameter differs, carrying
            // the selected inquiry task instead of the inquired task.
            ShowTaskDetailShell(parameter, ShellCreatorNames.TaskInquiryTask);
        }

        private void ShowTaskDetailShell(IViewParameter parameter, ShellCreatorNames shellCreatorName)
        {
            var eventArgs = new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = shellCreatorName,
                Parameter = parameter
            };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(eventArgs);
        }
        #endregion


    }
}
