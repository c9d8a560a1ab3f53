/*
 * Axis-aligned box given by its Min and Max corners, with a box-overlap test and slab-method ray
 * tests that narrow an allowed ray parameter range one axis at a time. Intersects uses an SSE path
 * when the CPU supports it and otherwise compares each axis directly. The Z-parallel ray variant
 * reduces X and Y to a check that the origin lies in the box's XY footprint.
 */
using System;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Runtime.Intrinsics;
using System.Runtime.Intrinsics.X86;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.Occlusion;

public readonly struct Aabb
{
    public Vector3 Min { get; }
    public Vector3 Max { get; }

    public Aabb(Vector3 min, Vector3 max)
    {
        Min = min;
        Max = max;
    }

    /// <summary>
    /// The boxes overlap when, on each of X, Y and Z, this box's min is at most the other's max and
    /// the other's min is at most this max. Touching faces count as overlap, and a NaN coordinate
    /// fails the test on both paths.
    /// </summary>
    public bool Intersects(Aabb other)
    {
        if (Sse.IsSupported)
        {
            return IntersectsSimd(other);
        }

        return Min.X <= other.Max.X && Max.X >= other.Min.X &&
               Min.Y <= other.Max.Y && Max.Y >= other.Min.Y &&
               Min.Z <= other.Max.Z && Max.Z >= other.Min.Z;
    }

    private bool IntersectsSimd(Aabb other)
    {
        // Проверка по трём осям одновременно
        var thisMin = Vector128.Create(Min.X, Min.Y, Min.Z, 0);
        var thisMax = Vector128.Create(Max.X, Max.Y, Max.Z, 0);
        var otherMin = Vector128.Create(other.Min.X, other.Min.Y, other.Min.Z, 0);
        var otherMax = Vector128.Create(other.Max.X, other.Max.Y, other.Max.Z, 0);

        // A lane becomes all ones where its comparison holds. The fourth lane is 0 in every
        // vector, so it compares true, and the mask below drops it.
        var minCheck = Sse.CompareLessThanOrEqual(thisMin, otherMax);
        var maxCheck = Sse.CompareLessThanOrEqual(otherMin, thisMax);
        var combined = Sse.And(minCheck, maxCheck);

        // Проверяем только первые 3 компоненты (X, Y, Z)
        var mask = Sse.MoveMask(combined);
        // MoveMask packs each lane's sign bit into bits 0–3. For example, X and Y passing with Z
        // failing gives 0b1011, and 0b1011 & 0x7 = 3, so the result is false.
        return (mask & 0x7) == 0x7; // Только 3 бита для X, Y, Z
    }

    /// <summary>
    /// tMin and tMax start as the caller's range, by default from the origin to infinity. Each axis
    /// shrinks them to the part where the ray is inside that slab, and an empty interval means a
    /// miss. Example: origin (0,0,0), direction (1,0,0) and box (2,-1,-1)–(4,1,1) give [2,4] on X,
    /// while Y and Z only check the origin, so the result is true. Moving the box to X in [-4,-2]
    /// gives [0,-2] and false.
    /// </summary>
    public bool IntersectsRay(Vector3 rayOrigin, Vector3 rayDirection, float rayTMinGlobal = 0f, float rayTMaxGlobal = float.PositiveInfinity)
    {
        float tMin = rayTMinGlobal;
        float tMax = rayTMaxGlobal;

        // X ось
        if (Math.Abs(rayDirection.X) < 1e-6f)
        {
            // A direction component under 1e-6 is treated as parallel to the slab, which avoids
            // dividing by near zero. The ray can then hit only if its origin already lies within
            // the slab.
            if (rayOrigin.X < Min.X || rayOrigin.X > Max.X)
            {
                return false;
            }
        }
        else
        {
            float invDirX = 1f / rayDirection.X;
            float t1X = (Min.X - rayOrigin.X) * invDirX;
            float t2X = (Max.X - rayOrigin.X) * invDirX;

            // With a negative direction the max plane gives the smaller t. The swap keeps t1 as
            // entry and t2 as exit.
            if (t1X > t2X)
            {
                (t1X, t2X) = (t2X, t1X);
            }

            tMin = Math.Max(tMin, t1X);
            tMax = Math.Min(tMax, t2X);

            if (tMin > tMax)
            {
                return false;
            }
        }

        // Y ось
        if (Math.Abs(rayDirection.Y) < 1e-6f)
        {
            if (rayOrigin.Y < Min.Y || rayOrigin.Y > Max.Y)
            {
                return false;
            }
        }
        else
        {
            float invDirY = 1f / rayDirection.Y;
            float t1Y = (Min.Y - rayOrigin.Y) * invDirY;
            float t2Y = (Max.Y - rayOrigin.Y) * invDirY;

            if (t1Y > t2Y)
            {
                (t1Y, t2Y) = (t2Y, t1Y);
            }

            tMin = Math.Max(tMin, t1Y);
            tMax = Math.Min(tMax, t2Y);

            if (tMin > tMax)
            {
                return false;
            }
        }

        // Z ось
        if (Math.Abs(rayDirection.Z) < 1e-6f)
        {
            if (rayOrigin.Z < Min.Z || rayOrigin.Z > Max.Z)
            {
                return false;
            }
        }
        else
        {
            float invDirZ = 1f / rayDirection.Z;
            float t1Z = (Min.Z - rayOrigin.Z) * invDirZ;
            float t2Z = (Max.Z - rayOrigin.Z) * invDirZ;

            if (t1Z > t2Z)
            {
                (t1Z, t2Z) = (t2Z, t1Z);
            }

            tMin = Math.Max(tMin, t1Z);
            tMax = Math.Min(tMax, t2Z);

            if (tMin > tMax)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Ignores the ray's X and Y direction, so the ray stays at the origin's X and Y for its whole
    /// length.
    /// </summary>
    public bool IntersectsZParallelRay(Vector3 rayOrigin, float rayDirectionZ, float rayTMinGlobal = 0f, float rayTMaxGlobal = float.PositiveInfinity)
    {
        float tMin = rayTMinGlobal;
        float tMax = rayTMaxGlobal;

        // X ось
        if (rayOrigin.X < Min.X || rayOrigin.X > Max.X)
        {
            return false;
        }

        // Y ось
        if (rayOrigin.Y < Min.Y || rayOrigin.Y > Max.Y)
        {
            return false;
        }

        // Z ось
        if (Math.Abs(rayDirectionZ) < 1e-6f)
        {
            if (rayOrigin.Z < Min.Z || rayOrigin.Z > Max.Z)
            {
                return false;
            }
        }
        else
        {
            float invDirZ = 1f / rayDirectionZ;
            float t1Z = (Min.Z - rayOrigin.Z) * invDirZ;
            float t2Z = (Max.Z - rayOrigin.Z) * invDirZ;

            if (t1Z > t2Z)
            {
                (t1Z, t2Z) = (t2Z, t1Z);
            }

            tMin = Math.Max(tMin, t1Z);
            tMax = Math.Min(tMax, t2Z);
        }

        // The Z branch never returns early, so this comparison alone decides the result. With a
        // near-zero Z direction the range stays as passed, and the result is just rayTMinGlobal <=
        // rayTMaxGlobal.
        return tMin <= tMax;
    }
}
