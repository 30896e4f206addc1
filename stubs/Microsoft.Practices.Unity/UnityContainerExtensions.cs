// Small working replacement for the Unity dependency-injection container (2.x API), which is not served here:
// the generic forms of the container's members.
namespace Microsoft.Practices.Unity
{
    public static class UnityContainerExtensions
    {
        /// <summary>
        /// Only a name can be given here; Unity's generic RegisterType overloads also take a
        /// lifetime manager and injection members.
        /// </summary>
        public static IUnityContainer RegisterType<TFrom, TTo>(this IUnityContainer container, string name = null) where TTo : TFrom
        {
            return container.RegisterType(typeof(TFrom), typeof(TTo), name, null);
        }

        public static IUnityContainer RegisterType<T>(this IUnityContainer container, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers)
        {
            return container.RegisterType(typeof(T), null, null, lifetimeManager, injectionMembers);
        }

        public static IUnityContainer RegisterInstance<TInterface>(this IUnityContainer container, TInterface instance, LifetimeManager lifetimeManager = null)
        {
            return container.RegisterInstance(typeof(TInterface), instance, lifetimeManager ?? new ContainerControlledLifetimeManager());
        }

        public static T Resolve<T>(this IUnityContainer container, string name = null)
        {
            return (T)container.Resolve(typeof(T), name);
        }

        public static T BuildUp<T>(this IUnityContainer container, T existing)
        {
            return (T)container.BuildUp(typeof(T), existing);
        }
    }
}
