using Lanvolia.WcfClient.Common.Entities.Documents;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    /// <summary>
    /// Detail view parameter for one document. Document and Result stay null until assigned, and
    /// both bools start as false until the caller sets them.
    /// </summary>
    public class DocumentDetailParameter: IViewParameter
    {
        ///<summary>
        ///Determines whether the button to switch between edit and read only mode gets disabled or not.
        ///If <code>AllowSwitchEditMode</code> is true, disable it. If it is false, show the button.
        ///</summary>
        public bool AllowSwitchEditMode { get; set; }
        
        ///<summary>
        ///Getter/Setter for the selected <code>DocumentDetailParameter</code>
        ///</summary>
        public Document Document { get; set; }
        
        ///<summary>
        ///Specifies if this view is in read only mode
        ///</summary>
        public bool EditMode { get; set; }
        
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
