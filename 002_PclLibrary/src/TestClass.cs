/*
 * Returns a fixed name string from one parameterless instance method.
 */
using System.Resources;

namespace PclLibrary
{
    public class TestClass
    {
        public string GetName()
        {
            return "Alex";
        }
    }
}
