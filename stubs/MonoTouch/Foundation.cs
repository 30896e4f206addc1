// Plain stand-in for iOS (MonoTouch.Foundation), which can't run here: only what the iPhone app uses.
using System;

namespace MonoTouch.Foundation
{
    /// <summary>
    /// The name under which a class is known to UIApplication.Main.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class NSDictionary
    {
    }
}
