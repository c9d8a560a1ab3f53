using Galmeria.ModuleBase;

namespace Galmeria.SCS.RoomServices
{
  /// <summary>
  /// The module's component for the rooms' 3D view; the rooms give their parts themselves
  /// (I3DViewPartsObject) to the 3D view service.
  /// </summary>
  public class RoomDraw3dService : CwComponent
  {
  }
}
