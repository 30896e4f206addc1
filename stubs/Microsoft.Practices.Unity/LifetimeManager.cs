// Small working replacement for the Unity dependency-injection container (2.x API), which is not served here:
// lifetimes.
namespace Microsoft.Practices.Unity
{
    public abstract class LifetimeManager
    {
        internal object Value { get; set; }
    }

    /// <summary>
    /// Keeps one instance for its registration, in the container that holds the registration, which disposes it.
    /// </summary>
    public class ContainerControlledLifetimeManager : LifetimeManager
    {
    }
}
