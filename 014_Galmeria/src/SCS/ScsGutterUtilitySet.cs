/*
 * Registers the gutter mounting utility set as UGO type 2066 at version 2. It tells the framework
 * which database object types the set may contain and which database type backs the set itself.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.SCS.DbObjects;

namespace Galmeria.SCS
{
    [UgoType(2066, Version = version, Text = "ScsGutterUtilitySet", IsDo = true)]
    public class ScsGutterUtilitySet : AcadUtilitySet
    {
        #region Version

        public new const int version = 2;

        #endregion

        public ScsGutterUtilitySet()
        {
            Name = "Узел крепления лотка";
        }

        public override List<Type> GetUtilityTypes()
        {
            // A new list is built on every call, so a caller can change it without affecting later
            // calls.
            List<Type> types = new List<Type>() { typeof(DbScsGutterBolting), typeof(DbCaeMaterialUtilitySet), typeof(DbCaeMaterialUtility) };
            return types;
        }

        public override Type GetDbUtilitySetType()
        {
            return typeof(DbScsGutterUtilitySet);
        }
    }
}
