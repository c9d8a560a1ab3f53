/*
 * Builds a star-shaped element: branches radiate from the element origin, each with its own angle,
 * length, width, height and radius, and each is joined to its neighbours by edge lines, fillet
 * arcs or swept solids. Generate is the single entry point: it resets per-pass state, sorts a copy
 * of the branches by angle and sends them to wireframe or solid drawing. The wireframe path first
 * draws every branch end in DrawAxis, which also fixes CenterHeight. It then walks adjacent pairs,
 * including last to first, and records joint points in BranchMinSide that the circle pass reads
 * afterwards. The editor-facing *Prop setters and branch item changes call Generate again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.Acad;
using Galmeria.Reflection;
using Galmeria.Utils.NetLib;
using static Galmeria.Acad.ToolwareModule;
using ReflectionModule = Galmeria.Reflection;

namespace Galmeria.ComplexElemLib
{
    public class CwElemStarBase : CwElem, IListWithOwnerOwner<Branch>
    {
        public const int version = 2;

        /// <summary>
        /// Holds one joint point per branch, the one nearest that branch's end, filled by
        /// CheckMinSide during a Generate pass; Generate empties it explicitly before each pass.
        /// </summary>
        readonly ClearableDelgate<Dictionary<Branch, Point3d>> _branchMinSide = new ClearableDelgate<Dictionary<Branch, Point3d>>(dictionary => dictionary.Value.Clear());
        /// <summary>
        /// Created empty here; the owned list is assigned in the public constructor, where this
        /// instance can be passed as its owner.
        /// </summary>
        readonly ClearableEmptyWithoutDefCtor<ListWithOwner<Branch, CwElemStarBase>> _branches = new ClearableEmptyWithoutDefCtor<ListWithOwner<Branch, CwElemStarBase>>(null);
        private bool _is3D;

        /// <summary>
        /// Same as the public constructor with isCircle false.
        /// </summary>
        protected CwElemStarBase(bool is3D)
            : this(is3D, false)
        {
        }
        public CwElemStarBase(bool is3D, bool isCircle)
        {
            CanBeSmothed = true;
            // Is3D is set first because its setter clears IsCircle when false; IsCircle is then
            // taken directly from the argument.
            Is3D = is3D;
            IsCircle = isCircle;
            // The list gets this element as owner; ItemChanged and List below are this class's
            // side of IListWithOwnerOwner.
            _branches.Value = new ListWithOwner<Branch, CwElemStarBase>(this);
        }

        /// <summary>
        /// Rebuilds all geometry from the current properties. The finally block makes EndUpdate run
        /// also on the empty-list early return or on an exception.
        /// </summary>
        public override void Generate()
        {
            try
            {
                BeginUpdate();
                // Must start empty: CheckMinSide only replaces an entry with a nearer point, so
                // entries left from an earlier pass would outlive changed geometry.
                BranchMinSide.Clear();
                Clear();
                // With no branches a placeholder square is drawn instead of any branch geometry.
                if (Branches.Count == 0)
                {
                    DrawEmptyStart();
                    return;
                }
                DrawBranches();
            }
            finally
            {
                EndUpdate();
            }
        }
        /// <summary>
        /// Largest branch Height, recomputed by DrawAxis on each wireframe pass; the joint code
        /// puts top and bottom corner edges at plus and minus half of it.
        /// </summary>
        public double CenterHeight { get; set; }

        /// <summary>
        /// Builds one swept solid per adjacent pair and merges them: n-1 consecutive pairs plus the
        /// closing first-last pair. With exactly two branches the closing pair is skipped because
        /// it is the same pair. Example, 4 branches: pairs (0,1), (1,2), (2,3), (0,3).
        /// </summary>
        protected virtual void DrawBranchesSolid(List<Branch> branches)
        {
            var solidList = new List<ObjectId>();
            for (var i = 0; i < BranchCount - 1; i++)
            {
                var curBranch = branches[i];
                var nextBranch = branches[i + 1];
                solidList.Add(SolidBetweenBranches(curBranch, nextBranch));
            }
            if (BranchCount > 2)
                solidList.Add(SolidBetweenBranches(branches[0], branches[branches.Count - 1]));
            // Only empty when fewer than two branches are present.
            if (solidList.Count <= 0) return;

            // Every later solid is united into the first; a solid that was merged is erased, and
            // one that could not be merged stays in the complex as its own object. The first solid
            // is added after all unions.
            var first = solidList[0];
            for (var i = 1; i < solidList.Count; i++)
            {
                if (!AcadServices.DrawService.solidBooleanOper(first, solidList[i], SolidBoolOperType.kBoolUnite))
                {
                    addObjectToComplex(solidList[i]);
                }
                else AcadServices.DrawService.EraseEntity(solidList[i]);
            }
            addObjectToComplex(first);

        }
        /// <summary>
        /// Sweeps a cross-section at curBranch's end along a path to nextBranch's end and returns
        /// the solid, or ObjectId.Null when no profile could be made. Points here are offset by
        /// GetComplexCenter(), unlike the origin-relative points given to the add*ToComplex
        /// helpers.
        /// </summary>
        ObjectId SolidBetweenBranches(Branch curBranch, Branch nextBranch)
        {
            var center = GetComplexCenter();
            var result = ObjectId.Null;

            var centerPoint1 = GetCenterPoint(curBranch) + center;
            // Circular branches use a circle profile of the branch Radius; other branches use a
            // vertical rectangle across the branch width and Height, centred on z = 0.
            if (IsCircle) result = AcadServices.DrawService.addCircle(string.Empty, centerPoint1, curBranch.Radius, centerPoint1);
            else
            {
                var leftPoint = (GetLeftPoint(curBranch));
                var rightPoint = (GetRightPoint(curBranch));
                var pointLeftLowOrig = new Point3d(leftPoint.X + centerPoint1.X, leftPoint.Y + centerPoint1.Y, 0);
                var pointRightLowOrig = new Point3d(rightPoint.X + centerPoint1.X, rightPoint.Y + centerPoint1.Y, 0);
                var points = new List<Point3d>
                                 {
                                     new Point3d(pointLeftLowOrig.X, pointLeftLowOrig.Y, curBranch.Height/2),
                                     new Point3d(pointLeftLowOrig.X, pointLeftLowOrig.Y, -curBranch.Height/2),
                                     new Point3d(pointRightLowOrig.X, pointRightLowOrig.Y, -curBranch.Height/2),
                                     new Point3d(pointRightLowOrig.X, pointRightLowOrig.Y, curBranch.Height/2),
                                 };
                result = AcadServices.DrawService.addPolyline(string.Empty, points.ToArray(), true);
            }
            // Without a profile there is nothing to sweep, so no path is built.
            if (result.IsNull) return ObjectId.Null;

            var trajectory = ObjectId.Null;
            var centerPoint2 = GetCenterPoint(nextBranch) + center;
            var trajPointList = new List<Point3d>();
            // Smoothed paths run from an end to a tangent point, through arc samples every 10
            // degrees, to the other tangent point and end, with the fillet vertex at the element
            // centre. Unsmoothed paths go straight through the centre.
            if (Smoothed)
            {
                var space = center;
                var fromBranch = curBranch; var endBranch = nextBranch;

                // Swaps the pair when the angle difference lies in (-π, 0) or (π, 2π), moving the
                // end points along with the branches. Example: from π/2 to 0 (difference -π/2)
                // becomes 0 to π/2, so the fillet formulas below get a positive half-angle.
                if (endBranch.Angle - fromBranch.Angle < 0 && endBranch.Angle - fromBranch.Angle > -Math.PI || endBranch.Angle - fromBranch.Angle > Math.PI && endBranch.Angle - fromBranch.Angle < 2 * Math.PI)
                {
                    var tmpb = fromBranch; fromBranch = endBranch; endBranch = tmpb;
                    var tmppoint = centerPoint1; centerPoint1 = centerPoint2; centerPoint2 = tmppoint;
                }
                trajPointList.Add(centerPoint1);
                // betta is the half-angle; line = R/sin(betta) is the distance from the vertex to
                // the arc centre and line2 = R/tan(betta) the distance from the vertex to each
                // tangent point. Example: angles 0 and π/2, SmoothRadius 10: betta π/4, line ≈
                // 14.14, line2 = 10, arc centre (10, 10), tangent points (0, 10) and (10, 0).
                var betta = (endBranch.Angle - fromBranch.Angle) / 2;
                var line = SmoothRadius / Math.Sin(betta);
                var line2 = line * Math.Cos(betta);
                var gamma = betta + (Math.PI / 2 - endBranch.Angle);
                var centerPoint = new Point3d
                                      {
                                          X = space.X + 
                                          line * Math.Cos(gamma) 
                                          ,
                                          Y = space.Y + 
                                          line * Math.Cos(betta + fromBranch.Angle) 
                                          
                                  };
                centerPoint.Z = GetComplexCenter().Z;

                // Tangent points lie on each branch axis at distance line2 from the vertex, using
                // the same X = sin, Y = cos convention as GetCenterPoint.
                var puz1 = new Point3d { X = line2 * Math.Sin(fromBranch.Angle) + space.X, Y = line2 * Math.Cos(fromBranch.Angle) + space.Y, Z = GetComplexCenter().Z };
                var puz2 = new Point3d {X = line2*Math.Cos(Math.PI/2-endBranch.Angle) + space.X, Y = line2*Math.Sin(Math.PI / 2 - endBranch.Angle) + space.Y, Z = GetComplexCenter().Z };
                var lastLineI = new Line2D(centerPoint, puz1);
                var lastAngle = lastLineI.AngleBetweenLine( // угол между XY=10 и осевой линией
                    new Line2D(new Point3d(0, 0, 0), new Point3d(10, 0, 0)));
                
                // Moves the start angle into the lower half-plane when the first tangent point
                // lies below the arc centre.
                if (puz1.Y < centerPoint.Y) lastAngle = 2*Math.PI - lastAngle;

                // The end angle is the start plus the angle between the two radii to the tangent
                // points, wrapped once to stay within 2π.
                var lastAngle1 = lastAngle + lastLineI.AngleBetweenLine(new Line2D(centerPoint, puz2));
                if (lastAngle1 > 2*Math.PI) lastAngle1 -= 2*Math.PI;
                trajPointList.Add(puz1);
                // Ten-degree step in radians; when the start exceeds the end it is shifted down by
                // 2π so the loop climbs across zero.
                var raznica = 10 * Math.PI / 180.0;
                if (lastAngle > lastAngle1) lastAngle -= 2 * Math.PI;
                for (var i11 = lastAngle; i11 <= lastAngle1; i11 += raznica)
                {
                    double y = SmoothRadius*Math.Sin(i11);
                    double x = SmoothRadius*Math.Cos(i11) ;
                    trajPointList.Add(new Point3d(x, y, 0) + centerPoint);
                }
                trajPointList.Add(puz2);
                trajPointList.Add(centerPoint2);
            }
            else
            {
                trajPointList.AddRange(new[] { centerPoint1, center, centerPoint2 });
            }
            // The open path and the profile are only temporary and are erased after the sweep
            // attempt.
            trajectory = AcadServices.DrawService.addPolyline(string.Empty, trajPointList.ToArray(), false);
            ObjectId body = ObjectId.Null;
            if (!trajectory.IsNull)
                body = AcadServices.DrawService.addSweptSolid(string.Empty, result, trajectory, 1);
            AcadServices.DrawService.EraseEntity(trajectory);
            AcadServices.DrawService.EraseEntity(result);
            return body;
        }
        /// <summary>
        /// Wireframe path. DrawAxis must run first because it sets the CenterHeight the joint lines
        /// use. Joints are drawn for each consecutive pair and then for the pair (last, first), so
        /// every branch gets a joint on both sides. Circles are added only for branches that some
        /// joint recorded in BranchMinSide.
        /// </summary>
        protected virtual void DrawBranches(List<Branch> branches)
        {
            DrawAxis(branches);
            for (int i = 0; i < BranchCount - 1; i++)
            {
                var curBranch = branches[i];
                var nextBranch = branches[i + 1];
                LineBetweenBranches(curBranch, nextBranch);
            }
            LineBetweenBranches(branches[BranchCount - 1], branches[0]);

            if (IsCircle)
            {
                foreach (var branch in branches)
                {
                    if (BranchMinSide.ContainsKey(branch))
                        DrawCircles(branch);

                }
            }
        }

        /// <summary>
        /// Fills a circular branch with circles of branch.Radius along its axis, starting past the
        /// joint. d = sqrt(L² − r²), the axis distance at which a circle clears the joint point, or
        /// 0 when the joint is within the radius. The count is (length − d)/(4r), truncated and
        /// capped at 200. Example: joint at distance 13, Radius 5, Lenght 100: d = 12, count =
        /// int(88/20) = 4, step 22, centres at 12, 34, 56, 78.
        /// </summary>
        void DrawCircles(Branch branch)
        {
            var centerPoint = GetCenterPoint(branch);
            var line = new Line2D(new Point3d(), BranchMinSide[branch]);
            var temp = line.Lenght * line.Lenght - branch.Radius * branch.Radius;
            double d = 0;
            if (temp > 0) d = Math.Pow(temp, 0.5d);
            var maxCount = (int)((branch.Lenght - d) / (branch.Radius * 4));
            if (maxCount > 200) maxCount = 200;
            var step = (branch.Lenght - d) / maxCount;
            for (var i = 0d; i < maxCount; i++)
            {
                var curCenter = new Point3d();
                curCenter.X = (d + step * i) * Math.Sin(branch.Angle);
                curCenter.Y = (d + step * i) * Math.Cos(branch.Angle);
                addCircleToComplex(curCenter, branch.Radius, centerPoint);
            }
        }

        /// <summary>
        /// Sorts a copy, so the stored Branches order stays as it is; after sorting by AngleProp,
        /// list neighbours are drawn as adjacent pairs. Solids are built only when both IsSolid and
        /// Is3D are true; a solid 2D element is drawn as wireframe.
        /// </summary>
        void DrawBranches()
        {
            var listBranches = new List<Branch>(Branches);
            listBranches.Sort((branch1, branch2) => (int)(branch1.AngleProp - branch2.AngleProp));
            if (!IsSolid)
                DrawBranches(listBranches);
            else if (!Is3D)
                DrawBranches(listBranches);
            else DrawBranchesSolid(listBranches);
        }

        public bool IsSolid { get; set; }


        /// <summary>
        /// Placeholder for an element with no branches: a 10 by 10 square centred on the origin.
        /// </summary>
        void DrawEmptyStart()
        {
            var points = new List<Point3d>
                             {
                                 new Point3d(-5, -5, 0),
                                 new Point3d(5, -5, 0),
                                 new Point3d(5, 5, 0),
                                 new Point3d(-5, 5, 0),
                             };
            AddPolygonToElem(points);
        }
        /// <summary>
        /// Sets CenterHeight to the largest branch Height (0 when the list is empty or no Height is
        /// positive), then draws each branch end. This is an optional axis line from the origin,
        /// then one of three shapes: in 3D a circle with top and bottom lines at ±Radius, or a
        /// vertical rectangle across the width; in 2D one line across the width.
        /// </summary>
        void DrawAxis(List<Branch> list)
        {
            this.CenterHeight = 0;
            foreach (var branch in list)
                if (this.CenterHeight < branch.Height)
                    this.CenterHeight = branch.Height;
            foreach (var branch in list)
            {
                var centerPoint = GetCenterPoint(branch);
                var leftPoint = GetLeftPoint(branch);
                var rightPoint = GetRightPoint(branch);
                var pointLeftLowOrig = new Point3d(leftPoint.X + centerPoint.X, leftPoint.Y + centerPoint.Y, 0);
                var pointRightLowOrig = new Point3d(rightPoint.X + centerPoint.X, rightPoint.Y + centerPoint.Y, 0);
                if (DrawAxisLines) addLineToComplex(new Point3d(0, 0, 0), centerPoint);
                if (Is3D)
                {
                    if (IsCircle)
                    {
                        addCircleToComplex(centerPoint, branch.Radius, centerPoint);
                        addLineToComplex(new Point3d(0, 0, branch.Radius), new Point3d(centerPoint.X, centerPoint.Y, branch.Radius));
                        addLineToComplex(new Point3d(0, 0, -branch.Radius), new Point3d(centerPoint.X, centerPoint.Y, -branch.Radius));
                        // Circular branches skip the rectangle.
                        continue;
                    }
                    var points = new List<Point3d>
                                     {
                                         new Point3d(pointLeftLowOrig.X, pointLeftLowOrig.Y, branch.Height/2),
                                         new Point3d(pointLeftLowOrig.X, pointLeftLowOrig.Y, -branch.Height/2),
                                         new Point3d(pointRightLowOrig.X, pointRightLowOrig.Y, -branch.Height/2),
                                         new Point3d(pointRightLowOrig.X, pointRightLowOrig.Y, branch.Height/2),
                                     };
                    AddPolygonToElem(points);
                }
                else addLineToComplex(pointLeftLowOrig, pointRightLowOrig);
            }
        }
        /// <summary>
        /// Joins the right edge of branch1 to the left edge of branch2. Each edge runs parallel to
        /// its branch axis at half the width, and the two edges are intersected to find the corner.
        /// When they do not intersect, each edge is drawn from its offset point near the origin to
        /// its end.
        /// </summary>
        void LineBetweenBranches(Branch branch1, Branch branch2)
        {
            // Circular branches of different radii get vertical connectors at the origin between
            // their top and bottom lines.
            if (IsCircle && branch1.Radius != branch2.Radius)
            {
                addLineToComplex(new Point3d(0, 0, branch1.Radius), new Point3d(0, 0, branch2.Radius));
                addLineToComplex(new Point3d(0, 0, -branch1.Radius), new Point3d(0, 0, -branch2.Radius));
            }
            var centerPoint1 = GetCenterPoint(branch1);
            var rightPoint1 = GetRightPoint(branch1);
            var centerPoint2 = GetCenterPoint(branch2);
            var leftPoint2 = GetLeftPoint(branch2);
            var pointRightLowOrig = new Point3d(rightPoint1.X + centerPoint1.X, rightPoint1.Y + centerPoint1.Y, 0);
            var pointLeftLowOrig = new Point3d(leftPoint2.X + centerPoint2.X, leftPoint2.Y + centerPoint2.Y, 0);

            Point3d intersectPoint; var angle1 = new Line2D(rightPoint1, pointRightLowOrig);
            if (angle1.GetIntersectPoint(new Line2D(leftPoint2, pointLeftLowOrig), out intersectPoint))
            {
                // A smoothed corner replaces the sharp one entirely; DrawSmoothedAngle does the
                // min-side bookkeeping itself with its tangent points.
                if (Smoothed) { DrawSmoothedAngle(branch1, branch2, intersectPoint); return; }
                if (Is3D)
                {
                    // Only the 3D sharp-corner path records joint points here.
                    CheckMinSide(branch1, pointRightLowOrig, intersectPoint);
                    CheckMinSide(branch2, pointLeftLowOrig, intersectPoint);
                    if (IsCircle)
                    {
                        addLineToComplex(intersectPoint, pointRightLowOrig);
                        addLineToComplex(intersectPoint, pointLeftLowOrig);
                        return;
                    }
                    // Box branches: the corner uses the full CenterHeight while each end uses its
                    // own Height, so top and bottom edges slope, and a vertical edge closes the
                    // corner.
                    addLineToComplex(new Point3d(intersectPoint.X, intersectPoint.Y, CenterHeight / 2),
                                     new Point3d(pointRightLowOrig.X, pointRightLowOrig.Y, branch1.Height / 2));
                    addLineToComplex(new Point3d(intersectPoint.X, intersectPoint.Y, -CenterHeight / 2),
                                     new Point3d(pointRightLowOrig.X, pointRightLowOrig.Y, -branch1.Height / 2));

                    addLineToComplex(new Point3d(intersectPoint.X, intersectPoint.Y, CenterHeight / 2),
                                     new Point3d(pointLeftLowOrig.X, pointLeftLowOrig.Y, branch2.Height / 2));
                    addLineToComplex(new Point3d(intersectPoint.X, intersectPoint.Y, -CenterHeight / 2),
                                     new Point3d(pointLeftLowOrig.X, pointLeftLowOrig.Y, -branch2.Height / 2));
                    addLineToComplex(new Point3d(intersectPoint.X, intersectPoint.Y, -CenterHeight / 2),
                                     new Point3d(intersectPoint.X, intersectPoint.Y, CenterHeight / 2));
                    return;
                }
                addLineToComplex(intersectPoint, pointRightLowOrig);
                addLineToComplex(intersectPoint, pointLeftLowOrig);
                return;
            }
            addLineToComplex(rightPoint1, pointRightLowOrig);
            addLineToComplex(leftPoint2, pointLeftLowOrig);
        }

        /// <summary>
        /// Keeps for each branch the candidate point closest to the given end point; the first
        /// candidate is stored as is. A branch is normally reached from two joints, so the nearer
        /// of its two corner points is the one kept.
        /// </summary>
        void CheckMinSide(Branch branch1, Point3d rightTop, Point3d intersectPoint)
        {
            if (BranchMinSide.ContainsKey(branch1))
            {
                if (new Line2D(intersectPoint, rightTop).Lenght < new Line2D(BranchMinSide[branch1], rightTop).Lenght)
                    BranchMinSide[branch1] = intersectPoint;
            }
            else BranchMinSide.Add(branch1, intersectPoint);
        }

        Dictionary<Branch, Point3d> BranchMinSide
        {
            get { return _branchMinSide.Value; }
        }

        /// <summary>
        /// Fillets a corner with SmoothRadius centred off the edge intersection rather than the
        /// element centre, using the same swap rule and formulas as SolidBetweenBranches. The
        /// tangent points are what go into BranchMinSide.
        /// </summary>
        void DrawSmoothedAngle(Branch branch1, Branch branch2, Point3d intersectPoint)
        {
            var centerPoint1 = GetCenterPoint(branch1);
            var rightPoint1 = GetRightPoint(branch1);
            var pointRightLowOrig = new Point3d(rightPoint1.X + centerPoint1.X, rightPoint1.Y + centerPoint1.Y, 0);

            var centerPoint2 = GetCenterPoint(branch2);
            var leftPoint2 = GetLeftPoint(branch2);
            var pointLeftLowOrig = new Point3d(leftPoint2.X + centerPoint2.X, leftPoint2.Y + centerPoint2.Y, 0);

            if (branch2.Angle - branch1.Angle < 0 && branch2.Angle - branch1.Angle > -Math.PI || branch2.Angle - branch1.Angle > Math.PI && branch2.Angle - branch1.Angle < 2 * Math.PI)
            {
                var tmp = branch1;
                branch1 = branch2;
                branch2 = tmp;
                var tmpPoint = pointRightLowOrig;
                pointRightLowOrig = pointLeftLowOrig;
                pointLeftLowOrig = tmpPoint;
            }
            var betta = (branch2.Angle - branch1.Angle) / 2;
            var line = SmoothRadius / Math.Sin(betta);
            var line2 = line * Math.Cos(betta);
            var gamma = betta + (Math.PI / 2 - branch2.Angle);
            var centerPoint = new Point3d
                                  {
                                      X = intersectPoint.X + line*Math.Cos(gamma),
                                      Y = intersectPoint.Y + line*Math.Cos(betta + branch1.Angle)
                                  };

            var puz1 =
                new Point3d
                    {
                        X = line2*Math.Sin(branch1.Angle) +
                        intersectPoint.X,
                        Y =
                            line2*Math.Cos(branch1.Angle)
                            + intersectPoint.Y
                    };
            var puz2 = new Point3d
                           {
                               X = line2*Math.Cos(Math.PI/2-branch2.Angle)+ intersectPoint.X,
                               Y = line2*Math.Sin(Math.PI / 2 - branch2.Angle) + intersectPoint.Y
                           };
            this.CheckMinSide(branch1, pointRightLowOrig, puz1);
            this.CheckMinSide(branch2, pointLeftLowOrig, puz2);

            // Flat lines for 2D and for circular 3D branches; boxes get top and bottom edges from
            // the tangent points at ±CenterHeight/2, plus vertical edges at both tangent points.
            if (IsCircle || !Is3D)
            {
                this.addLineToComplex(puz1, pointRightLowOrig);
                this.addLineToComplex(puz2, pointLeftLowOrig);
            }
            else
            {
                this.addLineToComplex(new Point3d(puz1.X, puz1.Y, this.CenterHeight / 2), // top
                                      new Point3d(pointRightLowOrig.X, pointRightLowOrig.Y, branch1.Height / 2));
                this.addLineToComplex(new Point3d(puz1.X, puz1.Y, -this.CenterHeight / 2),
                                      new Point3d(pointRightLowOrig.X, pointRightLowOrig.Y, -branch1.Height / 2));
                this.addLineToComplex(new Point3d(puz2.X, puz2.Y, this.CenterHeight / 2), // top
                                      new Point3d(pointLeftLowOrig.X, pointLeftLowOrig.Y, branch2.Height / 2));
                this.addLineToComplex(new Point3d(puz2.X, puz2.Y, -this.CenterHeight / 2),
                                      new Point3d(pointLeftLowOrig.X, pointLeftLowOrig.Y, -branch2.Height / 2));

                this.addLineToComplex(new Point3d(puz1.X, puz1.Y, -this.CenterHeight / 2),
                                      new Point3d(puz1.X, puz1.Y, this.CenterHeight / 2));
                this.addLineToComplex(new Point3d(puz2.X, puz2.Y, -this.CenterHeight / 2),
                                      new Point3d(puz2.X, puz2.Y, this.CenterHeight / 2));
            }

            var lastLineI = new Line2D(centerPoint, puz1);
            var lastAngle = lastLineI.AngleBetweenLine( // угол между XY=10 и осевой линией
                new Line2D(new Point3d(0, 0, 0), new Point3d(10, 0, 0)));
            if (puz1.Y < centerPoint.Y) lastAngle = 2*Math.PI - lastAngle;

            var lastAngle1 = lastAngle + lastLineI.AngleBetweenLine(new Line2D(centerPoint, puz2));

            if (lastAngle1 > 2*Math.PI) lastAngle1 -= 2*Math.PI;
            // The arc spans the same start and end angles, drawn once at z = 0 or twice at
            // ±CenterHeight/2 for boxes.
            if (IsCircle || !Is3D)
                this.addArcToComplex(centerPoint, SmoothRadius, lastAngle, lastAngle1);
            else
            {
                this.addArcToComplex(new Point3d(centerPoint.X, centerPoint.Y, CenterHeight/2),
                                     SmoothRadius, lastAngle, lastAngle1);
                this.addArcToComplex(new Point3d(centerPoint.X, centerPoint.Y, -CenterHeight / 2),
                                     SmoothRadius, lastAngle, lastAngle1);
            }
        }
        /// <summary>
        /// Half-width offset perpendicular to the branch direction, in the X = sin, Y = cos
        /// convention. Example: Angle 0, Width 20 gives right (10, 0) and left (−10, 0).
        /// </summary>
        Point3d GetRightPoint(Branch branch)
        {
            double y = branch.Width/2*Math.Sin(branch.Angle + (Math.PI/2));
            double x = branch.Width/2*Math.Cos(branch.Angle + (Math.PI/2));
            return new Point3d(y, x, 0);
        }

        Point3d GetLeftPoint(Branch branch)
        {
            double y = branch.Width/2*Math.Sin(branch.Angle - (Math.PI/2));
            double x = branch.Width/2*Math.Cos(branch.Angle - (Math.PI/2));
            return new Point3d(y, x, 0);
        }

        Point3d GetCenterPoint(Branch branch)
        {
            return GetCenterPoint(branch.Lenght, branch.Angle);
        }
        /// <summary>
        /// Angle 0 points along +Y and π/2 along +X; for example, length 100 at π/2 gives about
        /// (100, 0, 0).
        /// </summary>
        Point3d GetCenterPoint(double lenght, double angle)
        {
            double y = Math.Sin(angle)*lenght;
            double x = Math.Cos(angle)*lenght;
            return new Point3d(y, x, 0);
        }
        /// <summary>
        /// Setting the count clamps it to at least 2, keeps existing branches in order and
        /// regenerates; setting the current count does nothing.
        /// </summary>
        public virtual int BranchCount
        {
            get { return Branches.Count; }
            set
            {
                if (Branches.Count == value) return;
                SetBranchCount(value >= 2 ? value : 2);
                Generate();
            }
        }

        /// <summary>
        /// Example: 3 branches set to 5 keeps all three and appends two default Branch objects; set
        /// to 2 keeps the first two. The new list is built before clearing because the loop reads
        /// the current Branches.
        /// </summary>
        protected void SetBranchCount(int value)
        {
            var tmpList = new List<Branch>();
            for (int i = 0; i < value; i++)
            {
                if (i < Branches.Count) tmpList.Add(Branches[i]);
                else tmpList.Add(new Branch());
            }

            Branches.Clear();
            _branches.Value.AddRange(tmpList);
        }

        [UgoProperty]
        public bool DrawAxisLines { get; set; }

        /// <summary>
        /// Editor-facing setter: it ignores an unchanged value and calls Generate, while the plain
        /// property it wraps only stores the value.
        /// </summary>
        [ReflectionModule.Property(Text = "Отображать осевые линии")]
        public bool DrawAxisLinesProp
        {
            get { return DrawAxisLines; }
            set
            {
                if (DrawAxisLines == value) return;
                DrawAxisLines = value;
                Generate();
            }
        }
        [UgoProperty(PrpType = PropertyType.CollectionData, ItemType = typeof(Branch))]
        public IList<Branch> Branches
        {
            get { return _branches.Value; }
        }

      

        [UgoProperty]
        public bool Smoothed { get; set; }
        /// <summary>
        /// Shown only while CanBeSmothed reads True.
        /// </summary>
        [ReflectionModule.DynamicPropertyFilter("CanBeSmothed", new[] { "True" })]
        [ReflectionModule.Property(Text = "Сглаженный")]
        public bool SmoothedProp
        {
            get { return Smoothed; }
            set
            {
                if (Smoothed == value) return;
                Smoothed = value;
                Generate();
            }
        }

        [UgoProperty]
        public double SmoothRadius { get; set; }

        /// <summary>
        /// Shown only while SmoothedProp matches one of the listed strings.
        /// </summary>
        [ReflectionModule.DynamicPropertyFilter("SmoothedProp", new[] { "True", "Да" })]
        [ReflectionModule.Property(Text = "Радиус сглаживания")]
        public double SmoothedRadiusProp
        {
            get { return SmoothRadius; }
            set
            {
                if (SmoothRadius == value) return;
                SmoothRadius = value;
                Generate();
            }
        }

        /// <summary>
        /// Set to true by the constructor.
        /// </summary>
        [ReflectionModule.Property(Visible = false)]
        public bool CanBeSmothed { get; set; }

        /// <summary>
        /// Turning 3D off also clears IsCircle.
        /// </summary>
        [ReflectionModule.Property(Visible = false)]
        public bool Is3D
        {
            get { return _is3D; }
            set
            {
                _is3D = value;
                if (!_is3D) IsCircle = false;
            }
        }

        [ReflectionModule.Property(Visible = false)]
        public bool IsCircle { get; set; }

        /// <summary>
        /// Any change to a branch item rebuilds the whole element.
        /// </summary>
        public void ItemChanged(Branch item){ Generate(); }

        /// <summary>
        /// Exposes Branches for IListWithOwnerOwner.
        /// </summary>
        public IList<Branch> List
        {
            get { return Branches; }
        }
    }
}
