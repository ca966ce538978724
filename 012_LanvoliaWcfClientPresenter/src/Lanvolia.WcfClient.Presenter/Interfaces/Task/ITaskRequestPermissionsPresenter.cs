/*
 * Declares the permission request presenter: confirm, choose a project, update the OK button, and
 * open details, contacts or navigation for a node given by id.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskRequestPermissionsPresenter : IPresenter<ITaskRequestPermissionsView>
    {
        void OkButtonClicked();
        void SelectProject();
        void UpdateViewButton();

        void ShowNodeDetails(int nodeId);

        void ShowContactPersons(int nodeId);

        void NavigateToNode(int nodeId);
    }
}
