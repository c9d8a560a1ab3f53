/*
 * Tests of the container's factory services, each starting the platform with ContainerTests.Start
 * and resolving services from a lifetime made on the root. Greeter gets an IFactory<string,
 * IGreeting> and passes its own lifetime and a name to it. LoudGreeting is a decorator for
 * IGreeting. ProjectData records in State the last of its calls that ran, so a test can tell
 * whether it was opened, initialized blank or disposed. Each test disposes the root it started.
 */
using Galmeria.Container;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.EventBroker;
using static Galmeria.Platform.Tests.Container.ContainerTests;

namespace Galmeria.Platform.Tests.Container;

public interface IGreeting { string Name { get; } }

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class Greeting(string name) : IGreeting
{
    public string Name { get; } = name;
}

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class LoudGreeting : IDecorator<IGreeting>
{
    /// <summary>
    /// Builds a new Greeting instead of wrapping the one given, so a greeting named "a" comes out
    /// named "A!".
    /// </summary>
    public IGreeting Decorate(IGreeting greeting) => new Greeting(greeting.Name.ToUpperInvariant() + "!");
}

public interface IGreeter { IGreeting Greet(string name); }

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class Greeter(IFactory<string, IGreeting> factory, ILifetime lifetime) : IGreeter
{
    /// <summary>
    /// Each call asks the factory for a new instance in the lifetime this greeter was resolved
    /// with. The test below shows that the name reaches Greeting's constructor.
    /// </summary>
    public IGreeting Greet(string name) => factory.Create(lifetime, name);
}

public interface IProjectData : IProjectDataProvider
{
    string State { get; }
    ISharedService Shared { get; }
}

// Opened through IIsolatedLifetimeFactory; 041's ProjectDataProviderResolveReactor opens or initializes it.
[InstancePerMatchingLifetimeScope(typeof(IDataProviderLifetimeTag))]
internal sealed class ProjectData(ISharedService shared) : IProjectData, IDisposable
{
    /// <summary>
    /// Starts as "new". Each of the three methods below overwrites it, so it holds the result of
    /// the last one called.
    /// </summary>
    public string State { get; private set; } = "new";
    public ISharedService Shared { get; } = shared;
    public void OpenExistingData() => State = "opened";
    public void InitializeBlankData() => State = "blank";
    public void Dispose() => State = "disposed";
}

[Collection("Platform start")]
public class FactoryTests
{
    [Fact]
    public async Task ServiceTakingAFactoryGetsNewInstancesWithTheArgument()
    {
        await using var root = Start(new TestLogger());
        var greeter = Resolve<IGreeter>(root.CreateLifetime());

        var first = greeter.Greet("a");

        Assert.Equal("a", first.Name);
        // A second call with the same argument must give a distinct object, so the factory does
        // not reuse instances by argument.
        Assert.NotSame(first, greeter.Greet("a"));
    }

    [Fact]
    public async Task FactoryWithDecoratorsWrapsWhatItCreatesInTheLifetimesDecorators()
    {
        await using var root = Start(new TestLogger());
        var lifetime = root.CreateLifetime();

        // Create on this factory returns the instance after the lifetime's decorators have run, so
        // "a" becomes "A!" through LoudGreeting.
        Assert.Equal("A!", Resolve<IFactoryWithDecorators<string, IGreeting>>(lifetime).Create(lifetime, "a").Name);
    }

    [Fact]
    public async Task IsolatedLifetimeHoldsItsOwnInstancesUntilItsWrapperIsDisposed()
    {
        await using var root = Start(new TestLogger());
        var lifetime = root.CreateLifetime();
        var factory = Resolve<IIsolatedLifetimeFactory<IDataProviderLifetimeTag, IProjectData>>(lifetime);

        // As the State assertions below show, true leads to OpenExistingData and false to
        // InitializeBlankData.
        using var opened = factory.Create(new ProjectConfiguration(true, "/projects/a"));
        var blank = factory.Create(new ProjectConfiguration(false, "/projects/b"));

        Assert.Equal("opened", opened.Value.State);
        Assert.Equal("blank", blank.Value.State);
        // The isolated lifetime is given the same ISharedService instance as the lifetime that
        // made the factory.
        Assert.Same(Resolve<ISharedService>(lifetime), blank.Value.Shared);

        // Disposing one wrapper disposes only its own ProjectData. The other wrapper, still held
        // by the using declaration, stays "opened".
        blank.Dispose();

        Assert.Equal("disposed", blank.Value.State);
        Assert.Equal("opened", opened.Value.State);
    }

    [Fact]
    public async Task DisposeGuardWrapsItsServiceAndRefusesCallsOnceDisposed()
    {
        // There is no using here because the root is disposed partway through, so the guard can be
        // checked after disposal.
        var root = Start(new TestLogger());
        var publisher = Resolve<IConcurrentEventPublisher>(root.CreateLifetime());

        Assert.Equal("GuardFromConcurrentDisposeForConcurrentEventBroker", publisher.GetType().Name);
        // Two separate lifetimes get the same publisher instance.
        Assert.Same(publisher, Resolve<IConcurrentEventPublisher>(root.CreateLifetime()));

        await root.DisposeAsync();

        // Once the root is disposed, the guard throws instead of passing Publish on.
        Assert.Throws<ObjectDisposedException>(() => publisher.Publish(typeof(object), new TestEventArgs("late")));
    }
}
