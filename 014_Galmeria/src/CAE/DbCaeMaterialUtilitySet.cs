/*
 * Database record for a material kitting set, paired with CaeMaterialUtilitySet through
 * ObjectType. It keeps one static empty object, written by SetEmptyObject and read by EmptyObjRef;
 * CaeMaterialUtilitySet uses that value as its empty reference. The allowed utility types and the
 * icon are fixed.
 */
using System;
using System.Collections.Generic;

using Galmeria.Acad;
using Galmeria.Data;
using Galmeria.SCS.DbObjects;
using Galmeria.Studio;
using Galmeria.Studio.Reflection;

namespace Galmeria.CAE
{
    [ItemSerializable]
    [DataType(Text = "Комплектации материалов", Category = "Материалы и комплектации")]
    public class DbCaeMaterialUtilitySet : DbUtilitySet
    {
        public DbCaeMaterialUtilitySet()
        {
            Name = "Комплектация материалов";
        }

        public override Type ObjectType()
        {
            return typeof (CaeMaterialUtilitySet);
        }

        /// <summary>
        /// An instance method that writes a static field, so whichever call comes last sets the
        /// empty object for every instance.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            _dbEmptyRef = emptyObject;
        }

        /// <summary>
        /// Stays null until SetEmptyObject has been called on some instance.
        /// </summary>
        private static IDbObject _dbEmptyRef;

        public static IDbObject EmptyObjRef
        {
            get { return _dbEmptyRef; }
        }

        /// <summary>
        /// Must list the same utility type as CaeMaterialUtilitySet.GetUtilityTypes so both sides
        /// accept the same entries.
        /// </summary>
        public override List<Type> GetUtilityTypes()
        {
            List<Type> utilityTypes = new List<Type>
                {
                    typeof (DbCaeMaterialUtility)
                };

            return utilityTypes;
        }

        public override Enum Image
        {
            get
            {
                return ObjectLib.WireCommon.Images.NewMaterial;
            }
        }
    }
}
