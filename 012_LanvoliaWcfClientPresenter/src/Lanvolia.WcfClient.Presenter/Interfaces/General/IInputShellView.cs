/*
 * Declares the input shell view: one readable and writable text value plus a switch that enables
 * the OK button.
 */
namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IInputShellView : IView
    {
        #region Properties

        string TextboxText { get; set; }

        #endregion

        #region Methods

        void EnableOkButton(bool enable);

        #endregion
    }
}
