using System.Collections.Concurrent;
using Galmeria.Application;
using Galmeria.Common.Logging;
using Galmeria.Container;
using Galmeria.Container.Implementation;
using Galmeria.Container.Registration;
using Galmeria.Core.Container;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.Implementation;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.EventBroker;
using Galmeria.EventBroker.Strategies;
using Galmeria.EventBroker.Subscriptions;
using Galmeria.ResourceHelpers;

namespace Galmeria.Platform.Tests.Container;

// Components of this (Galmeria.*) assembly, registered by the real start through their attributes.
public interface ISharedService { }

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class SharedService : ISharedService, IDisposable
{
    public bool Disposed { get; private set; }
    public void Dispose() => Disposed = true;
}

public interface IProjectService { ISharedService Shared { get; } }

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ProjectService(ISharedService shared) : IProjectService, IDisposable
{
    public ISharedService Shared { get; } = shared;
    public bool Disposed { get; private set; }
    public void Dispose() => Disposed = true;
}

public interface IRequestService { }

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class RequestService : IRequestService { }

public sealed class TestEventArgs(string text) : EventArgs
{
    public string Text { get; } = text;
}

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class TimerSubscriber : IConcurrentEventSubscriber<object, TestEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
{
    public TaskCompletionSource<string> Received { get; } = new(TaskCreationOptions.RunContinuationsAsynchronously);

    public Task OnRaise(EventPack<TestEventArgs> pack)
    {
        Received.TrySetResult(string.Join(",", pack.Select(m => m.EventArgs.Text)));
        return Task.CompletedTask;
    }
}

// What the host hands to the start: the application's folder under the local application data.
internal sealed class TestApplicationInformation(string localAppDataFolder) : IApplicationInformation
{
    public string LocalAppDataFolder { get; } = localAppDataFolder;
}

internal sealed class TestLogger : ILogger
{
    public ConcurrentQueue<string> Lines { get; } = new();
    public void Log(LogEventLevel level, string message) => Lines.Enqueue(message);
    public void Log<T>(LogEventLevel level, string format, T parameter) => Lines.Enqueue($"{format} {parameter}");
    public void Log<T1, T2>(LogEventLevel level, string format, T1 parameter1, T2 parameter2) => Lines.Enqueue($"{format} {parameter1} {parameter2}");
    public void Log<T1, T2, T3>(LogEventLevel level, string format, T1 parameter1, T2 parameter2, T3 parameter3) => Lines.Enqueue($"{format} {parameter1} {parameter2} {parameter3}");
    public void Log(LogEventLevel level, string format, params object[] parameters) => Lines.Enqueue($"{format} {string.Join(" ", parameters)}");
}

// Not in parallel with other starts or type-model compiles: a start scans every loaded Galmeria.* assembly,
// and the protobuf model is compiled into a dynamic one (Galmeria.ProtoBuf.RuntimeTypeModel) that cannot be read half built.
[Collection("Platform start")]
public class ContainerTests
{
    private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

    internal static INestedLifetime Start(ILogger logger, bool interception = false, params string[] interceptionExceptions)
    {
        // The start scans only loaded assemblies.
        _ = typeof(IConcurrentEventPublisher).Assembly;
        _ = typeof(IConcurrentResourceManagerProvider).Assembly;
        // The data streams with their type schema, as 034 loads them in the application.
        _ = typeof(Galmeria.DataStream.Implementation.ConcurrentBinaryDataStreamFactory).Assembly;
        _ = typeof(Galmeria.ModelsRepository.DataProvider.Serialization.Implementation.RunTimeModelFactory).Assembly;
        // The graphic symbols, whose file watcher starts with every project.
        _ = typeof(Galmeria.GraphicSymbol.GraphicSymbolConstants).Assembly;
        // The models repository, whose data provider creator starts with the root and whose repository
        // starts with every project: the API (045), its implementation (039), the repository objects
        // (084) with the cloning engine and reference cloners (078), the data provider (079) with the collaboration core and serializers (053, 054) and the
        // HTTP client (056), the expression evaluator (072) with its functions (071), the formula-value
        // converter and leader transformer (086) over the space model (037), the family initializers (082, 083)
        // with the ventilation families (097, which 034 loads), the view documents (092) and the
        // classification enums of the basic-data families (077, 088).
        foreach (var name in new[] { "Galmeria.ModelsRepository", "Galmeria.ModelsRepository.Implementation", "Galmeria.ModelsRepository.Objects.Implementation", "Galmeria.ModelsRepository.Cloning",
                     "Galmeria.ModelsRepository.CollaborationDataProvider", "Galmeria.Collaboration.Core", "Galmeria.Collaboration.Serialization",
                     "Galmeria.CollaborationClient.Implementation", "Galmeria.ExpressionEvaluator.Implementation", "Galmeria.ExpressionEvaluator.CommonFunctions",
                     "Galmeria.ModelsRepository.Utils", "Galmeria.ObjectsClassification", "Galmeria.ModelsRepository.BasicData",
                     "Galmeria.ModelsRepository.SpaceModel", "Galmeria.ModelsRepository.FamilyInitializers",
                     "Galmeria.ModelsRepository.FamilyInitializers.Ventilation", "Galmeria.ModelsRepository.VentilationData", "Galmeria.ViewDocuments.Implementation" })
        {
            System.Reflection.Assembly.Load(name);
        }

        // The host hands its application information to the start as an additional registration. The
        // collaboration server's client comes with the repository API (056's generated HTTP client is not
        // in the build); a project that is not attached to a server never calls it.
        return ApplicationLifetimeStarter.Start(logger, new RootLifetimeConfigurationParameters(
            [new InstanceRegistration<IApplicationLifetimeTag>(ApplicationInformation),
             new InstanceRegistration<IDataProviderLifetimeTag>(new DataStream.CollaborationDataProviderTests.NoServerClient())],
            interceptionExceptions, interception));
    }

    private static readonly TestApplicationInformation ApplicationInformation = new(Directory.CreateTempSubdirectory("galmeria-app").FullName);

    /// <summary>
    /// A project lifetime as 065's project start (ConcurrentProjectLifeTimeManager) opens it: with the project's
    /// configuration and location, here a new project in a temp folder.
    /// </summary>
    internal static INestedLifetime OpenProject(ILifetime root)
    {
        var configuration = new ProjectConfiguration(false, Directory.CreateTempSubdirectory("galmeria-project").FullName, "Project.gal");
        return root.CreateLifetime<IProjectLifetimeTag>([
            new InstanceRegistration<IProjectLifetimeTag>(configuration),
            new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)]);
    }

    internal static T Resolve<T>(ILifetime lifetime) => ((ILifetimeInternal)lifetime).Resolve<T>();

    [Fact]
    public async Task AttributeRegisteredServicesAreSharedByTheirLifetimes()
    {
        await using var root = Start(new TestLogger());
        var shared = Resolve<ISharedService>(root.CreateLifetime());

        Assert.Same(shared, Resolve<ISharedService>(root.CreateLifetime()));
        Assert.NotSame(Resolve<IRequestService>(root.CreateLifetime()), Resolve<IRequestService>(root.CreateLifetime()));
        Assert.Throws<DependencyResolvingException>(() => Resolve<IProjectService>(root.CreateLifetime()));

        var project = OpenProject(root);
        var projectService = Resolve<IProjectService>(project);
        await using (var otherProject = OpenProject(root))
        {
            Assert.NotSame(projectService, Resolve<IProjectService>(otherProject));
        }

        Assert.Same(projectService, Resolve<IProjectService>(project));
        Assert.Same(shared, projectService.Shared);

        // Ended as 065's project end does it; project components (074's symbol cache) dispose asynchronously.
        await project.DisposeAsync();

        // The project lifetime disposes what it owns, not the application's singletons.
        Assert.True(((ProjectService)projectService).Disposed);
        Assert.False(((SharedService)shared).Disposed);
        Assert.Throws<ObjectDisposedException>(() => Resolve<IProjectService>(project));
    }

    [Fact]
    public async Task ProjectStartOpensOneProjectAtATimeAndStartsItsComponents()
    {
        await using var root = Start(new TestLogger());
        var manager = Resolve<IConcurrentProjectLifeTimeManager>(root.CreateLifetime());
        string folder = Directory.CreateTempSubdirectory("galmeria-project").FullName;
        var configuration = new ProjectConfiguration(false, folder, "Project.gal");

        await manager.BeginLifeTimeAsync(configuration);

        // 074's file watcher started with the project and made its symbol folder beside the project file.
        Assert.True(Directory.Exists(Path.Combine(folder, "ModelUgoBase")));
        await Assert.ThrowsAsync<Exception>(() => manager.BeginLifeTimeAsync(configuration));

        await manager.EndLifeTimeAsync();
        await Assert.ThrowsAsync<Exception>(manager.EndLifeTimeAsync);
        Directory.Delete(folder, true);
    }

    [Fact]
    public async Task LoggingProxyWrapsItsServiceAndLogsTheCall()
    {
        var logger = new TestLogger();
        await using var root = Start(logger, interception: true);

        var provider = Resolve<IConcurrentResourceManagerProvider>(root.CreateLifetime());
        provider.Provide(typeof(GalmeriaTypesProvider));

        Assert.IsType<CallLoggerForConcurrentResourceManagerProvider>(provider);
        Assert.Contains(logger.Lines, l => l.StartsWith("{MethodName} is called") && l.Contains("ConcurrentResourceManagerProvider.Provide"));
    }

    [Fact]
    public async Task ExceptedAssemblyIsNotIntercepted()
    {
        await using var root = Start(new TestLogger(), true, typeof(IConcurrentResourceManagerProvider).Assembly.GetName().Name!);

        Assert.IsType<ConcurrentResourceManagerProvider>(Resolve<IConcurrentResourceManagerProvider>(root.CreateLifetime()));
    }

    [Fact]
    public async Task ResourceIsFoundThroughTheResourceManagerProvider()
    {
        await using var root = Start(new TestLogger());

        var resourceManager = Resolve<IConcurrentResourceManagerProvider>(root.CreateLifetime()).Provide(typeof(GalmeriaTypesProvider));

        Assert.Equal("Incorrect repository file.", resourceManager.GetString("IncorrectRepositoryFile"));
    }

    [Fact]
    public async Task PublishedEventReachesTheSubscriberByTimer()
    {
        await using var root = Start(new TestLogger());
        var lifetime = root.CreateLifetime();

        Resolve<IConcurrentEventPublisher>(lifetime).Publish(typeof(string), [new TestEventArgs("a"), new EventArgs(), new TestEventArgs("b")]);

        // The subscriber was activated with the root, and takes its argument type in one pack.
        var subscriber = (TimerSubscriber)Resolve<IConcurrentEventSubscriber<object, TestEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>>(lifetime);
        Assert.Equal("a,b", await subscriber.Received.Task.WaitAsync(Timeout));
    }

    [Fact]
    public async Task ActionSubscriptionEndsWithItsLifetime()
    {
        await using var root = Start(new TestLogger());
        var publisher = Resolve<IConcurrentEventPublisher>(root.CreateLifetime());
        var received = new ConcurrentQueue<string>();
        var first = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        var subscription = root.CreateLifetime();

        Resolve<IConcurrentActionEventSubscriptionApplier>(subscription)
            .Subscribe<object, TestEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>(subscription, pack =>
            {
                foreach (var message in pack) received.Enqueue(message.EventArgs.Text);
                first.TrySetResult();
            });

        publisher.Publish(typeof(object), new TestEventArgs("before"));
        await first.Task.WaitAsync(Timeout);
        await subscription.DisposeAsync();
        publisher.Publish(typeof(object), new TestEventArgs("after"));

        // A few timer ticks pass.
        await Task.Delay(500);
        Assert.Equal(["before"], received);
    }
}
