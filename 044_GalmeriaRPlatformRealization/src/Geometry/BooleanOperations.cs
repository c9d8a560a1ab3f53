/*
 * Performs Boolean operations on platform solids by unwrapping them to Revit solids, calling
 * BooleanOperationsUtils and wrapping the result as a platform Solid. The collection overload
 * merges each incoming solid into an accumulated list and keeps apart any solid whose union
 * attempt throws.
 */
namespace Galmeria.RPlatform.Realization.Geometry
{
	using System.Collections.Generic;
	using Autodesk.Revit.DB;
	using Galmeria.Extensions;
	using Galmeria.RBim.RPlatform.Geometry;

	internal sealed class BooleanOperations : IBooleanOperations
	{
		public ISolid Union(ISolid first, ISolid second)
		{
			// First minus second, united with second, covers the same region as first united with
			// second.
			var differenceSolid = Operation(first, second, BooleanOperationsType.Difference);
			return Operation(differenceSolid, second, BooleanOperationsType.Union);
		}

		public IEnumerable<ISolid> Union(IReadOnlyCollection<ISolid> solids)
		{
			var result = new List<ISolid>();

			foreach (var solid in solids)
			{
				if (result.IsEmpty())
				{
					result.Add(solid);
					continue;
				}

				var newResult = new List<ISolid>();
				var toAdd = solid;
				// toAdd absorbs each existing solid it can be united with. An existing solid whose
				// union throws stays as its own entry, and the grown toAdd goes last. For example,
				// with [A], adding B that unites gives [A∪B], and then adding C that fails gives
				// [A∪B, C].
				foreach (var existing in result)
				{
					try
					{
						toAdd = Union(existing, toAdd);
					}
					catch (System.Exception)
					{
						newResult.Add(existing);
					}
				}

				newResult.Add(toAdd);
				result = newResult;
			}

			return result;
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

			// Both solids must be the platform's Solid wrapper, or the casts throw.
			var resultSolid = BooleanOperationsUtils
				.ExecuteBooleanOperation(((Solid) first).RevitSolid,
					((Solid) second).RevitSolid, operationType);

			return new Solid(resultSolid);
		}

		public ISolid CutWithHalfSpace(ISolid solid, IPlane plane)
		{
			Guard.ThrowIf.Argument.IsNull(solid, nameof(solid));
			Guard.ThrowIf.Argument.IsNull(plane, nameof(plane));
			var result = BooleanOperationsUtils
				.CutWithHalfSpace(((Solid) solid).RevitSolid, ((Plane) plane).RevitPlane);
			return new Solid(result);
		}
	}
}
