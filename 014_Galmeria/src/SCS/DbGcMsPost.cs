/*
 * Describes a kit item for mounting a load-bearing element. It keeps an installation method and a
 * reference to a utility-set configuration, both shown as editable properties in the first
 * category at order 102 and 103. Text and Description return the same fixed string.
 */
using System;
using Galmeria.Data;
using Galmeria.SCS.DbObjects;
using Galmeria.Studio.Reflection;
using Galmeria.Reflection;
using Galmeria.Acad;
using Galmeria.SCS;
using Galmeria.ObjectLib.WireCommon;

namespace Galmeria.SCS
{
    [ItemSerializable]
    public  class DbGcMsPost : DbKitItem
    {
        PostSetMathodEnum _setMethod;
        DbScsGutterUtilitySet _postConfig;

        public DbGcMsPost()
        {
            Text = "Крепление несущего элемента";
        }
        public override string Description
        {
            get
            {
                return "Крепление несущего элемента";
            }
        }
        /// <summary>
        /// The method is stored as a primitive value, while Post below is stored as a database
        /// reference, so only the configuration links to another record.
        /// </summary>
        [Property(Text = "Способ установки", Category = "1. Характеристики", EditorType = typeof(DbEditorExistObject))]
        [PropertyOrderAttribute(102)]
        [DatabaseSerializable(PropertyType = Galmeria.Data.DbSerializablePropertyType.Primitive)]
        public PostSetMathodEnum PostSetMethod 
        {
            // Plain field access with no validation, so any enum value, including undefined ones,
            // is kept.
            get { return _setMethod; }
            set { _setMethod = value; }
        }
        [Property(Text = "Конфигурация узла крепления", Category = "1. Характеристики", EditorType = typeof(DbEditorExistObject))]
        [PropertyOrderAttribute(103)]
        [DatabaseSerializable(PropertyType = Galmeria.Data.DbSerializablePropertyType.Ref)]
        public DbScsGutterUtilitySet Post
        {
            get { return _postConfig; }
            set { _postConfig = value; }
        }



        public override Enum Image
        {
            get
            {
                return Acad.Images.Camera;
            }
        }

    }
}
