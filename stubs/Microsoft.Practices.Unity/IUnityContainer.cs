// Small working replacement for the Unity dependency-injection container (2.x API), which is not served here:
// the container's own members; the generic forms that the parts call are in UnityContainerExtensions.
using System;

namespace Microsoft.Practices.Unity
{
    public interface IUnityContainer : IDisposable
    {
        IUnityContainer RegisterType(Type from, Type to, string name, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers);

        IUnityContainer RegisterInstance(Type type, object instance, LifetimeManager lifetimeManager);

        object Resolve(Type type, string name);

        object BuildUp(Type type, object existing);

        IUnityContainer CreateChildContainer();

        TConfigurator Configure<TConfigurator>();
    }
}
