/*
 * Declares the node detail presenter, which exposes the Node, its device property definitions, the
 * language code and available languages, an edit mode switch, saving, closing and a settable
 * DataChanged flag. A group of UserHasPermissionFor methods reports, through three out flags each,
 * whether the user may see, read and update a given property.
 */
using System.Collections;
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Devices.DeviceProperties;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
// ReSharper disable ParameterTypeCanBeEnumerable.Global

namespace Lanvolia.WcfClient.Presenter.Interfaces.Nodes
{
    public interface INodeDetailPresenter : IPresenter<INodeDetailView>
    {
        Node Node { get; }
        List<DevicePropertyDefinition> GetDevicePropertyDefinitionsForNode();
        string GetLanguageCode();
        void ChangeEditMode(bool enable);
        void SaveChanges();
        /// <summary>
        /// Returns a non-generic IEnumerable, so callers receive untyped items.
        /// </summary>
        IEnumerable GetAvailableLanguages();
        void CloseView();
        void MarkDataAsChanged();
        bool DataChanged { get; set; }

        // defines which user is allowed to see or edit a field
        void UserHasPermissionForOemIsUnderContractProperty(out bool visibleAllowed, out bool readAllowed, out bool updateAllowed);
        /// <summary>
        /// As with the other permission methods, all three flags are out parameters, so an
        /// implementation must assign each before it returns.
        /// </summary>
        void UserHasPermissionForIsVisibleToAllUsersProperty(out bool visibleAllowed, out bool readAllowed, out bool updateAllowed);
        void UserHasPermissionForDefaultDeviceProperty(out bool visibleAllowed, out bool readAllowed, out bool updateAllowed);
        void UserHasPermissionForOrderedAtProperty(out bool visibleAllowed, out bool readAllowed, out bool updateAllowed);
        void UserHasPermissionForAllowCaeAssignmentProperty(out bool visibleAllowed, out bool readAllowed, out bool updateAllowed);
        void UserHasPermissionForAllowDeviceApprovementProperty(out bool visibleAllowed, out bool readAllowed, out bool updateAllowed);
        void UserHasPermissionForAllowRequestNewDevicePropertyy(out bool visibleAllowed, out bool readAllowed, out bool updateAllowed);
        void UserHasPermissionForPartsListMultiplierProperty(out bool visibleAllowed, out bool readAllowed, out bool updateAllowed);

    }
}
