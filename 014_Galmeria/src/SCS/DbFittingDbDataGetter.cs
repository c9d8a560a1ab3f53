/*
 * Appends to the caller's list each child of the given object that implements IFittingDataObject
 * and also IDbSpecificationObject, in GetChildren order; the list is not cleared first.
 */
using System.Collections.Generic;
using Galmeria.Reflection;
using Galmeria.Utils;
using Galmeria.Acad;
using Galmeria.Design;

namespace Galmeria.SCS
{
  /// <summary>
  /// Провайдер оборудования, выбираемых из БД
  /// </summary>
  public abstract class DbFittingDbDataGetter
  {
    public static void AddFiitingData(AcadObject acadObj, IList<IDbSpecificationObject> list)
    {
      var tagSpreData = acadObj.GetChildren<IFittingDataObject>(typeof(IFittingDataObject));
      foreach (var acadData in tagSpreData)
      {
        if (acadData is IDbSpecificationObject)
          list.Add(acadData as IDbSpecificationObject);
      }
    }
  }
}
