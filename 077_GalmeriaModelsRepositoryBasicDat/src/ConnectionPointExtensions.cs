/*
 * Decides whether two connection points fit each other and which rotations about the connection
 * axis make them fit. Alignment slot counts are first normalized by GetActualAlignmentSlotsCount.
 * Geometry is compared side by side or with height and width swapped. GetAvailableAngles combines
 * the angles the slots allow with the angles the profile shape allows, all produced as fractions
 * of a full turn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.Extensions;
using Guard;
using Galmeria.Common.ValueObjects.Common;
using PipeProfileType = Galmeria.ModelsRepository.DataProvider.PipeProfileType;


namespace Galmeria.ModelsRepository.BasicData;

public static class ConnectionPointExtensions
{
    /// <summary>
    /// Used for a free-orientation connection under RotateWithFixedStep: 24 angles, one every
    /// 2π/24, that is 15 degrees.
    /// </summary>
    internal const uint NotFixedOrientationAnglesCount = 24U;

    public static uint GetActualAlignmentSlotsCount<T>(this T connection)
        where T : IConnectionPoint
    {
        ThrowIf.Argument.IsNull(connection, nameof(connection));

        // A circular profile keeps its slot count as is; any other profile keeps only a count of 1
        // or 2 and otherwise yields 0, so a rectangle with 4 slots reports 0.
        if (connection.IsCircleProfile())
        {
            return connection.AlignmentSlotCount;
        }

        if (connection.AlignmentSlotCount == 1U || connection.AlignmentSlotCount == 2U)
        {
            return connection.AlignmentSlotCount;
        }

        return 0;
    }

    public static bool IsCircleProfile<T>(this T connection)
        where T : IConnectionPoint
    {
        ThrowIf.Argument.IsNull(connection, nameof(connection));

        // A circle is an ellipse profile whose height equals its width within Length.Epsilon.
        return connection.Profile == PipeProfileType.Ellipse &&
               connection.Height.Equals(connection.Width, Length.Epsilon);
    }

    public static bool GeometryEquals<T1, T2>(this T1 connection, T2 otherConnection)
        where T1 : IConnectionPoint
        where T2 : IConnectionPoint
    {
        ThrowIf.Argument.IsNull(otherConnection, nameof(otherConnection));
        ThrowIf.Argument.IsNull(connection, nameof(connection));

        if (connection.Profile != otherConnection.Profile)
        {
            return false;
        }

        var count = connection.GetActualAlignmentSlotsCount();
        if (count != otherConnection.GetActualAlignmentSlotsCount())
        {
            return false;
        }

        // With 1 or 2 normalized slots the sides must match directly; with any other count, a
        // match with height and width swapped also counts.
        if (count == 1U || count == 2U)
        {
            return connection.SideEquals(otherConnection);
        }

        return connection.SideEquals(otherConnection) || connection.SwappedSideEquals(otherConnection);
    }

    public static IReadOnlyList<Angle> GetAvailableAngles<T1, T2>(this T1 connection, T2 otherConnection,
                                                                  NotFixedOrientationStrategy notFixedOrientationStrategy = NotFixedOrientationStrategy.DoNotRotate)
        where T1 : IConnectionPoint
        where T2 : IConnectionPoint
    {
        ThrowIf.Argument.IsNull(otherConnection, nameof(otherConnection));
        ThrowIf.Argument.IsNull(connection, nameof(connection));

        // Orientation is free only for a circle with zero slots; in that case DoNotRotate returns
        // null and RotateWithFixedStep returns the 24 fixed-step angles.
        if (!connection.IsOrientationFixed())
        {
            return notFixedOrientationStrategy switch
                   {
                       NotFixedOrientationStrategy.DoNotRotate => null,
                       NotFixedOrientationStrategy.RotateWithFixedStep => GetFixedStepAngles(
                           NotFixedOrientationAnglesCount),
                       _ => throw new ArgumentOutOfRangeException(
                           nameof(notFixedOrientationStrategy), notFixedOrientationStrategy, null)
                   };
        }

        if (connection.IsCircleProfile())
        {
            return connection.GetAvailableAnglesBySlots();
        }

        // For other profiles the result keeps only those profile angles that are also slot angles,
        // compared within Angle.Epsilon. For example, a square with 2 normalized slots gives
        // profile angles 0, π/2, π and 3π/2 and slot angles 0 and π, so the result is 0 and π.
        var availableAnglesBySlots = connection.GetAvailableAnglesBySlots();
        return connection.GetAvailableAnglesByProfile(otherConnection)
            .Where(x => availableAnglesBySlots.Any(y => x.Equals(y, Angle.Epsilon)))
            .ToList();
    }

    public static bool IsOrientationFixed<T>(this T connection)
        where T : IConnectionPoint
    {
        ThrowIf.Argument.IsNull(connection, nameof(connection));

        return !connection.IsCircleProfile() || connection.AlignmentSlotCount != 0U;
    }

    public static bool SideEquals<T1, T2>(this T1 connection, T2 other)
        where T1 : IConnectionPoint
        where T2 : IConnectionPoint
    {
        ThrowIf.Argument.IsNull(connection, nameof(connection));
        ThrowIf.Argument.IsNull(connection, nameof(connection));
        ThrowIf.Argument.IsNull(other, nameof(other));
        return connection.Height.Equals(other.Height, Length.Epsilon) &&
               connection.Width.Equals(other.Width, Length.Epsilon);
    }

    public static bool SwappedSideEquals<T1, T2>(this T1 connection, T2 other)
        where T1 : IConnectionPoint
        where T2 : IConnectionPoint
    {
        ThrowIf.Argument.IsNull(connection, nameof(connection));
        ThrowIf.Argument.IsNull(other, nameof(other));
        return connection.Height.Equals(other.Width, Length.Epsilon) &&
               connection.Width.Equals(other.Height, Length.Epsilon);
    }


    private static IReadOnlyList<Angle> GetAvailableAnglesBySlots<T>(this T connection)
        where T : IConnectionPoint
    {
        // Zero normalized slots fall back to the four angles 0, π/2, π and 3π/2; otherwise there
        // is one angle per slot, so 2 slots give 0 and π.
        return GetFixedStepAngles(
            connection.GetActualAlignmentSlotsCount() == 0U ? 4U : connection.GetActualAlignmentSlotsCount());
    }

    private static IReadOnlyList<Angle> GetAvailableAnglesByProfile<T1, T2>(this T1 connection, T2 otherConnection)
        where T1 : IConnectionPoint
        where T2 : IConnectionPoint
    {
        var angleList = new List<Angle>();

        // Equal sides allow no turn or a half turn, and swapped sides allow the quarter turns; a
        // square passes both tests and gets all four angles.
        if (connection.SideEquals(otherConnection))
        {
            angleList.Add(Angle.Zero);
            angleList.Add(Angle.Pi);
        }

        if (connection.SwappedSideEquals(otherConnection))
        {
            angleList.Add(Angle.HalfPi);
            angleList.Add(Angle.PiAndHalf);
        }

        return angleList;
    }

    private static IReadOnlyList<Angle> GetFixedStepAngles(uint anglesCount)
    {
        var angles = new List<Angle>((int)anglesCount);

        for (var i = 0; i < anglesCount; i++)
        {
            // Angle i is i/count of a full turn, so a count of 4 gives 0, π/2, π and 3π/2, and a
            // count of 0 gives an empty list.
            angles.Add(Angle.TwoPi * (double)i / (double)anglesCount);
        }

        return angles;
    }
}
