namespace Galmeria.SCS
{
  /// <summary>
  /// An object that the alarm (OPS) schemas show: a controller or a distribution cabinet.
  /// </summary>
  public interface IOpsSchemaObject
  {
  }
}
