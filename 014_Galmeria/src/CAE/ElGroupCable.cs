/*
 * Represents one cable section of a feeder's group net, tied to a trace segment through
 * ItemObject. It derives the full cable length in metres from the segment geometry, a laying
 * reserve, an extra length and a rounding step, and it computes this section's voltage drop from
 * resistance, reactance and load current. Many read-only properties expose these values, with the
 * wire mark and the cable count, in a property grid. Changing SelectionType writes a user cable
 * into the real trace or removes it, saves the trace and rebuilds the group net's cable table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Galmeria.Acad;
using Galmeria.Data;
using Galmeria.Electrica;
using Galmeria.Electrica.DbObjects;
using Galmeria.Kit;
using Galmeria.Reflection;
using Galmeria.SCS;
using Galmeria.Studio;
using Galmeria.Design;

namespace Galmeria.CAE
{
  public class ElGroupCable : ElGroupNetItem
  {
    /// <summary>
    /// Owning group net. FiderId, SelectCustomWire and SelectionType read it without a null check,
    /// so those members need a net.
    /// </summary>
    public ElGroupNet _groupNet;
    /// <summary>
    /// Negative value means the unrounded length has not been computed yet; see
    /// CableLengthWithoutRound.
    /// </summary>
    private double _cableLength = -1;
    private ElCabelRecord _cabelRec;
    private double _roundDelta;
    //------------------------------------------------------------------------------
    #region Конструкторы

    public ElGroupCable()
    {
    }

    /// <summary>
    /// Registers the cable in the group net's GrCables list when a net is given.
    /// </summary>
    public ElGroupCable(ElGroupNet grNet)
    {
      if (grNet != null)
        grNet.GrCables.Add(this);

      _groupNet = grNet;
    }
#endregion

    public GlobalId FiderId
    {
      // The feeder id is the AcId of the group that owns the net.
      get { return _groupNet.Group.AcId; }
    }

    public override string Text
    {
      get { return "Кабель: " + Math.Round(CableLength, 2) + "м."; }
    }

    public ElCabelRecord Cabel
    {
      get { return _cabelRec; }
      set { _cabelRec = value; }
    }

    public ITraceSegment TraceSegment
    {
      get { return ItemObject as ITraceSegment; }
    }

    public ScsCableThreadData BuildThreadData()
    {
      List<ThreadLabel> lst = new List<ThreadLabel>();
      foreach (var thread in Cabel.PhaseThreads)
      {
        lst.Add(thread.Phase);
      }
      ScsCableThreadData threadData = new ScsCableThreadData(lst);
      return threadData;
    }

    //------------------------------ Расчетные свойства
    [PropertyAttribute(Text = "Длина, м", ReadOnly = true, Category = "Участок"), PropertyOrder(100)]
    public double Length
    {
      // Segment length divided by 1000 and rounded to two places; for example, 12345 becomes
      // 12.35.
      get { return Math.Round((ItemObject as ScsTraceSegment).Length/1000, 2); }
    }

    [Property(Text = "Добав. длина, м", ReadOnly = true, Category = "Участок"), PropertyOrder(101)]
    public double AddCabelLength
    {
      get
      {
        // Extra length is added only on the leaf segment of an object; every other segment gets 0.
        if (!TraceSegment.IsLeafObjectSegment)
        {
          return 0;
        }
        return _cableInfoService.GetAddLength(TraceSegment.RealTrace);
      }
    }

    [Property(Text = "Запас кабеля на укладку, %", ReadOnly = true, Category = "Участок"), PropertyOrder(102)]
    public double CableSafeCoef
    {
      get { return _cableInfoService.GetCableSafeCoef(); }
    }

    [PropertyAttribute(Text = "Округление кабеля, м", ReadOnly = true, Category = "Участок"), PropertyOrder(102)]
    public double CableRoundCoef
    {
      get { return _cableInfoService.GetCableRoundCoef(); }
    }

    [Property(Text = "Полная длина, м", ReadOnly = true, Category = "Участок"), PropertyOrder(103)]
    public double CableLengthProp
    {
      get { return Math.Round(CableLength, 2); }
    }

    [PropertyAttribute(Text = "Имя трассы", ReadOnly = true, Category = "Участок"), PropertyOrder(104)]
    public string TraceName
    {
      get
      {
        ScsTraceSegment scsTraceSegment = this.ItemObject as ScsTraceSegment;
        ScsTrace scsTrace = scsTraceSegment.RealTrace as ScsTrace;
        if (scsTrace != null)
          return scsTrace.TraceName;
        else
          return "-";
      }
    }

    [PropertyAttribute(Text = "Ток, A", ReadOnly = true, Category = "Участок"), PropertyOrder(105)]
    public string IcalcPrp
    {
      get
      {
        double iLoad = Icalc;
        return string.Format("{0} A", Math.Round(iLoad, 2));
      }
    }

    public double DeltaU
    {
      get { return dUthis; }
    }

    [Property(Text = "∆U участка", ReadOnly = true, Category = "Участок"), PropertyOrder(106)]
    public string DeltaUPrp
    {
      get { return string.Format("{0} %", Math.Round(DeltaU, 3)); }
    }

    [PropertyAttribute(Text = "Sin", ReadOnly = true, Category = "Участок"), PropertyOrder(107)]
    public string SinPrp
    {
      get
      {
        double sin = SinPhi;
        return Math.Round(sin, 2).ToString();
      }
    }

    [Property(Text = "Cos", ReadOnly = true, Category = "Участок"), PropertyOrder(108)]
    public string CosPrp
    {
      get
      {
        double cos = CosPhi;
        return Math.Round(cos, 2).ToString();
      }
    }

    /// <summary>
    /// Computed once and cached in _cableLength, so later changes to the reserve or the extra
    /// length are not picked up. Example: a segment length of 10000 with a 5% reserve and an extra
    /// 2 gives 10 * 1.05 + 2 = 12.5.
    /// </summary>
    public double CableLengthWithoutRound
    {
      get
      {
        if (_cableLength < 0)
        {
          _cableLength = (ItemObject as ScsTraceSegment).Length/1000.0;
          _cableLength = _cableLength*(1 + CableSafeCoef/100.0) + AddCabelLength;
        }
        return _cableLength;
      }
    }


    public double CableLength
    {
      get
      {
        return CableLengthWithoutRound + RoundDelta;
      }
    }

    private double RoundForCoef(double value, double coef)
    {
      // A zero step leaves the value as it is, and so does a value equal to the extra length.
      if (coef.CompareTo(0) == 0 || value.CompareTo(AddCabelLength) == 0)
      {
        return value;
      }
      // Rounds up to the next multiple of coef: value 12.3 with coef 0.5 gives ceil(24.6) * 0.5 =
      // 12.5.
      double divResult = value / coef;
      return Math.Ceiling(divResult) * coef;
    }

    /// <summary>
    /// Stores how far prevLength is from its rounded value; in the example above the delta is 12.5
    /// - 12.3 = 0.2.
    /// </summary>
    internal void CalculateRoundDelta(double prevLength)
    {
      RoundDelta = RoundForCoef(prevLength, CableRoundCoef) - prevLength;
    }

    public double RoundDelta
    {
      get { return _roundDelta; }
      set
      {
        // Negative values are ignored and the previous delta is kept.
        if (value >= 0)
          _roundDelta = value;
      }
    }

    /// <summary>
    /// Static service shared by all instances. It supplies the extra length, reserve and rounding
    /// step, so it has to be assigned before any length property is read.
    /// </summary>
    public static IElCableAddLengthService _cableInfoService;

    public int CabelNumber
    {
      // With no cable reference the cable count defaults to 1.
      get
      {
        if (_cableRef == null)
          return 1;
        else
          return _cableRef.CabelNumber;
      }
    }

    public ElWire WireCable
    {
      get
      {
        if (_cableRef == null)
          return null;

        return CableRef.DbWire as ElWire;
      }
    }

    public ScsDbCableRef CableRef
    {
      get { return _cableRef; }
      set { _cableRef = value; }
    }

    public bool IsWireDuplicateMode
    {
      // True only when there is more than one cable, the wire is known and its L plus PEN
      // conductors cover all phase threads. Example: 2 cables, a wire with 4 L and 1 PEN
      // conductor, and 4 phase threads give true.
      get
      {
        int cablCount = CabelNumber;
        if (cablCount <= 1)
          return false;

        ElWire wire = WireCable;
        if (wire == null)
          return false;

        int wirethCount = wire.ConductorsNumberL + wire.ConductorsNumberPEN;
        if (wirethCount < Cabel.PhaseThreads.Count)
          return false;

        return true;
      }
    }

    //------------------------------ Кабель
    [PropertyAttribute(Text = "Марка", Category = "Кабель", ReadOnly = true), PropertyOrder(200)]
    public string WireMark
    {
      get
      {
        if (WireCable == null)
          return "Не задан";

        return WireCable.WireMarkSafe.MarkName;
      }
    }

    [Property(Text = "Жилы: ", Category = "Кабель", ReadOnly = true), PropertyOrder(201)]
    public string ConductsDesignation
    {
      get
      {
        if (WireCable == null)
          return "Не задан";

        return WireCable.ConductsDesignation;
      }
    }

    [PropertyAttribute(Text = "Число кабелей", Category = "Кабель", ReadOnly = true),
    PropertyOrder(202)]
    public int CableNumber
    {
      get { return CabelNumber; }
    }

    [Property(Text = "Раскладка жил в кабеле", ReadOnly = true, Category = "Кабель")]
    [PropertyOrder(203)]
    public string CableThreadsData
    {
      get
      {
        ScsCableThreadData threadData = new ScsCableThreadData(Cabel.Phases);
        return threadData.ToString();
      }
    }

    [PropertyAttribute(Text = "Способ задания кабеля", Category = "Кабель"), PropertyOrder(204)]
    public CableSelectionType SelectionType
    {
      get { return _selectionType; }
      set
      {
        // Setting the same value again does nothing, so the trace is not saved or rebuilt.
        if (_selectionType == value)
          return;

        _selectionType = value;
        // MANUAL adds a user cable entry for this feeder and cable; any other value removes it.
        // Both paths save the real trace and rebuild the group net's cable table.
        if (_selectionType == CableSelectionType.MANUAL)
        {
          IScsWireTraceSegment wireTraceSegment = TraceSegment.RealTrace as IScsWireTraceSegment;
          if (wireTraceSegment != null)
          {
            wireTraceSegment.AppendUserCable(ApplicationTypeEnum.Electrica, CableTypeEnum.POWER,
              FiderId, Cabel.CabelId);

            TraceSegment.RealTrace.SaveMe();
            _groupNet.BuildCableTable();
          }
        }
        else
        {
          IScsWireTraceSegment wireTraceSegment = TraceSegment.RealTrace as IScsWireTraceSegment;
          if (wireTraceSegment != null)
          {
            wireTraceSegment.RemoveUserCable(ApplicationTypeEnum.Electrica, CableTypeEnum.POWER,
              FiderId, Cabel.CabelId);
            TraceSegment.RealTrace.SaveMe();
            _groupNet.BuildCableTable();
          }
        }
      }
    }

    [PropertyAttribute(Text = "Кабель", Category = "Кабель", EditorType = typeof(SelectObjectEditor)), PropertyOrder(205)]
    public ElWire CustomWire
    {
      get { return WireCable; }
      // The setter discards the value; a wire is chosen through SelectCustomWire, which asks the
      // group net to edit this record.
      set { return; }
    }

    private ScsDbCableRef _cableRef;
    private CableSelectionType _selectionType;
    private double _cableR;
    private double _cableX;
    private double _workDeltaU;
    private bool _isOnePhaseLoad;

    public ElWire SelectCustomWire()
    {
      return _groupNet.EditRecord(this);
    }

    /// <summary>
    /// Changes the mode without the trace update and table rebuild that the SelectionType setter
    /// performs.
    /// </summary>
    public void SetSelectionType(CableSelectionType selType)
    {
      _selectionType = selType;
    }

    public double CableR
    {
      get { return _cableR; }
      set { _cableR = value; }
    }

    public double CableX
    {
      get { return _cableX; }
      set { _cableX = value; }
    }

    public double WorkDeltaU
    {
      get { return _workDeltaU; }
      set { _workDeltaU = value; }
    }

    public bool IsOnePhaseLoad
    {
      get { return _isOnePhaseLoad; }
      set { _isOnePhaseLoad = value; }
    }

    public void CalcThisDeltaU()
    {
      CalcThisDeltaU(CableLength);
    }

    /// <summary>
    /// The result is stored in dUthis and shown through DeltaU. A one-phase load uses factor 2 and
    /// a three-phase load uses sqrt(3). Example: I=10, R=1, cos=1, X=0 and length 0.1 in one phase
    /// give 10 * 1 * 2 * 0.1 / (WorkDeltaU * 10); when WorkDeltaU is 0 the division yields infinity
    /// or NaN.
    /// </summary>
    public void CalcThisDeltaU(double lenInM)
    {
      if (IsOnePhaseLoad)
        dUthis = IcalcNormal*(CableR*CosPhiNormal + CableX*SinPhiNormal)*2*lenInM/(WorkDeltaU*10);
      else
        dUthis = IcalcNormal*(CableR*CosPhiNormal + CableX*SinPhiNormal)*lenInM*Math.Sqrt(3)/(WorkDeltaU*10);
    }

    public override string ToString()
    {
      return Text;
    }

    /// <summary>
    /// Set by ElCanalWireTracer to the entry appended on the trace for this cable.
    /// </summary>
    public ScsSegmentCable SegmentCable { get; set; }
  }

}
