// Stand-in for Prism 4's IModule (Microsoft.Practices.Prism.dll), which no registry here serves.
namespace Microsoft.Practices.Prism.Modularity
{
    /// <summary>
    /// A module that the host's module manager initialises once it is loaded.
    /// </summary>
    public interface IModule
    {
        /// <summary>
        /// Called by the host when the module is loaded.
        /// </summary>
        void Initialize();
    }
}
