// Stand-in for Prism 4's IRegionManager (Microsoft.Practices.Prism.dll), which no registry here serves.
namespace Microsoft.Practices.Prism.Regions
{
    /// <summary>
    /// The host's region manager, handed to a module by the container.
    /// </summary>
    public interface IRegionManager
    {
    }
}
