/*
 * Declares the generic progress view. Most of its properties are set-only, so sizes, counts and
 * captions are pushed into the view, and only ObjectTypeName can be read back.
 */
namespace Lanvolia.WcfClient.Presenter.Interfaces.General
{
    public interface IGenericProgressView : IView
    {
        #region Properties

        int PacketSizePerAction { set; }

        int NumberOfActionsToExecute { set; }

        int TotalNumberOfItems { set; }

        string ObjectTypeName { get; set; }

        string FormCaption { set; }

        #endregion

        #region Methods

        void IncrementProgressBarByOneStepAndUpdateLabel();

        void Close();

        #endregion
    }
}
