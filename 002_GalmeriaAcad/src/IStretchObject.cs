/*
 * Reports stretch sizes along X and Y and whether stretching is needed.
 */
namespace Galmeria.Acad {
  public interface IStretchObject{
    double StretchSizeX { get; }
    double StretchSizeY { get; }
    bool IsNeedStretch { get;}
  }
}
