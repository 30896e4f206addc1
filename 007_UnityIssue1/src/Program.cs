/*
 * Builds a Unity container from the config file's "unity" section, then resolves the contract
 * under the name "Original".
 */
using System;
using System.Configuration;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.Configuration;

namespace UnityIssue1
{
    class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            IUnityContainer container = new UnityContainer();            
            UnityConfigurationSection configSection = (UnityConfigurationSection)ConfigurationManager.GetSection("unity");
            // Must run before Resolve, because the named mapping exists only in configuration.
            configSection.Containers["containerOne"].Configure(container);            

            IMockDatabaseContract db = container.Resolve<IMockDatabaseContract>("Original");
        }
    }
}
