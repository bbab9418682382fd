// Stand-in for Prism 4's IEventAggregator (Microsoft.Practices.Prism.dll), which no registry here serves.
namespace Microsoft.Practices.Prism.Events
{
    /// <summary>
    /// The host's event aggregator, handed to a module by the container.
    /// </summary>
    public interface IEventAggregator
    {
    }
}
