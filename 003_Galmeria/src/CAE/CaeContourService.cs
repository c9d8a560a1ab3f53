/*
 * Edits the vertex list of polygon contours in the drawing from points the user picks. Both public
 * methods open the contour by global id and return silently if it is not an AcadContour. They then
 * ask for a point. For insertion, the math service snaps the pick onto the contour path and
 * reports the index to insert before. Removal deletes a vertex only if it exactly equals the
 * picked point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.Acad;
using Galmeria.ModuleBase;
using static Galmeria.Acad.ToolwareModule;

namespace Galmeria.CAE
{
  ///<summary>
  ///Сервис для облегчения работы с контурами
  ///</summary>
  public class CaeContourService:CwComponent
  {
    ///<summary>
    ///Добавление вершины к многоугольному контуру
    ///</summary>
    public void AddVertexToContour(GlobalId cntId)
    {
      AcadContour acadObj = AcadNet.NewNet().OpenObject(cntId) as AcadContour;
      if (acadObj == null)
        return;

      List<Point3d> verticies = acadObj.CurvePnts;
      // Object snap to this contour is switched off for the pick.
      AcadServices.Selection.setOsnapOffObject(ArxService.getObjectIdByGlobalId(cntId));
      Point3d objClickPoint;
      if (AcadServices.Selection.selectUserPoint(out objClickPoint, "Укажите новую вершину") != ErrCode.sOK)
        return;

      // The pick is passed by ref, so it may be replaced by the point on the path. The value -1
      // means the vertex is a duplicate or the service failed, and nothing is added.
      int vertexIndex = GetIndexToInsert(ref objClickPoint, verticies);
      if (vertexIndex == -1)
        return;

      acadObj.AddVertex(vertexIndex, objClickPoint);
    }

    ///<summary>
    ///Удаление вершины из многоугольного контура
    ///</summary>
    public void RemVertexFromContour(GlobalId cntId)
    {
      AcadContour acadObj = AcadNet.NewNet().OpenObject(cntId) as AcadContour;
      if (acadObj == null)
        return;

      List<Point3d> verticies = acadObj.CurvePnts;
      // A contour keeps at least three vertices; with three or fewer, the command ends before
      // asking for a point.
      if (verticies.Count <= 3)
        return;

      Point3d objClickPoint;
      if (AcadServices.Selection.selectUserPoint(out objClickPoint, "Укажите вершину для удаления") != ErrCode.sOK)
        return;

      // Exact equality is required, so a pick that misses every vertex removes nothing.
      for (int i = 0; i < verticies.Count; i++)
        if (objClickPoint == verticies[i])
          acadObj.RemoveVertex(i);
    }

    ///<summary>Получение номера вершины, перед которой необходимо вставить objClickPoint</summary>
    private int GetIndexToInsert(ref Point3d addVertex, List<Point3d> verticies)
    {
      // With fewer than two vertices there is no path to project onto, so the pick is inserted
      // unchanged at index 0.
      if (verticies.Count < 2)
        return 0;
      //проверка на совпадения вершин
      foreach (Point3d vertex in verticies)
        if (vertex == addVertex)
          return -1;

      Point3d vertexOnPath = Point3d.Zero;
      int vertexIndex = -1;

      // The service fills both ref values; they are used only on sOK.
      ErrCode result = AcadServices.MathService.getInsertPointByUserPickPoint(ref vertexOnPath, ref vertexIndex, addVertex, verticies);
      if (result == ErrCode.sOK)
      {
        addVertex = vertexOnPath; //обновляем кликнутую точку, потому что она могла изменится
        return vertexIndex;
      }
      return -1;
    }
  }
}
