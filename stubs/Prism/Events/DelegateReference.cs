// Stand-in of Prism's Microsoft.Practices.Prism.Events (Prism is not served by any registry).
using System;
using System.Reflection;

namespace Microsoft.Practices.Prism.Events
{
    /// <summary>Holds a delegate strongly, or only weakly (its target may then be collected).</summary>
    public class DelegateReference
    {
        private readonly Delegate _delegate;
        private readonly WeakReference _weakTarget;
        private readonly MethodInfo _method;
        private readonly Type _delegateType;

        public DelegateReference(Delegate @delegate, bool keepReferenceAlive)
        {
            if (@delegate == null) throw new ArgumentNullException(nameof(@delegate));
            if (keepReferenceAlive || @delegate.Target == null)
            {
                _delegate = @delegate;
            }
            else
            {
                _weakTarget = new WeakReference(@delegate.Target);
                _method = @delegate.Method;
                _delegateType = @delegate.GetType();
            }
        }

        /// <summary>The delegate, or null when its target has been collected.</summary>
        public Delegate Target
        {
            get
            {
                if (_delegate != null)
                {
                    return _delegate;
                }

                var target = _weakTarget.Target;
                return target == null ? null : Delegate.CreateDelegate(_delegateType, target, _method);
            }
        }

        /// <summary>Whether this reference stands for the given delegate (same target, same method).</summary>
        public bool Matches(Delegate other)
        {
            if (other == null)
            {
                return false;
            }

            if (_delegate != null)
            {
                return _delegate.Equals(other);
            }

            return ReferenceEquals(_weakTarget.Target, other.Target) && _method.Equals(other.Method);
        }
    }
}
