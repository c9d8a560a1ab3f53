/*
 * Models a consumer section that works out and caches the conductor threads it needs.
 * RequiredPhaseThreads finds the switch section, the feeder and the cable master through the
 * section's child slave objects. It builds phase threads plus one N thread, then appends the
 * threads required by each object on its cable output, calling their own RequiredPhaseThreads in
 * turn. The result stays cached until ClearPhaseThreads sets it to null. The port-slave and
 * cable-supply members forward to the parent object or return fixed values.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.Studio;
using Galmeria.CAE;
using Galmeria.SCS;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Design;
using Galmeria.Utils.NetLib;

namespace Galmeria.Electrica
{
  [UgoType(3098, Text = "Секция потребителя", Version = version, IsDo = true)]
  public class CaeConsumerSection : AcadData, IFiderObject, ISectionObject, IWireThreadObject, IPortSlaveOwner, ICableSupplyObject
  {
    /// <summary>
    /// Passed to the UgoType attribute above as this type's data version.
    /// </summary>
    public const int version = 2;

    private List<ElPhaseThread> PhaseThreads
    {
      get { return _phaseThreads.Value; }
      set { _phaseThreads.Value = value; }
    }
    /// <summary>
    /// Null in this wrapper means not yet computed; RequiredPhaseThreads fills it and
    /// ClearPhaseThreads empties it.
    /// </summary>
    private ClearableSetNull<List<ElPhaseThread>> _phaseThreads = new ClearableSetNull<List<ElPhaseThread>>(null);

    void IWireThreadObject.ClearPhaseThreads()
    {
      PhaseThreads = null;
    }

    /// <summary>
    /// Hook for subclasses: each unit returned adds one extra thread of the feeder's phase,
    /// numbered from 1, in the non-ABC branch of RequiredPhaseThreads; the default adds none.
    /// </summary>
    protected virtual int AdditionalPhaseThreads()
    {
      return 0;
    }

    List<ElPhaseThread> IWireThreadObject.RequiredPhaseThreads
    {
      get
      {
        // The early exits below return an empty list without storing it, so a section with no
        // feeder or no usable id is rebuilt on every read.
        if(PhaseThreads != null)
          return PhaseThreads;

        ElPhaseThreadColl result = new ElPhaseThreadColl();

        GlobalId sectionId = new GlobalId();
        GlobalId cabelId = new GlobalId();

        // The section id is taken from the switch section first and falls back to the feeder id;
        // with no switch section, a cable master's parent replaces it below.
        ElSwitchSection switchSection = GetSwitchSec();
        if(switchSection != null)
          sectionId = switchSection.AcId;

        CaeFider fider = GetFider();
        if(fider == null)
          return result.PhaseThreads;

        cabelId = fider.AcId;
        if(sectionId.IsNull)
          sectionId = fider.AcId;

        if(sectionId.IsNull)
          return result.PhaseThreads;

        ScsCableSlave cableSlave = GetChild<ScsCableSlave>(typeof(ScsCableSlave));

        GlobalId earthMasterId = new GlobalId();

        // A cable slave with a master replaces the cable id with the master's parent and supplies
        // the earth master id; without one, earthMasterId stays an empty GlobalId.
        if(cableSlave != null && cableSlave.Master != null)
        {
          if(switchSection == null)
            sectionId = cableSlave.Master.ParentObject.AcId;

          earthMasterId = cableSlave.Master.AcId;
          cabelId = cableSlave.Master.ParentObject.AcId;
        }

        // An ABC feeder yields one P-type thread; any other phase yields one thread of that phase
        // plus AdditionalPhaseThreads() extras, so a subclass returning 2 gives three phase
        // threads before the N thread.
        if(fider.PhaseVal == ElPhaseEnum.ABC)
        {
          result.AppendThread(new ElPhaseThread(sectionId, earthMasterId, ThreadTypeConverter.GetThreadType(ElPhaseEnum.P)));
        }
        else
        {
          result.AppendThread(new ElPhaseThread(sectionId, earthMasterId, ThreadTypeConverter.GetThreadType(fider.PhaseVal)));

          for(int i = 0; i < AdditionalPhaseThreads(); i++)
            result.AppendThread(new ElPhaseThread(sectionId, earthMasterId, ThreadTypeConverter.GetThreadType(fider.PhaseVal), 1, i + 1));
        }

        AddEarthThread(result, cabelId, earthMasterId);

        ScsCableOut cableOut = GetChild<ScsCableOut>(typeof(ScsCableOut));
        if(cableOut != null)
          AddPhaseThreadsFromCabelSlaves(cableOut, result, earthMasterId, sectionId, cabelId);

        PhaseThreads = result.PhaseThreads;

        return PhaseThreads;
      }
    }

    /// <summary>
    /// Appends exactly one thread labelled N, passing its two id arguments to ElPhaseThread in the
    /// order received.
    /// </summary>
    protected void AddEarthThread(ElPhaseThreadColl reqThreads, GlobalId masterEarthId, GlobalId cabelId)
    {
      List<ThreadLabel> label = new List<ThreadLabel>();
      label.Add(ThreadLabel.N);

      foreach(ThreadLabel thrdLabel in label)
      {
        reqThreads.AppendThread(new ElPhaseThread(masterEarthId, cabelId, thrdLabel));
      }
    }

    protected virtual bool HasWorkN()
    {
      return true;
    }

    /// <summary>
    /// Each downstream thread is copied. If its source is this section, phase ids 3, 4 and 5 get
    /// the last id argument as their source and all other phases get the middle one. Every copy
    /// takes the first id argument as its cable id.
    /// </summary>
    private void AddPhaseThreadsFromCabelSlaves(ScsCableOut cableOut, ElPhaseThreadColl phaseThreads, GlobalId cabelId, GlobalId masterId, GlobalId masterEathId)
    {
      if(cableOut.SlaveList.Count == 0)
        return;

      foreach(AcadObjectRef _slaveObjRef in cableOut.SlaveList)
      {
        ScsCableSlave cableSlave = _slaveObjRef.RefObject as ScsCableSlave;
        if(cableSlave != null)
        {
          IWireThreadObject wireThreadObject = ((IPortSlave)cableSlave).SlaveOwner as IWireThreadObject;

          if(wireThreadObject != null)
          {
            foreach(ElPhaseThread childThread in wireThreadObject.RequiredPhaseThreads)
            {
              ElPhaseThread newThread = new ElPhaseThread(childThread.SourceId, childThread.CabelId, childThread.Phase);

              if(childThread.SourceId == AcId)
              {
                switch(childThread.Phase.Id)
                {
                  case 3:
                  case 4:
                  case 5:
                    newThread.SourceId = masterEathId;
                    break;
                  default:
                    newThread.SourceId = masterId;
                    break;
                }
              }

              newThread.CabelId = cabelId;
              phaseThreads.AppendThread(newThread);
            }
          }
        }
      }
    }

    /// <summary>
    /// Returns null when there is no section slave child or its master is not an ElSwitchSection;
    /// GetFider follows the same pattern for feeders.
    /// </summary>
    public ElSwitchSection GetSwitchSec()
    {
      ElSectionSlave sectionSlave = GetChild<ElSectionSlave>(typeof(ElSectionSlave));
      if(sectionSlave == null)
        return null;

      return sectionSlave.Master as ElSwitchSection;
    }

    public CaeFider GetFider()
    {
      ElFiderSlave fiderSlave = GetChild<ElFiderSlave>(typeof(ElFiderSlave));
      if(fiderSlave == null)
        return null;

      return fiderSlave.Master as CaeFider;
    }

    #region - IPortSlaveOwner -

    string IPortSlaveOwner.PortSlaveTitle
    {
      get { return string.Format("{0} : {1}", ParentObject.TitleName, TitleName); }
    }

    string IPortSlaveOwner.DbName
    {
      get
      {
        // Falls back to an empty string when the parent's RefToDb is null.
        return (ParentObject as IRefToDb).RefToDb != null ? (ParentObject as IRefToDb).RefToDb.DbName : string.Empty;
      }
    }

    Enum IPortSlaveOwner.Image
    {
      get { return ParentObject.Image; }
    }

    #endregion

    #region - ICableSupplyObject -

    bool ICableSupplyObject.IsSingleOut
    {
      get { return true; }
    }

    bool ICableSupplyObject.IsSingleSlave
    {
      get { return true; }
    }

    List<ScsCableOut> ICableSupplyObject.CabelOuts
    {
      get { return GetChildren<ScsCableOut>(typeof(ScsCableOut)); }
    }

    List<ScsCableSlave> ICableSupplyObject.CabelSlaves
    {
      get { return GetChildren<ScsCableSlave>(typeof(ScsCableSlave)); }
    }

    bool ICableSupplyObject.IsTrainMaster
    {
      get { return true; }
    }

    /// <summary>
    /// Ignores the id and answers with this section.
    /// </summary>
    AcadObject ICableSupplyObject.GetCabelInDevice(GlobalId cabelId)
    {
      return this;
    }

    #endregion

    public override Enum Image
    {
      get { return ObjectLib.WireCommon.Images.ArrowLeft1; }
    }
  }
}
