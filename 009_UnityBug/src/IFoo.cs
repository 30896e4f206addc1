/*
 * Declares IFoo<T>, a generic interface in UnityBug with no members.
 */
namespace UnityBug
{
    public interface IFoo<T>
    {
    }
}
