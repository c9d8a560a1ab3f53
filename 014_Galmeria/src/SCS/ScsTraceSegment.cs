/*
 * Trace segment that records, per group id, a container of cables and threads routed along it,
 * plus a trace name and cord values that ClearScsFillList resets. GetContainer finds or creates
 * the container for a group. AppendCable, AppendThreads and ClearThreads all work through it or
 * through its lookup-only twin IsCabelContainer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.Common.Nets;
using Galmeria.Acad;
using Galmeria.Reflection;
using Galmeria.Utils.NetLib;

namespace Galmeria.SCS
{
  [Serializable]
  public class ScsTraceSegment : AcadTraceVirtual
  {
    /// <summary>
    /// Stores this type in the base's shared trace-type holder. A static constructor runs once,
    /// when the type is first touched, so the value is not set before then.
    /// </summary>
    static ScsTraceSegment()
    {
      AcadTraceVirtual._traceType.Value = typeof(ScsTraceSegment);
    }

    public const int version = 2;

    #region Вычисляемые поля
    #region Кабели и нитки
    private ClearableList<ScsCableContainer> _cabelContainers = new ClearableList<ScsCableContainer>();
    [PropertyAttribute(Text = "Группы", ReadOnly = true)]
    public List<ScsCableContainer> CabelContainers
    {
      get { return _cabelContainers.Value; }
    }
    #endregion
    #region IsObjectSegment
    private bool _isObjectSegment;

    public bool IsObjectSegment
    {
      get { return _isObjectSegment; }
      set { _isObjectSegment = value; }
    }
    #endregion
    #region IsWayByGroup
    private ClearableEmpty<HashSet<object>> _groups = new ClearableEmpty<HashSet<object>>();

    public HashSet<Object> Groups
    {
      get { return _groups.Value; }
    }

    /// <summary>
    /// Object segments accept every group; other segments accept only groups present in Groups.
    /// </summary>
    public override bool IsWayByGroup(object group)
    {
      if (IsObjectSegment)
        return true;

      return Groups.Contains(group);
    }
    #endregion
    #region IsWayByCabel
    /// <summary>
    /// Null when the segment has no container for the group; otherwise the container's record
    /// lookup decides.
    /// </summary>
    public ElCabelRecord IsWayByCabel(GlobalId groupId, GlobalId cabelId)
    {
      var container = IsCabelContainer(groupId);
      if (container == null)
        return null;

      return container.IsCabelRecord(cabelId);
    }
    #endregion
    #region TraceName
    private string _traceName="-";

    private bool _isNamedProcessed;
    public bool IsNamedProcessed
    {
      get { return _isNamedProcessed; }
      set { _isNamedProcessed = value; }
    }
    public string TraceName
    {
      get { return _traceName; }
      set { _traceName = value; }
    }
    [PropertyAttribute(Text = "Имя трассы", ReadOnly = true)]
    public string TraceNameProp
    {
      get { return _traceName; }
    }
    #endregion

    public void AppendCable(object cable, GlobalId groupId)
    {
      var container = GetContainer(groupId);
      container.SegmentCabels.Add(cable);
    }
    #endregion
    #region Методы


    public void ClearScsFillList()
    {
      // Заполнение нитками
      CordN = 0;
      CordS = 0;
    }

    /// <summary>
    /// A null group id removes all containers. Any other id only clears the threads of its
    /// container and does nothing if the id has none.
    /// </summary>
    public void ClearThreads(GlobalId groupId)
    {
      if (groupId.IsNull)
      {
        CabelContainers.Clear();
      }
      else
      {
        var container = IsCabelContainer(groupId);
        if (container != null)
          container.ClearThreads();
      }
    }
    /// <summary>
    /// Returns the new pair only on the call that first gives the container a pair. Later calls for
    /// the same group return null, so a caller receives each pair once.
    /// </summary>
    public SegmentGroupContainerPair AppendThreads(List<ElPhaseThread> portPhaseThreads, GlobalId groupId)
    {
      ScsCableContainer container = GetContainer(groupId);
      container.AppendThreads(portPhaseThreads);
      if (container.Pair == null)
      {
        container.Pair = new SegmentGroupContainerPair(this, container);
        return container.Pair;
      }
      else
      {
        return null;
      }
    }

    /// <summary>
    /// Linear search by AcId. Creating on a miss keeps one container per group id as long as
    /// containers are added only here.
    /// </summary>
    public ScsCableContainer GetContainer(GlobalId groupId)
    {
      foreach (ScsCableContainer container in CabelContainers)
      {
        if (container.AcId == groupId)
          return container;
      }
      ScsCableContainer newContainer = new ScsCableContainer();
      newContainer.AcId = groupId;
      CabelContainers.Add(newContainer);
      return newContainer;
    }
    /// <summary>
    /// Lookup only: unlike GetContainer it never adds a container, and it returns null on a miss.
    /// </summary>
    public ScsCableContainer IsCabelContainer(GlobalId groupId)
    {
      foreach (ScsCableContainer container in CabelContainers)
      {
        if (container.AcId == groupId)
          return container;
      }
      return null;

    }

    public void SeparateThreadsToCabels(ScsCableContainer container)
    {
      if (container != null)
        container.SeparateThreadsToCabels();
    }


    #endregion

    #region CordN
    private int _cordN;

    public int CordN
    {
      get { return _cordN; }
      set { _cordN = value; }
    }
    #endregion

    #region CordS
    private double _cordS;


    public double CordS
    {
      get { return _cordS; }
      set { _cordS = value; }
    }
    #endregion


  }
}
