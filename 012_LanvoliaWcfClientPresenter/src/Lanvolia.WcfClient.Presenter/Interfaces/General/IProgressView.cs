using System;

namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IProgressView : IView
    {
        #region Properties

        /// <summary>
        /// Gets or sets the action triggered when the user clicks cancel.
        /// </summary>
        /// <value>Can be <code>null</code> if no cancel operation is available.</value>
        Action CancelAction { get; set; }

        #endregion

        #region Methods

        void Close();

        /// <summary>
        /// Sets the visible name of the progress operation containing two placeholders. One for the current amount
        /// and one for the maximum amount. For example: {0} of {1} packets.
        /// </summary>
        /// <param name="format">Contains two placeholders <c>{0}</c> and <c>{1}</c></param>
        void SetMessageFormat(string format);

        /// <summary>
        /// current and max fill {0} and {1} of the message format; for example, 3 and 10 with "{0}
        /// of {1} packets" read "3 of 10 packets".
        /// </summary>
        void SetProgress(int current, int max, TimeSpan elapsed);

        /// <summary>
        /// Sets the window title
        /// </summary>
        void SetTitle(string title);

        void Show();

        #endregion
    }
}
