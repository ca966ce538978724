/*
 * Controls a field chooser dialog for a grid. It takes the grid from a FieldChooserParameter when
 * the view loads, and forwards moving and showing columns to the view. It also enables the row
 * buttons only while something is selected.
 */
using Lanvolia.WcfClient.Common.Entities.Settings;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Common
{
    public class FieldChooserPresenter : SessionPresenter<IFieldChooserView>, IFieldChooserPresenter
    {
        #region Fields

        private readonly IApplicationContextProvider _applicationContextProvider;

        #endregion Fields
        
        public FieldChooserPresenter(
            IApplicationContextProvider applicationContextProvider,
            IShowMessage showMessage)
            : base(applicationContextProvider, showMessage)
        {
            _applicationContextProvider = applicationContextProvider;
        }

        #region Methods

        #region Controller methods

        public void CloseButtonClicked()
        {
            View.Close();
        }

        /// <summary>
        /// Returns the logged-in user's default config data as stored in the application context.
        /// </summary>
        public UserSetting GetDefaultConfigData()
        {
            return _applicationContextProvider.User.DefaultConfigData;
        }

        public void MoveItemDown()
        {
            View.MoveItemDown();
        }

        public void MoveItemUp()
        {
            View.MoveItemUp();
        }

        #endregion Controller methods

        #region view events

        public override void OnViewLoaded()
        {
            var parameter = Parameter as FieldChooserParameter;
            // Without a FieldChooserParameter the view's Grid is left unset.
            if (parameter != null)
            {
                View.Grid = parameter.GridEx;
            }
            base.OnViewLoaded();
        }

        public void UpdateViewButtons()
        {
            // Row action buttons are enabled only while one or more items are selected.
            View.EnableRowActionButtons(View.SelectedItemCount >= 1);
        }

        public void SetVisibilityOfSelectedColumns(bool visible)
        {
            View.SetVisibilityOfSelectedColumns(visible);
        }

        #endregion view events

        #endregion Methods
    }
}
