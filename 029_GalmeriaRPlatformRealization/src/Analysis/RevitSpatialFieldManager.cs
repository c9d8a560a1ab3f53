/*
 * Adapts a Revit SpatialFieldManager, which holds analysis results displayed in a view, to
 * ISpatialFieldManager. The usual order is to call RegisterResult to get a result index, add
 * primitives to get primitive indices, and then push values by primitive and result index.
 * UpdateSpatialFieldPrimitive projects points onto a face and sends UV coordinates.
 * UpdateSpatialFieldPrimitivePoints creates its own face-less primitives and sends XYZ points in
 * batches. PrimitiveManager comes from RevitSpatialFieldManagerFactory and is shared by every
 * wrapper of the same Revit manager.
 */
using Autodesk.Revit.DB.Analysis;
using System;
using System.Collections.Generic;
using System.Linq;
using Guard;

using Galmeria.RBim.RPlatform.Analysis;
using Galmeria.RBim.RPlatform.General;
using Galmeria.RBim.RPlatform.Geometry;
using Galmeria.RPlatform.Realization.Extensions;
using Galmeria.RPlatform.Realization.General;
using Galmeria.RPlatform.Realization.Geometry;
using RevitElement = Galmeria.RPlatform.Realization.General.RevitElement;
using RevitView = Galmeria.RPlatform.Realization.General.RevitView;
using SpatialFieldManager = Autodesk.Revit.DB.Analysis.SpatialFieldManager;
using UV = Autodesk.Revit.DB.UV;
using XYZ = Autodesk.Revit.DB.XYZ;

namespace Galmeria.RPlatform.Realization.Analysis
{
    /// <summary>
    /// Manager of spatial fields.
    /// </summary>
    internal sealed class RevitSpatialFieldManager : RevitElement, ISpatialFieldManager
    {
        private SpatialFieldManager RevitManager { get; }

        public RevitSpatialFieldManager(
            SpatialFieldManager revitManager
            , SpatialFieldPrimitiveManager primitiveManager)
            : base(revitManager)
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
            // The face must be this layer's Face class, otherwise the cast throws. The identity
            // transform places the primitive exactly on the face's own geometry.
            return RevitManager.AddSpatialFieldPrimitive(
                ((Realization.Geometry.Face) face).RevitFace, Autodesk.Revit.DB.Transform.Identity);
        }

        public void RemoveSpatialFieldPrimitive(int primitiveIndex)
        {
            RevitManager.RemoveSpatialFieldPrimitive(primitiveIndex);
        }

        /// <summary>
        /// Регистрация результата для отображения в условиях заливки области полученными результатами
        /// </summary>
        /// <param name="name">Отображаемое имя результата</param>
        /// <param name="description">Описание результата</param>
        /// <param name="unitName">Единица измерения результата</param>
        /// <returns>Возвращает индекс зарегистрированного результата.</returns>
        public int RegisterResult(string name, string description, string unitName)
        {
            Guard.ThrowIf.Argument.IsNullOrEmpty(name, nameof(name));
            Guard.ThrowIf.Argument.IsNull(description, nameof(description));
            Guard.ThrowIf.Argument.IsNullOrEmpty(unitName, nameof(unitName));

            // Passing -1 as the index to skip checks the name against every registered result
            // schema.
            if (RevitManager.IsResultSchemaNameUnique(name, -1))
            {
                var resultSchema = new AnalysisResultSchema(name, description);
                // A single unit with multiplier 1 displays values exactly as they are passed in.
                resultSchema.SetUnits(new List<string>() { unitName }, new List<double> { 1});
                return RevitManager.RegisterResult(resultSchema);
            }

            // If the name is already taken, the existing index is returned. A second call with
            // "Heat" therefore gets the first call's index, and its description and unit are
            // ignored.
            var registeredResults = RevitManager.GetRegisteredResults();
            foreach (var registeredResultIndex in registeredResults)
            {
                if (RevitManager.GetResultSchema(registeredResultIndex).Name.Equals(name))
                {
                    return registeredResultIndex;
                }
            }

            // This is reached only when the uniqueness check fails but no registered schema's Name
            // equals name exactly.
            throw new ArgumentException();
        }

        public void UpdateSpatialFieldPrimitive(int primitiveIndex, List<ValuePoint> valuePoints, int resultIndex, IFace face)
        {
            Guard.ThrowIf.Argument.IsNull(valuePoints, nameof(valuePoints));

            List<UV> uVPoints = new List<UV>();
            List<ValueAtPoint> valsAtPoints = new List<ValueAtPoint>();

            // A point whose projection onto the face returns null is skipped together with its
            // value. This keeps uVPoints and valsAtPoints aligned index by index.
            foreach (var valuePoint in valuePoints)
            {
                var res = ((Realization.Geometry.Face) face).RevitFace.Project(valuePoint.Position.ToXyz());
                if(res == null)
                    continue;
                uVPoints.Add(res.UVPoint);
                valsAtPoints.Add(new ValueAtPoint(new List<double> { valuePoint.Value }));
            }

            var fieldValues = 
                new FieldValues(valsAtPoints.ToList());
            var domainPoints = new FieldDomainPointsByUV(uVPoints);

            // UV domain points are read in the face's parameter space, so primitiveIndex should
            // come from AddSpatialFieldPrimitive(face) with the same face.
            RevitManager.UpdateSpatialFieldPrimitive(primitiveIndex, domainPoints, fieldValues, resultIndex);
        }

        public void UpdateSpatialFieldPrimitivePoints(int primitiveIndex, List<ValuePoint> valuePoints, int resultIndex)
        {
            Guard.ThrowIf.Argument.IsNull(valuePoints, nameof(valuePoints));

            List<XYZ> xyzPoints = new List<XYZ>();
            List<ValueAtPoint> valsAtPoints = new List<ValueAtPoint>();
            // XYZ domain points need a face-less primitive, so one is created here before any
            // point is sent.
            int ppIndex = AddSpatialFieldPrimitive();

            for (int numberOfPoint = 1; numberOfPoint <= valuePoints.Count; numberOfPoint++)
            {
                xyzPoints.Add(valuePoints[numberOfPoint - 1].Position.ToXyz());
                valsAtPoints.Add(new ValueAtPoint(new List<double> { valuePoints[numberOfPoint - 1].Value }));
                // Each 1000th point flushes the current batch, clears both lists and starts a
                // fresh primitive. For example, 2500 points end up in primitives holding 1000,
                // 1000 and 500 points.
                if (numberOfPoint % 1000 == 0)
                {
                    RevitManager.UpdateSpatialFieldPrimitive(
                        ppIndex,
                        new FieldDomainPointsByXYZ(xyzPoints),
                        new FieldValues(valsAtPoints),
                        resultIndex);
                    xyzPoints.Clear();
                    valsAtPoints.Clear();

                    ppIndex = AddSpatialFieldPrimitive();
                }
            }

            // This sends the final partial batch. When the count is 0 or a multiple of 1000, such
            // as 2000, the last primitive is updated with empty lists.
            var fieldValues = new FieldValues(valsAtPoints);
            var domainPoints = new FieldDomainPointsByXYZ(xyzPoints);
            RevitManager.UpdateSpatialFieldPrimitive(
                ppIndex,
                domainPoints,
                fieldValues,
                resultIndex);
        }
    }
}
