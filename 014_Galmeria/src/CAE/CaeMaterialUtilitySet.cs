/*
 * Defines the drawing-side utility set for material kitting and ties it to its database record,
 * DbCaeMaterialUtilitySet. Db exposes the stored record, EmptyDbRef supplies that record class's
 * shared empty object, and both type methods point at the material utility classes, so a set
 * accepts only DbCaeMaterialUtility entries.
 */
using System;
using System.Collections.Generic;

using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.SCS.DbObjects;

namespace Galmeria.CAE
{
    [UgoType(2083, Text = "CaeMaterialUtilitySet", Version = version, IsDo = true)]
    public class CaeMaterialUtilitySet : AcadUtilitySet
    {
        public const int version = 2;

        public CaeMaterialUtilitySet()
        {
            Name = "Комплектация материалов";
        }

        /// <summary>
        /// Gives null when DbRef is not a DbCaeMaterialUtilitySet, because the "as" cast does not
        /// throw.
        /// </summary>
        public new DbCaeMaterialUtilitySet Db
        {
            get { return DbRef as DbCaeMaterialUtilitySet; }
        }

        protected override IDbObject EmptyDbRef()
        {
            return DbCaeMaterialUtilitySet.EmptyObjRef;
        }

        /// <summary>
        /// Lists only DbCaeMaterialUtility; a new list is built on each call, so callers may change
        /// it freely.
        /// </summary>
        public override List<Type> GetUtilityTypes()
        {
            return new List<Type>
                {
                    typeof(DbCaeMaterialUtility)
                };
        }

        public override Type GetDbUtilitySetType()
        {
            return typeof(DbCaeMaterialUtilitySet);
        }
    }
}
