using System;
using Galmeria.Reflection;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;
using Galmeria.Utils;

namespace Galmeria.SCS.RoomServices
{
  /// <summary>
  /// The isolines that the point method draws for a room: one child per illumination level.
  /// Saved with the room as XML through ItemSerializer.
  /// </summary>
  [ItemSerializable]
  public class IlluminationRootItem : ItemComposite
  {
    public IlluminationRootItem()
    {
      Name = "IsoLines";
      Text = "Изолинии";
    }

    public override string ToString()
    {
      return string.Format("Изолиний: {0}", Children.Count);
    }
  }

  /// <summary>
  /// One isoline: the illumination level in lux and the colour it is drawn in.
  /// </summary>
  [ItemSerializable]
  public class IlluminationItem : Item
  {
    private double _illumination;
    private CwColor _illuminationColor = CwColors.Red;

    [ItemPropertySerializable]
    [Property(Text = "Освещенность, лк")]
    public double Illumination
    {
      get { return _illumination; }
      set
      {
        _illumination = value;
        Text = string.Format("{0} лк", value);
      }
    }

    [ItemPropertySerializable]
    [Property(Text = "Цвет")]
    public CwColor IlluminationColor
    {
      get { return _illuminationColor; }
      set { _illuminationColor = value; }
    }
  }
}
