/*
 * Builds flat cross-section outlines for extrusion, either a sampled ellipse or a rectangle, with
 * points in the first two coordinates of Position3D and the third set to zero. Every public Create
 * overload feeds the private lazy Create, which picks the ellipse or rectangle builder by profile
 * type and wraps each returned vertex list in a ProfileContour. When holesCount is above zero, the
 * outline is cut into open pieces separated by gaps of holeSize. With zero holes exactly one
 * outline is produced, which the single-contour overloads rely on when they call Single.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galmeria.ModelsRepository.DataProvider;
using Guard;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.BasicData;

/// <summary>
/// Представляет профиль в двумерном пространстве для выдавливания.
/// </summary>
public sealed partial class ProfileContour
{
    private const int EllipseProfileSegmentsCount = 32;

    /// <summary>
    /// Rectangle point budget, also used as the divisor that turns a total point count into points
    /// per side, so 4 gives 1 per side.
    /// </summary>
    private const int RectProfileSegmentsCount = 4;

    /// <summary>
    /// Added to the ellipse start angle only in the single-contour overloads; the holes overload
    /// passes Angle.Zero instead.
    /// </summary>
    private static readonly Angle EllipseAdditionalRotation = Angle.QuarterPi;

    public IReadOnlyList<Position3D> Vertices { get; }

    private ProfileContour(IReadOnlyList<Position3D> vertices)
    {
        Vertices = vertices;
    }

    public static ProfileContour Create(
        PipeProfileType profileType,
        Length width,
        Length height)
    {
        ThrowIf.Argument.IsNull(width);
        ThrowIf.Argument.IsNull(height);
        // The hole count defaults to zero here, so exactly one contour comes back and Single
        // succeeds.
        return Create(profileType, width, height, EllipseProfileSegmentsCount, RectProfileSegmentsCount, EllipseAdditionalRotation)
            .Single();
    }

    public static ProfileContour Create(
        PipeProfileType profileType,
        Length width,
        Length height,
        int segmentsCount)
    {
        ThrowIf.Argument.IsNull(width);
        ThrowIf.Argument.IsNull(height);
        // The same count serves as the ellipse point count and as the rectangle total, so 16 gives
        // 16 ellipse points or 4 points per rectangle side.
        return Create(profileType, width, height, segmentsCount, segmentsCount, EllipseAdditionalRotation)
            .Single();
    }

    public static IReadOnlyList<ProfileContour> Create(
        PipeProfileType profileType,
        Length width,
        Length height,
        Distance holeSize,
        uint holesCount)
    {
        ThrowIf.Argument.IsNull(width);
        ThrowIf.Argument.IsNull(height);
        // ToArray runs the lazy sequence at once, so an unsupported profile type throws inside
        // this call rather than later in the caller.
        return
            Create(profileType, width, height, EllipseProfileSegmentsCount, RectProfileSegmentsCount, Angle.Zero, holeSize, holesCount)
                .ToArray();
    }

    /// <summary>
    /// Because this is an iterator, nothing runs, including the profile type switch and its throw,
    /// until Single or ToArray enumerates the result.
    /// </summary>
    private static IEnumerable<ProfileContour> Create(
        PipeProfileType profileType,
        Length width,
        Length height,
        int ellipseProfileSegmentsCount,
        int rectProfileSegmentsCount,
        Angle additionalRotation,
        Distance holeSize = default,
        uint holesCount = 0)
    {
        IEnumerable<IReadOnlyList<Position3D>> contours = profileType switch
        {
            PipeProfileType.Ellipse => CreateEllipseContours(
                width,
                height,
                ellipseProfileSegmentsCount,
                additionalRotation,
                holeSize,
                holesCount),
            PipeProfileType.Rect => CreateRectangleContours(
                width,
                height,
                rectProfileSegmentsCount,
                holeSize,
                holesCount),
            _ => throw new ArgumentOutOfRangeException(nameof(profileType), profileType, null)
        };
        foreach (IReadOnlyList<Position3D> contour in contours)
        {
            yield return new ProfileContour(contour);
        }
    }

    private static List<List<Position3D>> CreateEllipseContours(
        Length width,
        Length height,
        int interpolationPointsCount,
        Angle additionalRotation,
        Distance holeSize,
        uint holesCount)
    {
        NonNegativeScalar ratio = width / height;
        // Without holes any holeSize is ignored, which keeps the shift angle at zero and the loop
        // unbroken.
        if (holesCount == 0)
        {
            holeSize = Distance.Zero;
        }

        // Half of the gap, expressed as an angle trimmed from each end of every piece and scaled
        // by width over height. For example, width 2, height 1 and holeSize 0.2 give asin(0.1) of
        // about 0.1002 rad, times 2, which is about 0.2003 rad. Arcsine is defined only while
        // holeSize stays within width.
        Angle holeShiftAngle = Angle.Asin(holeSize / width) * ratio;
        int contoursCount = (int)(holesCount == 0 ? 1 : holesCount);
        List<List<Position3D>> result = new List<List<Position3D>>(contoursCount);
        Meter a = width / 2;
        Meter b = height / 2;
        // Each piece owns an equal share of the full turn before trimming; for example, 4 holes
        // give a quarter turn per piece.
        Angle segmentSizeAngle = holesCount == 0 ? Angle.TwoPi : Angle.TwoPi / holesCount;
        // Open pieces take one extra point so the last one lands exactly on the gap edge. A closed
        // outline stops one step short, because that point would repeat the first. With 32 points
        // and no holes, the last point sits at 31/32 of a turn.
        int lastStepToFitLastPoint = holesCount == 0 ? 0 : 1;
        for (int hole = 0; hole < contoursCount; hole++)
        {
            Angle startAngle = hole * segmentSizeAngle + holeShiftAngle + additionalRotation;
            Angle angleStep = (segmentSizeAngle - holeShiftAngle * 2) / interpolationPointsCount;
            List<Position3D> contour = new List<Position3D>(interpolationPointsCount);
            for (int i = 0; i < interpolationPointsCount + lastStepToFitLastPoint; i++)
            {
                Angle curAngle = startAngle + angleStep * i;
                // Sine scales the half-height into the first coordinate and cosine scales the
                // half-width into the second, so angle zero gives (0, width/2).
                Position3D point = new Position3D(
                    Radian.Sin(curAngle.Radian) * b,
                    Radian.Cos(curAngle.Radian) * a,
                    Meter.Zero);
                contour.Add(point);
            }

            result.Add(contour);
        }

        return result;
    }

    private static List<List<Position3D>> CreateRectangleContours(
        Length width,
        Length height,
        int segmentsCount,
        Distance holeSize,
        uint holesCount)
    {
        List<List<Position3D>> result = new List<List<Position3D>>();
        Meter halfWidth = width / 2;
        Meter halfHeight = height / 2;
        // Corners put the height-wise coordinate first and the width-wise one second, matching the
        // ellipse layout. The sides are walked from topRightEndPoint through bottomRightEndPoint,
        // bottomLeftEndPoint and leftEndPoint, then back to the start.
        Position3D leftEndPoint = new Position3D(-halfHeight, halfWidth, Meter.Zero);
        Position3D topRightEndPoint = new Position3D(halfHeight, halfWidth, Meter.Zero);
        Position3D bottomRightEndPoint = new Position3D(halfHeight, -halfWidth, Meter.Zero);
        Position3D bottomLeftEndPoint = new Position3D(-halfHeight, -halfWidth, Meter.Zero);
        Meter halfHoleSize = holeSize / 2;
        // Integer division, so a total below 4 gives zero points per side and a total of 6 gives
        // 1.
        int segmentsPerSideCount = segmentsCount / RectProfileSegmentsCount;
        // The current piece; AddHole reassigns it through the closure, so each later side appends
        // to the newly opened piece.
        List<Position3D> vertices = StartNewSegment();

        List<Position3D> StartNewSegment()
        {
            List<Position3D> newVertices = new List<Position3D>();
            result.Add(newVertices);
            return newVertices;
        }

        // Ends the current piece at the gap start and opens a new one at the gap end, which places
        // the gap at the middle of the side.
        void AddHole(
            Position3D segmentBegin,
            Position3D holeBegin,
            Position3D holeEnd,
            Position3D segmentEnd)
        {
            vertices.AddRange(InterpolateForRectProfile(segmentBegin, holeBegin, segmentsPerSideCount));
            vertices.Add(holeBegin);
            vertices = StartNewSegment();
            vertices.AddRange(InterpolateForRectProfile(holeEnd, segmentEnd, segmentsPerSideCount));
        }

        // As holesCount grows from 1 to 4, gaps fill the sides in the order fourth, second, first,
        // third; any count above 4 still gives only four gaps.
        if (holesCount > 2)
        {
            Position3D topHoleEnd = new Position3D(halfHeight, halfHoleSize, Meter.Zero);
            Position3D topHoleBegin = new Position3D(halfHeight, -halfHoleSize, Meter.Zero);
            AddHole(topRightEndPoint, topHoleEnd, topHoleBegin, bottomRightEndPoint);
        }
        else
        {
            vertices.AddRange(InterpolateForRectProfile(topRightEndPoint, bottomRightEndPoint, segmentsPerSideCount));
        }

        if (holesCount > 1)
        {
            Position3D rightHoleBegin = new Position3D(halfHoleSize, -halfWidth, Meter.Zero);
            Position3D rightHoleEnd = new Position3D(-halfHoleSize, -halfWidth, Meter.Zero);
            AddHole(bottomRightEndPoint, rightHoleBegin, rightHoleEnd, bottomLeftEndPoint);
        }
        else
        {
            vertices.AddRange(InterpolateForRectProfile(bottomRightEndPoint, bottomLeftEndPoint, segmentsPerSideCount));
        }

        if (holesCount > 3)
        {
            Position3D bottomHoleBegin = new Position3D(-halfHeight, -halfHoleSize, Meter.Zero);
            Position3D bottomHoleEnd = new Position3D(-halfHeight, halfHoleSize, Meter.Zero);
            AddHole(bottomLeftEndPoint, bottomHoleBegin, bottomHoleEnd, leftEndPoint);
        }
        else
        {
            vertices.AddRange(InterpolateForRectProfile(bottomLeftEndPoint, leftEndPoint, segmentsPerSideCount));
        }

        if (holesCount > 0)
        {
            Position3D leftHoleBegin = new Position3D(-halfHoleSize, halfWidth, Meter.Zero);
            Position3D leftHoleEnd = new Position3D(halfHoleSize, halfWidth, Meter.Zero);
            AddHole(leftEndPoint, leftHoleBegin, leftHoleEnd, topRightEndPoint);
        }
        else
        {
            vertices.AddRange(InterpolateForRectProfile(leftEndPoint, topRightEndPoint, segmentsPerSideCount));
        }

        // The first and last lists are the two halves of the piece that wraps past the starting
        // corner, so the last list is prepended to the first and then removed, leaving one piece
        // per gap. With one hole, the merged piece runs from the gap end all the way around to the
        // gap start.
        if (result.Count > 1)
        {
            result[0].InsertRange(0, result[^1]);
            result.RemoveAt(result.Count - 1);
        }

        return result;
    }
}
