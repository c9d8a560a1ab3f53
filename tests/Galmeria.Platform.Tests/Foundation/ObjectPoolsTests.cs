/*
 * Checks that pooled lists and dictionaries come back empty after they are returned.
 */
using Galmeria.CollectionsObjectPools;

namespace Galmeria.Platform.Tests.Foundation;

public class ObjectPoolsTests
{
    [Fact]
    public void Pools_HandBackClearedInstances()
    {
        var list = ListPool<string>.Instance.Get();
        list.Add("x");
        ListPool<string>.Instance.Return(list);
        Assert.Empty(ListPool<string>.Instance.Get());

        var dictionary = DictionaryPool<string, int>.Instance.Get();
        dictionary["a"] = 1;
        DictionaryPool<string, int>.Instance.Return(dictionary);
        var again = DictionaryPool<string, int>.Instance.Get();
        // The dictionary pool hands out the very object returned to it, so clearing on return is
        // what drops its old entry.
        Assert.Same(dictionary, again);
        Assert.Empty(again);
    }
}
