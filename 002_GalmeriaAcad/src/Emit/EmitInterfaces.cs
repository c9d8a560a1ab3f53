/*
 * Contracts for creating an object, and for reading or writing one property on a given object.
 */
namespace Galmeria.Acad.Emit {
  public interface IEmitCreator {
    object Create();
  }

  public interface IEmitPropAccessor {
    object GetValue(object obj);
    void SetValue(object obj, object val);
  }
}
