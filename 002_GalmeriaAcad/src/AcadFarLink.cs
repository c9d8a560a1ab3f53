/*
 * Pairs an object reference and up flag with a displayed name.
 */
namespace Galmeria.Acad {

  public class AcadFarLink {
    public bool isUp;
    public AcadObjectRef objRef;

    public override string ToString() {
      return name;
    }

    public string name = "-";
  }

}
