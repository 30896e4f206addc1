/*
 * Checks how a Unity container hands one registered IDependency instance to objects. It does this
 * either by calling [InjectionMethod] methods on an object already made with new (BuildUp), or
 * through a constructor when the container creates the object itself (Resolve). Each test
 * registers a TestDependency whose Title was changed to "Testing 1", builds a target, and asserts
 * that the target's dep field holds that instance. The abstract-base tests pass the build-up step
 * as a callback, which the base class invokes from inside the subclass constructor, so injection
 * finishes before construction returns.
 */
using System;
using Microsoft.Practices.Unity;
using NUnit.Framework;

namespace ClassLibrary1
{
	[TestFixture]
	public class CustomerPortalTests
	{
		/// <summary>
		/// The single member lets the tests tell the registered instance apart from any other
		/// object by its Title value.
		/// </summary>
		public interface IDependency 
		{
		    string Title { get; set; }
		}

        public class TestDependency : IDependency 
        {
            /// <summary>
            /// Starts as "Test" and the tests change it to "Testing 1", so an assertion on "Testing
            /// 1" passes only when the injected object is the one registered in the container.
            /// </summary>
            public string title="Test";
            public string Title 
            {
                get {return title;}
                set {title = value;}
            }
        }

        /// <summary>
        /// The test creates this with the internal parameterless constructor, so dep is filled only
        /// when the container calls inject during BuildUp.
        /// </summary>
        public class BuildMeWithMethodInjection
        {
            // Dependency
            public IDependency dep = null;
            
            // Dependency Injection constructor
            public BuildMeWithMethodInjection(IDependency dependency)
            {
            }

            // Non public constructor for dependency injection
            internal BuildMeWithMethodInjection()
            {
            }

            // Method injection of dependency
            [InjectionMethod]
            public void inject (IDependency dependency) 
            {
                dep = dependency;
            }
        }

        /// <summary>
        /// With only an internal constructor, this type is never created by the container; the test
        /// makes it with new and then builds it up.
        /// </summary>
        public class BuildMeWithMethodInjectionAndNoPublicConstructor
        {
            // Dependency
            public IDependency dep = null;

            // Non public constructor for dependency injection
            internal BuildMeWithMethodInjectionAndNoPublicConstructor()
            {
            }

            // Method injection of dependency
            [InjectionMethod]
            public void inject (IDependency dependency) 
            {
                dep = dependency;
            }
        }

        /// <summary>
        /// dep is set only in the constructor, so it is non-null only when the container chose this
        /// constructor and resolved its parameter.
        /// </summary>
        public class BuildMeWithConstructorInjection
        {
            // Dependency
            public IDependency dep = null;

            // Dependency Injection constructor
            public BuildMeWithConstructorInjection(IDependency dependency)
            {
                dep = dependency;
            }
        }

        public abstract class BuildMeWithMethodInjectionAbstract : object
        {
            // Build up using supplied build action
            public void inject (Action <Type, Object> builder)
            {
                // GetType() gives the runtime subclass rather than the abstract type, so a builder
                // that passes this type on names the class where the [InjectionMethod] is
                // declared.
                builder.Invoke(this.GetType(), this);
            }
        }

        public class BuildMeWithMethodInjectionSubClass : BuildMeWithMethodInjectionAbstract
        {
            // Dependency
            public IDependency dep = null;

            // Dependency Injection constructor that passes object type and object to be build up
            public BuildMeWithMethodInjectionSubClass(Action<Type, Object> builder):base()
            {
                // The Action argument selects the base-class inject overload, not the IDependency
                // one below. Field initializers such as dep = null run before this body, so the
                // value set by the build-up is not overwritten afterwards.
                inject(builder);
            }

            // Method injection of dependency
            [InjectionMethod]
            public void inject(IDependency dependency)
            {
                dep = dependency;
            }
        }

		[Test]
        public void Method_Injection_With_Public_Constructor()
        {
            IDependency dependency = new TestDependency();
            dependency.Title = "Testing 1";

            var container = new UnityContainer();
            // RegisterInstance makes each resolution of IDependency from this container return
            // this same object, which the Title assertions rely on.
            container.RegisterInstance<IDependency>(dependency);

            var buildMeWithDependency = new BuildMeWithMethodInjection();
            // BuildUp does not create an object; it runs injection on the one given, here calling
            // inject with the registered dependency.
            container.BuildUp<BuildMeWithMethodInjection>(buildMeWithDependency);

            Assert.That(buildMeWithDependency.dep, Is.Not.Null);
            Assert.That(buildMeWithDependency.dep.Title, Is.EqualTo("Testing 1"));            
        }

        [Test]
        public void Method_Injection_With_No_Public_Constructor()
        {
            IDependency dependency = new TestDependency();
            dependency.Title = "Testing 1";

            var container = new UnityContainer();
            container.RegisterInstance<IDependency>(dependency);

            var buildMeWithDependency = new BuildMeWithMethodInjectionAndNoPublicConstructor();
            container.BuildUp<BuildMeWithMethodInjectionAndNoPublicConstructor>(buildMeWithDependency);

            Assert.That(buildMeWithDependency.dep, Is.Not.Null);
            Assert.That(buildMeWithDependency.dep.Title, Is.EqualTo("Testing 1"));
        }

        [Test]
        public void Method_Injection_With_Abstract_Base_Class_Doing_BuildUp()
        {
            IDependency dependency = new TestDependency();
            dependency.Title = "Testing 1";

            var container = new UnityContainer();
            container.RegisterInstance<IDependency>(dependency);

            // The BuildUp(Type, object) overload is called, so the runtime type passed from the
            // base class is used.
            Action<Type, Object> buildUp = (t, o) => {container.BuildUp(t, o);};
            // The builder runs inside the constructor, so dep is already set when the constructor
            // returns and no separate BuildUp call follows.
            var buildMeWithDependency = new BuildMeWithMethodInjectionSubClass(buildUp);

            Assert.That(buildMeWithDependency.dep, Is.Not.Null);
            Assert.That(buildMeWithDependency.dep.Title, Is.EqualTo("Testing 1"));            
        }

        [Test]
        public void Method_Injection_With_Abstract_Base_Class_Doing_BuildUp_But_Without_Type_Overload()
        {
            IDependency dependency = new TestDependency();
            dependency.Title = "Testing 1";

            var container = new UnityContainer();
            container.RegisterInstance<IDependency>(dependency);

            // Unlike the previous test, the runtime type t is ignored and the type handed to the
            // container is Object. The assertions are the same, so this test shows whether
            // build-up still reaches the subclass's injection method.
            Action<Type, Object> buildUp = (t, o) => { container.BuildUp<Object>(o); };
            var buildMeWithDependency = new BuildMeWithMethodInjectionSubClass(buildUp);

            Assert.That(buildMeWithDependency.dep, Is.Not.Null);
            Assert.That(buildMeWithDependency.dep.Title, Is.EqualTo("Testing 1"));
        }

        [Test]
        public void Test_Constructor_Injection()
        {
            IDependency dependency = new TestDependency();
            dependency.Title = "Testing 1";

            var container = new UnityContainer();
            container.RegisterInstance<IDependency>(dependency);

            // This type is not registered, so the container creates it itself, using its only
            // constructor and resolving the IDependency parameter from the registration above.
            var buildMeWithDependency = container.Resolve<BuildMeWithConstructorInjection>();

            Assert.That(buildMeWithDependency.dep, Is.Not.Null);
            Assert.That(buildMeWithDependency.dep.Title, Is.EqualTo("Testing 1"));
        }

    }
}
