/*
 * Defines the cabinet kit data type for SCS. A new kit gets a default name, and GetUtilityTypes
 * tells the DbUtilitySet base which item types a kit may hold.
 */
using Galmeria.Acad;
using Galmeria.Data;
using Galmeria.Studio;
using Galmeria.Studio.Reflection;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Galmeria.SCS.DbObjects;

namespace Galmeria.SCS.Utility
{
    [DataType(Text = "Комплектации монтажных шкафов",
        Category = "Материалы и комплектации",
        Application = new[] { ApplicationTypeEnum.SCS })]
    [ItemSerializable]
    public class DbScsShellUtilitySet : DbUtilitySet
    {
        public DbScsShellUtilitySet()
            : base()
        {
            this.Name = "Комплектация шкафа";
        }

        public override List<Type> GetUtilityTypes()
        {
            // Only shell utilities and CAE material utilities are allowed. A new list is returned
            // on each call.
            var types = new List<Type> { typeof(DbScsShellUtility), typeof(DbCaeMaterialUtility) };
            return types;
        }
    }
}
