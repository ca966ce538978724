/*
 * Declares the node data view, which the presenter fills with a Node and the Oem and supplier
 * manager user lists and then configures field by field. Per property it offers separate
 * AllowRead, Enable and Show switches, so read access, editability and visibility are set
 * independently, next to edit mode ribbon, GUI language, node type visibility, help topic and wait
 * cursor settings.
 */
using System.Collections.Generic;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Nodes
{
    public interface INodeDataView: IView
    {
        #region Properties

        Node Node { get; set; }
        /// <summary>
        /// NodeManagerOem and NodeManagerSupplier have setters only; the view cannot hand these
        /// lists back.
        /// </summary>
        List<User> NodeManagerOem { set; }
        List<User> NodeManagerSupplier { set; }

        #endregion
        #region Methods

        void AllowReadManagerOem(bool allow);
        void AllowReadManagerSupplier(bool allow);
        void AllowReadDefaultDeviceProperty(bool allow);
        void AllowReadOrderedAtProperty(bool allow);
        void AllowReadEnablePartsListMultiplierProperty(bool allow);
        void CheckRibbonButtonEditMode(bool value);
        void EnableDefaultDeviceProperty(bool contains);
        void EnableAllowIsVisibleToAllUsersProperty(bool enable);
        void EnableAllowRequestNewDeviceProperty(bool enable);
        void EnableOemIsUnderContractProperty(bool enable);
        void EnableOrderedAtProperty(bool enable);
        void EnablePartsListMultiplierProperty(bool enable);
        void EnableAllowCaeAssignmentProperty(bool enable);
        void EnableAllowSpecialApprovementProperty(bool enable);
        void EnableEditProperties(bool value);
        void EnableRibbonButtonEditMode(bool enable);
        void ShowIsVisibleToAllUsersCheckbox(bool value);
        void SetGuiLanguage(string languageCode);
        /// <summary>
        /// Field visibility is chosen from the NodeType value passed in.
        /// </summary>
        void SetVisiblityByNodeType(NodeType nodeType);
        void SetHelpTopic(string additionalString);
        void ShowAllowCaeAssignmentCheckbox(bool visible);
        void ShowAllowSpecialApprovementCheckbox(bool visible);
        void ShowAllowRequestNewDeviceCheckbox(bool visible);
        void ShowOemIsUnderContractProperty(bool visible);
        /// <summary>
        /// Takes a flag that turns the wait cursor on or off while asynchronous loading runs.
        /// </summary>
        void ShowWaitCursorForAsyncLoading(bool enable);
        void ShowEquipmentNumber(bool visible);
        #endregion
    }
}
