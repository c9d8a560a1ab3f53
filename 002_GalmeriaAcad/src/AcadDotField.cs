/*
 * Exposes a dot field drawing entity, identified by the inherited AcId, through short-lived
 * wrapper sessions. Every member gets a new wrapper from the module's wrapper factory, binds it to
 * AcId, opens it, and reads or writes one piece of data. It then closes the wrapper, and the using
 * block disposes it. Nothing is cached, so each property get or set is a full open and close round
 * trip.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;

namespace Galmeria.Acad {
  public class AcadDotField : AcadNode {

    public const int version = 2;

    /// <summary>
    /// The five lists go to the wrapper as parallel arrays copied with ToArray. No length check is
    /// made here, so keeping the points, tooltips and red, green and blue lists the same length is
    /// left to the caller.
    /// </summary>
    public void SetData(List<Point3d> pnts, List<String> tooltips, 
                        List<int> rArr, List<int> gArr, List<int> bArr) {
      using (IWsWoWrapper woWrap = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper()) {
        woWrap.workWith(AcId);
        woWrap.Open();
        woWrap.setDataDotField(pnts.ToArray(), tooltips.ToArray(), 
                               rArr.ToArray(), gArr.ToArray(), bArr.ToArray());
        woWrap.Close();
      }
    }

    public double DotSize {
      get {
        double retVal;
        using (IWsWoWrapper woWrap = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper()) {
          woWrap.workWith(AcId);
          woWrap.Open();
          // retVal is assigned only inside the using block. If a wrapper call throws, the
          // exception leaves the getter before the return is reached.
          retVal = woWrap.DotFieldSize;
          woWrap.Close();
        }

        return retVal;
      }
      set {
        using (IWsWoWrapper woWrap = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper()) {
          woWrap.workWith(AcId);
          woWrap.Open();
          woWrap.DotFieldSize = value;
          woWrap.Close();
        }
      }
    }
    public Point3d Position {
      get {
        Point3d retVal;
        using (IWsWoWrapper woWrap = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper()) {
          woWrap.workWith(AcId);
          woWrap.Open();
          retVal = woWrap.DotFieldPosition;
          woWrap.Close();
        }

        return retVal;
      }
      set {
        using (IWsWoWrapper woWrap = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper()) {
          woWrap.workWith(AcId);
          woWrap.Open();
          woWrap.DotFieldPosition = value;
          woWrap.Close();
        }
      }
    }
  }

}
