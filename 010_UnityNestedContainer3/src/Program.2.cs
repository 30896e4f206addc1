/*
 * Shows that a parent Unity container and its child each keep their own singleton NestedResource.
 * The child's registration shadows the parent's for resolves made through the child. The parent
 * keeps handing out its one root instance even after that instance is marked disposed.
 */
using System;
using Microsoft.Practices.Unity;

namespace UnityNestedContainer3
{
    class Program
    {
        static void Main(string[] args)
        {
            //First, add singleton NestedResource to the parent container.
            //The child container's registration of NestedResource will become the new singleton in the scope.
            IUnityContainer container = new UnityContainer();
            using (IUnityContainer child = container.CreateChildContainer())
            {
                container.RegisterInstance(new NestedResource() { Name = "Root" }, new ContainerControlledLifetimeManager());

                child.RegisterInstance(new NestedResource() { Name = "Nested" }, new ContainerControlledLifetimeManager());

                NestedResource firstInstance = container.Resolve<NestedResource>();
                NestedResource nestedInstance = child.Resolve<NestedResource>();

                Console.WriteLine(firstInstance.Name);
                Console.WriteLine(firstInstance.IsDisposed);

                // Dispose only flips the flag, and the container still holds and returns this
                // instance.
                firstInstance.Dispose();
                firstInstance.Name = "Changed";

                // This is the same object as firstInstance, since the parent's lifetime manager
                // keeps the registered instance, so it reports "Changed" and True.
                NestedResource secondInstance = container.Resolve<NestedResource>();
                NestedResource secondnestedInstance = child.Resolve<NestedResource>();

                Console.Write(firstInstance.Name);
                Console.WriteLine(firstInstance.IsDisposed);
                Console.WriteLine(secondInstance.Name);
                Console.WriteLine(secondInstance.IsDisposed);

                secondInstance.Name = "Changed2";
                secondInstance.IsDisposed = false;

                // Prints "Changed2" and False, because both variables point at the one root
                // instance.
                Console.WriteLine(firstInstance.Name);
                Console.WriteLine(firstInstance.IsDisposed);
            }

          
            Console.ReadLine();
        }
    }
}
