/*
 * Declares a parameterless Write, which Foo implements and Program resolves from the container.
 */
namespace ConsoleApplication2
{
    public interface IAnotherFoo
    {
        #region Methods

        void Write();

        #endregion
    }
}
