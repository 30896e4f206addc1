// Small working replacement for the Unity dependency-injection container (2.x API), which is not served here:
// the injection that a registration configures, and the attributes that a class marks its own with.
using System;

namespace Microsoft.Practices.Unity
{
    /// <summary>
    /// An empty base in this stub, which the container reads by subclass; Unity's InjectionMember
    /// instead adds its own build policies to the container.
    /// </summary>
    public abstract class InjectionMember
    {
    }

    public class InjectionConstructor : InjectionMember
    {
        public InjectionConstructor(params object[] parameterValues)
        {
            Values = parameterValues;
        }

        internal object[] Values { get; private set; }
    }

    public class InjectionMethod : InjectionMember
    {
        public InjectionMethod(string methodName, params object[] methodParameters)
        {
            Name = methodName;
            Values = methodParameters;
        }

        internal string Name { get; private set; }

        internal object[] Values { get; private set; }
    }

    public class InjectionProperty : InjectionMember
    {
        public InjectionProperty(string propertyName, object propertyValue)
        {
            Name = propertyName;
            Value = propertyValue;
        }

        internal string Name { get; private set; }

        internal object Value { get; private set; }
    }

    /// <summary>
    /// A parameter value that the container resolves, unnamed unless a name is given.
    /// </summary>
    public abstract class ResolvedParameter
    {
        protected ResolvedParameter(Type type, string name)
        {
            Type = type;
            Name = name;
        }

        internal Type Type { get; private set; }

        internal string Name { get; private set; }
    }

    public class ResolvedParameter<TParameter> : ResolvedParameter
    {
        public ResolvedParameter(string name = null) : base(typeof(TParameter), name)
        {
        }
    }

    public class InjectedMembers
    {
        private readonly IUnityContainer container;

        public InjectedMembers(IUnityContainer container)
        {
            this.container = container;
        }

        public InjectedMembers ConfigureInjectionFor<TTypeToInject>(params InjectionMember[] injectionMembers)
        {
            return ConfigureInjectionFor<TTypeToInject>(null, injectionMembers);
        }

        public InjectedMembers ConfigureInjectionFor<TTypeToInject>(string name, params InjectionMember[] injectionMembers)
        {
            container.RegisterType(typeof(TTypeToInject), null, name, null, injectionMembers);
            return this;
        }
    }

    [AttributeUsage(AttributeTargets.Constructor)]
    public class InjectionConstructorAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class InjectionMethodAttribute : Attribute
    {
    }

    /// <summary>
    /// Takes no name in this stub, so marked properties always resolve unnamed; Unity's attribute
    /// also accepts a dependency name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DependencyAttribute : Attribute
    {
    }
}
