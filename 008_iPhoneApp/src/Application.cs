using System;
using System.Linq;
using MonoTouch.UIKit;
using MonoTouch.Foundation;

namespace iPhoneApp
{
    /// <summary>
    /// Process entry type; Main passes control to UIKit and does not return while the app runs.
    /// </summary>
    public class Application
    {
        // This is the main entry point of the application.
        static void Main(string[] args)
        {
            // if you want to use a different Application Delegate class from "AppDelegate"
            // you can specify it here.
            UIApplication.Main(args, null, "AppDelegate");
        }
    }
}
