// Stand-in of Prism's Microsoft.Practices.Prism (Prism is not served by any registry). The parts only name the namespace.
using System;

namespace Microsoft.Practices.Prism
{
    /// <summary>Something that knows whether it is active.</summary>
    public interface IActiveAware
    {
        bool IsActive { get; set; }

        event EventHandler IsActiveChanged;
    }
}
