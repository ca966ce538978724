/*
 * Declares the view for a device's predecessors and successors: it shows the Device, its list of
 * PredecessorOrSuccessor entries and the current selection, and lets the presenter control the
 * edit and paste buttons. Several members return a bool that holds the user's answer to a yes/no
 * question, such as whether to lock a predecessor, create Mfl tasks or delete a follower.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Clipboard;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Devices.PredecessorAndSuccesor;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Devices
{
    public interface IDevicePredecessorOrSuccessorView : IView
    {
        bool AllowEditSucessors { get; set; }

        Device Device { get; set; }

        IList<PredecessorOrSuccessor> DeviceList { get; set; }

        PredecessorOrSuccessor SelectedDevice { get; }

        /// <summary>
        /// Sets the ribbon button check tag for edit mode
        /// </summary>
        /// <param name="enable">The value to set.</param>
        void CheckRibbonButtonEditMode(bool enable);

        bool ShouldThePredecessorDeviceBeLockedQuestion();

        void EnableRibbonButtonEditMode(bool enable);

        void RefetchDeviceList();

        void SetRibbonButtons();

        void ShowDeviceIsAlreadyDefinedAsPredecessorError();

        bool ShouldMflTasksBeCreatedForSuccessorDeviceQuestion();

        void EnablePasteButton(bool enable);

        bool AskIfFollowerShouldReallyBeDeleted();
    }
}
