// Small working replacement for the Unity dependency-injection container's configuration API (2.x), which is
// not served here: the "unity" section of App.config, read whole, with only the elements that the parts use:
// <container name="…"> holding <register type="…" mapTo="…" name="…">, which may hold <lifetime type="singleton" />,
// <constructor> and <method name="…">, each with <param name="…" value="…" /> elements in parameter order.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Microsoft.Practices.Unity.Configuration
{
    public class UnityConfigurationSection : ConfigurationSection
    {
        private readonly Dictionary<string, ContainerElement> containers = new Dictionary<string, ContainerElement>();

        /// <summary>
        /// The containers by name, the unnamed one under "". A name that is not there throws.
        /// </summary>
        public Dictionary<string, ContainerElement> Containers
        {
            get { return containers; }
        }

        protected override void DeserializeSection(XmlReader reader)
        {
            foreach (XElement container in XElement.Load(reader).Elements("container"))
            {
                containers.Add((string)container.Attribute("name") ?? "", new ContainerElement(container));
            }
        }
    }

    public class ContainerElement
    {
        private readonly XElement element;

        internal ContainerElement(XElement element)
        {
            this.element = element;
        }

        public void Configure(IUnityContainer container)
        {
            foreach (XElement register in element.Elements("register"))
            {
                string mapTo = (string)register.Attribute("mapTo");
                // A constructor or method configured here takes the place of what the attributes would pick.
                List<InjectionMember> injectionMembers = new List<InjectionMember>();
                foreach (XElement constructor in register.Elements("constructor"))
                {
                    injectionMembers.Add(new InjectionConstructor(Values(constructor)));
                }
                foreach (XElement method in register.Elements("method"))
                {
                    injectionMembers.Add(new InjectionMethod((string)method.Attribute("name"), Values(method)));
                }
                container.RegisterType(
                    Type.GetType((string)register.Attribute("type"), true),
                    mapTo == null ? null : Type.GetType(mapTo, true),
                    (string)register.Attribute("name"),
                    register.Element("lifetime") == null ? null : new ContainerControlledLifetimeManager(),
                    injectionMembers.ToArray());
            }
        }

        /// <summary>
        /// The values stay text here; the container converts each to its parameter's type.
        /// </summary>
        private static object[] Values(XElement element)
        {
            return element.Elements("param").Select(p => (object)(string)p.Attribute("value")).ToArray();
        }
    }

    public static class UnityContainerConfigurationExtensions
    {
        /// <summary>
        /// Applies the unnamed container of the application configuration's "unity" section.
        /// </summary>
        public static IUnityContainer LoadConfiguration(this IUnityContainer container)
        {
            UnityConfigurationSection section = (UnityConfigurationSection)ConfigurationManager.GetSection("unity");
            if (section == null)
            {
                throw new ConfigurationErrorsException("The configuration file has no \"unity\" section.");
            }
            section.Containers[""].Configure(container);
            return container;
        }
    }
}
