/*
 * Tests the ThrowIf guard API: argument checks name the parameter after the checked expression,
 * chained checks run link by link, range checks include both bounds, and precondition or invariant
 * failures throw InvalidOperationException. Passing calls sit beside failing ones to show that a
 * check returns normally when its condition holds.
 */
using Guard;

namespace Galmeria.Platform.Tests.Common;

public class GuardTests
{
    [Fact]
    public void ArgumentIsNull_NamesTheCheckedExpression()
    {
        string? text = null;

        // No name is passed, yet ParamName is text, the argument expression.
        var exception = Assert.Throws<ArgumentNullException>(() => ThrowIf.Argument.IsNull(text));

        Assert.Equal("text", exception.ParamName);
    }

    [Fact]
    public void Chain_ChecksEveryLink()
    {
        object first = new();
        object? second = null;

        // first passes, so the chain goes on to second, and the exception names it.
        var exception = Assert.Throws<ArgumentNullException>(
            () => ThrowIf.Argument.IsNull(first).ThrowIf.Argument.IsNull(second));

        Assert.Equal("second", exception.ParamName);
        Assert.Throws<ArgumentException>(
            () => ThrowIf.Argument.IsNull(first).ThrowIf.Argument.IsStructNotInitialized(false, "value"));
    }

    [Fact]
    public void ExtensionForm_UsesReceiverExpressionUnlessNamed()
    {
        object? operation = null;

        Assert.Equal("operation", Assert.Throws<ArgumentNullException>(() => operation.ThrowIf().IsNull()).ParamName);
        // An explicit name overrides the receiver's expression.
        Assert.Equal("other", Assert.Throws<ArgumentNullException>(() => operation.ThrowIf().IsNull("other")).ParamName);
    }

    [Fact]
    public void OutOfRange_IncludesBothBounds()
    {
        // 0 and 2 lie on the bounds of 0 to 2, and both pass.
        ThrowIf.Argument.OutOfRange(0, min: 0, 2);
        ThrowIf.Argument.OutOfRange(2, 0, 2);

        Assert.Throws<ArgumentOutOfRangeException>(() => ThrowIf.Argument.OutOfRange(3, 0, 2));
        // The Variable form throws InvalidOperationException where the Argument form throws
        // ArgumentOutOfRangeException.
        Assert.Throws<InvalidOperationException>(() => ThrowIf.Variable.OutOfRange(-1, 0, 2, "index"));
    }

    [Fact]
    public void PreconditionFailed_ThrowsOnlyWhenConditionIsFalse()
    {
        ThrowIf.Precondition.Failed(true, "never shown");

        // The message is a format string: 7 fills {0}.
        var exception = Assert.Throws<InvalidOperationException>(
            () => ThrowIf.Precondition.Failed(false, "Illegal row number {0}.", 7));

        Assert.Contains("Illegal row number 7.", exception.Message);
        Assert.Throws<InvalidOperationException>(() => ThrowIf.Invariant.Failed(1 > 2));
    }

    [Fact]
    public void IsNullOrEmpty_RejectsEmptyStringsAndCollections()
    {
        Assert.Throws<ArgumentException>(() => ThrowIf.Argument.IsNullOrEmpty(""));
        Assert.Throws<ArgumentException>(() => ThrowIf.Argument.IsNullOrEmpty(Enumerable.Empty<int>()));
        // A non-empty collection passes.
        ThrowIf.Argument.IsNullOrEmpty(new[] { 1 });
    }
}
