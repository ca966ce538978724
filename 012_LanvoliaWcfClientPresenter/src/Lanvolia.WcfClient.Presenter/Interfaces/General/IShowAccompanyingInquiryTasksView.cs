/*
 * Declares a view listing RelatedInquiryTask items. Its selection is read back as an InquiryTask,
 * a different type from the list elements, and one create button can be enabled.
 */
using System.Collections.Generic;

using Lanvolia.WcfClient.Common.Entities.Tasks;

namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IShowAccompanyingInquiryTasksView : IView
    {
        #region Properties

        List<RelatedInquiryTask> InquiryTasks { get; set; }

        InquiryTask SelectedInquiryTask { get; }

        #endregion

        #region Methods

        void EnableCreateInquiryTaskButton(bool enable);

        #endregion
    }
}
