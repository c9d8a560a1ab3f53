/*
 * Rebuilds the lists of power cables stored on cable trace objects from each feeder's cable table,
 * and can also recompute how full the canals are. For one feeder, CollectFiderTraces gathers the
 * distinct real traces that its cable segments run through. FillTraceWireInfo then resets each
 * trace and appends one entry for every group cable in its virtual segments, and each trace is
 * finally put through Clear and Modify. RetraceWires first resets every wire trace node in the
 * net. Traces that none of the given feeders use are therefore left reset before the same
 * Clear/Modify pass runs over all of them.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Galmeria.Acad;
using Galmeria.Common.Nets;
using Galmeria.ModuleBase;
using Galmeria.SCS;
using Galmeria.Studio;
using Galmeria.Electrica;

namespace Galmeria.CAE
{
  public class ElCanalWireTracer : CwComponent
  {
    /// <summary>
    /// Returns the feeder's traces after they are refilled. Canal filling, when requested, runs
    /// once over the whole set after every trace has its cables, not once per trace.
    /// </summary>
    private IEnumerable<ITraceObject> TraceWiresInternal(CaeFider fider, bool isCalcCanalFilling)
    {
      var traces = CollectFiderTraces(fider);
      if (traces == null)
        return null;

      foreach (var trace in traces)
      {
        FillTraceWireInfo(trace);
      }

      if (isCalcCanalFilling)
      {
        ScsWireCommonModule.CanalFilerService.FillCanals(traces);
      }

      return traces;
    }

    /// <summary>
    /// Objects that are not IScsWireTraceSegment are ignored. Reset runs before the append loop, so
    /// the trace's Electrica power entries are rebuilt from the current cable table.
    /// </summary>
    private void FillTraceWireInfo(ITraceObject trace)
    {
      IScsWireTraceSegment wireTrace = trace as IScsWireTraceSegment;
      if (wireTrace == null)
        return;

      wireTrace.Reset(ApplicationTypeEnum.Electrica, CableTypeEnum.POWER);

      List<AcadTraceVirtual> virtualTraces = null;
      // An object that implements both interfaces takes its virtual traces from ITraceVertical,
      // because that check runs second and overwrites the first result.
      if (trace is IAcadTrace)
      {
        virtualTraces = (trace as IAcadTrace).VirtualTraces;
      }
      if (trace is ITraceVertical)
      {
        virtualTraces = (trace as ITraceVertical).VirtualTraces;
      }
      if (virtualTraces == null)
        return;

      if (virtualTraces.Count == 0)
        return;

      foreach (var virtualTrace in virtualTraces)
      {
        ScsTraceSegment traceSegment = virtualTrace as ScsTraceSegment;
        
        if (traceSegment == null)
          continue;

        // Adds up the thread counts of the cables laid in this one segment, across all of its
        // cable containers.
        int threadData = 0;

        foreach (var cableContainer in traceSegment.CabelContainers)
        {
          foreach (ElGroupCable scsGroupCable in cableContainer.SegmentCabels)
          {
            ElWire wire = scsGroupCable.CableRef.DbWire as ElWire;
            if (wire == null)
            {
              // When a cable reference has no ElWire, the shared empty wire object is used
              // instead, so AppendCable always receives a wire argument.
              wire = ElWire.EmptyObjRef as ElWire;
            }

            // The returned ScsSegmentCable is stored on the group cable, which links the
            // calculation object to its entry on the trace.
            scsGroupCable.SegmentCable = wireTrace.AppendCable(ApplicationTypeEnum.Electrica, CableTypeEnum.POWER, traceSegment.SegmentId,
              scsGroupCable.FiderId, scsGroupCable.Cabel.CabelId, wire, scsGroupCable.CableRef.CabelNumber);

            threadData += scsGroupCable.CableRef.ThreadData.Count;
          }
        }
        if (trace is ScsTrace)
          ((ScsTrace)trace).ThreadNumber = threadData;
      }

      // The trace is marked modified only when Clear returns true.
      if (wireTrace.Clear())
      {
        AcadObject wireTraceObject = wireTrace as AcadObject;
        if (wireTraceObject != null)
        {
          wireTraceObject.Modify();
        }
      }
    }

    private ICollection<ITraceObject> CollectFiderTraces(CaeFider fider)
    {
      // Keyed by AcId, so a trace crossed by several cables or segments is collected once; traces
      // with a null id are skipped. A feeder without a group net yields an empty collection.
      Dictionary<GlobalId, ITraceObject> gotTraces = new Dictionary<GlobalId, ITraceObject>();

      if (fider.FiderGroupNet == null)
        return gotTraces.Values;

      foreach (var cableSummaryElGroupCable in fider.FiderGroupNet.CableTable.CabelSummaryList)
      {
        foreach (var threadedCable in cableSummaryElGroupCable.CableList)
        {
          foreach (var cable in threadedCable.Segments)
          {
            AcadObject itemObject = cable.TraceSegment.RealTrace;

            if (itemObject is ITraceObject)
            {
              if (!itemObject.AcId.IsNull && !gotTraces.ContainsKey(itemObject.AcId))
                gotTraces.Add(itemObject.AcId, itemObject as ITraceObject);
            }
          }
        }
      }

      return gotTraces.Values;
    }

    public void RetraceWires(AcadNet net, IEnumerable<CaeFider> fiders, bool isCalcCanalFilling)
    {
      // Elapsed time for the whole retrace is written to the Trace output.
      Stopwatch st = Stopwatch.StartNew();

      // Reset happens here, before the feeders run, so segments that no feeder refills keep empty
      // Electrica power lists.
      IEnumerable<IScsWireTraceSegment> traceSegments = CollectTraces(net);

      foreach (var fider in fiders)
      {
        TraceWiresInternal(fider, isCalcCanalFilling);
      }
      // This second Clear/Modify pass covers every wire trace in the net, including traces already
      // handled inside FillTraceWireInfo.
      foreach (var wireTraceSegment in traceSegments)
      {
        if (wireTraceSegment.Clear())
        {
          AcadObject wireTraceObject = wireTraceSegment as AcadObject;
          if (wireTraceObject != null)
          {
            wireTraceObject.Modify();
          }
        }
      }

      st.Stop();
      Trace.WriteLine(string.Format("RetraceWires:{0}", st.Elapsed));
    }

    public void TraceWires(CaeFider fider, bool isCalcCanalFilling)
    {
      // Unlike RetraceWires, this touches only the traces this feeder passes through; other traces
      // in the net are not reset.
      IEnumerable<ITraceObject> traces = TraceWiresInternal(fider, isCalcCanalFilling);

      IScsWireTraceSegment traceObject;

      foreach (var trace in traces)
      {
        traceObject = trace as IScsWireTraceSegment;

        if (traceObject != null && traceObject.Clear())
        {
          AcadObject wireTraceObject = traceObject as AcadObject;
          if (wireTraceObject != null)
          {
            wireTraceObject.Modify();
          }
        }
      }
    }

    /// <summary>
    /// Collects the net nodes that are wire trace segments and resets each one as it is added.
    /// </summary>
    private IEnumerable<IScsWireTraceSegment> CollectTraces(AcadNet curNet)
    {
      List<IScsWireTraceSegment> traces = new List<IScsWireTraceSegment>();

      ITraceObject traceObject;
      IScsWireTraceSegment traceSegment;

      foreach (var node in curNet.Nodes)
      {
        traceObject = node as ITraceObject;
        if (traceObject != null)
        {
          traceSegment = traceObject as IScsWireTraceSegment;
          if (traceSegment != null)
          {
            traceSegment.Reset(ApplicationTypeEnum.Electrica, CableTypeEnum.POWER);

            traces.Add(traceSegment);
          }
        }
      }

      return traces;
    }
  }
}
