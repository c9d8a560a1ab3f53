/*
 * Exposes a path name together with prefix and suffix strings for a mask.
 */
namespace Galmeria.Studio.DocCore {
    public interface IMaskField {
        string PathName { get; }
        string Suffix { get; }
        string Prefix { get; }
    }
}
