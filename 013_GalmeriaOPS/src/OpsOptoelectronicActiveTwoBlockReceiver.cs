/*
 * Adds no behaviour to OpsGuardAnnunciator; only the UgoType registration and the version constant
 * differ.
 */
using Galmeria.Acad;


namespace Galmeria.OPS
{
  [UgoType(5017, Text = "Извещатель охранный оптико-электронный активный двублочный. Приемник(ОПС)", Version=version)]
  public class OpsOptoelectronicActiveTwoBlockReceiver : OpsGuardAnnunciator
  {
    public new const int version = 19;
  }
}
