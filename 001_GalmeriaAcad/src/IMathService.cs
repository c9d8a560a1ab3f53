/*
 * Declares vector and point geometry on Point3d values, including angle, parallel and
 * perpendicular tests and rotation about an axis.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
 using Galmeria.Kit;
namespace Galmeria.Acad
{
    public interface IMathService
    {
        bool isPointOnLine(Point3d pickPoint, Point3d pnt1, Point3d pnt2);
        bool isCodirectional(Point3d vec1, Point3d vec2);
        double angleToVector(Point3d vec1, Point3d vec2);
        double angleToVector(Point3d vec1, Point3d vec2, Point3d refVec);
        bool isParallel(Point3d vec1, Point3d vec2);
        bool isPerpendicular(Point3d vec1, Point3d vec2);
        Point3d rotateBy(Point3d pnt, double angle, Point3d axis);
        /// <summary>
        /// insPoint and insIndex are ref, so the caller's values go in and may come back changed,
        /// with an ErrCode returned alongside.
        /// </summary>
        ErrCode getInsertPointByUserPickPoint(ref Point3d insPoint, ref Int32 insIndex, Point3d pickPnt, List<Point3d> verticies);
        ErrCode getClosestPoint(ref Point3d insPoint, Point3d pickPnt, Point3d firstPnt, Point3d secondPnt);
    }
}
