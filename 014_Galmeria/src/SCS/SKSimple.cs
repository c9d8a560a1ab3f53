/*
 * Defines tree nodes for kit items in two parallel families, DbTbMs* and DbCcMs*, that share the
 * same logic. Each family has a part node with an IsUse flag that defaults to true, and a mount
 * subclass that adds a mounting interval in metres. In an editable tree a part offers one
 * context-menu command. Clicking it asks the user to pick a material utility from the database. It
 * then adds a DbUtilityUnit child referring to that object and tells the kit its structure
 * changed.
 */
using System;
using Galmeria.Studio.Reflection;
using Galmeria.Acad;
using Galmeria.Data;
using Galmeria.Studio.Tree;
using System.Collections.Generic;

namespace Galmeria.SCS
{

    /// <summary>
    /// Типовое решение из секции Детализация
    /// </summary>
    [ItemSerializable]
    public class DbTbMsPart : DbKitItem
    {
        public DbTbMsPart()
        {
            IsUse = true;
        }

        /// <summary>
        /// Stored with the item; the constructor sets it to true for new parts.
        /// </summary>
        [DatabaseSerializable]
        [Galmeria.Reflection.Property(Text = "Использовать типовой элемент")]
        public bool IsUse { get; set; }

        #region INodeCreator

        /// <summary>
        /// Read-only trees get an empty menu; otherwise the menu holds one add command bound to
        /// AddPartsClick.
        /// </summary>
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            var result = new List<ContextMenuCommandItem>();

            if (!isReadOnly)
            {
                var addParts = new ContextMenuCommandItem("Добавить комплектующие");
                addParts.Image = Galmeria.Platform.Images.AddRow;
                addParts.ClickDelegate = AddPartsClick;
                result.Add(addParts);
            }
            return result;
        }

        /// <summary>
        /// Each step stops quietly on a missing piece: no utility types, nothing selected, no
        /// DataSource, or no table for the selected object's type. The child is created only after
        /// all of these succeed.
        /// </summary>
        protected virtual void AddPartsClick(MenuItemClickEventArgs eventArgs)
        {
            var types = GetUtilityTypes();
            if (types.Count == 0)
                return;

            var utilityObject = Galmeria.Acad.ToolwareModule.DatabaseProxy.SelectDbObjectFromTables(types, UserSelectPredicate) as IDbObject;
            if (utilityObject == null)
                return;

            if (DataSource == null)
                return;

            // The table is looked up by the selected object's runtime type, and its Name becomes
            // the child's UtilityTypeId.
            var dataTypedSource = DataSource.DataTypedSources[utilityObject.GetType()];
            if (dataTypedSource == null)
                return;

            var utilityUnit = new DbUtilityUnit();
            // The child is attached before its fields are filled, and Kit.OnStructureChanged runs
            // last, after the node is complete.
            Children.Add(utilityUnit);
            utilityUnit.UtilityTypeId = dataTypedSource.Name;
            utilityUnit.DbId = utilityObject.DbId;
            utilityUnit.UtilityObject = utilityObject;
            utilityUnit.Image = utilityUnit.Image;   // Обновить картинку
            Kit.OnStructureChanged();
        }

        /// <summary>
        /// Accepts every object; subclasses can override this to narrow the selection.
        /// </summary>
        protected virtual bool UserSelectPredicate(object obj)
        {
            return true;
        }

        /// <summary>
        /// Default searchable types are material utility sets and single material utilities; an
        /// override returning an empty list makes the command do nothing.
        /// </summary>
        protected virtual List<Type> GetUtilityTypes()
        {
            return new List<Type>() { typeof(Galmeria.CAE.DbCaeMaterialUtilitySet), typeof(DbObjects.DbCaeMaterialUtility) };
        }

        #endregion

        #region Overrides of KitItem

        public override System.Enum Image
        {
            get { return Galmeria.ObjectLib.WireCommon.Images.CanalMountSystem; }
        }

        #endregion
    }

    /// <summary>
    /// Типовые крепления
    /// </summary>
    [ItemSerializable]
    public class DbTbMsMount : DbTbMsPart
    {
        /// <summary>
        /// Mounting interval, starting at 1.
        /// </summary>
        private double _postDistance = 1;

        public DbTbMsMount()
            : base()
        {
            // Gives new mount nodes their default caption.
            this.Text = "Крепление";
        }

        [DatabaseSerializable]
        [Galmeria.Reflection.Property(Text = "Частота установки узлов крепления, м")]
        public double PostDistance
        {
            get { return _postDistance; }
            // Zero, negative or NaN values reset the interval to 1, e.g. setting -2 leaves
            // PostDistance at 1.
            set
            {
                if (value > 0)
                {
                    _postDistance = value;
                }
                else
                {
                    _postDistance = 1;
                }
            }
        }
    }

    /// <summary>
    /// Одно типовое решения из секции Крепление
    /// </summary>
    [ItemSerializable]
    public class DbCcMsPart : DbKitItem
    {
        public DbCcMsPart()
        {
            IsUse = true;
        }

        [Galmeria.Reflection.Property(Text = "Использовать типовой элемент")]
        [DatabaseSerializable]
        public bool IsUse { get; set; }

        #region INodeCreator

        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            var result = new List<ContextMenuCommandItem>();

            if (!isReadOnly)
            {
                var addParts = new ContextMenuCommandItem("Добавить комплектующие");
                addParts.Image = Galmeria.Platform.Images.AddRow;
                addParts.ClickDelegate = AddPartsClick;
                result.Add(addParts);
            }
            return result;
        }

        /// <summary>
        /// Добавление комплектующих
        /// </summary>
        /// <param name="eventArgs"></param>
        protected virtual void AddPartsClick(MenuItemClickEventArgs eventArgs)
        {
            // Same steps and early exits as DbTbMsPart.AddPartsClick. The two copies are
            // independent, so a change to one does not reach the other.
            var types = GetUtilityTypes();
            if (types.Count == 0)
                return;

            var utilityObject = Galmeria.Acad.ToolwareModule.DatabaseProxy.SelectDbObjectFromTables(types, UserSelectPredicate) as IDbObject;
            if (utilityObject == null)
                return;

            if(DataSource==null)
                return;

            var dataTypedSource = DataSource.DataTypedSources[utilityObject.GetType()];
            if (dataTypedSource == null)
                return;

            var utilityUnit = new DbUtilityUnit();
            Children.Add(utilityUnit);
            utilityUnit.UtilityTypeId = dataTypedSource.Name;
            utilityUnit.DbId = utilityObject.DbId;
            utilityUnit.UtilityObject = utilityObject;
            utilityUnit.Image = utilityUnit.Image;   // Обновить картинку
            Kit.OnStructureChanged();
        }

        protected virtual bool UserSelectPredicate(object obj)
        {
            return true;
        }

        protected virtual List<Type> GetUtilityTypes()
        {
            // Same default types as in DbTbMsPart.
            return new List<Type>() { typeof(Galmeria.CAE.DbCaeMaterialUtilitySet), typeof(DbObjects.DbCaeMaterialUtility) };
        }

        #endregion

        #region Overrides of KitItem

        public override System.Enum Image
        {
            get { return Galmeria.ObjectLib.WireCommon.Images.CanalMountSystem; }
        }

        #endregion
    }

    /// <summary>
    /// Типовые крепления
    /// </summary>
    [ItemSerializable]
    public class DbCcMsMount : DbCcMsPart
    {
        private double _postDistance = 1;

        public DbCcMsMount()
            : base()
        {
            this.Text = "Крепление";
        }

        [DatabaseSerializable]
        [Galmeria.Reflection.Property(Text = "Частота установки узлов крепления, м")]
        public double PostDistance
        {
            get { return _postDistance; }
            // Same reset rule as DbTbMsMount: any value not above zero becomes 1.
            set
            {
                if (value > 0)
                {
                    _postDistance = value;
                }
                else
                {
                    _postDistance = 1;
                }
            }
        }

        #region Overrides of DbCcMsPart

        public override System.Enum Image
        {
            // Returns the same image as the base class.
            get { return Galmeria.ObjectLib.WireCommon.Images.CanalMountSystem; }
        }

        #endregion
    }
}
