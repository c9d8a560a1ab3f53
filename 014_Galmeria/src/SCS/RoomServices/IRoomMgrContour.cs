using System;
using System.Windows;

namespace Galmeria.SCS.RoomServices
{
  /// <summary>
  /// A contour that the room manager shows in its tree: a floor, a room or a lighting area.
  /// </summary>
  public interface IRoomMgrContour
  {
    string ContourName { get; }

    Enum ContourImage { get; }
  }

  /// <summary>
  /// A contour that shows which lighting calculations (utilization factor, point method) are done.
  /// </summary>
  public interface ICalcMethodImageProvider
  {
    Enum CalcMethodImage { get; }

    Visibility CalcImageVisibility { get; }
  }
}
