/*
 * Describes a message shell: caption, text, available buttons, default button and owner, with a
 * MessageShellResult property for a button.
 */
using Lanvolia.WcfClient.Common.Interfaces;
using System.ComponentModel;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class MessageShellParameter: IViewParameter
    {
        public MessageShellButton MessageShellResult { get; set; }

        /// <summary>
        /// DefaultValue only informs designers and serializers; the property still starts at the
        /// enum's zero value.
        /// </summary>
        [DefaultValue(MessageShellButton.Undefined)]
        public MessageShellButton DefaultButton { get; set; }

        public string MessageShellCaption { get; set; }

        public string MessageShellText { get; set; }

        [DefaultValue(MessageShellButtons.Ok)]
        public MessageShellButtons MessageShellButtons { get; set; }

        public object Owner { get; set; }

        public object CallingForm { get; set; }
    }
}
