/*
 * Checks the geometry of traces in the current net and can repair it. Check walks each non-schema
 * trace segment by segment and records one error for the first zero-length segment or
 * near-reversing turn it finds. AutoRepair takes one such error, drops it from the list and then
 * either removes a single vertex or deletes a trace that has two or fewer vertices. Both methods
 * use the same piVal threshold.
 */
using System.Collections.Generic;
using Galmeria.Acad;

namespace Galmeria.CAE
{
    /// <summary>
    /// Поиск трасс, в которых присутствует поворот на 180', что в свою очередь является ошибкой для 
    /// импорта в ECAD системы
    /// </summary>
    public class CaeTrace180TurnCheck : CaeBaseCheck, IAutoRepairCheck
    {
        public CaeTrace180TurnCheck()
        {
            Text = "Геометрия трасс";
            _nameOfCheck = "Поиск трасс в которых присутствует поворот на 180' или сегменты 0-ой длины";
        }

        /// <summary>
        /// The angle between two opposite vectors is scaled by 175/180, so any turn sharper than
        /// 175 degrees, in whatever units angleToVector returns, counts as a reversal.
        /// </summary>
        readonly double piVal = Galmeria.Acad.ToolwareModule.AcadServices.MathService.angleToVector(new Point3d(1, 0, 0), new Point3d(-1, 0, 0)) * 175 / 180;

        /// <summary>
        /// Выполнение проверки
        /// </summary>
        protected override void Check()
        {
            if (_acadNet == null)
                return;
            foreach (var node in _acadNet.Nodes)
            {
                AcadTrace trace = node as AcadTrace;
                if (trace != null && !(trace is ISchemaObject))
                {
                    Point3d[] vertices = trace.GetVertices();
                    Point3d p0 = new Point3d();
                    Point3d p1 = new Point3d();
                    // Segments are differences of neighbouring vertices, and the first segment
                    // only seeds p0. For vertices (0,0,0),(1,0,0),(0,0,0), the second segment
                    // (-1,0,0) opposes (1,0,0), which raises an error.
                    for (int i = 1; i < vertices.Length; i++)
                    {
                        p1 = vertices[i] - vertices[i - 1];
                        if (p1.Length() <= Point3d.Tolerance)
                        {
                            CaeCheckErrorObj err = new CaeCheckErrorObj("Трасса имеет сегмент 0-й длины: " + node);
                            err.AddErrorObj(trace);
                            ErrorList.Add(err);
                            CountErrorObject++;
                            // Only the first defect found in a trace is reported.
                            break;
                        }
                        else
                        if (i == 1)
                            p0 = p1;
                        else
                        {
                            double angle = Galmeria.Acad.ToolwareModule.AcadServices.MathService.angleToVector(p0, p1);
                            if (angle > piVal)
                            {
                                CaeCheckErrorObj err = new CaeCheckErrorObj("Трасса имеет поворот близкий к 180': " + node);
                                err.AddErrorObj(trace);
                                ErrorList.Add(err);
                                CountErrorObject++;
                                break;
                            }
                            else
                                p0 = p1;
                        }
                    }
                    // Counted for every checked trace, including traces that produced an error.
                    CountSuccObject++;
                }
            }
        }

        public void AutoRepair(object errorObj)
        {
            CaeCheckErrorObj err = errorObj as CaeCheckErrorObj;
            ErrorList.Remove(err);
            if (err == null)
                return;
            err.IsNotRepaired = false;
            if (err.ErrorObject.Count == 0)
                return;
            AcadTrace trace = err.ErrorObject[0] as AcadTrace;
            if (trace == null)
                return;
            Point3d[] lPoints = trace.GetVertices();
            // A trace with a single segment has no vertex that could be dropped while keeping it,
            // so the whole trace is removed.
            if (lPoints.Length <= 2)
            {
                trace.Delete();
                return;
            }
            int i = 1;
            Point3d p0 = new Point3d(), p1 = new Point3d();
            
            // p0 starts as the first segment, so at i == 1 the first segment is compared with
            // itself.
            p0 = lPoints[i] - lPoints[i - 1];
            for (; i < lPoints.Length; i++)
            {
                p1 = lPoints[i] - lPoints[i - 1];
                if (p1.Length() <= Point3d.Tolerance)
                {
                    // Both ends of a zero-length segment coincide, so either can go; at i == 1
                    // vertex 1 is removed, which keeps the start vertex in place.
                    if (i == 1)
                        trace.RemoveVertex(i);
                    else
                        trace.RemoveVertex(i - 1);
                    break;
          
                }
                else
                {
                    double angle = Galmeria.Acad.ToolwareModule.AcadServices.MathService.angleToVector(p0, p1);
                    if (angle > piVal)
                    {
                        // The turning vertex is removed. For (0,0),(2,0),(1,0),(1,1), the reversal
                        // at i == 2 removes (2,0) and leaves (0,0),(1,0),(1,1). Only one vertex is
                        // removed per call.
                        trace.RemoveVertex(i - 1);
                        break;
                    }
                    else
                        p0 = p1;
                }
            }
        }
    }
}
