/*
 * Runs Revit Boolean operations on solids from this layer, casting each ISolid to Solid and
 * wrapping each result in a new Solid. The collection Union merges solids greedily: each solid is
 * unioned with every result so far, and any result whose union fails is kept as a separate piece.
 */
using Autodesk.Revit.DB;
using Galmeria.Extensions;
using Galmeria.RBim.RPlatform.Geometry;
using Guard;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galmeria.RPlatform.Realization.Geometry
{
    internal sealed class BooleanOperations : IBooleanOperations
    {
        public ISolid Union(ISolid first, ISolid second)
        {
            // Union is computed as first minus second, then unioned with second. The set result is
            // still first plus second.
            var tmp = Operation(first, second, BooleanOperationsType.Difference);
            return Operation(tmp, second, BooleanOperationsType.Union);
        }

        /// <summary>
        /// Example: for A, B and C, where A with B succeeds and C fails against AB, res goes [A],
        /// then [AB], then [AB, C]. An empty input returns an empty list.
        /// </summary>
        public IEnumerable<ISolid> Union(IReadOnlyCollection<ISolid> solids)
        {
            var res = new List<ISolid>();

            foreach (var solid in solids)
            {
                if (res.IsEmpty())
                {
                    res.Add(solid);
                    continue;
                }

                var tmpRes = new List<ISolid>();
                var newSolid = solid;

                foreach (var s in res)
                {
                    try
                    {
                        newSolid = Union(s, newSolid);
                    }
                    catch (Exception)
                    {
                        tmpRes.Add(s);
                    }
                }

                tmpRes.Add(newSolid);
                res = tmpRes;
            }

            return res;
        }

        public ISolid Intersect(ISolid first, ISolid second)
        {
            return Operation(first, second, BooleanOperationsType.Intersect);
        }

        public ISolid Difference(ISolid first, ISolid second)
        {
            return Operation(first, second, BooleanOperationsType.Difference);
        }


        private ISolid Operation(ISolid first, ISolid second, BooleanOperationsType operationType)
        {
            Guard.ThrowIf.Argument.IsNull(first, nameof(first));
            Guard.ThrowIf.Argument.IsNull(second, nameof(second));

            // Both arguments must be this layer's Solid class, otherwise the casts throw.
            var solid = BooleanOperationsUtils.ExecuteBooleanOperation(
                ((Solid)first).RevitSolid, ((Solid)second).RevitSolid, operationType);

            return new Solid(solid);
        }

        public ISolid CutWithHalfSpace(ISolid solid, IPlane plane)
        {
            Guard.ThrowIf.Argument.IsNull(solid, nameof(solid));
            Guard.ThrowIf.Argument.IsNull(plane, nameof(plane));

            // Revit keeps the part of the solid on the positive side of the plane's normal.
            var res = BooleanOperationsUtils.CutWithHalfSpace(((Solid)solid).RevitSolid, ((Plane)plane).RevitPlane);

            return new Solid(res);
        }
    }
}
