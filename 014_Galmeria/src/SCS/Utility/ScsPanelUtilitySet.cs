/*
 * Declares the panel utility set, listing the two database utility types it may hold and the
 * database type that backs the set.
 */
using System;
using System.Collections.Generic;
using Galmeria.CAE;
using Galmeria.Acad;
using Galmeria.SCS.DbObjects;

namespace Galmeria.SCS.Utility
{
  
  [UgoType(2067, Text="ScsPanelUtilitySet", Version=version, IsDo=true)]
  public class ScsPanelUtilitySet : AcadUtilitySet
  {
    /// <summary>
    /// Fed into the UgoType attribute's Version.
    /// </summary>
    public const int version = 2;

    public ScsPanelUtilitySet()
    {
      Name = "Комплектация панели";
    }

    public override List<Type> GetUtilityTypes()
    {
      return new List<Type>(new Type[] { typeof(DbScsPanelUtilityUnit),
        typeof(DbCaeMaterialUtility)
      });
    }

    public override Type GetDbUtilitySetType()
    {
      return typeof(DbScsPanelUtilitySet);
    }
  }
}
