/*
 * Hands an exception to an error view: on load it takes the exception from an
 * ErrorMessageParameter, if that is the parameter's type, and assigns it to the view before the
 * base load runs.
 */
using System;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Common
{
    public class ErrorMessagePresenter : SessionPresenter<IErrorMessageView>, IErrorMessagePresenter
    {
        private Exception _exception;

        public ErrorMessagePresenter(IApplicationContextProvider applicationContextProvider, IShowMessage showMessage)
            : base(applicationContextProvider, showMessage)
        {
        }

        public override void OnViewLoaded()
        {
            var parameter = Parameter as ErrorMessageParameter;
            // Any other parameter leaves _exception null, so the view receives null.
            if (parameter != null)
            {
                _exception = parameter.Exception;
            }

            UpdateView();
            base.OnViewLoaded();
        }

        private void UpdateView()
        {
            View.Exception = _exception;
        }
    }
}
