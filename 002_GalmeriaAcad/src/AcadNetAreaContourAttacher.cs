/*
 * Links area objects to the contours whose outline holds their position, and answers
 * point-in-contour and objects-in-contour queries against drawing data. AttachObjectsToFloor
 * gathers contours and positioned objects from a net's nodes and clears their old links. It then
 * turns each contour's curve points into a System.Drawing.Region and tests every object's X and Y
 * against every contour on the same paper. GetAreaForPoint and the two GetObjectsInsideArea
 * overloads instead read typed objects for one paper through the ToolwareModule services, using
 * the same region test or a polygon selection. Z is ignored throughout.
 */
using System;
using System.Collections.Generic;
using Galmeria.Common.Nets;
using Galmeria.ModuleBase;
using Galmeria.Studio.Utils;

namespace Galmeria.Acad
{
	public class AcadNetAreaContourAttacher :CwComponent
    {
        /// <summary>
        /// Pairs a contour with its 2D region; region stays null until BuildAreaContourRegion runs,
        /// and IsPointInside needs it set.
        /// </summary>
        private class AreaContour
        {
            private IAreaContour _areaContour;
            public System.Drawing.Region region;

            public List<IAreaObject> objToAttach = new List<IAreaObject>();
            
            public AreaContour(IAreaContour areaContour)
            {
                _areaContour = areaContour;
            }

            public IAreaContour AreaContourObject
            {
                get
                {
                    return _areaContour;
                }
            }
        }
        /// <summary>
        /// The links are rebuilt, not added to: FillAreaInfo clears both sides before
        /// AttachAreaObjectsToAreaContour links them. With useAreaFlag true only contours with
        /// IsAreaObjectContainer take part; with false every IAreaContour node does.
        /// </summary>
        public void AttachObjectsToFloor(AcadNet net,bool useAreaFlag)
        {
            

            //В этот список будем вносить информацию о областях контура
            List<AreaContour> areaContourList = new List<AreaContour>();

            //В этот список будем вносить информацию обо всех объектах привязки
            List<IAreaObject> areaObjectList = new List<IAreaObject>();

            //Заполним информацию о областях контура и объектах привязки
            FillAreaInfo(net, useAreaFlag, areaContourList,areaObjectList);

            //Приаттачим объекты привязки к контурам
            AttachAreaObjectsToAreaContour(areaObjectList, areaContourList);
        }

        /// <summary>
        /// Each match is written on both sides, the contour into the object's AreaContours and the
        /// object into the contour's AreaObjects. An object lying inside two overlapping contours
        /// is linked to both.
        /// </summary>
        private void AttachAreaObjectsToAreaContour(IEnumerable<IAreaObject> areaObjectList, IEnumerable<AreaContour> areaContourList)
        {
            foreach (IAreaObject areaObject in areaObjectList)
            {
                // Objects that are not AcadObject give an empty list here, so they get no
                // contour links.
                IEnumerable<AreaContour> areasContour = GetPointArea(areaObject,areaContourList);

                foreach(AreaContour ac in areasContour)
                {
                    areaObject.AreaContours.Add(ac.AreaContourObject);
                    ac.AreaContourObject.AreaObjects.Add(areaObject);
                }
            }
        }

        /// <summary>
        /// Collects every contour holding the object's AreaPosition, not just the first. The
        /// paperId check keeps coordinates from different papers from being compared.
        /// </summary>
        private IEnumerable<AreaContour> GetPointArea(IAreaObject areaObject, IEnumerable<AreaContour> areaContourList)
        {
            List<AreaContour> areaContours = new List<AreaContour>();

            AcadObject aoAcadObject = areaObject as AcadObject;
            if (aoAcadObject == null)
            {
                return areaContours;
            }

            foreach (AreaContour areaContour in areaContourList)
            {
                AcadObject aac = areaContour.AreaContourObject as AcadObject;
                if (aac == null)
                      continue;
                
                if( aac.AcId.paperId != aoAcadObject.AcId.paperId)
                       continue;

               if (IsPointInside(areaContour,areaObject.AreaPosition))
               {
                     areaContours.Add(areaContour);
               }
            }
            return areaContours;
        }

        /// <summary>
        /// X and Y are narrowed to float, so large coordinates lose precision: 100000.123 becomes
        /// 100000.125 before the test.
        /// </summary>
        private bool IsPointInside(AreaContour areaContour, Point3d point)
        {
            return areaContour.region.IsVisible(new System.Drawing.PointF((float)point.X, (float)point.Y));
        }

        /// <summary>
        /// One node can be both an IAreaContour and an IAreaObject and then lands in both lists.
        /// Objects with IsPosition false are not collected and keep whatever AreaContours they
        /// already had.
        /// </summary>
        private void FillAreaInfo(AcadNet net,bool useAreaFlag, List<AreaContour> areaContourList, List<IAreaObject> areaObjectList)
        {
            foreach (Node node in net.Nodes)
            {
                #region obtain area contours

                if (node is IAreaContour)
                {
					IAreaContour areaContour = node as IAreaContour;
                    if(useAreaFlag)
					{
						if (areaContour.IsAreaObjectContainer)
						{
							areaContourList.Add(new AreaContour(node as IAreaContour));
						}
						
					}
					else
					{
						areaContourList.Add(new AreaContour(node as IAreaContour));
					}
                }
                #endregion

                #region obtain structure objects

                if (node is IAreaObject)
                {
					IAreaObject areaObject = node as IAreaObject;
                    if (areaObject.IsPosition)
                    {
						areaObject.AreaContours.Clear();
                        areaObjectList.Add(areaObject);
                    }
                }
                #endregion
            }
            
            // Построим области контуров
            foreach (AreaContour areaContoour in areaContourList)
            {
                BuildAreaContourRegion(areaContoour);
                // This also clears contours that will end up holding no objects, so stale links do
                // not survive a rerun.
                areaContoour.AreaContourObject.AreaObjects.Clear();
            }
        }

        /// <summary>
        /// The curve points form a polyline path; a Region fills it as a closed figure, joining the
        /// last point back to the first. With no points the path stays empty.
        /// </summary>
        private void BuildAreaContourRegion(AreaContour areaContoour)
        {
            List<Point3d> pnts = areaContoour.AreaContourObject.CurvePnts;
            
            System.Drawing.Drawing2D.GraphicsPath graphPath = new System.Drawing.Drawing2D.GraphicsPath();
          
            List<System.Drawing.PointF> pntsF2 = new List<System.Drawing.PointF>();
            foreach (Point3d pnt in pnts)
            {
                pntsF2.Add(new System.Drawing.PointF((float)pnt.X, (float)pnt.Y));
            }
            
            if (pntsF2.Count != 0)
            {   
                graphPath.AddLines(pntsF2.ToArray());
            }
          
            System.Drawing.Region contourRegion = new System.Drawing.Region(graphPath);
            areaContoour.region=contourRegion;
        }

        /// <summary>
        /// Returns the first contour of areaType on paperId whose region holds pos, in the order
        /// the bank returns them, or null. When net is null a fresh net is created only to open the
        /// objects. If GetTypeId throws, the error is logged and the lookup goes on with id -1.
        /// </summary>
        public IAreaContour GetAreaForPoint(AcadNet net, Type areaType, Point3d pos,
			int paperId,bool doPaperBankLoading)
		{
            if (!ToolwareModule.AcadServices.Database.isOpenedDB(paperId)) // Читаем только при существующем чертеже
			{
				return null;
			}
			if (doPaperBankLoading)
				ToolwareModule.AcadServices.Bank.loadPaperBank(paperId);

			if (net == null)
				net = AcadNet.NewNet();

			int areaTypeId = -1;
            try
            {
                areaTypeId = ToolwareModule.UgoTypes.GetTypeId(areaType);
                if (areaTypeId < 0)
                    return null;
            }
            catch(Exception ex)
            {
                ExceptionLogger.Log(ex, "Не найден тип:"+areaType);
            }

            GlobalId[] paperColl = ToolwareModule.AcadServices.Bank.getPaperColl(areaTypeId, paperId);

			foreach (GlobalId gid in paperColl)
			{
				IAreaContour contour = net.OpenObject(gid) as IAreaContour;
				if (contour != null)
				{
					// Regions are built anew for every contour on each call; nothing is cached
					// between calls.
					AreaContour areaContour = new AreaContour(contour);
					BuildAreaContourRegion(areaContour);

					if (IsPointInside(areaContour, pos))
                    {
						return contour;
                    }
				}
			}
			return null;
		}

		/// <summary>
		/// Returns ids picked by the selection service inside the polygon of the contour's curve
		/// points. This works only when the contour is on the current paper; otherwise the result
		/// is an empty list.
		/// </summary>
		public List<GlobalId> GetObjectsInsideArea(IAreaContour area)
		{
			var aobj = area as AcadObject;
			if (aobj == null)
                return new List<GlobalId>();

			if (aobj.AcId.paperId != ToolwareModule.AcadServices.Database.getCurrentPaperId())
			{
				try
				{
					// The exception is thrown and caught at once only so that ExceptionLogger gets
					// an exception object; callers see an empty list, never the exception.
					throw new Exception("Контур для получения объектов находится не на активном плане");
				}
                catch(Exception ex)
                {
                    ExceptionLogger.Log(ex, aobj.TitleName);
                }
                return new List<GlobalId>();
			}

			GlobalId[] gids = ToolwareModule.AcadServices.Selection.selectWoInsidePolygon(area.CurvePnts.ToArray());
			return new List<GlobalId>(gids);
		}

        /// <summary>
        /// Получить все объекты типа objType внутри контура contour
        /// </summary>
		public List<IAreaObject> GetObjectsInsideArea(IAreaContour contour, Type objType, bool doPaperBankLoading)
		{
            // Net and paper come from the contour itself. A non-AcadObject contour, a missing net,
            // an unopened paper or a negative type id each yield an empty list.
            var aobj = contour as AcadObject;
		    if (aobj == null)
                return new List<IAreaObject>();

            AcadNet net = aobj.Net;
            if (net == null)
                return new List<IAreaObject>();
            
            int paperId = aobj.AcId.paperId;
            if (!ToolwareModule.AcadServices.Database.isOpenedDB(paperId)) // Читаем только при существующем чертеже
            {
                return new List<IAreaObject>();
            }

            if (doPaperBankLoading)
                ToolwareModule.AcadServices.Bank.loadPaperBank(paperId);

		    int areaObjTypeId = -1;
            try
            {
                areaObjTypeId = ToolwareModule.UgoTypes.GetTypeId(objType);
                if (areaObjTypeId < 0)
                    return new List<IAreaObject>();
            }
            catch(Exception ex)
            {
                ExceptionLogger.Log(ex, "Не найден тип:"+objType);
            }

            GlobalId[] paperColl = ToolwareModule.AcadServices.Bank.getPaperColl(areaObjTypeId, paperId);


            

            // The region is built once and reused for every candidate. All candidates come from
            // the contour's own paper, so no paperId check is needed.
            AreaContour areaContour = new AreaContour(contour);
            BuildAreaContourRegion(areaContour);

            List<IAreaObject> containedAreaObjects = new List<IAreaObject>();
            foreach (GlobalId gid in paperColl)
			{
                IAreaObject areaObj = net.OpenObject(gid) as IAreaObject;
                if (areaObj != null)
                {
                  if (IsPointInside(areaContour, areaObj.AreaPosition))
                  {
                    containedAreaObjects.Add(areaObj);
                  }
                }
			}
			return containedAreaObjects;
		}
    }
}
