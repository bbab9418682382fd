// Stand-in for the Unity 2/3 container's IUnityContainer (Microsoft.Practices.Unity.dll), which no registry here serves.
namespace Microsoft.Practices.Unity
{
    /// <summary>
    /// The host's dependency injection container.
    /// </summary>
    public interface IUnityContainer
    {
    }
}
