// Stand-in of Prism's Microsoft.Practices.Prism.Events (Prism is not served by any registry).
namespace Microsoft.Practices.Prism.Events
{
    /// <summary>On which thread a subscriber is called.</summary>
    public enum ThreadOption
    {
        /// <summary>On the publisher's thread.</summary>
        PublisherThread,

        /// <summary>On the UI thread; there is no UI here, so it is the publisher's thread.</summary>
        UIThread,

        /// <summary>On a thread-pool thread.</summary>
        BackgroundThread
    }
}
