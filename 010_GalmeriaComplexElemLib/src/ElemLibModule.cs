/*
 * Module class holding one shared Trace3dGenerator, created during static initialisation and
 * exposed read-only through a static property.
 */
using Galmeria.Acad;
using Galmeria.ComplexElemLib.Module.Trace3dGenerator;
using Galmeria.ModuleBase;

namespace Galmeria.ComplexElemLib {
  public class ElemLibModule : CwModule {
    private static readonly Trace3dGenerator _trace3DGenerator = new Trace3dGenerator();

    public static Trace3dGenerator Trace3DGenerator {
      get {
        return _trace3DGenerator;
      }
    }
  }

}
