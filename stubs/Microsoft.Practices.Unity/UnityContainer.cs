// Small working replacement for the Unity dependency-injection container (2.x API), which is not served here:
// registrations, mappings, lifetimes and child containers, and classes built and injected by reflection.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Microsoft.Practices.Unity
{
    public class UnityContainer : IUnityContainer
    {
        private readonly UnityContainer parent;

        private readonly Dictionary<Tuple<Type, string>, Registration> registrations = new Dictionary<Tuple<Type, string>, Registration>();

        public UnityContainer()
        {
        }

        private UnityContainer(UnityContainer parent)
        {
            this.parent = parent;
        }

        public IUnityContainer RegisterType(Type from, Type to, string name, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers)
        {
            // A mapping sends a resolve on to its target under the same name, so the lifetime and the
            // injection registered for the target hold for every type mapped to it.
            if (to != null && to != from)
            {
                Own(from, name).MapTo = to;
            }
            Registration registration = Own(to ?? from, name);
            registration.LifetimeManager = lifetimeManager ?? registration.LifetimeManager;
            registration.InjectionMembers.AddRange(injectionMembers);
            return this;
        }

        public IUnityContainer RegisterInstance(Type type, object instance, LifetimeManager lifetimeManager)
        {
            lifetimeManager.Value = instance;
            Own(type, null).LifetimeManager = lifetimeManager;
            return this;
        }

        public object Resolve(Type type, string name)
        {
            Registration registration = Find(type, name);
            if (registration != null && registration.MapTo != null)
            {
                return Resolve(registration.MapTo, name);
            }
            LifetimeManager lifetimeManager = registration == null ? null : registration.LifetimeManager;
            if (lifetimeManager != null && lifetimeManager.Value != null)
            {
                return lifetimeManager.Value;
            }
            // A registration of a parent container is built here, so its dependencies come from this one.
            object instance = Build(type, name);
            if (lifetimeManager != null)
            {
                lifetimeManager.Value = instance;
            }
            return instance;
        }

        public object BuildUp(Type type, object existing)
        {
            // Injection follows the object's own runtime type, whatever type it is given as.
            Inject(existing, InjectionMembersFor(existing.GetType(), null));
            return existing;
        }

        public IUnityContainer CreateChildContainer()
        {
            return new UnityContainer(this);
        }

        public TConfigurator Configure<TConfigurator>()
        {
            // Builds a new configurator around this container on each call, unlike Unity, which
            // returns the extension object already added to the container.
            return (TConfigurator)Activator.CreateInstance(typeof(TConfigurator), this);
        }

        public void Dispose()
        {
            foreach (Registration registration in registrations.Values)
            {
                IDisposable instance = registration.LifetimeManager == null ? null : registration.LifetimeManager.Value as IDisposable;
                if (instance != null)
                {
                    instance.Dispose();
                }
            }
        }

        private object Build(Type type, string name)
        {
            if (type.IsAbstract)
            {
                // This stub lets the InvalidOperationException out as it is; Unity wraps a failed
                // resolve in a ResolutionFailedException, so code catching that type catches
                // nothing here.
                throw new InvalidOperationException("No mapping is registered for " + type + (name == null ? "" : " named \"" + name + "\"") + ".");
            }
            List<InjectionMember> injectionMembers = InjectionMembersFor(type, name);
            InjectionConstructor injectionConstructor = injectionMembers.OfType<InjectionConstructor>().FirstOrDefault();
            ConstructorInfo[] constructors = type.GetConstructors();
            // Among constructors tied for the most parameters this stub takes the first that
            // reflection lists, where Unity throws because it cannot choose; and an injection
            // constructor is matched here by parameter count alone, where Unity matches the
            // values' types.
            ConstructorInfo constructor = injectionConstructor != null
                ? constructors.First(c => c.GetParameters().Length == injectionConstructor.Values.Length)
                : constructors.FirstOrDefault(c => c.IsDefined(typeof(InjectionConstructorAttribute), false))
                  ?? constructors.OrderByDescending(c => c.GetParameters().Length).First();
            object instance = constructor.Invoke(Arguments(constructor.GetParameters(), injectionConstructor == null ? null : injectionConstructor.Values));
            Inject(instance, injectionMembers);
            return instance;
        }

        private void Inject(object instance, List<InjectionMember> injectionMembers)
        {
            Type type = instance.GetType();
            foreach (PropertyInfo property in type.GetProperties().Where(p => p.IsDefined(typeof(DependencyAttribute), true)))
            {
                property.SetValue(instance, Resolve(property.PropertyType, null));
            }
            foreach (InjectionProperty injectionProperty in injectionMembers.OfType<InjectionProperty>())
            {
                PropertyInfo property = type.GetProperty(injectionProperty.Name);
                property.SetValue(instance, Value(injectionProperty.Value, property.PropertyType));
            }
            // Methods configured for the registration take the place of those marked [InjectionMethod].
            List<InjectionMethod> injectionMethods = injectionMembers.OfType<InjectionMethod>().ToList();
            if (injectionMethods.Count == 0)
            {
                foreach (MethodInfo method in type.GetMethods().Where(m => m.IsDefined(typeof(InjectionMethodAttribute), true)))
                {
                    method.Invoke(instance, Arguments(method.GetParameters(), null));
                }
            }
            foreach (InjectionMethod injectionMethod in injectionMethods)
            {
                MethodInfo method = type.GetMethods().First(m => m.Name == injectionMethod.Name && m.GetParameters().Length == injectionMethod.Values.Length);
                method.Invoke(instance, Arguments(method.GetParameters(), injectionMethod.Values));
            }
        }

        /// <summary>
        /// Without given values, every parameter is resolved unnamed.
        /// </summary>
        private object[] Arguments(ParameterInfo[] parameters, object[] values)
        {
            return parameters.Select((p, i) => values == null ? Resolve(p.ParameterType, null) : Value(values[i], p.ParameterType)).ToArray();
        }

        private object Value(object value, Type type)
        {
            ResolvedParameter resolvedParameter = value as ResolvedParameter;
            if (resolvedParameter != null)
            {
                return Resolve(resolvedParameter.Type, resolvedParameter.Name);
            }
            return value == null || type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Injection configured under a name holds only for builds under that name.
        /// </summary>
        private List<InjectionMember> InjectionMembersFor(Type type, string name)
        {
            Registration registration = Find(type, name);
            return registration == null ? new List<InjectionMember>() : registration.InjectionMembers;
        }

        /// <summary>
        /// This container's registration, else the nearest parent's: a child's own registrations hide its parent's.
        /// </summary>
        private Registration Find(Type type, string name)
        {
            Registration registration;
            if (registrations.TryGetValue(Tuple.Create(type, name), out registration))
            {
                return registration;
            }
            return parent == null ? null : parent.Find(type, name);
        }

        private Registration Own(Type type, string name)
        {
            Tuple<Type, string> key = Tuple.Create(type, name);
            Registration registration;
            if (!registrations.TryGetValue(key, out registration))
            {
                registration = new Registration();
                registrations.Add(key, registration);
            }
            return registration;
        }

        private class Registration
        {
            public Type MapTo;

            public LifetimeManager LifetimeManager;

            public readonly List<InjectionMember> InjectionMembers = new List<InjectionMember>();
        }
    }
}
