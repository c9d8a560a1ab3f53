/*
 * Fills empty short names from full names on the data objects of types assignable to DbAcadDevice.
 * Other types are left untouched, as are types where either field lookup yields null.
 */
using System;
using Galmeria.Reflection;
using Galmeria.Data;

namespace Galmeria.Acad {
  public class DbNameConverter : IDbConverter {

    public void Convert(IDataTypedSource dataTypedSource) {
      if (!typeof(DbAcadDevice).IsAssignableFrom(dataTypedSource.DataType.Type))
        return;
      var shortNameField = dataTypedSource.DataType.DataFieldsPrimitive["ShortName"];
      var nameField = dataTypedSource.DataType.DataFieldsPrimitive["Name"];

      if (shortNameField == null || nameField == null)
        return;

      foreach (IDataObject dataObject in dataTypedSource.DataObjects) {
        String shortName = shortNameField.GetValue(dataObject) as String;
        // A null or empty ShortName takes the Name value, so ShortName "" with Name "Pump" becomes
        // "Pump". A non-empty ShortName is kept.
        if (String.IsNullOrEmpty(shortName))
          shortNameField.SetValue(dataObject, nameField.GetValue(dataObject));
      }

    }

    public int PriorityLevel {
      get { return 0; }
    }
  }
}
