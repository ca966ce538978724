/*
 * Declares the new-manufacturer request screen: description, manufacturer name, company data, OK
 * state, field validation and two messages.
 */
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskRequestNewManufacturerView : IView
    {
        string Description { get; set; }
        string ManufacturerName { get; set; }
        bool OkButtonEnabled { set; }
        CompanyData CompanyData { get; set; }

        void CloseShell();
        void ShowNoPersonsResponsibleForManufacturersFoundMessage();
        /// <summary>
        /// Takes the conflicting manufacturer name as its argument.
        /// </summary>
        void ShowManufacturerNameOrNameMappingAlreadyExistsMessage(string manufacturerName);
        bool MandatoryFieldsAreValid();
    }
}
