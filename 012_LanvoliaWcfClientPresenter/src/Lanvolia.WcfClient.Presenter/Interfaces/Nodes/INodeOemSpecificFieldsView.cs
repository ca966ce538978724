/*
 * Declares the view listing DevicePropertyDefinition items with a read-only selected entry, add,
 * delete, detail and edit mode ribbon toggles, moving to an entry, a delete confirmation and grid
 * refresh.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Nodes
{
    public interface INodeOemSpecificFieldsView : IView
    {
        IList<DevicePropertyDefinition> DevicePropertyDefinitions { get; set; }
        DevicePropertyDefinition SelectedDevicePropertyDefinition { get; }
        void EnableAddDevicePropertyDefinitionButton(bool enable);
        void EnableDeleteDevicePropertyDefinitionButton(bool enable);
        void CheckRibbonButtonEditMode(bool check);
        void EnableRibbonButtonEditMode(bool enable);
        void MoveToDevicePropertyDefinition(DevicePropertyDefinition devicePropertyDefinition);
        /// <summary>
        /// Returns the user's bool answer to the delete question.
        /// </summary>
        bool AskIfDefinitionShouldReallyReallyReallyBeDeleted();
        void EnableShowDevicePropertyDefinitionDetailsButton(bool enable);
        void RefreshGrid();
    }
}
