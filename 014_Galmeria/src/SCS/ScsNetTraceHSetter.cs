/*
 * Once activated, this component listens to the static AcadNet.OnLoadNet event. When a net loads
 * with FillGeomDataOnLoad set, it flattens every ScsTrace-backed trace segment to a single height.
 * Each vertex's Z becomes the trace Height times 1000, divided by the trace's AcadUnitSize.
 */
using System;
using Galmeria.Acad;
using Galmeria.Common.Nets;
using Galmeria.ModuleBase;

namespace Galmeria.SCS
{
   public class ScsNetTraceHSetter:CwComponent
   {
      public override int activate()
      {
         // The handler is attached on each activate call; the event is static, so it fires for
         // every net that loads.
         AcadNet.OnLoadNet += SetHLevel;
         return base.activate();
      }

      protected void SetHLevel(object sender, EventArgs e)
      {
         AcadNet net = sender as AcadNet;
         if ( net == null )
            return;
         if ( !net.FillGeomDataOnLoad )
            return;
         foreach ( Galmeria.Common.Nets.INode node in net.Nodes )
         {
            ITraceSegment trace = node as ITraceSegment;
            if (trace == null)
               continue;
            ScsTrace scsTrace = trace.RealTrace as ScsTrace;
            if ( scsTrace == null )
               continue;
            // Example: Height 2.5 gives newZ 2500; with AcadUnitSize 1000 each vertex gets Z 2.5,
            // and with a size of 0 or less the fallback of 1 gives Z 2500.
            double newZ = scsTrace.Height*1000;
            if (trace.TraceGeoms != null && trace.TraceGeoms.TraceVertecies != null)
            {
               double size = scsTrace.AcadUnitSize;
               if ( size <= 0 )
                  size = 1;
               var list = trace.TraceGeoms.TraceVertecies;
               for( int i = 0; i < list.Count; i++ )
               {
                  // Each vertex is read, changed and stored back, so the new Z is kept even if the
                  // vertex type is a value type.
                  var point = list[i];
                  point.Z = newZ/size;
                  list[i] = point;
               }
            }
         }
      }
   }
}
