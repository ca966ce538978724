using Lanvolia.WcfClient.Common.Entities.Logbooks;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters.Logbooks
{
    /// <summary>
    /// Carries one logbook entry, which stays null until assigned, plus CallingForm.
    /// </summary>
    public class SetRightsForEntryShellParameter: IViewParameter
    {
        ///<summary>
        ///Getter/Setter for LogbookEntry
        ///</summary>
        public LogbookEntry LogbookEntry { get; set; }

        ///<summary>
        ///Description of IViewParameter.CallingForm
        ///</summary>
        public object CallingForm { get; set; }
    }
}
