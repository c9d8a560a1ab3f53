using System.Windows.Forms;
using Galmeria.Acad;
using static Galmeria.Acad.ToolwareModule;
using Galmeria.Common.Nets;

namespace Galmeria.CAE
{
    /// <summary>
    /// Контроль лежат ли объекты трассы в одной плоскости
    /// </summary>
    public class CaeOnePlaneCheck : CaeBaseCheck
    {
        public CaeOnePlaneCheck()
        {
            Text = "Координаты объектов";
            _nameOfCheck = "Поиск объектов которые не лежат в одной плоскости";
        }

        /// <summary>
        /// Производит проверку и заполняет таблицу результатов
        /// </summary>
        protected override void Check()
        {
            // Without a net there is nothing to check, and no counts change.
            if (_acadNet == null)
                return;
            foreach (Galmeria.Common.Nets.INode node in _acadNet.Nodes)
            {
                // A node that is both a trace and a contour gets its contour check only if the
                // trace check passes; a node that is neither counts nothing.
                if (CheckTrace(node))
                    CheckRoomContour(node);
            }
        }

        private bool CheckRoomContour(Galmeria.Common.Nets.INode node)
        {
            var contour = node as IAreaContour;
            if (contour == null)
                return true;
            var points = contour.CurvePnts;
            // An empty point list throws here, since at least one vertex is assumed.
            double z = points[0].Z;
            foreach (Point3d point in points)
            {
                // A deviation larger than Point3d.Tolerance from the first point's Z fails the
                // check; only the first offending point is reported.
                if (System.Math.Abs(point.Z - z) > Point3d.Tolerance)
                {
                    // The cast assumes every IAreaContour is also an AcadObject; otherwise this
                    // line throws a null reference exception.
                    var err = new CaeCheckErrorObj("Помещение '" + (contour as AcadObject).TitleName + "' лежит не в одной плоскости");
                    err.AddErrorObj((contour as AcadObject));
                    ErrorList.Add(err);
                    CountErrorObject++;
                    return false;
                }
            }
            CountSuccObject++;
            return true;
        }

        private bool CheckTrace(Galmeria.Common.Nets.INode node)
        {
            var trace = node as AcadTrace;

            if (trace == null)
                return true;
            var points = trace.GetVertices();
            double z = points[0].Z;
            foreach (Point3d point in points)
            {
                if (System.Math.Abs(point.Z - z) > Point3d.Tolerance)
                {
                    var err = new CaeCheckErrorObj("Трасса лежит не в одной плоскости");
                    err.AddErrorObj(trace);
                    ErrorList.Add(err);
                    CountErrorObject++;
                    return false;
                }
            }
            CountSuccObject++;
            return true;
        }
    }
}
