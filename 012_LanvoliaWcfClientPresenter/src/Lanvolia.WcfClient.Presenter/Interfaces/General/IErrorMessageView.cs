/*
 * Error view that takes an exception to display and has a setter only.
 */
using System;

namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IErrorMessageView:IView
    {
        Exception Exception { set; }

    }
}
