// Stand-in of Prism's Microsoft.Practices.Prism.Events (Prism is not served by any registry).
using System;
using System.Linq;

namespace Microsoft.Practices.Prism.Events
{
    /// <summary>An event with a payload of type TPayload that subscribers receive when it is published.</summary>
    public class CompositePresentationEvent<TPayload> : EventBase
    {
        public SubscriptionToken Subscribe(Action<TPayload> action)
        {
            return Subscribe(action, ThreadOption.PublisherThread);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption)
        {
            return Subscribe(action, threadOption, false);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, bool keepSubscriberReferenceAlive)
        {
            return Subscribe(action, ThreadOption.PublisherThread, keepSubscriberReferenceAlive);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
        {
            return Subscribe(action, threadOption, keepSubscriberReferenceAlive, null);
        }

        public virtual SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Predicate<TPayload> filter)
        {
            if (action == null) throw new ArgumentNullException(nameof(action));
            var actionReference = new DelegateReference(action, keepSubscriberReferenceAlive);
            var filterReference = filter == null
                ? new DelegateReference(new Predicate<TPayload>(_ => true), true)
                : new DelegateReference(filter, keepSubscriberReferenceAlive);
            // Every thread option gets a plain EventSubscription here, so UIThread subscribers run
            // on the publisher's thread, whereas Prism hands them to a subscription that
            // dispatches them to the UI thread.
            return InternalSubscribe(new EventSubscription<TPayload>(actionReference, filterReference, threadOption));
        }

        public virtual void Publish(TPayload payload)
        {
            InternalPublish(payload);
        }

        public virtual void Unsubscribe(Action<TPayload> subscriber)
        {
            lock (Subscriptions)
            {
                var subscription = Subscriptions.Cast<EventSubscription<TPayload>>().FirstOrDefault(s => s.Action.Matches(subscriber));
                if (subscription != null)
                {
                    Subscriptions.Remove(subscription);
                }
            }
        }

        public virtual bool Contains(Action<TPayload> subscriber)
        {
            lock (Subscriptions)
            {
                return Subscriptions.Cast<EventSubscription<TPayload>>().Any(s => s.Action.Matches(subscriber));
            }
        }
    }
}
