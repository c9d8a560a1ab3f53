/*
 * Exercises the geometry helpers on small shapes whose answers can be worked out by hand. It
 * covers triangulating a contour with a hole, profile areas, arc length, placing a frame on a line
 * or arc axis, trimming axes, and the transition from the nearest axis point to a target frame. It
 * also covers line intersections, where a line leaves a rectangular or elliptic profile, points
 * and normals on a straight trace surface, and turning a frame to a normal. Short helpers build
 * metre values and points, and Near compares positions.
 */
using Galmeria.Collections.WriteProtected.ReadOnly.List;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.Geometry;
using Galmeria.Geometry.Axes;
using Galmeria.Geometry.Customization;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.Platform.Tests.Geometry;

public class GeometryTests
{
    private static Meter M(double value) => ValueObjectsAccess.Meter.FromMeter(value);

    private static double V(Meter value) => ValueObjectsAccess.Meter.ValueInMeter(value);

    private static Position3D P(double x, double y, double z = 0) => new(M(x), M(y), M(z));

    private static Length L(double value) => Length.CreateOrThrow(M(value));

    /// <summary>
    /// Positions are compared within 1e-6 m so that rounding from trigonometry does not fail a
    /// test; the message gives both points in metres.
    /// </summary>
    private static void Near(Position3D expected, Position3D actual) =>
        Assert.True(expected.Equals(actual, M(1e-6)), $"expected {V(expected.X)},{V(expected.Y)},{V(expected.Z)}; got {V(actual.X)},{V(actual.Y)},{V(actual.Z)}");

    [Fact]
    public void PolygonWithAHoleTriangulatesToItsArea()
    {
        // A 4 × 4 square with a 2 × 2 hole, given as one contour that cuts in to the hole, runs round it and back.
        var polygon = new List<Position3D>
        {
            P(0, 0), P(4, 0), P(4, 4), P(0, 4), P(0, 2),
            P(1, 2), P(1, 3), P(3, 3), P(3, 1), P(1, 1), P(1, 2),
            P(0, 2),
        };

        var builder = new MeshBuilderFacesAtOnce();
        // The triangulation writes into the builder passed by ref, and Build then yields vertices
        // and a flat face index list that is read three entries at a time.
        PolygonTriangulation.Triangulate(polygon.ToReadOnly(), ref builder);
        var mesh = builder.Build();

        double area = 0;
        for (var i = 0; i < mesh.Faces.Count; i += 3)
        {
            Position3D a = mesh.Vertices[mesh.Faces[i]], b = mesh.Vertices[mesh.Faces[i + 1]], c = mesh.Vertices[mesh.Faces[i + 2]];
            // Half the 2D cross product of ab and ac is the signed area of the triangle, and it is
            // positive when a, b, c turn counter-clockwise.
            var triangle = ((V(b.X) - V(a.X)) * (V(c.Y) - V(a.Y)) - (V(b.Y) - V(a.Y)) * (V(c.X) - V(a.X))) / 2;
            // Every triangle keeps the counter-clockwise turn of the outline.
            Assert.True(triangle > 0);
            area += triangle;
        }

        // The square's 16 minus the hole's 4 gives 12.
        Assert.Equal(12, area, 9);
        // No face vertex lies in the window from 1.5 to 2.5 on each axis, which sits inside the
        // hole running from 1 to 3.
        Assert.DoesNotContain(mesh.Faces.Select(i => mesh.Vertices[i]), v => V(v.X) > 1.5 && V(v.X) < 2.5 && V(v.Y) > 1.5 && V(v.Y) < 2.5);
    }

    [Fact]
    public void ProfileAreaFollowsItsShape()
    {
        // The ellipse with axes 0.4 and 0.2 has area π·0.2·0.1 = 0.02π, and the rectangle has
        // 0.4·0.2 = 0.08.
        Assert.Equal(Math.PI * 0.02, ValueObjectsAccess.SquareMeter.ValueInSquareMeter(AreaCalculator.CalculateArea(PipeProfileType.Ellipse, L(0.4), L(0.2)).SquareMeter), 9);
        Assert.Equal(0.08, ValueObjectsAccess.SquareMeter.ValueInSquareMeter(AreaCalculator.CalculateArea(PipeProfileType.Rect, L(0.4), L(0.2)).SquareMeter), 9);
    }

    [Fact]
    public void PositionOnAnArcRunsAlongIt()
    {
        // A quarter circle of radius 1 from (1, 0) to (0, 1).
        var arc = new[] { P(1, 0), P(Math.Sqrt(0.5), Math.Sqrt(0.5)), P(0, 1) };

        // The three points fix a circle, and a quarter of a circle of radius 1 is π/2 long.
        Assert.Equal(Math.PI / 2, V(CurveLengthCalculator.CalculateLength(arc, TraceSegmentInterpolation.CircularArc).Meter), 9);

        var middle = PositionOnAxisHelper.CalculateTransformation(TraceSegmentInterpolation.CircularArc, arc, M(Math.PI / 4));
        Near(P(Math.Sqrt(0.5), Math.Sqrt(0.5)), middle.Translation);
        // Z is the way along the arc, from the first point to the last.
        Assert.True(middle.ZAxis().IsCodirectional(new Vector3(-1, 1, 0).Normalize()));
    }

    [Fact]
    public void PositionOnALineStopsAtItsEnd()
    {
        var line = new[] { P(0, 0), P(4, 0) };

        var position = PositionOnAxisHelper.CalculateTransformation(TraceSegmentInterpolation.Linear, line, M(1));
        Near(P(1, 0), position.Translation);
        Assert.True(position.ZAxis().IsCodirectional(Vector3.XAxis));

        // Asking for 5 m along a 4 m line returns the identity instead of a point past the end.
        Assert.Equal(TransformationMatrix.Identity, PositionOnAxisHelper.CalculateTransformation(TraceSegmentInterpolation.Linear, line, M(5)));
    }

    [Fact]
    public void SubAxisTrimsBothEnds()
    {
        // Trimming 2 m from the start and 3 m from the end of a 10 m line leaves the span from 2
        // to 7.
        var line = SubAxisHelper.SubAxis(new[] { P(0, 0), P(10, 0) }, TraceSegmentInterpolation.Linear,
            Distance.CreateOrThrow(M(2)), Distance.CreateOrThrow(M(3)));
        Near(P(2, 0), line[0]);
        Near(P(7, 0), line[1]);

        // A half circle of radius 1 trimmed by a quarter of its length at each end keeps the middle quarter arcs.
        var half = new[] { P(1, 0), P(0, 1), P(-1, 0) };
        var quarter = Distance.CreateOrThrow(M(Math.PI / 4));
        // The half circle is π long, so removing π/4 at each end leaves the arc from 45° to 135°.
        var arc = SubAxisHelper.SubAxis(half, TraceSegmentInterpolation.CircularArc, quarter, quarter);
        Near(P(Math.Sqrt(0.5), Math.Sqrt(0.5)), arc[0]);
        Near(P(-Math.Sqrt(0.5), Math.Sqrt(0.5)), arc[^1]);
    }

    [Fact]
    public void TransitionMatrixLeadsFromTheNearestAxisPointToTheTarget()
    {
        var target = new TransformationMatrix(P(3, 1), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis);

        var transition = TransitionMatrixFinder.GetTransitionMatrixFromAxisNearestPoint(target, TraceSegmentInterpolation.Linear,
            new[] { P(0, 0), P(4, 0) }, out var offset);

        // The target at (3, 1) is nearest to (3, 0), which lies 3 m from the start of the axis.
        Assert.Equal(3, V(offset.Meter), 9);
        var axisFrame = PositionOnAxisHelper.CalculateTransformation(TraceSegmentInterpolation.Linear, new[] { P(0, 0), P(4, 0) }, M(3));
        // Composing the axis frame at that offset with the transition lands on the target
        // position, so the transition is relative to that frame.
        Near(target.Translation, (axisFrame * transition).Translation);

        // On an arc the nearest point of a quarter circle to (2, 2) lies half way along it.
        TransitionMatrixFinder.GetTransitionMatrixFromAxisNearestPoint(new TransformationMatrix(P(2, 2), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis),
            TraceSegmentInterpolation.CircularArc, new[] { P(1, 0), P(Math.Sqrt(0.5), Math.Sqrt(0.5)), P(0, 1) }, out var arcOffset);
        // (2, 2) lies on the 45° ray, so the nearest arc point is at angle π/4, which is π/4 along
        // a radius-1 arc.
        Assert.Equal(Math.PI / 4, V(arcOffset.Meter), 6);
    }

    [Fact]
    public void LinesMeetOnlyWhenTheyCrossOrCoincide()
    {
        Near(P(2, 0), PlaneGeometryHelper.GetSingleIntersectionPointForTwoRays(P(0, 0), Vector3.XAxis, P(2, -1), Vector3.YAxis));

        // Opposite directions on one line coincide: that passes the OrCoincide check but does not
        // count as an intersection.
        Assert.True(PlaneGeometryHelper.AreLinesIntersectOrCoincide(P(0, 0), Vector3.XAxis, P(5, 0), -Vector3.XAxis));
        Assert.False(PlaneGeometryHelper.AreLinesIntersect(P(0, 0), Vector3.XAxis, P(5, 0), -Vector3.XAxis));
        Assert.False(PlaneGeometryHelper.AreLinesIntersectOrCoincide(P(0, 0), Vector3.XAxis, P(0, 1), Vector3.XAxis));
        // Skew lines pass each other.
        Assert.False(PlaneGeometryHelper.AreLinesIntersectOrCoincide(P(0, 0), Vector3.XAxis, P(0, 1, 1), Vector3.YAxis));
        // Parallel rays have no single crossing, so asking for one throws.
        Assert.Throws<InvalidOperationException>(() =>
            PlaneGeometryHelper.GetSingleIntersectionPointForTwoRays(P(0, 0), Vector3.XAxis, P(0, 1), Vector3.XAxis));
    }

    [Fact]
    public void LineLeavesTheProfileAtItsOutline()
    {
        var origin = P(0, 0);
        var alongX = new SpaceVector(M(1), M(0), M(0));
        var alongY = new SpaceVector(M(0), M(1), M(0));

        // Height 2 runs along X, width 4 along Y.
        Assert.True(IntersectionsFinder.TryFindLineParametrizationToFirstIntersectionOnPlane(PipeProfileType.Rect, L(2), L(4), origin, alongX, out var t));
        Assert.Equal(1, t, 9);
        // Along Y the ellipse's semi-axis is half the width, 4 / 2 = 2.
        Assert.True(IntersectionsFinder.TryFindLineParametrizationToFirstIntersectionOnPlane(PipeProfileType.Ellipse, L(2), L(4), origin, alongY, out t));
        Assert.Equal(2, t, 9);
        // A line that starts outside and runs away never meets it.
        Assert.False(IntersectionsFinder.TryFindLineParametrizationToFirstIntersectionOnPlane(PipeProfileType.Rect, L(2), L(4), P(5, 0), alongX, out _));
        // A direction along Z, normal to the profile plane, never crosses the outline.
        Assert.False(IntersectionsFinder.TryFindLineParametrizationToFirstIntersectionOnPlane(PipeProfileType.Rect, L(2), L(4), origin,
            new SpaceVector(M(0), M(0), M(1)), out _));
    }

    [Fact]
    public void TraceSurfaceKnowsItsPointsAndNormals()
    {
        // A straight rectangular trace of height 0.2 (local X) and width 0.4 (local Y) from (0,0,0) to (0,0,3).
        var frame = new TransformationMatrix(P(0, 0), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis);
        var begin = new ConnectionPointParameters(frame, PipeProfileType.Rect, L(0.4), L(0.2), 0);
        var end = begin.ChangeTranslation(P(0, 0, 3));
        var trace = TraceParameters.CreateFromProductDescription(new TraceGeometry(P(0, 0), P(0, 0, 3), begin, end));

        // The point (0.1, 0.05, 1) lies on the face at half the 0.2 height, so it maps to the axis
        // at z = 1.
        Assert.True(PositionOnTraceSurfaceHelper.TryGetAxisPointForSurfacePoint(trace, P(0.1, 0.05, 1), out var axisPoint));
        Near(P(0, 0, 1), axisPoint);
        // (0.05, 0.05, 1) is inside the profile rather than on its outline, and z = 4 lies beyond
        // the 3 m trace.
        Assert.False(PositionOnTraceSurfaceHelper.ContainsPointOnSurface(trace, P(0.05, 0.05, 1)));
        Assert.False(PositionOnTraceSurfaceHelper.ContainsPointOnSurface(trace, P(0.1, 0.05, 4)));

        // At y = 0.2, half the 0.4 width, the outward normal is +Y.
        Assert.True(PositionOnTraceSurfaceHelper.TryGetNormalAtSurfacePoint(trace, P(0.05, 0.2, 1), out var normal));
        Assert.True(normal.IsCodirectional(Vector3.YAxis));
        // A -Y direction from that point points into the trace.
        Assert.True(PositionOnTraceSurfaceHelper.ContainsPointOnSurfaceDirectedInward(trace, P(0.05, 0.2, 1), -Vector3.YAxis));
    }

    [Fact]
    public void NormalAlignmentTurnsOnlyTheAxes()
    {
        var transformation = new TransformationMatrixStruct(P(1, 2, 3), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis);

        // Aligning to X turns the Z axis onto X and leaves the origin in place.
        var aligned = transformation.GetNormalAlignedTransformation(Vector3.XAxis);
        Assert.True(aligned.ZAxis().IsCodirectional(Vector3.XAxis));
        Near(P(1, 2, 3), aligned.Translation);

        // The opposite normal needs a half turn, which the cross product cannot give.
        Assert.True(transformation.GetNormalAlignedTransformation(-Vector3.ZAxis).ZAxis().IsCodirectional(-Vector3.ZAxis));
    }
}
