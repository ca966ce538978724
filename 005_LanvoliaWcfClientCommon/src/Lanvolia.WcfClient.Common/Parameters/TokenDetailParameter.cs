/*
 * Passes a token to a detail view with an edit-mode flag and a flag for switching edit mode, plus
 * the calling form.
 */
using Lanvolia.WcfClient.Common.Entities.Token;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class TokenDetailParameter : IViewParameter
    {    
				      
		 public bool AllowSwitchEditMode { get; set; }
		           
		 public bool EditMode { get; set; }
		           
		 public Token Token { get; set; }

         public object CallingForm { get; set; }
    }
}
