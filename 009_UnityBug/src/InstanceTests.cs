using System;
using Microsoft.Practices.Unity;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace UnityBug
{
    public class Child { }

    public class Parent { }

    public class ParentFoo : IFoo<Parent>
    {
    }

    public class ChildFoo : IFoo<Child>
    {
        /// <summary>
        /// Resolution of IFoo&lt;Child&gt; only succeeds if the container can also supply
        /// IFoo&lt;Parent&gt;.
        /// </summary>
        public ChildFoo(IFoo<Parent> parent)
        {
            if (parent == null) throw new ArgumentNullException("parent");
        }
    }

    [TestClass]
    public class UnnamedInstanceTests
    {
        IUnityContainer container;
        [TestInitialize]
        public void SetUp()
        {
            container = new UnityContainer();

            container.RegisterType<IFoo<Parent>, ParentFoo>();
            container.RegisterType<IFoo<Child>, ChildFoo>();

            // Unnamed ConfigureInjectionFor entry: it applies to unnamed ChildFoo builds, which
            // is what IFoo<Child> maps to here.
            container.Configure<InjectedMembers>().ConfigureInjectionFor<ChildFoo>(
                new InjectionConstructor(new ResolvedParameter<IFoo<Parent>>()));
        }

        [TestMethod]
        public void Should_be_able_to_resolve_parent()
        {
            Assert.IsNotNull(container.Resolve<IFoo<Parent>>());
        }

        [TestMethod]
        public void Should_be_able_to_resolve_child()
        {
            Assert.IsNotNull(container.Resolve<IFoo<Child>>());
        }
    }
    
    [TestClass]
    public class NamedInstanceTests
    {
        IUnityContainer container;
        /// <summary>
        /// Runs before each test, so every test gets a fresh container.
        /// </summary>
        [TestInitialize]
        public void SetUp()
        {
            container = new UnityContainer();
            
            container.RegisterType<IFoo<Parent>, ParentFoo>("ParentFoo");
            container.RegisterType<IFoo<Child>, ChildFoo>("ChildFoo");
    
            // The name matches the ChildFoo registration, so the named build uses this
            // constructor; the ResolvedParameter name must match the ParentFoo registration
            // exactly or the dependency is looked up under another key.
            container.Configure<InjectedMembers>().ConfigureInjectionFor<ChildFoo>("ChildFoo",
                new InjectionConstructor(new ResolvedParameter<IFoo<Parent>>("ParentFoo")));
        }
    
        [TestMethod]
        public void Should_be_able_to_resolve_parent()
        {
            Assert.IsNotNull(container.Resolve<IFoo<Parent>>("ParentFoo"));
        }
    
        [TestMethod]
        public void Should_be_able_to_resolve_child()
        {
            Assert.IsNotNull(container.Resolve<IFoo<Child>>("ChildFoo"));
        }
    }
}
