// Stand-in of Prism's Microsoft.Practices.Prism.Events (Prism is not served by any registry).
using System;

namespace Microsoft.Practices.Prism.Events
{
    /// <summary>Names one subscription of an event.</summary>
    public class SubscriptionToken : IEquatable<SubscriptionToken>
    {
        private readonly Guid _token = Guid.NewGuid();

        public bool Equals(SubscriptionToken other)
        {
            return other != null && _token.Equals(other._token);
        }

        public override bool Equals(object obj)
        {
            return ReferenceEquals(this, obj) || Equals(obj as SubscriptionToken);
        }

        public override int GetHashCode()
        {
            return _token.GetHashCode();
        }
    }
}
