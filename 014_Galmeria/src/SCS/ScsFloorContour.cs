/*
 * Drawing contour for one floor that holds the building number, floor number, a free description
 * and the floor height, shown in the property grid in order 100 to 103. Its tooltip text is
 * rebuilt on each save, and its default layer comes from layer settings keyed by the type name.
 * AreaObjects lists only the room contours inside it, sorted by the room numerator's comparison.
 * ContourName and ContourImage give its caption and icon as a room manager contour.
 */
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Reflection;
using Galmeria.SCS.RoomServices;
using Galmeria.Studio;
using Galmeria.Studio.WPF.PropertyGrid;
using System;
using System.Collections.ObjectModel;
using System.Text;

namespace Galmeria.SCS
{
  /// <summary>Контур этажа.</summary>
  [UgoType(2047, Text = "Контур этажа", Version = version, IsVisibleInUgoEditor = false, IsShowInPropPage = true)]
  public class ScsFloorContour : AcadContour, IRoomMgrContour
  {
    /// <summary>Версия</summary>
    public const int version = 4;
    private int _roomFloor;
    /// <summary>
    /// New contours start as building 1, floor 0, an empty description and a height of 3.0 m.
    /// </summary>
    private int _buildingIndex = 1;
    private string _floorDescription = string.Empty;
    private double _floorHeight = 3.0;

    /// <inheritdoc />
    public override void OnSave(IWsWoWrapper wo)
    {
      base.OnSave(wo);
      // The tooltip is refreshed at each save, so it follows the current floor and building
      // numbers.
      wo.TooltipString = this.GetTooltipString();
    }

    /// <inheritdoc />
    protected override void SetDefaultObjectLayer()
    {
      // The layer is looked up by the name "ScsFloorContour"; without a configured layer the
      // method returns before setting a layer.
      this.IsCircleNote = false;
      AcadSystemLayer layer = CaeModule.SettingsService.LayerSettings.GetLayer(typeof (ScsFloorContour).Name);
      if (layer == null)
        return;
      ToolwareModule.LayerService.SetObjectLayer(this, layer);
      this.TextLayerName = layer.LayerName;
    }

    /// <inheritdoc />
    public override string GetTooltipString()
    {
      StringBuilder stringBuilder = new StringBuilder();
      // For floor 2 in building 1 the text is "Номер этажа: 2\nНомер здания: 1\n".
      stringBuilder.Append("Номер этажа: " + this.RoomFloor + "\n");
      stringBuilder.Append("Номер здания: " + this.BuildingIndex + "\n");
      return stringBuilder.ToString();
    }

    /// <exclude />
    [Galmeria.Reflection.PropertyOrder(101)]
    [UgoProperty]
    [Property(Text = "Номер этажа", Category = "1. Характеристики")]
    public int RoomFloor
    {
      get
      {
        return this._roomFloor;
      }
      set
      {
        this._roomFloor = value;
        // A floor change marks the object changed and also notifies property listeners;
        // BuildingIndex below only marks it changed, and description and height do neither.
        this.OnObjectChanged();
        this.NotifyPropertyChanged("RoomFloor");
      }
    }

    /// <inheritdoc />
    [Galmeria.Reflection.PropertyOrder(100)]
    [UgoProperty]
    [Property(Text = "Номер здания", Category = "1. Характеристики")]
    public int BuildingIndex
    {
      get
      {
        return this._buildingIndex;
      }
      set
      {
        this._buildingIndex = value;
        this.OnObjectChanged();
      }
    }

    /// <inheritdoc />
    [Galmeria.Reflection.PropertyOrder(103)]
    [UgoProperty]
    [Property(Text = "Комментарий", Category = "1. Характеристики", Description = "Крыло А, Секция А и т.п")]
    public string FloorDescription
    {
      get
      {
        return this._floorDescription;
      }
      set
      {
        this._floorDescription = value;
      }
    }

    /// <inheritdoc />
    [Galmeria.Reflection.PropertyOrder(102)]
    [DynamicPropertyFilter("AppType", "OPS")]
    [UgoProperty]
    [Property(Text = "Высота этажа, м", Category = "1. Характеристики")]
    public double FloorHeight
    {
      get
      {
        return this._floorHeight;
      }
      set
      {
        this._floorHeight = value;
      }
    }

    /// <inheritdoc />
    [Property(Visible = false)]
    public ApplicationTypeEnum AppType
    {
      // Hidden from the grid, it supplies the AppType value that the filter on FloorHeight names.
      get
      {
        return CaeApplication.ApplicationType;
      }
    }

    public ObservableCollection<object> AreaObjects
    {
      get
      {
        // A new sorted collection is built on every read, so changes made to it are not kept; the
        // cast reaches the interface's own AreaObjects, which this property hides, and entries
        // other than ScsRoomContour are skipped.
        SortedObservableCoolection<object> sortedObservableCoolection = new SortedObservableCoolection<object>(ScsRoomNumeratorService.RoomMgrContourComparison);
        foreach (IAreaObject area in ((IAreaContour) this).AreaObjects)
        {
          if (area is ScsRoomContour)
            sortedObservableCoolection.Add(area);
        }
        return sortedObservableCoolection;
      }
    }

    public string ContourName
    {
      get
      {
        // Floor 2 with the description "Крыло А" gives "Этаж 2 Крыло А"; an empty or null
        // description leaves a trailing space.
        return string.Format("Этаж {0} {1}", this.RoomFloor, this.FloorDescription == null ? "" : this.FloorDescription);
      }
    }

    public Enum ContourImage
    {
      get
      {
        return Galmeria.ObjectLib.WireCommon.Images.Floor;
      }
    }
  }
}
