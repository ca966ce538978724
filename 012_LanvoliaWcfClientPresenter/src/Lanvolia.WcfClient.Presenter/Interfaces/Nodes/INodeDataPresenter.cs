/*
 * Declares the presenter for INodeDataView, handling edit mode, long text and node name edits,
 * change marking, and the default device property and ordered-at values.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Nodes
{
    public interface INodeDataPresenter : IPresenter<INodeDataView>
    {
        void ButtonModifyLongtextClicked();
        void ButtonModifyNodeNameClicked();
        void ChangeEditMode(bool value);
        void MarkDataAsChanged();
        IEnumerable<DevicePropertyDefinition> GetDevicePropertyDefinitionsForCurrentNode();
        /// <summary>
        /// The id is a nullable int, so a change to no selection can be passed as null.
        /// </summary>
        void SelectedDefaultPropertyDefinitionChanged(int? id);
        /// <summary>
        /// orderedAt is a nullable DateTime, so an empty date can be passed.
        /// </summary>
        void SetOrdererAt(DateTime? orderedAt);
        void CancelPendingRequests();
        /// <summary>
        /// Returns a Task, so the view can await it when it has loaded.
        /// </summary>
        System.Threading.Tasks.Task OnViewLoadedAsync();
    }
}
