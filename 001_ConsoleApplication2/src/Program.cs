/*
 * Builds a Unity container from application configuration, resolves IFoo and IAnotherFoo, calls
 * Write on each, then waits for input.
 */
namespace ConsoleApplication2
{
    using System;
    using Microsoft.Practices.Unity;
    using Microsoft.Practices.Unity.Configuration;

    internal class Program
    {
        #region Methods

        private static void Main(string[] args)
        {
            var container = new UnityContainer();
            container.LoadConfiguration();

            var foo = container.Resolve<IFoo>();
            foo.Write();

            var anotherFoo = container.Resolve<IAnotherFoo>();
            anotherFoo.Write();

            // Blocks until console input so the output stays visible.
            Console.Read();
        }

        private static void RegisterTypes(UnityContainer container)
        {
            // A container-controlled lifetime keeps one Foo instance per container when Foo is
            // resolved.
            container.RegisterType<Foo>(new ContainerControlledLifetimeManager());
            container.RegisterType<IFoo, Foo>();
            container.RegisterType<IAnotherFoo, Foo>();
        }

        #endregion
    }
}
