/*
 * Declares the view listing ManufacturerPropertyDefinition items with one selected entry, button
 * and ribbon edit mode toggles, moving to an entry, a delete confirmation returning bool, and grid
 * refresh.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Nodes
{
    public interface INodeManufacturerSpecificFieldsView: IView
    {
        IList<ManufacturerPropertyDefinition> ManufacturerPropertyDefinitions { get; set; }
        /// <summary>
        /// Read-only; the presenter's SelectedManufacturerPropertyDefinitionChanged takes no
        /// argument, and this property is where the view exposes the selection.
        /// </summary>
        ManufacturerPropertyDefinition SelectedManufacturerPropertyDefinition { get; }
        void EnableAddManufacturerPropertyDefinitionButton(bool enable);
        void EnableDeleteManufacturerPropertyDefinitionButton(bool enable);
        void CheckRibbonButtonEditMode(bool check);
        void EnableRibbonButtonEditMode(bool enable);
        void MoveToManufacturerPropertyDefinition(ManufacturerPropertyDefinition manufacturerPropertyDefinition);
        bool AskIfManufacturerDefinitionShouldReallyReallyReallyBeDeleted();
        void EnableShowManufacturerPropertyDefinitionDetailsButton(bool enable);
        void RefreshGrid();
    }
}
