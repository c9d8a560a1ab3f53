/*
 * Describes a straight trace volume as a cross-section size, a length, a profile and a placement
 * matrix. The local box spans half of XSize and half of YSize on either side of the origin and
 * runs from zero to the length along Z. Two factory methods build the struct from a linear volume
 * or from a trace geometry.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.Geometry.Axes;

public readonly partial struct TraceParameters : IEquatable<TraceParameters>
{
    private readonly Distance _length;

    public readonly Length XSize;

    public readonly Length YSize;

    public readonly PipeProfileType Profile;

    public readonly TransformationMatrixStruct Transformation;

    private TraceParameters(Length xSize,
        Length ySize,
        Distance length,
        PipeProfileType profile,
        in TransformationMatrixStruct transformation)
    {
        _length = length;
        XSize = xSize;
        YSize = ySize;
        Profile = profile;
        Transformation = transformation;
    }

    public BoundingBox3D GetBoundingBoxWithoutTransformation()
    {
        // Example: XSize 0.4 m, YSize 0.2 m and length 3 m give the corners (-0.2, -0.1, 0) and
        // (0.2, 0.1, 3).
        Meter xsize = XSize / 2;
        Meter ysize = YSize / 2;
        Meter length = _length.Meter;

        var pointSmallest = new Position3D(-xsize, -ysize, Meter.Zero);
        var pointGreatest = new Position3D(xsize, ysize, length);

        // The constructor takes the greatest corner first, then the smallest.
        return new BoundingBox3D(ref pointGreatest, ref pointSmallest);
    }

    public BoundingBox3D GetTransformedBoundingBox() =>
        GetBoundingBoxWithoutTransformation().TransformBy(in Transformation);

    public static TraceParameters CreateFromLinearVolume(ILinearVolume linearVolume,
        in TransformationMatrixStruct instanceWithLinearVolumeTransformation)
    {
        Guard.ThrowIf.Argument.IsNull(linearVolume);
        Guard.ThrowIf.Precondition.Failed(linearVolume.IsSymmetrical(), "Linear volume is not symmetrical");

        // Height goes to XSize and width goes to YSize, the same mapping that
        // CreateFromProductDescription uses.
        Length xSize = linearVolume.InHeight;
        Length ySize = linearVolume.InWidth;
        Distance length = linearVolume.GetActualLength();
        PipeProfileType profile = linearVolume.InProfile;

        // Matrix products depend on order: the instance transform stands on the left of the
        // volume's own transform.
        TransformationMatrixStruct transformation = instanceWithLinearVolumeTransformation * linearVolume.Transformation;

        return new TraceParameters(xSize, ySize, length, profile, in transformation);
    }

    public static TraceParameters CreateFromProductDescription(TraceGeometry traceGeometry)
    {
        Guard.ThrowIf.Argument.IsNull(traceGeometry);

        ConnectionPointParameters beginCp = traceGeometry.BeginConnectionPoint;
        ConnectionPointParameters endCp = traceGeometry.EndConnectionPoint;

        Length surfaceHeight = traceGeometry.SurfaceHeight;
        Length surfaceWidth = traceGeometry.SurfaceWidth;
        Distance length = traceGeometry.GetTraceLength();
        var profile = beginCp.Profile;

        // The rotation comes from the end connection point while the origin is the begin position,
        // so the local box starts at the begin point. The profile likewise comes only from the
        // begin point.
        var endMatrix = (TransformationMatrixStruct)endCp.Matrix;
        Position3D beginPosition = beginCp.Position;
        var transformation = endMatrix.WithTranslation(ref beginPosition);

        return new TraceParameters(surfaceHeight, surfaceWidth, length, profile, in transformation);
    }

    public override bool Equals([NotNullWhen(true)] object? obj)
    {
        if (obj is TraceParameters other)
        {
            return Equals(other);
        }

        return false;
    }

    /// <summary>
    /// Profile is hashed as its int value. Keep these fields in step with the typed Equals when
    /// fields change.
    /// </summary>
    public override int GetHashCode() =>
        HashCode.Combine(_length, XSize, YSize, (int)Profile, Transformation);

    public static bool operator ==(TraceParameters left, TraceParameters right) => left.Equals(right);

    public static bool operator !=(TraceParameters left, TraceParameters right) => !left.Equals(right);
}
