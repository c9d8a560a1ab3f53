/*
 * Exercises graphic symbol storage in a fresh temporary directory for each test: the folder
 * provider that maps drawings to metadata folders, the metadata file manager and the freshness
 * validator behind the on-disk cache, the in-memory cache that reacts to removal events, and the
 * file system watcher that reports drawings without metadata. A recording publisher captures
 * events in place of the broker, and the folder provider combines a project under Project with an
 * application under App.
 */
using System.Collections.Concurrent;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.EventBroker;
using Galmeria.GraphicSymbol;
using Galmeria.GraphicSymbol.EventArgs;
using Galmeria.Platform.Tests.Container;

namespace Galmeria.Platform.Tests.GraphicSymbol;

public sealed class GraphicSymbolTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own directory, and Dispose
    /// deletes it recursively.
    /// </summary>
    private readonly string _root = Directory.CreateTempSubdirectory("graphic-symbols").FullName;
    private readonly Publisher _publisher = new();
    private readonly GraphicSymbolFolderProvider _folders;

    public GraphicSymbolTests()
    {
        var project = new ProjectLocation(Path.Combine(_root, "Project"), "Project.gal");
        _folders = new GraphicSymbolFolderProvider(
            new ModelGraphicSymbolsFoldersProvider(project, new ProjectGraphicSymbolsFoldersProvider()),
            new ProgramGraphicSymbolsFolderProvider(new TestApplicationInformation(Path.Combine(_root, "App"))));
    }

    public void Dispose() => Directory.Delete(_root, true);

    [Fact]
    public void SymbolMetaDataIsCachedBesideTheProjectAndReadBack()
    {
        Directory.CreateDirectory(_folders.ModelFolder);
        string drawing = Path.Combine(_folders.ModelFolder, "Door.dwg");
        File.WriteAllText(drawing, "dwg");
        string metaDataFolder = _folders.GetMetadataFolder(drawing);
        // Model drawings map into ModelUgoBase beside the project, program drawings into
        // GraphicSymbolsCache/ProgramUgoBase under the application folder; both use the file name
        // without its extension.
        Assert.Equal(Path.Combine(_root, "Project", "ModelUgoBase", "Door"), metaDataFolder);
        Assert.Equal(Path.Combine(_root, "App", "GraphicSymbolsCache", "ProgramUgoBase", "Valve"),
                     _folders.GetMetadataFolder(Path.Combine(_folders.ProgramFolder, "Valve.dwg")));

        Directory.CreateDirectory(metaDataFolder);
        var manager = new GraphicSymbolMetaDataCacheManager();
        string metaDataFile = Path.Combine(metaDataFolder, GraphicSymbolConstants.MetaDataFileName);
        manager.SaveMetaData(new GraphicSymbolMetaData("Door", "Doors"), metaDataFile);
        // Saved as Door and Doors, the record read back equals DOOR and doors, so this comparison
        // accepts differences in letter case.
        Assert.Equal(new GraphicSymbolMetaData("DOOR", "doors"), manager.LoadMetaData(metaDataFile));

        // Without its preview the cache entry is stale and nothing is read.
        var fileCache = new GraphicSymbolGlobalFileCache(_folders, new GraphicSymbolCacheValidator(), manager, new ConcurrentAccessor());
        Assert.False(fileCache.TryProvide(drawing, out _));
    }

    [Fact]
    public void InMemoryCacheKeysModelSymbolsByFullPathAndDropsThemOnRemoval()
    {
        using var cache = new ConcurrentGraphicSymbolDataInMemoryCache(new EmptyFileCache(), _publisher, _folders);
        // Only the bare file name is given; the full-path lookup below shows that the cache
        // resolves it against the model folder.
        cache.AddOrUpdate(new GraphicSymbolData("Door", "Doors", "Door.dwg", null!));
        string fullPath = Path.Combine(_folders.ModelFolder, "Door.dwg");
        Assert.True(cache.TryGetGraphicSymbolByPath(fullPath, out GraphicSymbolData? data));
        Assert.Equal("Doors", data.Hierarchy);

        // The removal arrives as an event pack keyed by the full path, the way the broker would
        // deliver it.
        cache.OnRaise(EventPack.Create(new EventMessage<GraphicSymbolRemovedEventArgs>(new GraphicSymbolRemovedEventArgs(fullPath))));

        Assert.False(cache.TryGetGraphicSymbolByPath("Door.dwg", out _));
        // The queue keeps publish order, so the first change is the addition and the second the
        // removal.
        var changes = _publisher.Published.OfType<GraphicSymbolDataInMemoryCacheChangedEventArgs>().ToList();
        Assert.Equal(2, changes.Count);
        Assert.Null(changes[0].OldPath); // added
        Assert.Null(changes[1].Data); // removed
        Assert.Equal("Doors", changes[1].OldHierarchy);
    }

    [Fact]
    public void CacheOlderThanTheDrawingIsStaleAndAMissingDrawingThrows()
    {
        string drawing = Path.Combine(_root, "Pump.dwg");
        string metaData = Path.Combine(_root, "MetaData.json");
        string preview = Path.Combine(_root, "Preview.bmp");
        File.WriteAllText(metaData, "{}");
        File.WriteAllText(preview, "bmp");
        File.WriteAllText(drawing, "dwg");
        // The drawing is written last and the metadata is then backdated by a minute, so the
        // drawing is the newer file and the cache counts as stale.
        File.SetLastWriteTime(metaData, DateTime.Now.AddMinutes(-1));
        var validator = new GraphicSymbolCacheValidator();

        Assert.False(validator.IsUpToDate(drawing, metaData, preview));
        File.SetLastWriteTime(metaData, DateTime.Now.AddMinutes(1));
        // Written before the drawing, the preview may carry an older time stamp.
        File.SetLastWriteTime(preview, DateTime.Now.AddMinutes(1));
        Assert.True(validator.IsUpToDate(drawing, metaData, preview));
        // A drawing that does not exist is treated as an argument error, not as a stale cache.
        Assert.Throws<ArgumentException>(() => validator.IsUpToDate(Path.Combine(_root, "Gone.dwg"), metaData, preview));
    }

    [Fact]
    public void NewDrawingInTheModelFolderAsksForItsMetaData()
    {
        using var watcher = new GraphicSymbolInFileSystemWatcher(_folders, _publisher);
        string drawing = Path.Combine(_folders.ModelFolder, "Valve.dwg");
        // This test creates no directory, so writing the drawing relies on the model folder
        // existing once the watcher has been built.
        File.WriteAllText(drawing, "dwg");

        var expected = new GraphicSymbolMetaDataMissingEventArgs(drawing, Path.Combine(_folders.ModelFolder, "Valve"));
        // The watcher reports asynchronously, so this polls up to 100 × 50 ms, about five seconds,
        // and matches by Equals against arguments built here.
        for (int i = 0; i < 100 && !_publisher.Published.Contains(expected); i++)
        {
            Thread.Sleep(50);
        }
        Assert.Contains(expected, _publisher.Published);
    }

    /// <summary>
    /// Always misses, so the in-memory cache holds only what the test adds to it.
    /// </summary>
    private sealed class EmptyFileCache : IGraphicSymbolGlobalFileCache
    {
        public bool TryProvide(string file, out GraphicSymbolData data)
        {
            data = null!;
            return false;
        }
    }

    /// <summary>
    /// Records every published argument in order and ignores the target type; the list overload
    /// enqueues the elements one after another.
    /// </summary>
    private sealed class Publisher : IConcurrentEventPublisher
    {
        public ConcurrentQueue<System.EventArgs> Published { get; } = new();
        public void Publish(Type targetType, System.EventArgs args) => Published.Enqueue(args);
        public void Publish(Type targetType, IReadOnlyList<System.EventArgs> argsList) => argsList.ToList().ForEach(Published.Enqueue);
    }
}
