/*
 * Shows a message shell and returns the button the user chose, by publishing a CreateShellEvent
 * through the Prism event aggregator. Every Show overload fills a MessageShellParameter with the
 * text, the owner, the buttons and the caption, plus the default button where one is given, and
 * passes it to ShowShell. When no buttons are given the shell gets Ok, and when no title is given
 * the caption is empty. ShowShell reads MessageShellResult from the same parameter object right
 * after Publish. The result is therefore meaningful only if a subscriber handles the request
 * synchronously on the publishing thread and writes the result back before returning.
 */
using Microsoft.Practices.Prism.Events;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Events;
using Lanvolia.WcfClient.Common.Interfaces;
using Lanvolia.WcfClient.Common.Parameters;
using Lanvolia.WcfClient.Common.UI;

namespace Lanvolia.WcfClient.Common.Helpers
{
    internal class ShowMessage : IShowMessage
    {
        private readonly IEventAggregator _eventAggregator;

        public ShowMessage(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        /// <summary>
        /// Overloads without a defaultButton argument leave DefaultButton at its initial value.
        /// </summary>
        public MessageShellButton Show(object owner, string message)
        {
            MessageShellParameter parameter = new MessageShellParameter
            {
                MessageShellButtons = MessageShellButtons.Ok,
                MessageShellCaption = string.Empty,
                MessageShellText = message,
                Owner = owner
            };

            return ShowShell(parameter);
        }

        public MessageShellButton Show(object owner, string message, string title)
        {
            MessageShellParameter parameter = new MessageShellParameter
            {
                MessageShellButtons = MessageShellButtons.Ok,
                MessageShellCaption = title,
                MessageShellText = message,
                Owner = owner
            };

            return ShowShell(parameter);
        }

        public MessageShellButton Show(object owner, string message, MessageShellButtons buttons)
        {
            MessageShellParameter parameter = new MessageShellParameter
            {
                MessageShellButtons = buttons,
                MessageShellCaption = string.Empty,
                MessageShellText = message,
                Owner = owner
            };

            return ShowShell(parameter);
        }

        public MessageShellButton Show(object owner, string message, string title, MessageShellButtons buttons)
        {
            MessageShellParameter parameter = new MessageShellParameter
            {
                MessageShellButtons = buttons,
                MessageShellCaption = title,
                MessageShellText = message,
                Owner = owner
            };

            return ShowShell(parameter);
        }

        public MessageShellButton Show(object owner, string message, MessageShellButtons buttons, MessageShellButton defaultButton)
        {
            MessageShellParameter parameter = new MessageShellParameter
            {
                MessageShellButtons = buttons,
                MessageShellCaption = string.Empty,
                MessageShellText = message,
                DefaultButton = defaultButton,
                Owner = owner
            };

            return ShowShell(parameter);
        }

        public MessageShellButton Show(object owner, string message, string title, MessageShellButtons buttons, MessageShellButton defaultButton)
        {
            MessageShellParameter parameter = new MessageShellParameter
            {
                MessageShellButtons = buttons,
                MessageShellCaption = title,
                MessageShellText = message,
                DefaultButton = defaultButton,
                Owner = owner
            };

            return ShowShell(parameter);
        }

        private MessageShellButton ShowShell(MessageShellParameter parameter)
        {
            // ShellName tells the CreateShellEvent subscriber which shell to create for this
            // parameter.
            CreateShellRequest request = new CreateShellRequest { ShellName = ShellCreatorNames.MessageShell, Parameter = parameter };
            _eventAggregator.GetEvent<CreateShellEvent>().Publish(request);
            // If no subscriber sets it, this is MessageShellResult's initial value.
            return parameter.MessageShellResult;
        }
    }
}
