// Stand-in for the Unity 2/3 container's DependencyAttribute (Microsoft.Practices.Unity.dll), which no registry here serves.
namespace Microsoft.Practices.Unity
{
    using System;

    /// <summary>
    /// Marks a property that the container fills when it builds the object.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter | AttributeTargets.Field)]
    public sealed class DependencyAttribute : Attribute
    {
    }
}
