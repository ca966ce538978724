/*
 * Declares the permission request screen; comment, description, equipment number, permission and
 * principal are read-only inputs, while the node id can be read and written.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Task
{
    public interface ITaskRequestPermissionsView : IView
    {
        string Comment { get; }
        string Description { get; }
        string EquipmentNumber { get; }
        /// <summary>
        /// Setter only; the presenter shows the node name but never reads it back.
        /// </summary>
        string LastKnownNodeName { set; }
        int NodeId { get; set; }
        bool OkButtonEnabled { set; }
        string Permission { get; }
        string Principal { get; }
        void CloseShell();
        bool AreMandatoryFieldsValid();
        void ShowNoPersonResponsibleFoundForNode();
        void ShowMsgBox(string text, string caption);
    }
}
