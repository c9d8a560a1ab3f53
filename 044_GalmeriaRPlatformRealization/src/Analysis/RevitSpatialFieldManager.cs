/*
 * Adapts a Revit SpatialFieldManager to the platform's ISpatialFieldManager so that analysis
 * values can be shown on a view. Callers register a result schema to get a result index and add a
 * primitive to get a primitive index. They then push value points into that primitive under the
 * result index. Face-based updates project each point onto the face and drop points that miss it.
 * Point-based updates send values as XYZ points, split into batches across primitives this class
 * adds itself. The primitive manager comes from the factory, which keeps one per Revit manager id.
 */
using System.Collections.Generic;
using System.Linq;
using Galmeria.RBim.RPlatform.Analysis;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RPlatform.Realization.Extensions;
using Galmeria.RPlatform.Realization.Geometry;
using Galmeria.RPlatform.Realization.General;
using Autodesk.Revit.DB;

namespace Galmeria.RPlatform.Realization.Analysis
{
	internal sealed class RevitSpatialFieldManager : RevitElement, ISpatialFieldManager
	{
		private Autodesk.Revit.DB.Analysis.SpatialFieldManager RevitManager { get; }

		public RevitSpatialFieldManager(Autodesk.Revit.DB.Analysis.SpatialFieldManager revitManager,
			SpatialFieldPrimitiveManager primitiveManager) : base(revitManager)
		{
			Guard.ThrowIf.Argument.IsNull(revitManager, nameof(revitManager));
			Guard.ThrowIf.Argument.IsNull(primitiveManager, nameof(primitiveManager));
			RevitManager = revitManager;
			PrimitiveManager = primitiveManager;
		}

		public ISpatialFieldPrimitiveManager PrimitiveManager { get; }

		public int AddSpatialFieldPrimitive()
		{
			return RevitManager.AddSpatialFieldPrimitive();
		}

		public int AddSpatialFieldPrimitive(IFace face)
		{
			Guard.ThrowIf.Argument.IsNull(face, nameof(face));
			// The face must be the platform's Geometry.Face wrapper, or the cast throws. The
			// identity transform keeps the primitive on the face where the face sits in the model.
			return RevitManager.AddSpatialFieldPrimitive(((Geometry.Face) face).RevitFace, Autodesk.Revit.DB.Transform.Identity);
		}

		public void RemoveSpatialFieldPrimitive(int primitiveIndex)
		{
			RevitManager.RemoveSpatialFieldPrimitive(primitiveIndex);
		}

		public int RegisterResult(string name, string description, string unitName)
		{
			Guard.ThrowIf.Argument.IsNullOrEmpty(name, nameof(name));
			Guard.ThrowIf.Argument.IsNull(description, nameof(description));
			Guard.ThrowIf.Argument.IsNullOrEmpty(unitName, nameof(unitName));
			// A name not yet in use gets a new schema with a single unit whose multiplier is 1, so
			// values are shown unscaled.
			if (RevitManager.IsResultSchemaNameUnique(name, -1))
			{
				var analysisSchema = new Autodesk.Revit.DB.Analysis.AnalysisResultSchema(name, description);
				analysisSchema.SetUnits(new List<string> {unitName}, new List<double> {1});
				return RevitManager.RegisterResult(analysisSchema);
			}

			// A taken name means the schema already exists. Its index is found by exact,
			// case-sensitive name comparison and returned, so registering the same name twice
			// gives the same index.
			foreach (var id in RevitManager.GetRegisteredResults())
			{
				if (RevitManager.GetResultSchema(id).Name.Equals(name))
				{
					return id;
				}
			}

			// Reached only when Revit reports the name as not unique, yet no registered schema
			// carries that name.
			throw new System.ArgumentException();
		}

		public void UpdateSpatialFieldPrimitive(int primitiveIndex, List<ValuePoint> valuePoints, int resultIndex,
			IFace face)
		{
			Guard.ThrowIf.Argument.IsNull(valuePoints, nameof(valuePoints));
			var points = new List<UV>();
			var values = new List<Autodesk.Revit.DB.Analysis.ValueAtPoint>();

			foreach (var point in valuePoints)
			{
				// Each position is projected onto the face to get UV coordinates. A null
				// projection means the point cannot be placed, so it is skipped in both lists, and
				// points and values stay paired by index.
				var intersectionResult = ((Geometry.Face) face).RevitFace.Project(point.Position.ToXyz());
				if (intersectionResult is null)
				{
					continue;
				}

				points.Add(intersectionResult.UVPoint);
				values.Add(new Autodesk.Revit.DB.Analysis.ValueAtPoint(new List<double> {point.Value}));
			}

			// If every point was skipped, both lists handed to Revit are empty.
			var fieldValues = new Autodesk.Revit.DB.Analysis.FieldValues(values.ToList());
			var domainPoints = new Autodesk.Revit.DB.Analysis.FieldDomainPointsByUV(points);
			RevitManager.UpdateSpatialFieldPrimitive(primitiveIndex, domainPoints, fieldValues, resultIndex);
		}

		public void UpdateSpatialFieldPrimitivePoints(int primitiveIndex, List<ValuePoint> valuePoints, int resultIndex)
		{
			Guard.ThrowIf.Argument.IsNull(valuePoints, nameof(valuePoints));

			var points = new List<XYZ>();
			var values = new List<Autodesk.Revit.DB.Analysis.ValueAtPoint>();
			// Points are written into primitives this method adds itself, starting with this one.
			var primitiveIndexCurrent = AddSpatialFieldPrimitive();
			var count = valuePoints.Count;

			// i counts from 1 so that i % 1000 is zero right after each full batch. For example,
			// 2500 points give batches of 1000, 1000 and 500 in three primitives. Exactly 2000
			// points give two full batches and an empty final one.
			for (var i = 1; i <= count; i++)
			{
				points.Add(valuePoints[i - 1].Position.ToXyz());
				values.Add(new Autodesk.Revit.DB.Analysis.ValueAtPoint(new List<double> {valuePoints[i - 1].Value}));

				if (i % 1000 == 0)
				{
					var valuesSegment = new Autodesk.Revit.DB.Analysis.FieldValues(values);
					var domainPointsSegment = new Autodesk.Revit.DB.Analysis.FieldDomainPointsByXYZ(points);
					RevitManager.UpdateSpatialFieldPrimitive(primitiveIndexCurrent, domainPointsSegment, valuesSegment,
						resultIndex);
					// Clearing the lists and adding a new primitive starts the next batch in its
					// own primitive, so the values just written are not replaced.
					points.Clear();
					values.Clear();
					primitiveIndexCurrent = AddSpatialFieldPrimitive();
				}
			}

			// The remainder, possibly empty, goes into the primitive added last.
			var valuesFinal = new Autodesk.Revit.DB.Analysis.FieldValues(values);
			var domainPointsFinal = new Autodesk.Revit.DB.Analysis.FieldDomainPointsByXYZ(points);
			RevitManager.UpdateSpatialFieldPrimitive(primitiveIndexCurrent, domainPointsFinal, valuesFinal, resultIndex);
		}
	}
}
