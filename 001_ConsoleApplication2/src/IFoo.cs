/*
 * Declares a parameterless Write; Foo implements it with the same method as IAnotherFoo.
 */
namespace ConsoleApplication2
{
    public interface IFoo
    {
        #region Methods

        void Write();

        #endregion
    }
}
