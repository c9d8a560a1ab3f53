using Galmeria.Extensions;

namespace Galmeria.Platform.Tests;

public class Mends005009Tests
{
    [Fact]
    public void SequenceContainsSameElements_WithNullElements_ComparesThem()
    {
        Assert.True(new[] { "a", null, "b" }.SequenceContainsSameElements(new[] { null, "b", "a" }));
        Assert.False(new[] { "a", null }.SequenceContainsSameElements(new[] { "a", "b" }));
    }
}
