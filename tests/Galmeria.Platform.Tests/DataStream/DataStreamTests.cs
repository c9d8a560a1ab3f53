/*
 * Round-trip tests of the binary data stream: values are written in a set order, the stream is
 * rewound, and the same values are read back in that order. Schema builds the type-definition
 * schema once, by reflection over the assembly of ITypeDefinition, and CreateFactory wraps it in a
 * stream factory. Both are internal so that CollaborationVcsTests can reuse them. One test instead
 * resolves the factory from a started platform. Other tests cover a type mismatch when reading,
 * disposed streams being freed, the type model on its own, the id serializers and marker-based
 * seeking in a temporary file.
 */
using System.Reflection;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.CommonValueObjects;
using Galmeria.DataStream;
using Galmeria.DataStream.Implementation;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.Extensions;
using Galmeria.ModelsRepository.DataProvider.Serialization.Implementation;
using Galmeria.ModelsRepository.DataProvider.TypesConverters;
using Galmeria.Platform.Tests.Container;

namespace Galmeria.Platform.Tests.DataStream;

[Collection("Platform start")]
public sealed class DataStreamTests
{
    // The schema as the application builds it: the [TypeDefinition] classes and the two kinds of
    // generators found by their attributes, and 080's custom type serializer.
    internal static readonly Lazy<ConcurrentTypeDefinitionSchema> Schema = new(() =>
    {
        // Scans every type of the assembly that holds ITypeDefinition. Instances keeps the types
        // that carry TAttribute and creates each one through its parameterless constructor, so a
        // marked type without such a constructor makes Activator throw on the first read of
        // Schema.Value.
        var types = typeof(ITypeDefinition).Assembly.GetTypes();
        IEnumerable<T> Instances<T, TAttribute>() where TAttribute : Attribute =>
            types.Where(t => t.GetCustomAttribute<TAttribute>() is not null).Select(t => (T)Activator.CreateInstance(t)!);

        // Because Schema is Lazy, the scan runs on the first access to Value, and every test that
        // reads it afterwards shares the result.
        return new ConcurrentTypeDefinitionSchema(
            Instances<ITypeDefinition, TypeDefinitionAttribute>(),
            Instances<ITypeDefinitionGenerator, TypeDefinitionGeneratorAttribute>(),
            Instances<IAggregatingTypeDefinitionGenerator, AggregatingTypeDefinitionGeneratorAttribute>(),
            new ConcurrentCustomTypeSerializerFactory());
    });

    /// <summary>
    /// Each call makes a new factory, with its own type model and type-name cache, over the one
    /// shared schema.
    /// </summary>
    internal static ConcurrentBinaryDataStreamFactory CreateFactory() =>
        new(Schema.Value, new FileStreamOpener(), new ConcurrentTypeModelFactory(), new ConcurrentTypeFullNamesCache(Schema.Value));

    /// <summary>
    /// An id shared by two tests. Its object id has the generated part 7u, and its context path
    /// holds two more repository object ids that have no generated part.
    /// </summary>
    private static readonly InstanceId SampleInstanceId = new(
        new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()), 7u),
        new InstanceContextId(new ContextPath(new[]
        {
            new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())),
            new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()))
        })));

    [Fact]
    public void PrimitiveAndCustomValuesAreReadBackInWritingOrder()
    {
        var guid = Guid.NewGuid();
        var length = Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(2.5));
        var position = new Position3D(ValueObjectsAccess.Meter.FromMeter(1), ValueObjectsAccess.Meter.FromMeter(-2), ValueObjectsAccess.Meter.FromMeter(3));
        IReadOnlyList<Length> lengths = new[] { length, Length.Default };
        var color = Color.FromSRgb(10, 20, 30, 255);

        using var stream = CreateFactory().CreateDataStream(new MemoryStream());
        // Mixes primitives and custom types in one stream: boundary values such as uint.MaxValue
        // and long.MinValue, a string with non-ASCII letters, a negative coordinate and a list
        // type.
        stream.SerializeBool(true);
        stream.SerializeByte(200);
        stream.SerializeInt(-5);
        stream.SerializeUInt(uint.MaxValue);
        stream.SerializeLong(long.MinValue);
        stream.SerializeGuid(guid);
        stream.SerializeString("текст");
        stream.SerializeCustomType(typeof(Length), length);
        stream.SerializeCustomType(typeof(Position3D), position);
        stream.SerializeCustomType(typeof(IReadOnlyList<Length>), lengths);
        stream.SerializeCustomType(typeof(InstanceId), SampleInstanceId);
        stream.SerializeCustomType(typeof(Color), color);
        // Flushes and rewinds so that reading starts at the first value written.
        stream.Flush();
        stream.Seek(0, SeekOrigin.Begin);

        Assert.True(stream.DeserializeBool());
        Assert.Equal(200, stream.DeserializeByte());
        Assert.Equal(-5, stream.DeserializeInt());
        Assert.Equal(uint.MaxValue, stream.DeserializeUInt());
        Assert.Equal(long.MinValue, stream.DeserializeLong());
        Assert.Equal(guid, stream.DeserializeGuid());
        Assert.Equal("текст", stream.DeserializeString());
        Assert.Equal(length, stream.DeserializeCustomType(typeof(Length)));
        Assert.Equal(position, stream.DeserializeCustomType(typeof(Position3D)));
        // The list comes back as object and is cast. Assert.Equal then compares its elements in
        // order.
        Assert.Equal(lengths, (IReadOnlyList<Length>)stream.DeserializeCustomType(typeof(IReadOnlyList<Length>)));
        Assert.Equal(SampleInstanceId, stream.DeserializeCustomType(typeof(InstanceId)));
        Assert.Equal(color, stream.DeserializeCustomType(typeof(Color)));
        // Reading every value must use up exactly the bytes written, with nothing left over.
        Assert.Equal(stream.Length, stream.Position);
    }

    [Fact]
    public async Task PlatformStartGivesTheStreamFactoryOverTheRegisteredSchema()
    {
        await using var root = ContainerTests.Start(new TestLogger());
        // The factory comes from the container rather than from CreateFactory, so the schema is
        // the one the platform registers at start.
        var factory = ContainerTests.Resolve<IConcurrentBinaryDataStreamFactory>(root.CreateLifetime());

        // A [DataEnum] enum gets its definition from EnumTypeDefinitionRegistrator.
        using var stream = factory.CreateDataStream(new MemoryStream());
        stream.SerializeCustomType(typeof(FamilyLocation), FamilyLocation.SpecificLevel);
        stream.Seek(0, SeekOrigin.Begin);

        Assert.Equal(FamilyLocation.SpecificLevel, stream.DeserializeCustomType(typeof(FamilyLocation)));
    }

    [Fact]
    public void ReadingAnotherKindOfValueThanWrittenThrowsCannotDeserialize()
    {
        using var stream = CreateFactory().CreateDataStream(new MemoryStream());
        stream.SerializeString("not an int");
        stream.Seek(0, SeekOrigin.Begin);

        // The bytes of a string are being read as an int, which must throw
        // CannotDeserializeException rather than return a number.
        Assert.Throws<CannotDeserializeException>(() => stream.DeserializeInt());
    }

    [Fact]
    public void DisposedStreamIsNotKeptAliveByTheFactorysTypeModel()
    {
        var factory = CreateFactory();
        var disposed = CreateAndDispose(factory);

        // Collects and waits for finalizers, so the weak reference can still be alive only if
        // something, such as the factory, holds the stream.
        GC.Collect();
        GC.WaitForPendingFinalizers();

        Assert.False(disposed.IsAlive);
        // Keeps the factory reachable until after the collection, so the test shows that the
        // factory itself does not hold the stream.
        GC.KeepAlive(factory);
    }

    /// <summary>
    /// NoInlining keeps the stream in this method's own frame, so no strong reference to it is left
    /// in the test method when GC.Collect runs.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static WeakReference CreateAndDispose(ConcurrentBinaryDataStreamFactory factory)
    {
        var stream = factory.CreateDataStream(new MemoryStream());
        stream.Dispose();
        // Only a weak reference to the stream leaves this method.
        return new WeakReference(stream);
    }

    [Fact]
    public void TypeModelOfTheSchemaRoundTripsADto()
    {
        // Uses the type model on its own, without a data stream, writing straight into a
        // MemoryStream.
        var model = new ConcurrentTypeModelFactory().Create(Schema.Value);
        var dto = new DtoRepositoryObjectId { ModelId = Guid.NewGuid(), ObjectId = Guid.NewGuid(), GeneratedId = 3 };

        using var memory = new MemoryStream();
        model.Serialize(memory, dto);
        // Rewinds before reading the same bytes back.
        memory.Position = 0;
        var copy = (DtoRepositoryObjectId)model.Deserialize(memory, null, typeof(DtoRepositoryObjectId));

        // Comparing tuples checks all three fields in one assertion.
        Assert.Equal((dto.ModelId, dto.ObjectId, dto.GeneratedId), (copy.ModelId, copy.ObjectId, copy.GeneratedId));
    }

    [Fact]
    public void IdsWrittenWithThePrimitiveSerializerAreReadBackEqual()
    {
        var viewId = new ViewId(SampleInstanceId);

        using var stream = CreateFactory().CreateDataStream(new MemoryStream());
        stream.SerializeInstanceId(SampleInstanceId);
        stream.SerializeViewId(viewId);
        // GetTailContextId gives one of the context path's ids. Those ids were built without a
        // generated part, so the id read back has a null GeneratedId.
        stream.SerializeRepositoryObjectId(SampleInstanceId.ContextId.GetTailContextId());
        stream.Seek(0, SeekOrigin.Begin);

        Assert.Equal(SampleInstanceId, stream.DeserializeInstanceId());
        Assert.Equal(viewId, stream.DeserializeViewId());
        var withoutGeneratedPart = stream.DeserializeRepositoryObjectId();
        Assert.Equal(SampleInstanceId.ContextId.GetTailContextId(), withoutGeneratedPart);
        Assert.Null(withoutGeneratedPart.GeneratedId);
    }

    [Fact]
    public void SeekByPreviousPositionMarkerStepsBackOneEntryInAFile()
    {
        // A unique file in the temp folder. The finally block deletes it even if an assertion
        // fails.
        var path = Path.Combine(Path.GetTempPath(), nameof(DataStreamTests) + Guid.NewGuid() + ".bin");
        try
        {
            using (var stream = CreateFactory().CreateSeekableByMarkersDataStream(path, isReadOnly: false))
            {
                foreach (var value in new[] { 10, 20 })
                {
                    // Each entry is an int followed by a marker that holds the position where the
                    // entry began. The first marker is 0, and the second is the position just
                    // after the first entry.
                    var start = stream.Position;
                    stream.SerializeInt(value);
                    stream.SerializePositionMarker(start);
                }

                // Steps back from the end, by the last marker, to the start of the last entry, so
                // the next read gives 20.
                stream.SeekByPreviousPositionMarker();
                Assert.Equal(20, stream.DeserializeInt());
                stream.SeekToBegin();
                Assert.Equal(10, stream.DeserializeInt());
                // After the first int comes that entry's marker, which holds its start position,
                // 0.
                Assert.Equal(0, stream.DeserializePositionMarker());
                // Cuts the file at the current position, just after the first entry and its
                // marker, which drops the second entry.
                stream.TrimLengthToCurrentPosition();
            }

            using var reopened = CreateFactory().CreateSeekableDataStream(path, isReadOnly: true);
            Assert.Equal(10, reopened.DeserializeInt());
            // Only the first int has been read, so 9 bytes remain; they are the first entry's
            // marker, the last thing the trim kept.
            Assert.Equal(reopened.Length, reopened.Position + 9);
        }
        finally
        {
            File.Delete(path);
        }
    }
}
