/*
 * Unit tests for small shared utilities: rewriting named format arguments as positions, Optional,
 * struct enumerable wrappers and enumerator helpers, logger level extensions with the Serilog
 * adapter, and localized enum conversion. Each test builds its inputs inline. The private
 * RecordingLogger and CollectingSink stand in for logging back ends, and the Operator enum
 * supplies the attribute cases for the converter.
 */
using Galmeria.Collections.Enumerators;
using Galmeria.Common.Logging;
using Galmeria.Common.StringFormatUtils;
using Galmeria.Functional;
using Galmeria.Localization;
using Galmeria.StructLinq;
using Galmeria.StructLinq.Enumerators;

namespace Galmeria.Platform.Tests.Common;

public class CommonLibraryTests
{
    [Fact]
    public void ReplaceNamedArgumentsByDigits_KeepsFormatSpecifiersAndEscapes()
    {
        // Maps each name to the positional index that replaces it.
        var map = new Dictionary<string, int> { { "count", 0 }, { "name", 1 } };

        // The input mixes an escaped {{x}}, a format specifier, an alignment and an already
        // numeric {0}, so each case is covered at once.
        string format = StringFormatUtils.ReplaceNamedArgumentsByDigits("{{x}} {name} has {count:N1} items, {count,5} {0}", map);

        // Doubled braces are left alone, the :N1 and ,5 suffixes stay after the new index, and {0}
        // passes through untouched.
        Assert.Equal("{{x}} {1} has {0:N1} items, {0,5} {0}", format);
        // {a:0.0} becomes {0:0.0}, which string.Format fills with 2.5 at one decimal.
        Assert.Equal("a: 2.5", string.Format(StringFormatUtils.ReplaceNamedArgumentsByDigits("a: {a:0.0}", new() { { "a", 0 } }), 2.5));
    }

    [Fact]
    public void Optional_NoneHasNoValueAndImplicitValueHasOne()
    {
        Optional<string> none = Optional<string>.None;
        // A plain string converts implicitly to an Optional holding it.
        Optional<string> some = "x";

        Assert.False(none.HasValue);
        // Reading Value from None throws; ValueOrDefault is the read that does not.
        Assert.Throws<InvalidOperationException>(() => none.Value);
        Assert.Equal("fallback", none.ValueOrDefault("fallback"));
        Assert.Equal("x", some.ValueOrDefault("fallback"));
        // Equality goes by content: two Optionals built from "x" are equal.
        Assert.Equal(some, (Optional<string>)"x");
        Assert.NotEqual(none, some);
    }

    [Fact]
    public void StructEnumerable_SelectAndWhereWorkWithForeachAndLinq()
    {
        var list = new List<int> { 1, 2, 3, 4 };
        // WhereEnumerator wraps a ReadOnlyListEnumerator and keeps the values for which the
        // predicate holds; the enumerator type is spelled out as a generic argument.
        var evens = new StructEnumerable<int, WhereEnumerator<int, ReadOnlyListEnumerator<int>>>(
            new WhereEnumerator<int, ReadOnlyListEnumerator<int>>(new ReadOnlyListEnumerator<int>(list), x => x % 2 == 0));
        // SelectEnumerator wraps List<int>.Enumerator directly, mapping each x to x * x.
        var squares = new StructEnumerable<int, SelectEnumerator<int, int, List<int>.Enumerator>>(
            new SelectEnumerator<int, int, List<int>.Enumerator>(list.GetEnumerator(), x => x * x));

        var collected = new List<int>();
        foreach (int value in evens)
            collected.Add(value);

        Assert.Equal(new[] { 2, 4 }, collected);
        // The select pass yields every element mapped, in list order.
        Assert.Equal(new[] { 1, 4, 9, 16 }, squares.ToList());
    }

    [Fact]
    public void EnumeratorHelper_QueriesAndSingleMatchRule()
    {
        var list = new List<int> { 3, 8, 5 };

        // The list is not empty, so TryGetLast returns true with its last element, 5.
        Assert.True(new ReadOnlyListEnumerator<int>(list).TryGetLast(out int last));
        Assert.Equal(5, last);
        Assert.Equal(8, EnumeratorHelper.Max(list.GetEnumerator(), x => x));
        // Only 8 is above 6, so TryGetSingle succeeds with it.
        Assert.True(EnumeratorHelper.TryGetSingle(list.GetEnumerator(), x => x > 6, out int single));
        Assert.Equal(8, single);
        // Both 8 and 5 are above 4; more than one match throws instead of returning false.
        Assert.Throws<InvalidOperationException>(() => EnumeratorHelper.TryGetSingle(list.GetEnumerator(), x => x > 4, out _));
        // An empty source makes TryGetFirst return false.
        Assert.False(new ReadOnlyListEnumerator<int>(new int[0]).TryGetFirst(out _));
    }

    [Fact]
    public void EnumeratorHelperReset_RewindsStoredStructEnumerator()
    {
        var set = new HashSet<int> { 1 };
        // Held in a local of the struct type, so Reset through ref changes this very variable.
        HashSet<int>.Enumerator enumerator = set.GetEnumerator();
        Assert.True(enumerator.MoveNext());
        // The only element is consumed, so the enumerator is at its end.
        Assert.False(enumerator.MoveNext());

        // Passed by ref because the enumerator is a struct; afterwards MoveNext finds the element
        // again.
        EnumeratorHelper.Reset(ref enumerator);

        Assert.True(enumerator.MoveNext());
    }

    [Fact]
    public void LoggerLevelMethods_HandOnToLogWithTheirLevel()
    {
        var logger = new RecordingLogger();
        // Debug and Fatal are called through the interface and Warning as a static call on
        // LoggerExtensions, so both forms are shown to reach Log.
        ILogger asInterface = logger;

        asInterface.Debug("{MethodName} is called {Arguments}", "M", "args");
        LoggerExtensions.Warning(logger, "{MethodName} throws {@Exception}", "M", new Exception());
        asInterface.Fatal("a {A} {B} {C} {D}", 1, 2, 3, 4);

        // One level is recorded per call, in call order.
        Assert.Equal(new[] { LogEventLevel.Debug, LogEventLevel.Warning, LogEventLevel.Fatal }, logger.Levels);
    }

    [Fact]
    public void SerilogLogger_WritesTheTemplateAtTheMappedLevel()
    {
        var sink = new CollectingSink();
        // MinimumLevel.Verbose lets every level through, so the test checks the level mapping
        // rather than filtering.
        var serilog = new Serilog.LoggerConfiguration().MinimumLevel.Verbose().WriteTo.Sink(sink).CreateLogger();
        ILogger logger = new SerilogLogger(serilog);

        logger.Warning("{MethodName} returns {ReturnValue}", "Get", 42);

        var logEvent = Assert.Single(sink.Events);
        Assert.Equal(Serilog.Events.LogEventLevel.Warning, logEvent.Level);
        // Serilog renders a string property in quotes, so "Get" appears quoted and 42 does not.
        Assert.Equal("\"Get\" returns 42", logEvent.RenderMessage());
    }

    [Fact]
    public void LocalizedEnumConverter_UsesLiteralModesAndFallsBackToName()
    {
        var converter = new ConcurrentLocalizedEnumConverter<Operator>();

        // In CurrentCulture mode the converter yields the attribute's text, ≥.
        Assert.Equal("≥", converter.Convert(Operator.GreaterOrEqual));
        Assert.Equal("Adding", converter.Convert(Operator.Adding));
        // A member without the attribute falls back to its name.
        Assert.Equal("Plain", converter.Convert(Operator.Plain));
    }

    private enum Operator
    {
        [LocalizeEnumMember("≥", LocalizeMode.CurrentCulture)]
        GreaterOrEqual,
        [LocalizeEnumMember("Adding", LocalizeMode.Value)]
        Adding,
        Plain
    }

    private sealed class RecordingLogger : ILogger
    {
        public List<LogEventLevel> Levels { get; } = new();

        public void Log(LogEventLevel level, string message) => Levels.Add(level);
        public void Log<T>(LogEventLevel level, string format, T parameter) => Levels.Add(level);
        public void Log<T1, T2>(LogEventLevel level, string format, T1 parameter1, T2 parameter2) => Levels.Add(level);
        public void Log<T1, T2, T3>(LogEventLevel level, string format, T1 parameter1, T2 parameter2, T3 parameter3) => Levels.Add(level);
        public void Log(LogEventLevel level, string format, params object[] parameters) => Levels.Add(level);
    }

    /// <summary>
    /// Collects every event Serilog emits, so the test can inspect its level and rendered message.
    /// </summary>
    private sealed class CollectingSink : Serilog.Core.ILogEventSink
    {
        public List<Serilog.Events.LogEvent> Events { get; } = new();

        public void Emit(Serilog.Events.LogEvent logEvent) => Events.Add(logEvent);
    }
}
