using System.Linq;
using MonoTouch.Foundation;
using MonoTouch.UIKit;
using Microsoft.Practices.Unity;

namespace iPhoneApp
{
    /// <summary>
    /// The registered name must match the string given to UIApplication.Main, or the delegate
    /// cannot be found.
    /// </summary>
    [Register("AppDelegate")]
    public class AppDelegate : UIApplicationDelegate
    {
        // class-level declarations
        private UIWindow window;

        /// <summary>
        /// Backed by a plain field; the getter returns null until a window is assigned.
        /// </summary>
        public override UIWindow Window
        {
            get { return this.window; }
            set { this.window = value; }
        }

        // This method is invoked when the application has loaded and is ready to run: iOS calls it at launch.
        public override bool FinishedLaunching(UIApplication app, NSDictionary options)
        {
            Bootstrapper();
            return true;
        }

        // This method is invoked when the application is about to move from active to inactive state.
        // OpenGL applications should use this method to pause.
        public override void OnResignActivation(UIApplication application)
        {
        }

        // This method should be used to release shared resources and it should store the application state.
        // If your application supports background exection this method is called instead of WillTerminate
        // when the user quits.
        public override void DidEnterBackground(UIApplication application)
        {
        }

        // This method is called as part of the transiton from background to active state.
        public override void WillEnterForeground(UIApplication application)
        {
        }

        // This method is called when the application is about to terminate. Save data, if needed.
        public override void WillTerminate(UIApplication application)
        {
        }

        // Shared reference to the Unity container. This enables access to the
        // container throughout your application.
        public static UnityContainer Container { get; set; }

        // Create the Unity container.
        private void Bootstrapper()
        {
            // Each call replaces the shared container, dropping any registrations made on the
            // previous one.
            Container = new UnityContainer();
        }
    }
}
