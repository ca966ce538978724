/*
 * Declares the view that holds node rtf data as a byte array, with edit mode ribbon toggles and a
 * help topic string.
 */
using Lanvolia.WcfClient.Presenter.Interfaces.General;

namespace Lanvolia.WcfClient.Presenter.Interfaces.Nodes
{
    public interface INodeRtfDataView : IView
    {
        #region Properties

        byte[] NodeData { get; set; }

        #endregion

        #region Methods

        void CheckRibbonButtonEditMode(bool value);
        void EnableRibbonButtonEditMode(bool value);
        void SetHelpTopic(string additionalString);
        #endregion
    }
}
