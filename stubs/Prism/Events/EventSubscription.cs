// Stand-in of Prism's Microsoft.Practices.Prism.Events (Prism is not served by any registry).
using System;
using System.Threading;

namespace Microsoft.Practices.Prism.Events
{
    /// <summary>A subscriber's action with its filter, called on the thread its ThreadOption names.</summary>
    public class EventSubscription<TPayload> : IEventSubscription
    {
        private readonly DelegateReference _action;
        private readonly DelegateReference _filter;
        private readonly ThreadOption _threadOption;

        public EventSubscription(DelegateReference action, DelegateReference filter, ThreadOption threadOption)
        {
            // Nothing is checked here, unlike Prism, which throws for a null reference or one
            // whose delegate does not fit TPayload.
            _action = action;
            _filter = filter;
            _threadOption = threadOption;
        }

        public SubscriptionToken SubscriptionToken { get; set; }

        public DelegateReference Action
        {
            get { return _action; }
        }

        public Action<object[]> GetExecutionStrategy()
        {
            var action = (Action<TPayload>)_action.Target;
            var filter = (Predicate<TPayload>)_filter.Target;
            if (action == null || filter == null)
            {
                return null;
            }

            return arguments =>
            {
                var payload = arguments != null && arguments.Length > 0 && arguments[0] != null ? (TPayload)arguments[0] : default(TPayload);
                if (!filter(payload))
                {
                    return;
                }

                switch (_threadOption)
                {
                    case ThreadOption.BackgroundThread:
                        ThreadPool.QueueUserWorkItem(_ => action(payload));
                        break;
                    default:
                        // PublisherThread, and UIThread: there is no UI thread here, so the publisher's thread stands for it.
                        action(payload);
                        break;
                }
            };
        }
    }
}
