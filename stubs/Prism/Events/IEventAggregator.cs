// Stand-in of Prism's Microsoft.Practices.Prism.Events (Prism is not served by any registry).
namespace Microsoft.Practices.Prism.Events
{
    /// <summary>Hands out one instance of each event type.</summary>
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }
}
