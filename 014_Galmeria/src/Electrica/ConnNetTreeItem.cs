/*
 * Builds a tree node for the connection-net view that wraps one or more EtConnNetItem entries for
 * display, a context menu and a property grid. Construction folds a run of cable items, each with
 * a single cable child, into one node. It then creates child nodes for a group device's control
 * connections and for the remaining children, each built recursively. When a node holds several
 * merged cable items, its text and property object come from the nested ElGroupCableArr. That
 * class sums their lengths and voltage drop and reads every other value from the first cable.
 */
using System;
using System.Collections.Generic;
using Galmeria.Design;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.Tree;
using Galmeria.Utils;
using Galmeria.Acad;
using Galmeria.CAE;
using System.Linq;
using Galmeria.Et;
using Galmeria.Common;

namespace Galmeria.Electrica
{
  internal class ConnNetTreeItem : ItemComposite
  {
    /// <summary>
    /// Ordered list of the items merged into this node: the first is the one passed to the
    /// constructor, and the last is the one that ConnNetItem, Image and TextColor read.
    /// </summary>
    private List<EtConnNetItem> _connNetItem = new List<EtConnNetItem>();

    public ConnNetTreeItem(EtConnNetItem connNetItem, ShowObjectsOnPlanDelegate showObjectsOnPlanDelegate, bool buildRecursive)
    {
      ShowObjectsOnPlan = showObjectsOnPlanDelegate;
      // A null item leaves the list empty and builds nothing; Text then returns an empty string
      // and PropertyObject returns null.
      if(connNetItem == null)
        return;

      _connNetItem.Add(connNetItem);

      Build(buildRecursive);
    }

    /// <summary>
    /// Builds the full subtree: the child nodes created in BuildRecursive use this overload, so
    /// recursion reaches every level.
    /// </summary>
    public ConnNetTreeItem(EtConnNetItem connNetItem, ShowObjectsOnPlanDelegate showObjectsOnPlanDelegate)
      : this(connNetItem, showObjectsOnPlanDelegate, true)
    { }

    public ShowObjectsOnPlanDelegate ShowObjectsOnPlan { get; set; }

    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
    {
      List<AcadNode> nodes = new List<AcadNode>();

      // Only wrapped items whose ItemObject is an AcadNode can be shown on the plan; isReadOnly
      // does not change the result.
      if(_connNetItem.Count != 0)
        nodes.AddRange(_connNetItem.Select(etConnNetItem => etConnNetItem.ItemObject).OfType<AcadNode>());

      var contextMenuItemList = new List<ContextMenuCommandItem>();

      // The command is offered only when a delegate is set and at least one node was found; the
      // lambda keeps this node list for the click.
      if(ShowObjectsOnPlan != null && nodes.Count > 0)
      {
        ContextMenuCommandItem viewCommandItem = new ContextMenuCommandItem("Показать на плане");
        viewCommandItem.ClickDelegate = e => ShowObjectsOnPlan(nodes);
        viewCommandItem.Image = ObjectLib.WireCommon.Images.ShowObjectsOnPlan;
        contextMenuItemList.Add(viewCommandItem);
      }

      return contextMenuItemList;
    }

    private void Build(bool buildRecursive)
    {
      if(buildRecursive)
        BuildRecursive(ConnNetItem);
    }

    public override string Text
    {
      get
      {
        // E.g. three merged sections of 4.004, 5 and 6.003 m read as "Кабель: 15.01м.", because
        // the summed full length is rounded to two decimals.
        if(_connNetItem.Count == 1)
          return _connNetItem[0].Text;
        
        if(_connNetItem.Count > 1)
        {
          ElGroupCableArr cableArr = new ElGroupCableArr(_connNetItem);
          return string.Format("Кабель: {0}м.",cableArr.CableLengthProp);
        }

        return "";
      }
    }

    public override System.Enum Image { get { return ConnNetItem.ItemImage; } }

    public override CwColor TextColor { get { return ConnNetItem.ItemColor; } }
   
    //----- BuildRecursive -----
    private void BuildRecursive(EtConnNetItem currentConnNetItem)
    {
      // A cable item with exactly one child whose property object is also a cable is folded into
      // this node instead of becoming a child, and the walk continues from that child. This branch
      // returns before any children are added, so only the last item of the run gets child nodes.
      if(currentConnNetItem.Children.Count == 1 && currentConnNetItem is ElGroupCable && currentConnNetItem.Children[0].PropertyObject is ElGroupCable)
      {
        _connNetItem.Add(currentConnNetItem.Children[0]);
        BuildRecursive(currentConnNetItem.Children[0]);
        return;
      }

      ElGroupDevice groupDevice = (currentConnNetItem as ElGroupDevice);
      // A group device's control connections are added ahead of its ordinary children.
      if(groupDevice != null && groupDevice.ControlConnections != null)
      {
        foreach(var subItem in groupDevice.ControlConnections)
        {
          ConnNetTreeItem childHandle = new ConnNetTreeItem(subItem, ShowObjectsOnPlan);
          ConnNetTreeItems.Add(childHandle);
        }
      }

      foreach(var subItem in currentConnNetItem.Children)
      {
        ConnNetTreeItem childHandle = new ConnNetTreeItem(subItem, ShowObjectsOnPlan);
        ConnNetTreeItems.Add(childHandle);
      }
    }

    //------ CreateItemCollection -----
    protected override IItemCollection<IItem> CreateItemCollection()
    {
      // Makes Children a collection of ConnNetTreeItem, which the ConnNetTreeItems cast depends
      // on.
      return new ItemCollection<ConnNetTreeItem>(this);
    }

    //-------- ConnNetTreeItems ----------
    public IItemCollection<ConnNetTreeItem> ConnNetTreeItems { get { return Children as IItemCollection<ConnNetTreeItem>; } }

    //------ ConnNetItem---------
    private EtConnNetItem ConnNetItem { get { return _connNetItem[_connNetItem.Count - 1]; } }

    /// <summary>
    /// Returns the internal list itself, so a caller that changes it also changes this node's text,
    /// image and property object.
    /// </summary>
    public List<EtConnNetItem> ConnNetItems { get { return _connNetItem; } }

    ///---------- PropertyObject-----------
    public object PropertyObject
    {
      get
      {
        // A single feeder is shown through a wrapper from CaeConnGroupFiderWrapper, and any other
        // single item shows its own property object. Several merged items show a new
        // ElGroupCableArr built on each read.
        if(_connNetItem.Count == 0)
          return null;

        if(_connNetItem.Count == 1)
        {
          if(ConnNetItem.PropertyObject is CaeFider)
          {
            return CaeConnGroupFiderWrapper.CreateFiderWrapper(ConnNetItem.PropertyObject as CaeFider);
          }

          return ConnNetItem.PropertyObject;
        }

        return new ElGroupCableArr(_connNetItem);
      }
    }

    #region +++++ ElGroupCableArr +++++
    /// <summary>
    /// Read-only aggregate of a chain of cable sections for the property grid. Length,
    /// AddCabelLength, full length and DeltaU are sums; the safety coefficient, current, sin, cos,
    /// mark and cable data come from the first section only.
    /// </summary>
    private class ElGroupCableArr 
    {

      public ElGroupCableArr(List<EtConnNetItem> cables)
      {
        // Throws NullReferenceException as soon as any item's property object is not an
        // ElGroupCable, so every merged item must carry one.
        foreach(EtConnNetItem item in cables)
        {
          ElGroupCable cable = item.PropertyObject as ElGroupCable;
          if(cable == null)
            throw new NullReferenceException("EtConnNetItem.PropertyObject must be ElGroupCable");

          _cables.Add(cable);
          _length += cable.Length;
          _cableLengthProp += cable.CableLength;
          _addCabelLength += cable.AddCabelLength;
          _deltaU += cable.dUthis;
        }
      }

      [PropertyOrder(100)]
      [Property(Text = "Длина, м", ReadOnly = true, Category = "Участок")]
      public double Length
      {
        get { return _length; }
      }

      [Property(Text = "Добав. длина, м", ReadOnly = true, Category = "Участок")]
      [PropertyOrder(101)]
      public double AddCabelLength
      {
        get { return _addCabelLength; }
      }

      [Property(Text = "Запас кабеля на укладку, %", ReadOnly = true, Category = "Участок")]
      [PropertyOrder(102)]
      public double CableSafeCoef
      {
        get { return _cables[0].CableSafeCoef; }
      }

      [PropertyOrder(103)]
      [Property(Text = "Полная длина, м", ReadOnly = true, Category = "Участок")]
      public double CableLengthProp
      {
        get
        {
          // Rounded to two decimals for display only; the stored sum keeps full precision.
          return Math.Round(_cableLengthProp, 2);
        }
      }

      [PropertyOrder(104)]
      [Property(Text = "Имя трассы", ReadOnly = true, Category = "Участок", ExceptApplication = new[] { ApplicationTypeEnum.SCS })]
      public string TraceName
      {
        get { return string.Empty; }
      }

      [PropertyOrder(105)]
      [Property(Text = "Ток, A", ReadOnly = true, Category = "Участок", ExceptApplication = new[] { ApplicationTypeEnum.SCS })]
      public string Icalc
      {
        get
        {
          double icalc = _cables[0].Icalc;

          return   string.Format("{0} A", Math.Round(icalc,2));
        }
      }

      /// <summary>
      /// Plain sum with no Property attribute; DeltaUPrp shows it rounded to three decimals with a
      /// percent sign.
      /// </summary>
      public double DeltaU
      {
        get
        {
          return _deltaU;
        }
      }

      [Property(Text = "∆U участка", ReadOnly = true, Category = "Участок", ExceptApplication = new[] { ApplicationTypeEnum.SCS })]
      [PropertyOrder(106)]
      public string DeltaUPrp
      {
        get
        {
          return   string.Format("{0} %", Math.Round(DeltaU, 3));
        }
      }

      [Property(Text = "Sin", ReadOnly = true, Category = "Участок", ExceptApplication = new[] { ApplicationTypeEnum.SCS })]
      [PropertyOrder(107)]
      public string Sin
      {
        get
        {
          double sin = _cables[0].SinPhi;
          return Math.Round(sin, 2).ToString();
        }
      }

      [PropertyOrder(108)]
      [Property(Text = "Cos", ReadOnly = true, Category = "Участок", ExceptApplication = new[] { ApplicationTypeEnum.SCS })]
      public string Cos
      {
        get
        {
          double cos = _cables[0].CosPhi;
          return Math.Round(cos, 2).ToString();
        }
      }

      [Property(Text = "Список участков", Category = "Участок", ReadOnly = true)]
      [PropertyOrder(109)]
      public List<ElGroupCable> Cables
      {
        get { return _cables; }
      }

      [PropertyOrder(200)]
      [Property(Text = "Марка", Category = "Кабель", ReadOnly = true)]
      public string WireMark
      {
        get { return _cables[0].WireMark; }
      }

      [Property(Text = "Жилы: ", Category = "Кабель", ReadOnly = true)]
      [PropertyOrder(201)]
      public string ConductsDesignation
      {
        get { return _cables[0].ConductsDesignation; }
      }

      [PropertyOrder(202)]
      [Property(Text = "Число кабелей", Category = "Кабель", ReadOnly = true)]
      public int CableNumber
      {
        get { return _cables[0].CabelNumber; }
      
      }

      [Property(Text = "Раскладка жил в кабеле", ReadOnly = true, Category = "Кабель")]
      [PropertyOrder(203)]
      public string CableThreadsData
      {
        get { return _cables[0].CableThreadsData; }
      }

      /// Способ задания кабеля
      [Property(Text = "Способ задания кабеля", Category = "Кабель")]
      [PropertyOrder(205)]
      public CableSelectionType SelectionType
      {
        get { return _cables[0].SelectionType; }
        // Setters write only to the first section, so the other merged sections keep their own
        // values.
        set { _cables[0].SelectionType = value; }
      }

      /// Провод произвольный
      [PropertyOrder(206)]
      [Property(Text = "Кабель", Category = "Кабель", EditorType = typeof(SelectObjectEditor))]
      public ElWire CustomWire
      {
        get { return _cables[0].CustomWire; }
        set { _cables[0].CustomWire = value; }
      }

      public ElWire SelectCustomWire()
      {
        return _cables[0].SelectCustomWire();
      }

      /// <summary>
      /// E.g. a 15.007 m total prints as "Участок (15.01 м )".
      /// </summary>
      public override string ToString()
      {
        return "Участок (" + CableLengthProp.ToString() + " м )";
      }

      #region Данные
      private List<ElGroupCable> _cables = new List<ElGroupCable>();
      private double _length, _addCabelLength, _cableLengthProp, _deltaU;
      #endregion
    }
    #endregion ElGroupCableArr
  }
}
