namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IXmlExportView : IView
    {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the export should create a unique file name.
        /// True, unique file names are created.
        /// False, the default file name is used.
        /// This property is used with scripting only.
        /// When called from GUI, the default value is used and always a unique file name is created.
        /// </summary>
        bool CreateUniqueFileName { get; set; }

        /// <summary>
        /// Used as it stands when CreateUniqueFileName is false.
        /// </summary>
        string DefaultFileName { get; set; }

        #endregion

        #region Methods

        void SetCaption(string text);

        /// <summary>
        /// Typed as object, so no grid control type is needed here.
        /// </summary>
        void SetGrid(object gridEx);

        void EnableDefaultFormatExport(bool enable);

        #endregion
    }
}
