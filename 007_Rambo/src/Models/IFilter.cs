/*
 * A contravariant filter that decides whether a value of T is available.
 */
namespace Rambo.Models {
    public interface IFilter<in T> {
        bool IsAvailable(T val);
    }
}
