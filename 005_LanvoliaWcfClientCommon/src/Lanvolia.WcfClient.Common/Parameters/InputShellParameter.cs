/*
 * Configures an input shell: its label, title and textbox value, plus a flag and an expression for
 * validating the entered text.
 */
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class InputShellParameter: IViewParameter
    {
        #region IViewParameter

        public string InputShellLabel { get; set; }

        public string InputShellTextboxValue { get; set; }

        public string InputShellTitle { get; set; }

        public bool Validate { get; set; }

        public string ValidationExpression { get; set; }

        public object CallingForm { get; set; }

        #endregion
    }
}
