using System;
using Lanvolia.WcfClient.Presenter.Interfaces.General;
// ReSharper disable CommentTypo

namespace Lanvolia.WcfClient.Presenter.Interfaces.MassEdit
{
    /// <summary>
    /// Combines the linebreak and whitespace flags with customValues into one separator string.
    /// </summary>
    public interface IMassEditEditCasePresenter : IPresenter<IMassEditEditCaseView>
    {
        /// <summary>
        ///     Returns the Separator String
        /// </summary>
        /// <param name="linebreak"></param>
        /// <param name="whitespace"></param>
        /// <param name="customValues"></param>
        /// <returns></returns>
        string GetSeparatorString(bool linebreak, bool whitespace, string customValues);
    }
}
