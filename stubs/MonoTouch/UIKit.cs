// Plain stand-in for iOS (MonoTouch.UIKit), which can't run here: the launch of an application delegate, with
// standard input in place of the user. It writes a line for each call that it makes to the delegate.
using System;
using System.Linq;
using System.Reflection;
using MonoTouch.Foundation;

namespace MonoTouch.UIKit
{
    public class UIWindow
    {
    }

    public class UIApplicationDelegate
    {
        public virtual UIWindow Window { get; set; }

        public virtual bool FinishedLaunching(UIApplication application, NSDictionary launchOptions)
        {
            return true;
        }

        public virtual void OnResignActivation(UIApplication application)
        {
        }

        public virtual void DidEnterBackground(UIApplication application)
        {
        }

        public virtual void WillEnterForeground(UIApplication application)
        {
        }

        public virtual void WillTerminate(UIApplication application)
        {
        }
    }

    public class UIApplication
    {
        /// <summary>
        /// Launches the class registered as delegateClassName among the loaded assemblies, runs until a line or
        /// the end of standard input (the user leaving the app), then lets it terminate.
        /// </summary>
        public static void Main(string[] args, string principalClassName, string delegateClassName)
        {
            Type type = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a.GetReferencedAssemblies().Any(r => r.Name == typeof(UIApplication).Assembly.GetName().Name))
                .SelectMany(a => a.GetTypes())
                .FirstOrDefault(t => t.GetCustomAttributes<RegisterAttribute>(false).Any(r => r.Name == delegateClassName));
            if (type == null)
            {
                throw new InvalidOperationException("No class is registered as \"" + delegateClassName + "\".");
            }
            UIApplicationDelegate applicationDelegate = (UIApplicationDelegate)Activator.CreateInstance(type);
            UIApplication application = new UIApplication();
            Console.WriteLine(delegateClassName + ".FinishedLaunching: " + applicationDelegate.FinishedLaunching(application, new NSDictionary()));
            Console.ReadLine();
            Console.WriteLine(delegateClassName + ".WillTerminate");
            applicationDelegate.WillTerminate(application);
        }
    }
}
