/*
 * Declares the base that the view interfaces here extend. It provides an object for the parent
 * form or the view itself, a session Guid, an IViewParameter, cleanup, and a visual style setter
 * that takes a string.
 */
using System;

using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IView
    {
        #region Properties

        object ParentFormOrSelf { get; }

        Guid CurrentSessionId { get; set; }

        IViewParameter Parameter { get; set; }

        #endregion

        #region Methods

        void Cleanup();

        void SetupVisualStyle(string colorStyle);

        #endregion
    }
}
