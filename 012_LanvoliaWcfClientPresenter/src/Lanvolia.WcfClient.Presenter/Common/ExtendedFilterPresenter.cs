/*
 * Saves and loads grid filter settings as JSON files for the filter view. Saving serializes the
 * view's filter information to the chosen path. Loading deserializes a
 * CompleteGridExFilterInformation, checks that its grid type matches and applies it. After either,
 * the view's caption, current file name and changed flag are set so the file counts as unchanged.
 */
namespace Lanvolia.WcfClient.Presenter.Common
{
    using System;
    using System.IO;

    using Autofac;

    using Lanvolia.Common.Interfaces;
    using Lanvolia.WcfClient.Business.Interfaces;
    using Lanvolia.WcfClient.Common.Entities.Settings.FilterConditions;
    using Lanvolia.WcfClient.Common.Helpers;
    using Lanvolia.WcfClient.Common.Interfaces;
    using Lanvolia.WcfClient.Common.Parameters;
    using Lanvolia.WcfClient.Presenter.Interfaces.General;

    using Newtonsoft.Json;


    public class ExtendedFilterPresenter : SessionPresenter<IExtendedFilterView>, IExtendedFilterPresenter
    {
        #region Fields

        private readonly IPathBuilder _pathBuilder;
        #endregion

        #region Constructors and Destructors

        public ExtendedFilterPresenter(IApplicationContextProvider applicationContextProvider, IPathBuilder pathBuilder, IShowMessage showMessage)
            : base(applicationContextProvider, showMessage)
        {
            this._pathBuilder = pathBuilder;
        }

        #endregion

        #region Explicit Interface Methods

        /// <summary>
        /// The grid goes to the view only when the parameter is an ExtendedFilterParameter, and
        /// this happens before base.OnViewLoaded runs.
        /// </summary>
        public override void OnViewLoaded()
        {
            var viewParameter = Parameter as ExtendedFilterParameter;
            if (viewParameter != null)
            {
                View.SetGrid(viewParameter.Grid);
                View.SetFieldChooserColumnVisibility();
            }

            base.OnViewLoaded();
        }

        public void CloseView()
        {
            View.Close();
        }

        public void ApplyFilter()
        {
            View.ApplyFilter();
        }

        /// <summary>
        /// Returns false when the view gives a null or empty location, and true after the file is
        /// written.
        /// </summary>
        public bool SaveFilterAs()
        {
            string fileSaveLocation = View.GetFileSaveLocation();
            if (string.IsNullOrEmpty(fileSaveLocation))
            {
                return false;
            }

            this.SaveFilter(fileSaveLocation);
            return true;
        }

        /// <summary>
        /// Overwrites the file with the JSON of the view's filter information and uses the file
        /// name, without its directory, as the caption. DataChanged is cleared because the view now
        /// matches the file.
        /// </summary>
        public void SaveFilter(string fileSaveLocation)
        {
            var filterInformation = this.View.GetFilterInformation();
            File.WriteAllText(fileSaveLocation, JsonConvert.SerializeObject(filterInformation));

            var fileInfo = new FileInfo(fileSaveLocation);
            this.View.SetTitleBarCaption(fileInfo.Name);

            this.View.CurrentFileName = fileSaveLocation;
            this.View.DataChanged = false;
        }

        public void ClearFilter()
        {
            View.ClearFilter();
        }

        /// <summary>
        /// Returns the Filter folder under the user profile path, creating it first if it is
        /// absent.
        /// </summary>
        public string GetFilterFilePath()
        {
            string filterPath = Path.Combine(this._pathBuilder.GetLanvoliaUserProfilePath(), "Filter");

            if (!Directory.Exists(filterPath))
            {
                Directory.CreateDirectory(filterPath);
            }

            return filterPath;
        }

        /// <summary>
        /// The load location is requested before the unsaved-changes prompt. That prompt appears
        /// only when there are changes and at least one filter condition, and loading still stops
        /// if no location was chosen.
        /// </summary>
        public void LoadFilterFor(Type gridType)
        {
            string fileLoadLocation = View.GetFileLoadLocation();

            var isDataChanged = View.DataChanged && View.HasFilterConditions();

            if (isDataChanged)
            {
                View.AskIfChangesShouldBeSaved();
            }

            if (string.IsNullOrEmpty(fileLoadLocation))
            {
                return;
            }

            var requestData = File.ReadAllText(fileLoadLocation);
            CompleteGridExFilterInformation completeGridExFilterInformation;
            try
            {
                completeGridExFilterInformation = JsonConvert.DeserializeObject<CompleteGridExFilterInformation>(requestData);
            }
            catch (JsonException)
            {
                completeGridExFilterInformation = null;
            }


            if (completeGridExFilterInformation == null)
            {
                this.View.ShowInvalidDataFileMessage();
                return;
            }

            // Compares the stored GridType string with the grid's full type name. On a mismatch
            // the user can still choose to load the file.
            if (gridType.FullName != completeGridExFilterInformation.GridType)
            {
                var shouldBeOpenedAlthoughDifferentGridTypes = View.AskifSettingsShouldBeLoadedAlthoughGridTypesDoNotMatch();
               
                if (!shouldBeOpenedAlthoughDifferentGridTypes)
                {
                    return;
                }
            }

            this.SetFilterInformations(completeGridExFilterInformation, fileLoadLocation);
        }

        /// <summary>
        /// Applies only the FilterConditionInformation part, then marks the loaded file as current
        /// and unchanged.
        /// </summary>
        private void SetFilterInformations(CompleteGridExFilterInformation completeGridExFilterInformation, string fileLoadLocation)
        {
            View.SetFilterInformation(completeGridExFilterInformation.FilterConditionInformation);

            FileInfo fileInfo = new FileInfo(fileLoadLocation);
            View.SetTitleBarCaption(fileInfo.Name);

            View.CurrentFileName = fileLoadLocation;
            View.DataChanged = false;
        }

        #endregion
    }
}
