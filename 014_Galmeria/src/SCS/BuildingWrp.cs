/*
 * Tree node for one building, captioned with its index. The parameterless constructor instead
 * makes the node that gathers rooms not attached to any floor, and IsUnused marks that node true.
 */
using Galmeria.ObjectLib.WireCommon;
using Galmeria.Studio.Tree;

namespace Galmeria.SCS
{
  public class BuildingWrp : ItemComposite
  {
    public BuildingWrp()
    {
      Text = "Помещения не привязанные к этажам";
      Image = Images.Building;

      IsUnused = true;
    }

    public BuildingWrp(int buildingIndex)
    {
      BuildingIndex = buildingIndex;

      Text = string.Format("Здание {0}", buildingIndex);
      Image = Images.Building;

      IsUnused = false;
    }

    public int BuildingIndex { get; private set; }

    public bool IsUnused { get; private set; }
  }
}
