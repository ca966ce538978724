/*
 * Builds a new-manufacturer request from the view's description, manufacturer name and company
 * data, sends it to the manufacturer task service, and closes the shell only when that call
 * returns normally. Three known business exceptions are caught and shown as view messages, leaving
 * the window open so the user can correct the input. Any other exception escapes OkButtonClicked,
 * so CloseShell is not reached either. The OK button's enabled state rests only on the view's own
 * mandatory-field check.
 */
using Autofac;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters.Tasks;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.Task;

namespace Lanvolia.WcfClient.Presenter.Tasks
{
    /// <summary>
    /// Description of TaskRequestNewManufacturerPresenter.
    /// </summary>
    public class TaskRequestNewManufacturerPresenter : SessionPresenter<ITaskRequestNewManufacturerView>, ITaskRequestNewManufacturerPresenter
    {
        private readonly IRequestManufacturerTaskService _requestManufacturerTaskService;

        public TaskRequestNewManufacturerPresenter(IRequestManufacturerTaskService requestManufacturerTaskService,
                                                   IShowMessage showMessage,
                                                   IApplicationContextProvider applicationContextProvider)
            : base(applicationContextProvider, showMessage)
        {
            _requestManufacturerTaskService = requestManufacturerTaskService;
        }

        /// <summary>
        /// Event triggered by the button 'OK'
        /// </summary>
        public void OkButtonClicked()
        {
            // Set only inside a catch block, so it tells the final step whether the service call
            // succeeded.
            bool exceptionFound = false;

            // The view's Description is sent as the request's Comment.
            CreateManufacturerTaskRequest request = new CreateManufacturerTaskRequest
            {
                Comment = View.Description,
                ManufacturerName = View.ManufacturerName,
                CompanyData = View.CompanyData
            };

            try
            {
                _requestManufacturerTaskService.CreateRequestManufacturerTask(request);
            }
            catch (NoPersonsResponsibleForManufacturersAreFoundException)
            {
                exceptionFound = true;
                View.ShowNoPersonsResponsibleForManufacturersFoundMessage();
            }
            catch (ManufacturerNameAlreadyExistsException)
            {
                exceptionFound = true;
                // A clash with an existing name and a clash with a name mapping produce the same
                // message, showing the name the user entered.
                View.ShowManufacturerNameOrNameMappingAlreadyExistsMessage(View.ManufacturerName);
            }
            catch (ManufacturerNameMappingAlreadyExistsException)
            {
                exceptionFound = true;
                View.ShowManufacturerNameOrNameMappingAlreadyExistsMessage(View.ManufacturerName);
            }

            if (exceptionFound == false)
                View.CloseShell();
        }

        /// <summary>
        /// Updates the enabled state of the 'Ok' button in the View
        /// </summary>
        public void CheckIfOkButtonCanBeEnabled()
        {
            // No service call is made here; enabling depends solely on the view's validation
            // result.
            View.OkButtonEnabled = View.MandatoryFieldsAreValid();
        }
    }
}
