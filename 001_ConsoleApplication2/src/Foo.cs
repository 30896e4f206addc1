/*
 * Collects names through Register and prints them with the instance hash code; one Write serves
 * both IFoo and IAnotherFoo.
 */
namespace ConsoleApplication2
{
    using System;
    using System.Collections.Generic;

    public class Foo : IFoo, IAnotherFoo
    {
        #region Fields

        private readonly IList<string> names = new List<string>(); 

        #endregion

        #region IAnotherFoo implementation

        public void Write()
        {
            string message = "hashCode = " + GetHashCode() + " | name = " + "{1}";
            // Only {1} is a placeholder: hash 42 with names a, b prints "hashCode = 42 | name = a,
            // b".
            message = string.Format(message, GetHashCode(), string.Join(", ", names));
            Console.WriteLine(message);
        }

        #endregion

        #region Methods

        public void Register(string name)
        {
            names.Add(name);
        }

        #endregion
    }
}
