// Stand-in of Prism's Microsoft.Practices.Prism.Modularity (Prism is not served by any registry). The parts only name the namespace.
namespace Microsoft.Practices.Prism.Modularity
{
    /// <summary>A module that initializes itself when loaded.</summary>
    public interface IModule
    {
        void Initialize();
    }
}
