/*
 * Contract for any source that returns an int from each Next call.
 */
namespace Utils {
    public interface IntGenerator {
        int Next();
    }
}
