/*
 * Holds the lighting calculation results for one area and turns its grid of illuminance samples
 * into isolines. Most properties read and write fields of Area.LumRoomData, and the attributed
 * ...Prop members expose rounded or forwarded values to a property grid. Assigning ResultPoints
 * recomputes EMax, EMin and EAverage. FillIsolines drives drawing: it optionally classifies border
 * samples, then for each selected legend level calls GetIsoLines. GetIsoLines finds crossing
 * points with GetIsoLinePoints, chains them greedily, bridges and merges fragments through
 * ConnectLines, and appends the result to Isolines.
 */
namespace Galmeria.Electrica
{
    using Galmeria.Acad;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using Galmeria.Reflection;
    using Galmeria.SCS;
    using Galmeria.SCS.RoomServices;
    using System.Linq;
    
	public class LpmResultData
    {
        #region fields
        public ILpmArea Area { get; set; }
        /// <summary>
        /// Static, so one service is shared by every instance; FillIsolines reads its selected
        /// legend levels and SelectIsoLinesProp calls it, so it must be set before either runs.
        /// </summary>
        public static ILegendColorService LegendColorService { get; set; }
        public List<Isoline> Isolines
        {
            get
            {
                return _isolines;
            }
        }
        /// <summary>
        /// Accumulates isolines across GetIsoLines calls; FillIsolines clears it first and
        /// afterwards prunes lines of two points or fewer.
        /// </summary>
        private List<Isoline> _isolines = new List<Isoline>();
        /// <summary>
        /// Grid lookup for FillIzolineContourPoints: a neighbour counts as present only if its key
        /// exists and maps to true, so keys must use the same Math.Ceiling-rounded coordinates that
        /// method probes.
        /// </summary>
        private Dictionary<Point, bool> _points = new Dictionary<Point, bool>();
        #endregion

        /// <summary>
        /// Every stored result and setting below goes through this object, so Area must be set
        /// before any of them is read or written.
        /// </summary>
        private ScsLumRoomData LumRoomData
        { 
            get { return Area.LumRoomData; }
        }

        [PropertyOrder(435)]
        [Property(Text = "Нормируемая освещенность, лк", ReadOnly = true, Category = "1. Результаты расчета")]
        public double ReqLuxPm
        {
            // Rounded to a whole number for display, e.g. 299.6 is shown as 300.
            get { return Math.Round(LumRoomData.ReqLuxPm); }
        }

        /// <summary>
        /// Raw value kept in LumRoomData and written by CalculateResults; EMaxProp shows it rounded
        /// to two decimals, and EMin and EAverage follow the same pattern.
        /// </summary>
        public double EMax
        {
            get { return LumRoomData.LpmEMax; }
            set { LumRoomData.LpmEMax = value; }
        }

        [PropertyOrder(440)]
        [Property(Text = "Максимальная освещенность Emax, лк", ReadOnly = true, Category = "1. Результаты расчета")]
        public double EMaxProp
        {
            get { return Math.Round(EMax, 2); }
        }

        public double EMin
        {
            get { return LumRoomData.LpmEMin; }
            set { LumRoomData.LpmEMin = value; }
        }

        [Property(Text = "Минимальная освещенность Emin, лк", ReadOnly = true, Category = "1. Результаты расчета")]
        [PropertyOrder(450)]
        public double EMinProp 
        {
            get { return Math.Round(EMin, 2); }
        }

        public double EAverage
        {
            get { return LumRoomData.LpmEAverage; }
            set { LumRoomData.LpmEAverage = value; }
        }

        [PropertyOrder(460)]
        [Property(Text = "Средняя освещенность Eср, лк", ReadOnly = true, Category = "1. Результаты расчета")]
        public double EAverageProp
        {
            get { return Math.Round(EAverage, 2); }
        }

        /// <summary>
        /// Only read here; CalculateResults does not update it, so it shows whatever LumRoomData
        /// already holds.
        /// </summary>
        public double EavgToEmin { 
            get{ return LumRoomData.LpmEavgToEmin; } 
        }

        [Property(Text = "Неравномерность освещенности Еср/Еmin, о.е.", ReadOnly = true, Category = "1. Результаты расчета")]
        [PropertyOrder(470)]
        public double EavgToEminProp
        {
            get { return Math.Round(EavgToEmin, 2); }
        }

        [Property(Text = "Количество светильников", ReadOnly = true, Category = "1. Результаты расчета")]
        public int LightningsCount { get; set; }

        public string Lightings
        {
            get { return LumRoomData.Lightnings; }
            set { LumRoomData.Lightnings = value; }
        }

        /// <summary>
        /// событие происходит, когда изменяются изолинии
        /// </summary>
        public event EventHandler IsolinesChanged;

        public event EventHandler CalculateModeChanged;

        /// <summary>
        /// The handler is copied to a local so that an unsubscribe between the null check and the
        /// call cannot leave a null delegate to invoke; OnIsolinesChanged uses the same pattern.
        /// </summary>
        public void OnCalculateModeChanged(EventArgs e)
        {
            var handler = this.CalculateModeChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public void OnIsolinesChanged(EventArgs e)
        {
            var handler = this.IsolinesChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Setting the extra isoline levels raises IsolinesChanged so listeners can redraw;
        /// Interpolate and IsolineDrawMode do the same, while DrawIsolinesToContour raises nothing.
        /// </summary>
        public IlluminationRootItem IsoLines
        {
            get { return LumRoomData.LpmIsoLines; }
            set
            {
                LumRoomData.LpmIsoLines = value;
                OnIsolinesChanged(EventArgs.Empty);
            } 
        }
        /// <summary>
        /// Forwards to IsoLines, so an edit made in the property grid also raises IsolinesChanged.
        /// </summary>
        [Property(Text = "Дополнительные изолинии", EditorType = typeof(Design.SelectObjectEditor), Category = "2. Настройки отображения")]
        [PropertyOrder(500)]
        public IlluminationRootItem IsoLinesProp
        {
            get { return IsoLines; }
            set { IsoLines = value; }
        }

        public bool Interpolate
        {
            get { return LumRoomData.LpmInterpolate; }
            set 
            { 
                LumRoomData.LpmInterpolate = value;
                OnIsolinesChanged(EventArgs.Empty);
            }
        }

        [Property(Text = "Интерполировать", Category = "2. Настройки отображения")]
        public bool InterpolateProp
        {
            get { return Interpolate; }
            set { Interpolate = value; }
        }

        public IsolineDrawMode IsolineDrawMode
        {
            get { return LumRoomData.LpmIsolineDrawMode; }
            set 
            {
                LumRoomData.LpmIsolineDrawMode = value;
                OnIsolinesChanged(EventArgs.Empty); 
            }
        }

        [Property(Text = "Режим отображения", Category = "2. Настройки отображения")]
        public IsolineDrawMode IsolineDrawModeProp
        {
            get { return IsolineDrawMode; }
            set { IsolineDrawMode = value; }
        }

        [Property(Text = "Чертить изолинии по контуру", Category = "2. Настройки отображения")]
        [PropertyOrder(490)]
        public bool DrawIsolinesToContour
        {
            get { return LumRoomData.LpmDrawIsolinesToContour; }
            set { LumRoomData.LpmDrawIsolinesToContour = value; }
        }

        /// <summary>
        /// Lets the legend service pick isolines starting from the current set and returns its
        /// choice; nothing is stored here, the caller has to assign the result.
        /// </summary>
        public IlluminationRootItem SelectIsoLinesProp()
        {
            return LegendColorService.SelectIsolines(LumRoomData.LpmIsoLines);
        }

        [PropertyOrder(420)]
        [Property(Text = "Учитывать отраженный свет", Category = "2. Настройки отображения")]
        public bool CalculateReflectionProp
        {
            get { return LumRoomData.LpmCalculateReflectionsPrp; }
            set { LumRoomData.LpmCalculateReflectionsPrp = value; }
        }

        [PropertyOrder(410)]
        [Property(Text = "Точность разбиения расчетной поверхности", Category = "2. Настройки отображения")]
        public int MaxPnt
        {
            get { return LumRoomData.LpmDotFieldMaxPnts; }
            set { LumRoomData.LpmDotFieldMaxPnts = value; }
        }

        /// <summary>
        /// Assigning a list recomputes EMax, EMin and EAverage at once; changing the list's
        /// contents afterwards does not.
        /// </summary>
        public List<AmplitudePoint> ResultPoints 
        { 
            get { return _resultPoints; }
            set 
            {
                _resultPoints = value;
                CalculateResults();
            }
        }
        private List<AmplitudePoint> _resultPoints = null;
        
        public Dictionary<Point, bool> Points
        {
            get { return _points; }
            set { _points = value; }
        }
        /// <summary>
        /// пересчет Emax, Emin, Eav
        /// </summary>
        public void CalculateResults()
        {
            // One pass finds max, min and sum, and an empty list zeroes all three. Example:
            // amplitudes 100, 300 and 200 give EMax 300, EMin 100 and EAverage 600 / 3 = 200.
            if (ResultPoints.Count == 0)
            {
                EMax = 0;
                EMin = 0;
                EAverage = 0;
                return;
            }

            // Seeding max and min from the first sample rather than from zero keeps EMin correct
            // when every amplitude is positive.
            EMax = ResultPoints[0].Amplitude;
            EMin = ResultPoints[0].Amplitude;
            EAverage = 0;

            foreach (AmplitudePoint pnt in ResultPoints)
            {
                if (EMax < pnt.Amplitude) { EMax = pnt.Amplitude; }
                if (EMin > pnt.Amplitude) { EMin = pnt.Amplitude; }
                EAverage += pnt.Amplitude;
            }
            EAverage /= ResultPoints.Count;
        }

        #region border fields
        /// <summary>
        /// Border samples per side, filled by FillIzolineContourPoints; GetIsoLinePoints reads them
        /// when DrawIsolinesToContour is on, so they must be filled before it runs, as FillIsolines
        /// does.
        /// </summary>
        private List<AmplitudePoint> _borderXLeftPoints;
        private List<AmplitudePoint> _borderXRightPoints;
        private List<AmplitudePoint> _borderYTopPoints;
        private List<AmplitudePoint> _borderYBotPoints;
        #endregion

        #region methods

        #region чертить изолинии с контурными точками

        /// <summary>
        /// Returns every point where the sample field crosses the given amplitude. Runs of
        /// consecutive samples with equal X are treated as a column and give vertical crossings;
        /// samples sharing a Y, in sequence order, give horizontal crossings.
        /// </summary>
        public List<Point> GetIsoLinePoints(double amplitude, IDotFieldSettings settings)
        {

            List<Point> points = new List<Point>();
            Dictionary<double, List<AmplitudePoint>> sortedIsoLines =
                new Dictionary<double, List<AmplitudePoint>>();

            // dots - список точек, составляющий исходный массив
            // дополняются контурными точками

            #region проработка контуров

            int dotCount = 0;
            // A copy, so the sentinel points inserted below never reach ResultPoints.
            List<AmplitudePoint> dots = new List<AmplitudePoint>();

            foreach (var pnt in ResultPoints)
            {
                dots.Add(pnt);
            }

            // Sentinels carry amplitude -1, below any non-negative target, so pairing one with a
            // real sample above the target yields a crossing placed at the later element's
            // coordinate instead of an interpolated one; this pulls isolines out to the area's
            // contour.
            if (DrawIsolinesToContour)
            {
                #region верхняя горизонталь
                // Duplicates the first and last samples as sentinels at both ends of the sequence.
                dots.Insert(0, new AmplitudePoint(dots[0].Point, -1));
                #endregion
                #region нижняя горизонталь
                dots.Add(new AmplitudePoint(dots[dots.Count - 1].Point, -1));
                #endregion

                #region боковые вертикали
                
                // Each border sample gets a sentinel one unit off it, inserted just before or
                // after it so the two are adjacent; the extra i++ steps over the pair so the
                // inserted element is not examined again, while dots.Count grows as the loop runs.
                for (int i = 0; i < dots.Count; i++)
                {
                    var pnt = dots[i];
                    if (_borderXRightPoints.Contains(pnt))
                    {
                        dots.Insert(i + 1, new AmplitudePoint(
                            new Point3d(pnt.Point.X - 1, pnt.Point.Y, 0), -1));
                        i++;
                    }
                    else if (_borderXLeftPoints.Contains(pnt))
                    {
                        dots.Insert(i, new AmplitudePoint(
                            new Point3d(pnt.Point.X - 1, pnt.Point.Y, 0), -1));
                        i++;
                    }
                    else if (_borderYTopPoints.Contains(pnt))
                    {
                        dots.Insert(i, new AmplitudePoint(
                            new Point3d(pnt.Point.X, pnt.Point.Y + 1, 0), -1));
                        i++;
                    }
                    else if (_borderYBotPoints.Contains(pnt))
                    {
                        dots.Insert(i + 1, new AmplitudePoint(
                            new Point3d(pnt.Point.X, pnt.Point.Y - 1, 0), -1));
                        i++;
                    }
                }

                #endregion
            }
            #endregion

            // The first dot only seeds lastX and acts as the previous sample of the second; the
            // loop starts at 1 because each step looks back one element.
            double lastX = dots[0].Point.X;

            #region группируем точки по горизонтам
            for (int i = 1; i < dots.Count; i++)
            {
                AmplitudePoint pointadd = dots[i];

                // Rows are keyed by exact Y value, and each row keeps its samples in sequence
                // order for the horizontal pass.
                if (!sortedIsoLines.ContainsKey(pointadd.Point.Y))
                {
                    sortedIsoLines[pointadd.Point.Y] = new List<AmplitudePoint>();
                }
                sortedIsoLines[pointadd.Point.Y].Add(pointadd);
                // A new X starts a new column, so no vertical crossing is taken across a column
                // break.
                if (pointadd.Point.X != lastX)
                {
                    lastX = pointadd.Point.X;
                    dotCount = 0;
                }
                else
                {
                    var prevPoint = dots[i - 1];
                    // Only neighbours at most one step apart, rounded up, count, so gaps in the
                    // grid produce no crossings.
                    if (Math.Abs(prevPoint.Point.Y - pointadd.Point.Y) <= Math.Ceiling(settings.StepY))
                    {
                        // A strict crossing: a sample exactly equal to the target on either side
                        // produces no point.
                        if ((prevPoint.Amplitude > amplitude && pointadd.Amplitude < amplitude) ||
                            (prevPoint.Amplitude < amplitude && pointadd.Amplitude > amplitude))
                        {
                            double resultY;
                            // With a sentinel in the pair, interpolating would use its fake -1
                            // value, so the crossing is placed at the current element instead.
                            if (Math.Min(pointadd.Amplitude, prevPoint.Amplitude) == -1)
                            {
                                resultY = pointadd.Point.Y;
                            }
                            else
                            {
                                // Linear interpolation along one step. Example: previous Y 10 at
                                // 100 lx, current 300 lx, target 200, StepY 2 gives 10 + (100 /
                                // 200) * 2 = 11.
                                resultY = prevPoint.Point.Y + (amplitude - prevPoint.Amplitude) /
                                (pointadd.Amplitude - prevPoint.Amplitude) * settings.StepY;
                            }
                            
                            points.Add(new Point(lastX, resultY));
                        }
                    }
                    dotCount++;
                }
            }
            #endregion

            #region заполняем вертикали
            
            // Same crossing test along each row, interpolating X with StepX.
            foreach (KeyValuePair<double, List<AmplitudePoint>> kvp in sortedIsoLines)
            {
                for (int i = 1; i < kvp.Value.Count; i++)
                {
                    AmplitudePoint current = kvp.Value[i], last = kvp.Value[i - 1];
                    if ((last.Amplitude > amplitude && current.Amplitude < amplitude) ||
                        (last.Amplitude < amplitude && current.Amplitude > amplitude))
                    {
                        if (Math.Abs(last.Point.X - current.Point.X) <= Math.Ceiling(settings.StepX))
                        {
                            double resultX;
                            // As in the vertical pass, a sentinel in the pair places the crossing
                            // at the current element.
                            if (Math.Min(current.Amplitude, last.Amplitude) == -1)
                            {
                                resultX = current.Point.X;
                            }
                            else
                            {
                                resultX = last.Point.X + (amplitude - last.Amplitude) /
                                     (current.Amplitude - last.Amplitude) * settings.StepX;
                            }
                            points.Add(new Point(resultX, current.Point.Y));
                        }
                    }
                }
            }
            #endregion

            return points;
        }
        #endregion
        
        /// <summary>
        /// Joins isolines whose ends meet and returns true if any merge happened; GetIsoLines
        /// repeats its bridging pass while this returns true.
        /// </summary>
        private bool ConnectLines(List<Isoline> isos)
        {
            bool res = false;
            bool restart = true;

            // After each merge the scan restarts from the beginning because isos has changed.
            while (restart)
            {
                restart = false;

                for (int i = 0; i < isos.Count; i++)
                {
                    if (restart)
                    {
                        break;
                    }

                    Isoline first = isos[i];
                    for (int j = 0; j < isos.Count; j++)
                    {
                        Isoline second = isos[j];
                        if (first != second)
                        {
                            // When one line contains the other, one is dropped: second if first is
                            // longer, otherwise first; this removal alone neither restarts the
                            // scan nor sets the result.
                            if (Isoline.IsolineContains(first, second))
                            {
                                isos.Remove(first.Length > second.Length ? second : first);
                            }
                            else if (first[0] == second[0])
                            {
                                first.Reverse();

                                first.Merge(second);
                                isos.Remove(second);

                                restart = true;
                                res = true;
                            }
                            else if (first[first.Length - 1] == second[0])
                            {
                                first.Merge(second);
                                isos.Remove(second);

                                restart = true;
                                res = true;
                            }
                            else if (first[first.Length - 1] == second[second.Length - 1])
                            {
                                second.Reverse();

                                first.Merge(second);
                                isos.Remove(second);

                                restart = true;
                                res = true;
                            }
                            else if (first[0] == second[second.Length - 1])
                            {
                                first.Reverse();

                                second.Reverse();

                                first.Merge(second);
                                isos.Remove(second);

                                restart = true;
                                res = true;
                            }
                        }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// cписок изолиний
        /// </summary>
        /// <param name="illuminationItem">ближайший исходный горизонт</param>
        public List<Isoline> GetIsoLines(IlluminationItem illuminationItem, IDotFieldSettings settings)
        {
            // Chains the crossing points for one legend level into isolines: greedy
            // nearest-neighbour chaining, bridging of close loose ends, merging through
            // ConnectLines, and closing of nearly closed lines.
            List<Isoline> isoLines = new List<Isoline>();
           
            List<Point> points =
            GetIsoLinePoints(illuminationItem.Illumination, settings);

            // при создании новой изолинии создавать узловую точку
            Isoline iso = new Isoline(illuminationItem.Illumination,
                illuminationItem.IlluminationColor);
            // Starts with one empty line that the first chained points go into; empty lines are
            // removed later.
            isoLines.Add(iso);

            #region добавление точек изолинии

            // With no crossings the method returns a list holding only this empty line and adds
            // nothing to Isolines.
            if (points.Count == 0)
            {
                return isoLines;
            }

            // для первой изолинии берем первую попавшуюся точку
            Point lastPoint = points[0];
           
            Point point = points[0];
            int cnt = 0;
            // Each pass removes one point from points, so the loop ends once every point has been
            // placed.
            while (points.Count > 0)
            {
                bool nearPointFound = false;

                // замыкаем изолинии
                List<Point> pointsToClosure = new List<Point>();
                // Collects every remaining point near the chain's end; point ends up as the last
                // element scanned, which seeds a new line when nothing is near.
                for (int i = 0; i < points.Count; i++)
                {
                    Point pointAdd = points[i];
                    if (Isoline.IsNear(pointAdd, lastPoint, settings))
                    {
                        pointsToClosure.Add(pointAdd);
                        nearPointFound = true;
                    }
                    point = pointAdd;
                }

                // No neighbour means the chain is broken, so the last remaining point starts a new
                // isoline and becomes the new chain end.
                if (!nearPointFound)
                {
                    lastPoint = point;
                    points.Remove(point);
                    cnt++;
                    //создание новой узловой точки
                    iso = new Isoline(illuminationItem.Illumination,
                        illuminationItem.IlluminationColor);
                    isoLines.Add(iso);
                    iso.AddPoint(point);

                    continue;
                }

                // Among the near points, the one closest to the chain end is appended, extending
                // the current line one point at a time.
                Point minDistPoint = pointsToClosure[0];
                double distance = (minDistPoint - lastPoint).Length;

                foreach (Point pnt in pointsToClosure)
                {
                    if ((pnt - lastPoint).Length < distance)
                    {
                        distance = (pnt - lastPoint).Length;
                        minDistPoint = pnt;
                    }
                }

                points.Remove(minDistPoint);
                iso.AddPoint(minDistPoint);
                lastPoint = minDistPoint;
            }

            #endregion

            #region добавление отдельных точек и замыкание изолиний
            // i-- keeps the index on the element that slid into the removed slot.
            for (int i = 0; i < isoLines.Count; i++)
            {
                Isoline isol = isoLines[i];
                if (isol.Length == 0)
                {
                    isoLines.Remove(isol);
                    i--;
                }
            }

            List<Point> bezierPoints;
            Isoline isoLine;

            // Gathers both ends of every line and pairs each end with its closest other end at a
            // nonzero distance; within 1.5 cell diagonals a two-point bridge line is added.
            // ConnectLines then merges bridges into the lines they touch, and the pass repeats
            // while merges occur.
            do
            {
                bezierPoints = new List<Point>();
                foreach (Isoline isol in isoLines)
                {
                    bezierPoints.Add(isol[0]);
                    bezierPoints.Add(isol[isol.Length - 1]);
                }
                for (int i = 0; i < bezierPoints.Count; i++)
                {
                    Point current = bezierPoints[i];
                    Point closest = bezierPoints[0];
                    double closestDistance = (closest - current).Length;

                    foreach (Point p in bezierPoints)
                    {

                        double dist = (p - current).Length;

                        if (dist != 0 && dist < closestDistance)
                        {
                            closest = p;
                            closestDistance = dist;
                        }
                    }

                    if (closest != current)
                    {
                        // The limit is 1.5 times the grid cell diagonal; e.g. StepX 3 and StepY 4
                        // give a diagonal of 5 and a limit of 7.5.
                        if (closestDistance <= 1.5 * 
                            new Vector(settings.StepX, settings.StepY).Length)
                        {
                            // Both ends are removed so neither is bridged again in this pass.
                            bezierPoints.Remove(closest);
                            bezierPoints.Remove(current);
                            isoLine = new Isoline(illuminationItem.Illumination,
                                illuminationItem.IlluminationColor);
                            isoLine.AddPoint(closest);
                            isoLine.AddPoint(current);
                            isoLines.Add(isoLine);
                        }
                    }
                }
            } while (ConnectLines(isoLines));

            // A line whose ends lie within the same 1.5-diagonal limit is closed by repeating its
            // first point at the end.
            foreach (Isoline isol in isoLines)
            {

                if ((isol[0] - isol[isol.Length - 1]).Length
                    < 1.5 * new Vector(settings.StepX, settings.StepY).Length)
                {
                    isol.AddPoint(isol[0]);
                }
            }
            #endregion

            _isolines.AddRange(isoLines);

            return isoLines;
        }

        /// <summary>
        /// распределение граничных точек расчетной поверхности по контурам
        /// </summary>
        public void FillIzolineContourPoints(IDotFieldSettings settings)
        {
            // Probes each sample's four grid neighbours in Points; a side is open when the
            // neighbour is missing or false. Only the first open side in the order +X, -X, -Y, +Y
            // is recorded, so a sample lands in at most one list. Example: sample (10, 20) with
            // StepX and StepY 5 probes (15, 20), (5, 20), (10, 15) and (10, 25).
            if (DrawIsolinesToContour)
            {
                List<AmplitudePoint> plusXPoints = new List<AmplitudePoint>();
                List<AmplitudePoint> minusXPoints = new List<AmplitudePoint>();
                List<AmplitudePoint> plusYPoints = new List<AmplitudePoint>();
                List<AmplitudePoint> minusYPoints = new List<AmplitudePoint>();
                foreach (AmplitudePoint pointadd in ResultPoints)
                {
                    bool plusX = true, minusX = true, plusY = true, minusY = true;
                    Point minusXPnt = new Point(Math.Ceiling(pointadd.Point.X -
                        settings.StepX), Math.Ceiling(pointadd.Point.Y));
                    if (Points.ContainsKey(minusXPnt) &&
                        Points[minusXPnt])
                    {
                        minusX = false;
                    }
                    Point plusXPnt = new Point(Math.Ceiling(pointadd.Point.X +
                        settings.StepX), Math.Ceiling(pointadd.Point.Y));
                    if (Points.ContainsKey(plusXPnt) &&
                        Points[plusXPnt])
                    {
                        plusX = false;
                    }
                    Point minusYPnt = new Point(Math.Ceiling(pointadd.Point.X),
                        Math.Ceiling(pointadd.Point.Y - settings.StepY));
                    if (Points.ContainsKey(minusYPnt) &&
                        Points[minusYPnt])
                    {
                        minusY = false;
                    }
                    Point plusYPnt = new Point(Math.Ceiling(pointadd.Point.X), 
                        Math.Ceiling(pointadd.Point.Y + settings.StepY));
                    if (Points.ContainsKey(plusYPnt) &&
                        Points[plusYPnt])
                    {
                        plusY = false;
                    }
                    if (plusX)
                    {
                        plusXPoints.Add(pointadd);
                    }
                    else if (minusX)
                    {
                        minusXPoints.Add(pointadd);
                    }
                    else if (minusY)
                    {
                        minusYPoints.Add(pointadd);
                    }
                    else if (plusY)
                    {
                        plusYPoints.Add(pointadd);
                    }
                }
                // The -Y samples go to the bottom list and the +Y samples to the top list.
                _borderXLeftPoints = minusXPoints;
                _borderXRightPoints = plusXPoints;
                _borderYTopPoints = plusYPoints;
                _borderYBotPoints = minusYPoints;
            }
        }
        public void FillIsolines(IDotFieldSettings settings)
        {
            // Clearing first keeps lines from an earlier run out, since GetIsoLines only appends.
            _isolines.Clear();

            // Border lists must be filled before GetIsoLines, whose point search reads them when
            // contour drawing is on.
            if (DrawIsolinesToContour)
            {
                FillIzolineContourPoints(settings);
            }

            foreach (IlluminationItem illuminationItem in LegendColorService.SelectedIlluminationRootItem.Children)
            {
                GetIsoLines(illuminationItem, settings);
            }

            // Drops lines of two points or fewer, including bridge lines that were never merged;
            // i-- keeps the index on the element that moved into the removed slot.
            for (int i = 0; i < Isolines.Count; i++)
            {
                Isoline iso = Isolines[i];
                if (iso.Length <= 2)
                {
                    Isolines.Remove(iso);
                    i--;
                }
            }

        }
        #endregion
    }
}
