/*
 * Creates a Unity dependency injection container when the console program starts.
 */
using Microsoft.Practices.Unity;

namespace ConsoleApplication3
{
    class Program
    {
        static void Main(string[] args)
        {
            UnityContainer unityContainer = new UnityContainer(); 
        }
    }
}
