/*
 * Generic contract whose Apply takes a previous value of T and returns a T.
 */
namespace Virtuous {
    public interface ITransform<T> {
        T Apply(T prev);
    }
}
