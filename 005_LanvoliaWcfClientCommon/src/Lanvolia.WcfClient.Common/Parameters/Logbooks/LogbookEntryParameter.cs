using Lanvolia.WcfClient.Common.Entities.Logbooks;
using Lanvolia.WcfClient.Common.Interfaces;


namespace Lanvolia.WcfClient.Common.Parameters.Logbooks
{
    /// <summary>
    /// Parameter for a single logbook entry that carries its node or device. LogbookEntry and
    /// Result stay null until assigned, and both bools default to false.
    /// </summary>
    public class LogbookEntryParameter: IViewParameter
    {
        ///<summary>
        ///Determines whether the button to switch between edit and read only mode gets disabled or not.
        ///If <code>AllowSwitchEditMode</code> is true, disable it. If it is false, show the button.
        ///</summary>
        public bool AllowSwitchEditMode { get; set; }

        ///<summary>
        ///Specifies if this view is in read only mode
        ///</summary>
        public bool EditMode { get; set; }

        ///<summary>
        ///Gets/sets the logbook entry that must be edited
        ///</summary>
        public LogbookEntryWithNodeOrDevice LogbookEntry { get; set; }

        ///<summary>
        ///The result message by calling the service successfully for creating or updating a document
        ///</summary>
        public ResultParameter Result { get; set; }

        ///<summary>
        ///Description of IViewParameter.CallingForm
        ///</summary>
        public object CallingForm { get; set; }
    }
}
