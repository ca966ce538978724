/*
 * Presenter for a screen where the user enters universal approval patterns (standard, article
 * type, article number, denomination, manufacturer and a regex flag), tests them against
 * separately entered test data, and lists the matching devices, catalog articles or parts list
 * items on their own tabs. Each retrieval builds a new filter from the view's current values
 * through CreateUniversalApprovalFilter. Editing a pattern field clears all results and tabs
 * through MaskedDataChanged. Parts list retrieval subscribes to NodeSelectedEvent, opens a node
 * selection shell, then unsubscribes, so the handler only sees selections published before that
 * Unsubscribe runs. Selected devices can be copied or dragged as a DevicesClipboard.
 */
using System.Collections.Generic;
using System.Linq;
using Lanvolia.WcfClient.Business.Interfaces;
using Lanvolia.WcfClient.Common.Entities.CatalogArticles;
using Lanvolia.WcfClient.Common.Entities.Clipboard;
using Lanvolia.WcfClient.Common.Entities.Manufacturers;
using Lanvolia.WcfClient.Common.Entities.Nodes;
using Lanvolia.WcfClient.Common.Entities.UniversalApprovals;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Events.Devices;
using Lanvolia.WcfClient.Common.Events.Nodes;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.UI;
using Lanvolia.WcfClient.Presenter.Common;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
using Microsoft.Practices.Prism.Events;
using Evlevel.Common.Extensions;

namespace Lanvolia.WcfClient.Presenter.Devices
{
    public class UniversalApprovalMaskingTestPresenter : SessionPresenter<IUniversalApprovalMaskingTestView>, IUniversalApprovalMaskingTestPresenter
    {
        private readonly IManufacturerService _manufacturerService;
        private readonly INodeService _nodeService;
        private readonly IUniversalApprovalService _universalApprovalService;
        private readonly IClipboard _clipboard;
        private readonly IDragDrop _dragDrop;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Remembered so the next node selection shell preselects it; only a node with an Id
        /// replaces it.
        /// </summary>
        private Node _lastSelectedNode;

        public UniversalApprovalMaskingTestPresenter(IApplicationContextProvider applicationContextProvider, IClipboard clipboard, IDragDrop dragDrop, IEventAggregator eventAggregator, IManufacturerService manufacturerService, INodeService nodeService, IShowMessage showMessage, IUniversalApprovalService universalApprovalService)
            : base(applicationContextProvider, showMessage)
        {
            _manufacturerService = manufacturerService;
            _nodeService = nodeService;
            _universalApprovalService = universalApprovalService;
            _clipboard = clipboard;
            _dragDrop = dragDrop;
            _eventAggregator = eventAggregator;
        }
     
        /// <summary>
        /// Reads the permissions of View.SelectedManufacturer, so a manufacturer must be selected
        /// before this is evaluated.
        /// </summary>
        private bool AllowedToUpdateCatalogArticles
        {
            get { return View.SelectedManufacturer.ManufacturerPermissionsForCurrentUser.Contains(ManufacturerPermissionFunction.UpdateCatalogArticle); }
        }

        private bool AllowedToCreateDeviceFromCatalogArticle
        {
            get { return View.SelectedManufacturer.ManufacturerPermissionsForCurrentUser.Contains(ManufacturerPermissionFunction.AddDevice); }
        }

        /// <summary>
        /// The copy button state is refreshed before session subscribers are told about the newly
        /// selected device.
        /// </summary>
        public void SelectedDeviceRowChanged(WcfClient.Common.Entities.Devices.Device device)
        {
            SetViewButtons();
            SessionEventAggregator.GetEvent<DeviceChangedEvent>().Publish(device);
        }

        public void CopySelectedDevices()
        {
            // GetDevicesForClipboard returns null when no device is selected, so copying then does
            // nothing.
            var devicesForClipboard = GetDevicesForClipboard(); 
            if (devicesForClipboard != null)
            {
                _clipboard.Copy(devicesForClipboard);
            }
        }

        public void StartDragDropAction()
        {
            // Dragged devices may only be copied at the drop target, not moved.
            _dragDrop.IsAllowedToMove = false;
            // With no selection the payload passed to Drag is null.
            _dragDrop.Drag(GetDevicesForClipboard(), null);
        }

        /// <summary>
        /// Any pattern change invalidates earlier results: the three lists are emptied, their tabs
        /// disabled and the last test result hidden.
        /// </summary>
        public void MaskedDataChanged()
        {
            var mandatoryFieldsOk = View.CheckMandatoryFields();
            View.EnableRetrieveDevicesButton(mandatoryFieldsOk);
            // Catalog articles need a real manufacturer, so this button stays off for the
            // Independent entry even when the mandatory fields are filled.
            View.EnableRetrieveCatalogArticlesButton(View.SelectedManufacturer != DefaultManufacturers.Independent & mandatoryFieldsOk);
            View.EnableRetrievePartsListItemsButton(mandatoryFieldsOk);
            View.ComposedDevices = null;
            View.CatalogArticles = null;
            View.PartsListItems = null;
            View.EnableAndActivatePartsListItemsTab(false);
            View.EnableAndActivateCatalogArticlesTab(false);
            View.EnableAndActivateDevicesTab(false);
            View.ShowPatternTestResult(null);
        }

        public void TestPatternAgainstUniversalApproval()
        {
            // The test data fields are separate from the pattern fields; the manufacturer name for
            // the test comes from View.ManufacturerName, not the selected manufacturer.
            View.ShowPatternTestResult(_universalApprovalService.CheckForValidUniversalApprovalFilter(new UniversalApprovalFilterCheck
            {
                TestData = new UniversalApprovalTestData
                {
                    ArticleNumber = View.TestArticleNumber,
                    ArticleType = View.TestArticleType,
                    Denomination = View.TestDenomination,
                    Standard = View.TestStandard,
                    ManufacturerName = View.ManufacturerName

                },
                Filter = CreateUniversalApprovalFilter()
            }));
        }

        public void GetAccompanyingDevicesForUniversalApproval()
        {
            // Leaves the current device results untouched when no manufacturer is selected or it
            // has no Id.
            if (View.SelectedManufacturer?.Id == null)
            {
                return;
            }

            View.ComposedDevices = _universalApprovalService.GetMatchingDevicesByUniversalApprovalFilter(
                CreateUniversalApprovalFilter());
            View.EnableAndActivateDevicesTab(true);
        }

        /// <summary>
        /// Only the Test button depends on the test data; result lists are left as they are.
        /// </summary>
        public void TestDataChanged()
        {
            var mandatoryFieldsOk = View.CheckMandatoryFields();
            View.EnableTestButton(mandatoryFieldsOk);
        }

        public void ShowCatalogArticleDetailView()
        {
            // The detail shell is opened in this view's session with the currently selected
            // catalog article.
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.CatalogArticleDetails,
                Parameter = CreateCatalogArticleDetailParameterToEditCatalogArticle(View.SelectedCatalogArticle)
            });   
        }

        public void GetAccompanyingPartsListItemsForUniversalApproval()
        {
            // The handler is attached only for the duration of the shell request below.
            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Subscribe(StructureNodeForPartsListItemRetrievalSelected);
            var parameter = new SelectNodeParameter
            {
                CallingForm = View.ParentFormOrSelf,
                Caption = "LID_SelectNodeShell_ChooseNode",
                Nodes = _nodeService.GetNodesForNodeSelectionInUniversalApprovalMaskingTest(CurrentOemId.GetValueOrDefault()),
                PreselectedNodeId = _lastSelectedNode?.Id
            };

            _eventAggregator.GetEvent<CreateShellEvent>().Publish(new CreateShellRequest
            {
                SessionId = View.CurrentSessionId,
                ShellName = ShellCreatorNames.SelectNodeShell,
                Parameter = parameter
            });

            // Detaching here means a node chosen after this point does not trigger a parts list
            // retrieval.
            SessionEventAggregator.GetEvent<NodeSelectedEvent>().Unsubscribe(StructureNodeForPartsListItemRetrievalSelected);
        }
        public void GetAccompanyingCatalogArticlesForUniversalApproval()
        {
            if (View.SelectedManufacturer?.Id == null)
            {
                return;
            }
            // Value is read after the guard above has confirmed the Id is present.
            View.CatalogArticles = _universalApprovalService.GetMatchingCatalogArticlesByUniversalApprovalFilter(CreateUniversalApprovalFilter(), View.SelectedManufacturer.Id.Value);
            View.EnableAndActivateCatalogArticlesTab(true);
        }
        
        public override void OnViewLoaded()
        {
            SetViewButtons();
            var parameter = Parameter as UniversalApprovalMaskingTestParameter;
            // The Independent placeholder is always the first entry, followed by the cached
            // manufacturers.
            View.Manufacturers = DefaultManufacturers.Independent.AsList().Concat(_manufacturerService.GetAllManufacturersFromCache()).ToList();

            if (parameter != null)
            {
                // Single requires exactly one listed manufacturer whose Id equals the approval's
                // ManufacturerId; zero or several matches throw.
                View.SelectedManufacturer = View.Manufacturers.Single(m => m.Id.Value == parameter.UniversalApproval.ManufacturerId);
                View.ArticleType = parameter.UniversalApproval.ArticleType;
                View.ArticleNumber = parameter.UniversalApproval.ArticleNumber;
                View.Standard = parameter.UniversalApproval.Standard;
                View.Denomination = parameter.UniversalApproval.Denomination;
                View.IsRegexPattern = parameter.IsRegexPattern;
                // Called after the fields are set because it reads them back from the view.
                SetStatusBarValues();
            }

            base.OnViewLoaded();
        }

        public void SetViewButtons()
        {
            // Enabled only when at least one device is selected and the devices tab is active; for
            // example, two selected devices on the catalog articles tab leave it disabled.
            View.SetCopyDevicesButton(View.SelectedDevices.Count != 0 && View.IsDevicesTabSelected);
        }

        private void SetStatusBarValues()
        {
            // Denomination is not copied into the status bar item.
            View.SetContextualItem(new UniversalApproval
            {
                ArticleNumber = View.ArticleNumber,
                ArticleType = View.ArticleType,
                Standard = View.Standard,
                ManufacturerName = View.SelectedManufacturer.ManufacturerName,
                ManufacturerRanking = View.SelectedManufacturer.ManufacturerRanking,
            });
        }

        /// <summary>
        /// Edit mode is granted only when the presenter is in edit mode and the user may update
        /// catalog articles. The list of sibling articles is the full current result for an article
        /// with an Id, otherwise an empty list.
        /// </summary>
        private IViewParameter CreateCatalogArticleDetailParameterToEditCatalogArticle(CatalogArticle catalogArticle)
        {
            return new CatalogArticleDetailParameter
            {
                CallingForm = View.ParentFormOrSelf,
                EditMode = EditMode && AllowedToUpdateCatalogArticles,
                AllowSwitchEditMode = AllowedToUpdateCatalogArticles,
                IsAllowedToCreateDeviceFromCatalogArticle = AllowedToCreateDeviceFromCatalogArticle,
                CatalogArticle = catalogArticle,
                CatalogArticleList = catalogArticle.Id != null ? View.CatalogArticles.ToList() : new List<CatalogArticle>(),
            };
        }

        private UniversalApprovalFilter CreateUniversalApprovalFilter()
        {
            // Empty or unset pattern fields are passed through as they are; the service decides
            // how to treat them.
            return new UniversalApprovalFilter
            {
                StandardPattern = View.Standard,
                AdditionallyApproveByArticleNumberAndArticleType = View.AdditionallyApproveByUniversalApproval,
                ManufacturerIdPattern = View.SelectedManufacturer != DefaultManufacturers.Independent ? View.SelectedManufacturer.Id : null,
                DenominationPattern = View.Denomination,
                IsRegexPattern = View.IsRegexPattern,
                ArticleTypePattern = View.ArticleType,
                ArticleNumberPattern = View.ArticleNumber,
            };
        }

        private DevicesClipboard GetDevicesForClipboard()
        {
            // Both a null list and an empty list yield null, which callers treat as nothing to
            // copy or drag.
            return View.SelectedDevices != null && View.SelectedDevices.Count > 0
                ? new DevicesClipboard
                {
                    ComposedDevices = View.SelectedDevices
                }
                : null;
        }

        /// <summary>
        /// Runs as the NodeSelectedEvent handler while the selection shell request is being
        /// published.
        /// </summary>
        private void StructureNodeForPartsListItemRetrievalSelected(Node node)
        {
            // A cancelled selection or a node without an Id leaves both the remembered node and
            // the parts list unchanged.
            if (node == null || node.Id == null)
            {
                return;
            }

            _lastSelectedNode = node;
            // Parts list items are limited to the chosen node, using the same filter as the other
            // retrievals.
            View.PartsListItems = _universalApprovalService.GetMatchingPartsListItemsForNodeByUniversalApprovalFilter(CreateUniversalApprovalFilter(), node.Id.Value);
            View.EnableAndActivatePartsListItemsTab(true);
        }
    }
}
