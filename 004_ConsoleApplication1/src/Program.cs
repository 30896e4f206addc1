/*
 * Builds a Unity dependency-injection container and fills its type registrations from the
 * application configuration file, not from code.
 */
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.Configuration;
namespace ConsoleApplication1
{
    class Program
    {
        static void Main(string[] args)
        {

                UnityContainer container = new UnityContainer();
                RegisterTypes(container);


        }

        public static void RegisterTypes(IUnityContainer container)
        {
            // Reads registrations for the default container from the configuration file's unity
            // section.
            container.LoadConfiguration();
        }


    }
}
