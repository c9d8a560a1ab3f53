/*
 * Checks how leader positions move between stored and global form: a bound point follows its
 * product instance, an unbound point follows the world transform, and transforming the whole
 * leader applies both. Converting back makes bound points relative to their instance again. The
 * helper is given three binding strategies, and leaders are faked with a dispatch proxy that
 * answers property reads from a dictionary.
 */
using System.Reflection;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.ModelRepository.CommonFamilyHelpers.Leaders;
using Galmeria.ModelsRepository.BasicData.Leaders;
using Galmeria.ModelsRepository.BasicData.Leaders.Enums;

namespace Galmeria.Platform.Tests.Geometry;

public class LeaderTransformationTests
{
    private static Meter M(double value) => ValueObjectsAccess.Meter.FromMeter(value);

    private static Position2D P(double x, double y) => new(M(x), M(y));

    private static TransformationMatrixStruct Shift(double x, double y) => TransformationMatrixStruct.Identity.WithTranslation(new Position3D(M(x), M(y), M(0)));

    private static readonly IConcurrentLeaderTransformationHelper Helper = new ConcurrentLeaderTransformationHelper(
        [new UnboundLeaderTransformStrategy(), new BoundExtensionLeaderTransformStrategy(), new WholeBoundLeaderTransformStrategy()]);

    [Fact]
    public void OnlyTheUnboundPointsFollowTheWorldUnlessTheWholeLeaderIsTransformed()
    {
        // The extension line points at (1, 0) of an instance placed at (10, 0); the text stands free at (1, 1).
        var leader = Leader(LeaderPositionBindingKind.ExtensionLineOnly, P(1, 1), P(1, 0), 2);
        var instance = Shift(10, 0);
        var world = Shift(0, 5);
        var camera = TransformationMatrixStruct.Identity;

        var moved = Helper.GetGlobalPositionsTransformingOnlyUnbound(leader, instance, world, camera);
        // The unbound text (1, 1) plus the world's (0, 5) gives (1, 6); the bound extension point
        // (1, 0) plus the instance's (10, 0) gives (11, 0); the height passes through unchanged.
        Assert.True(moved.LeaderPosition.Equals(P(1, 6), Meter.Epsilon));
        Assert.True(moved.ExtensionLinePosition.Equals(P(11, 0), Meter.Epsilon));
        Assert.Equal(M(2), moved.LeaderPositionHeight);

        var whole = Helper.GetGlobalPositionsTransformingWholeLeader(leader, instance, world, camera);
        // Here the extension point takes both shifts: (1, 0) + (10, 0) + (0, 5) = (11, 5).
        Assert.True(whole.ExtensionLinePosition.Equals(P(11, 5), Meter.Epsilon));

        // Back to what the family stores: the bound point relative to its instance again.
        var stored = Helper.ConvertGlobalLeaderPositionsToPositionsProperties(LeaderPositionBindingKind.ExtensionLineOnly, moved, instance, camera);
        // (11, 0) minus the instance's (10, 0) is (1, 0) again, while the unbound text keeps its
        // global (1, 6).
        Assert.True(stored.ExtensionLinePosition.Equals(P(1, 0), Meter.Epsilon));
        Assert.True(stored.LeaderPosition.Equals(P(1, 6), Meter.Epsilon));

        // A leader bound as a whole ignores the world; an unbound one follows it everywhere.
        var bound = Helper.GetGlobalPositionsTransformingOnlyUnbound(Leader(LeaderPositionBindingKind.WholeLeader, P(1, 1), P(1, 0), 2), instance, world, camera);
        // (1, 1) + (10, 0) = (11, 1), with the world's (0, 5) left out.
        Assert.True(bound.LeaderPosition.Equals(P(11, 1), Meter.Epsilon));
        var free = Helper.GetGlobalPositionsTransformingOnlyUnbound(Leader(LeaderPositionBindingKind.None, P(1, 1), P(1, 0), 2), instance, world, camera);
        // (1, 0) + (0, 5) = (1, 5); the instance's (10, 0) is not applied.
        Assert.True(free.ExtensionLinePosition.Equals(P(1, 5), Meter.Epsilon));
    }

    private static ILeaderBase Leader(LeaderPositionBindingKind kind, Position2D position, Position2D extensionLinePosition, double height)
    {
        // DispatchProxy.Create returns a generated type that derives from LeaderFacade and
        // implements ILeaderBase, so the cast below works; it also needs LeaderFacade to be
        // public, unsealed and to have a parameterless constructor.
        var leader = DispatchProxy.Create<ILeaderBase, LeaderFacade>();
        ((LeaderFacade)(object)leader).Values = new()
        {
            [nameof(ILeaderBase.PositionBindingKind)] = kind,
            [nameof(ILeaderBase.Position)] = position,
            [nameof(ILeaderBase.ExtensionLinePosition)] = extensionLinePosition,
            [nameof(ILeaderBase.PositionHeight)] = M(height),
        };
        return leader;
    }

    public class LeaderFacade : DispatchProxy
    {
        public Dictionary<string, object> Values { get; set; } = [];

        /// <summary>
        /// Getter names lose their get_ prefix so they match the nameof keys; a member with no
        /// entry returns a default instance for value types and null otherwise, so unset properties
        /// read as zero values.
        /// </summary>
        protected override object? Invoke(MethodInfo? targetMethod, object?[]? args) =>
            Values.TryGetValue(targetMethod!.Name.Replace("get_", ""), out var value) ? value
            : targetMethod.ReturnType.IsValueType ? Activator.CreateInstance(targetMethod.ReturnType) : null;
    }
}
