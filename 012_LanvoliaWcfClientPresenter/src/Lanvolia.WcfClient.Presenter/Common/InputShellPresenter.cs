/*
 * Backs a text-input dialog with optional regex validation. On load it compiles the parameter's
 * expression when validation is requested, ValidateInput enables OK only while the textbox
 * matches, and closing with OK writes the text back into the parameter for the caller.
 */
using System.Text.RegularExpressions;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Common
{
    public class InputShellPresenter : SessionPresenter<IInputShellView>, IInputShellPresenter
    {
        private Regex _validationRegex;

        public InputShellPresenter(IApplicationContextProvider applicationContextProvider, IShowMessage showMessage) : base(applicationContextProvider, showMessage)
        {
        }

        public override void OnViewLoaded()
        {
            var parameter = Parameter as InputShellParameter;
            if (parameter != null && parameter.Validate)
            {
                _validationRegex = new Regex(parameter.ValidationExpression);
            }
            base.OnViewLoaded();
        }

        public void ValidateInput()
        {
            // IsMatch succeeds on a match anywhere in the text unless the expression is anchored,
            // so "\d" accepts "a1".
            View.EnableOkButton(_validationRegex.IsMatch(View.TextboxText));
        }

        public void ViewClosingWithOkButton()
        {
            ((InputShellParameter) Parameter).InputShellTextboxValue = View.TextboxText;
        }
    }
}
