/*
 * Shows how Unity parent and child containers interact: each registers a container-scoped
 * NestedResource with its own Name, while only the parent registers a container-scoped
 * DependencyHolder. The output reports whether resolving the holder through the child and through
 * the parent gives one instance, and which container's resource it holds.
 */
using Microsoft.Practices.Unity;
using System;

namespace UnityNestedContainer3
{
    class Program
    {
        static void Main(string[] args)
        {
            var parentContainer = new UnityContainer();

            var childContainer = parentContainer.CreateChildContainer();

            parentContainer.RegisterType<NestedResource>(
                new ContainerControlledLifetimeManager(),
                new InjectionProperty("Name", "Parent's A"));

            childContainer.RegisterType<NestedResource>(
                new ContainerControlledLifetimeManager(),
                new InjectionProperty("Name", "Child's A"));

            parentContainer.RegisterType<DependencyHolder>(
                new ContainerControlledLifetimeManager());

            // The child resolves first, so the holder is first built during this child resolution
            // rather than the parent's.
            var childB = childContainer.Resolve<DependencyHolder>();

            var parentB = parentContainer.Resolve<DependencyHolder>();

            if (ReferenceEquals(childB, parentB))
            {
                Console.WriteLine("childB and parentB are same");
            }


            Console.WriteLine("parentB uses " + parentB.Dependency.Name);

            childContainer.Dispose();

            // Reads IsDisposed after the child container is disposed, to show whether the holder's
            // dependency belonged to the child.
            Console.WriteLine("parentB.A is now disposed: " + parentB.Dependency.IsDisposed);
        }
    }

    class DependencyHolder
    {
        /// <summary>
        /// The attribute marks this property for Unity property injection when a DependencyHolder
        /// is built.
        /// </summary>
        [Dependency]
        public NestedResource Dependency { get; set; }
    }
}
