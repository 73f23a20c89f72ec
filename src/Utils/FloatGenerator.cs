/*
 * Contract for any source that returns a float from each Next call.
 */
namespace Utils {
    public interface FloatGenerator {
        float Next();
    }
}
