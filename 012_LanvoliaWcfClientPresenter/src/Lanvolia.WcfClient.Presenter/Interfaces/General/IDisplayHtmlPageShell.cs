/*
 * Dialog that shows a URL with an optional confirm checkbox, caption, size and OK toggle.
 */
namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IDisplayHtmlPageShell : IView
    {
        bool AcceptCheckboxChecked { get; set; }
        void EnableOkButton(bool value);
        void SetNewUrl(string value);
        void VisibleCheckbox(bool value);
        void SetConfirmCheckboxCaption(string caption);
        void SetFormSize(int width, int height);
        void SetFormCaption(string formCaption);

    }
}
