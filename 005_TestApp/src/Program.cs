/*
 * Builds a Unity container from the application configuration, resolves Test2 through it and calls
 * CallFoo, which forwards to whichever ITest implementation the container injected;
 * Test1.NestedClass is the only implementation shown.
 */
using System;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.Configuration;

namespace TestApp
{
    class Program
    {
        static void Main(string[] args)
        {
            IUnityContainer container = new UnityContainer().LoadConfiguration();
            var test2 = container.Resolve<Test2>();
            test2.CallFoo();
        }
    }


    public class Test2
    {
        private ITest concreteClass;

        /// <summary>
        /// Unity fills this argument when resolving Test2, so ITest needs a mapping for Resolve to
        /// succeed.
        /// </summary>
        public Test2(ITest concreteClass)
        {
            this.concreteClass = concreteClass;
        }

        public void CallFoo()
        {
            concreteClass.Foo();
        }
    }

    public class Test1
    {
        public class NestedClass : ITest
        {
            public void Foo()
            {
                Console.WriteLine("Inside concrete class.");
            }
        }
    }

    public interface ITest
    {
        void Foo();
    }
}
