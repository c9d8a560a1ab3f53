using System;
using System.Collections.ObjectModel;
using Galmeria.ObjectLib.WireCommon;

namespace Galmeria.SCS.RoomServices
{
  /// <summary>
  /// A root of the room manager's tree: a building with its floors, the rooms no floor holds, or the
  /// lighting areas. AreaObjects are the contours under it.
  /// </summary>
  public class ContourRootWrap : IRoomMgrContour
  {
    private readonly ObservableCollection<object> _areaObjects = new ObservableCollection<object>();
    private readonly string _name;
    private Enum _image;

    /// <summary>
    /// The root of the rooms that belong to no floor.
    /// </summary>
    public ContourRootWrap()
      : this("Помещения без этажа")
    {
      _image = Images.RoomCircle;
    }

    public ContourRootWrap(int buildingIndex)
      : this(string.Format("Здание {0}", buildingIndex))
    {
      _image = Images.Building;
    }

    public ContourRootWrap(string name)
    {
      _name = name;
      _image = Images.Floor;
    }

    public ObservableCollection<object> AreaObjects
    {
      get { return _areaObjects; }
    }

    public string ContourName
    {
      get { return _name; }
    }

    public Enum ContourImage
    {
      get { return _image; }
      set { _image = value; }
    }

    public override string ToString()
    {
      return _name;
    }
  }
}
