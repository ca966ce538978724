/*
 * Drives the form for requesting a new device. OnViewLoaded fills the lookup lists from the
 * composed-device information service and takes the device and node from
 * TaskRequestNewDeviceParameter, or starts with a new ComposedDevice. UpdateViewButtons ties the
 * OK button to the device and node and is rerun whenever either changes. Document actions go
 * through a DeviceDocumentActions helper, and new documents reach the view through AddDocuments,
 * which skips documents without an id or already linked. OkButtonClicked builds a
 * CreateNewDeviceTaskRequest from the view and turns three known service exceptions into messages
 * and a false result.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Business.Documents;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.Devices;
using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.Tasks;
using Lanvolia.WcfClient.Common.Entities.Users;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Navigation;
using Lanvolia.WcfClient.Common.Events.Nodes;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.Parameters.Tasks;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces;
using Lanvolia.WcfClient.Presenter.Interfaces.Task;
using Lanvolia.WcfClient.Presenter.Properties;

namespace Lanvolia.WcfClient.Presenter.Tasks
{
    /// <summary>
    /// Requests a new device for a project or MFL: the user describes the device, adds documents
    /// and picks the node; the request task goes to the persons responsible for that node.
    /// </summary>
    public class TaskRequestNewDevicePresenter : SessionPresenter<ITaskRequestNewDeviceView>, ITaskRequestNewDevicePresenter
    {
        private readonly IRequestDeviceTaskService _requestDeviceTaskService;
        private readonly IComposedDeviceInformationService _composedDeviceInformationService;
        private readonly IManufacturerCatalogService _manufacturerCatalogService;
        private readonly INodeService _nodeService;
        private readonly IPermissionService _permissionService;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Built in the constructor from the uploader, document service, downloader and event
        /// aggregator rather than injected.
        /// </summary>
        private readonly DeviceDocumentActions _documentActions;

        public TaskRequestNewDevicePresenter(
            IApplicationContextProvider applicationContextProvider,
            IShowMessage showMessage,
            IEventAggregator eventAggregator,
            IRequestDeviceTaskService requestDeviceTaskService,
            IComposedDeviceInformationService composedDeviceInformationService,
            IManufacturerCatalogService manufacturerCatalogService,
            INodeService nodeService,
            IPermissionService permissionService,
            IDocumentUploader documentUploader,
            IDeviceDocumentService deviceDocumentService,
            IDownloadDocument downloadDocument)
            : base(applicationContextProvider, showMessage)
        {
            _eventAggregator = eventAggregator;
            _requestDeviceTaskService = requestDeviceTaskService;
            _composedDeviceInformationService = composedDeviceInformationService;
            _manufacturerCatalogService = manufacturerCatalogService;
            _nodeService = nodeService;
            _permissionService = permissionService;
            _documentActions = new DeviceDocumentActions(documentUploader, deviceDocumentService, downloadDocument, eventAggregator);
        }

        public override void OnViewLoaded()
        {
            // The as cast gives null when no parameter or a parameter of another type was passed;
            // the defaults below then apply.
            var parameter = Parameter as TaskRequestNewDeviceParameter;

            var information = _composedDeviceInformationService.GetInformationToAddComposedDevice();
            View.SetDeviceClasses(information.DeviceClasses.ToList());
            View.SetDeviceTypes(information.DeviceTypes.ToList());
            View.SetManufacturers(information.Manufacturers.ToList());

            // Without a device in the parameter, a fresh ComposedDevice is used, so the form
            // starts with a device object that the document methods read ManufacturerId from.
            View.ComposedDevice = parameter != null && parameter.ComposedDevice != null ? parameter.ComposedDevice : new ComposedDevice();
            if (parameter != null && parameter.Node != null)
            {
                // With no node given, View.Node keeps its current value, and the OK button depends
                // on a node being set.
                View.Node = parameter.Node;
            }

            View.PreselectManufacturer();
            // The current data language is passed so the device type preselection can use it.
            View.PreselectDeviceType(GetCurrentDataLanguage());
            View.SetTaskStatusToggleButton(false);
            // Run once after device and node are set, so the OK button's initial state matches
            // them.
            UpdateViewButtons();
            base.OnViewLoaded();
        }

        public bool OkButtonClicked()
        {
            // A missing node or node id returns false here without any message from this
            // presenter.
            if (!View.CheckMandatoryFieldsAndUniqueDevice() || View.Node == null || View.Node.Id == null)
            {
                return false;
            }

            // Node.Id.Value is safe here because the check above rejected a null id; the document
            // links are copied into a new list.
            var request = new CreateNewDeviceTaskRequest
            {
                Comment = View.Comment,
                Device = View.ComposedDevice,
                DeviceDocumentLinks = View.DocumentLinks.ToList(),
                NodeId = View.Node.Id.Value
            };

            try
            {
                // Only the three exception types below are turned into messages; any other
                // exception propagates to the caller.
                _requestDeviceTaskService.CreateRequestDeviceTask(request);
            }
            catch (NoPersonsResponsibleForNodeAreFoundException)
            {
                View.ShowNoPersonsResponsibleForNodeWereFoundMessage();
                return false;
            }
            catch (DeviceHasNoUniqueManufacturerAndArticleNumberException)
            {
                View.ShowDeviceHasNoUniqueManufacturerAndArticleNumberMessage();
                return false;
            }
            catch (DeviceIsAlreadyApprovedByUniversalApprovalException)
            {
                View.ShowDeviceIslreadyApprovedByUniversalApprovalMessage();
                return false;
            }

            // True tells the caller that the request task was created.
            return true;
        }

        public void SelectProjectOrMfl()
        {
            // Subscribed just before the selection shell is published and unsubscribed right after
            // Publish returns, so only a selection made during Publish reaches NodeSelected.
            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Subscribe(NodeSelected);
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.SelectNodeShell,
                Parameter = new SelectNodeParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    Caption = "LID_SelectNodeShell_ChooseProjectOrMfl",
                    MarkedNodeIds = View.Node != null && View.Node.Id.HasValue ? new List<int> { View.Node.Id.Value } : new List<int>(),
                    PreselectedNodeId = View.Node != null ? View.Node.Id : null,
                    AllowMultiSelection = false,
                    Nodes = _nodeService.GetNodesForRequestDeviceTask(CurrentOemId.GetValueOrDefault())
                }
            });
            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Unsubscribe(NodeSelected);
        }

        public void UpdateViewButtons()
        {
            // OK needs a device, a node and the node's AllowAddRequestNewDevices flag;
            // OkButtonClicked additionally requires the node id.
            View.OkButtonEnabled = View.ComposedDevice != null && View.Node != null && View.Node.AllowAddRequestNewDevices;
            View.UpdateDocumentButtons();
        }

        public void AddNewDocumentFile()
        {
            // The upload uses the current device's ManufacturerId; a null result becomes an empty
            // list, which AddDocuments ignores.
            var document = _documentActions.UploadNewDocument(View.SelectDocumentFile, View.ShowFileToBigErrorMessage, View.ComposedDevice.ManufacturerId);
            AddDocuments(document == null ? new List<DeviceDocument>() : new List<DeviceDocument> { document });
        }

        public void AddNewDocumentUrl()
        {
            var document = _documentActions.AddDocumentUrl(View.ParentFormOrSelf, View.CurrentSessionId, View.ComposedDevice.ManufacturerId);
            AddDocuments(document == null ? new List<DeviceDocument>() : new List<DeviceDocument> { document });
        }

        public void ShowDocument(DeviceDocument document)
        {
            // The callback shows a message shell with the view's download error text when the
            // helper calls it.
            _documentActions.ShowDocument(document, () => ShowMessageShell(View.ParentFormOrSelf, View.GetDownloadErrorMessage()));
        }

        public void ShowDetailViewForDocument(DeviceDocument document)
        {
            _documentActions.ShowDetails(document, View.ParentFormOrSelf, View.CurrentSessionId, true);
            // The grid is refreshed afterwards so that changed document details show.
            View.RefreshDocumentsGrid();
        }

        public void RemoveSelectedDocument()
        {
            var link = View.SelectedDocumentDocumentLink;
            // Nothing happens when no link is selected or the user declines the deletion.
            if (link == null || !View.AskIfDocumentShouldReallyBeDeleted())
            {
                return;
            }

            View.RemoveDocumentAndLink(link);
            View.UpdateDocumentButtons();
        }

        public void AddExistingDocument()
        {
            // The ids of the documents already linked are handed to the helper along with the
            // manufacturer id.
            var documents = _documentActions.SelectExistingDocuments(View.ParentFormOrSelf, View.CurrentSessionId, SessionEventAggregator,
                View.ComposedDevice.ManufacturerId, View.DocumentLinks.Select(l => l.DeviceDocumentId));
            AddDocuments(documents);
        }

        public void ShowNodeDetails(int nodeId)
        {
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.NodeDetail,
                Parameter = new NodeDetailParameter { CallingForm = View.ParentFormOrSelf, NodeId = nodeId, EditMode = false }
            });
        }

        public void ShowContactPersons(int nodeId)
        {
            Node node = _nodeService.LoadNodeById(nodeId);
            // A missing node, or one without an id, ends the method silently.
            if (node == null || !node.Id.HasValue)
            {
                return;
            }

            List<User> users = _permissionService.GetNodeManager(node.Id.Value);
            // A null or empty list of node managers shows a message box instead of opening the
            // user dialog.
            if (users == null || users.Count == 0)
            {
                View.ShowMsgBox(StringResources.LID_NoResponsiblePersonDefinedForThisNodeOrAbove, StringResources.LID_StructureNodeResponsiblePersons);
                return;
            }

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.UserDetail,
                Parameter = new PersonWithContactDataParameter
                {
                    CallingForm = View.ParentFormOrSelf,
                    ListOfUser = users,
                    Caption = StringResources.LID_StructureNodeResponsiblePersons,
                    ItemForStatusBar = node,
                    EditMode = false,
                    AllowSwitchEditMode = true
                }
            });
        }

        public void NavigateToNode(int nodeId)
        {
            // Navigation is published on the session aggregator with just the node id.
            SessionEventAggregator.GetEvent<NavigateToEvent>().Publish(nodeId);
        }

        public void TransferDataFromCatalogArticle(int catalogArticleId)
        {
            // The service's updated device replaces the view's device, so the view is refreshed
            // and the buttons recomputed for the new object.
            View.ComposedDevice = _manufacturerCatalogService.GetUpdatedComposedDeviceByCatalogArticle(View.ComposedDevice, catalogArticleId);
            View.RefreshDevice();
            UpdateViewButtons();
        }

        private void NodeSelected(Node node)
        {
            // Called through NodeSelectedEvent while SelectProjectOrMfl's subscription is active;
            // the buttons follow the new node.
            View.Node = node;
            UpdateViewButtons();
        }

        private void AddDocuments(IList<DeviceDocument> documents)
        {
            // Documents without an id and documents whose id is already linked are dropped; e.g.
            // with links to 5 and 7, incoming 5, 8 and one without an id add only 8.
            var newDocuments = documents.Where(d => d.Id != null && View.DocumentLinks.All(l => l.DeviceDocumentId != d.Id.Value)).ToList();
            if (!newDocuments.Any())
            {
                return;
            }

            foreach (var document in newDocuments)
            {
                View.AddDocument(document);
            }

            // The link's DeviceId is the device's id, or 0 when the device has none yet.
            View.AddDocumentLinks(newDocuments.Select(d => new DeviceDocumentLink { DeviceDocumentId = d.Id.Value, DeviceId = View.ComposedDevice.Id ?? 0 }).ToList());
            View.RefreshDocumentsGrid();
            View.UpdateDocumentButtons();
        }
    }
}
