/*
 * Describes a supporting element in a gutter kit that carries a gutter tray. It can be bound to a
 * database bolting record through DbId, which looks up the record and stores it in Console, and
 * its selector offers only bolting types the filter accepts. It adds gutter children either by
 * default or from the context menu, where the add command shows only when several gutters are
 * allowed and the view is editable. IsUse, Level and IsOneGutter are saved with the database and
 * default to true, 1 and true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;
using Galmeria.ObjectLib.WireCommon;
using System.Drawing.Design;
using Galmeria.Data.UI;
using Galmeria.SCS.DbObjects;
using Galmeria.Acad;

namespace Galmeria.SCS
{
    /// <summary>
    /// Несущий элемент
    /// </summary>
    [ItemSerializable]
    public class DbGcMsShelf : DbKitItem
    {
        #region Ctor

        /// <summary>
        /// Text gets a fixed default caption at construction; serialized values may overwrite it
        /// later.
        /// </summary>
        public DbGcMsShelf()
        {
            Text = "Несущий элемент";
        }

        public override string Description
        {
            get { return "Несущий элемент для установки лотка (Консоль/Перекладина)"; }
        }

        #endregion

        /// <summary>
        /// Флаг использования консоли
        /// </summary>
        [PropertyOrder(100)]
        [Property(Text = "Использовать консоль/перекладину")]
        [DatabaseSerializable()]
        public bool IsUse
        {
            get { return _isUse; }
            set { _isUse = value; }
        }
        private bool _isUse = true;

        [DynamicPropertyFilter("IsUse", "True", "Да")]
        [PropPageButton(Text = "Привязка к БД", Icon = Galmeria.Data.Images.dbs,
        HandlerType = typeof(DbIdEditorButtonHandler))]
        [Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
        [TypeConverter(typeof(DbIdConverter))]
        [PropertyOrder(101)]
        [Property(Text = "Привязка к БД")]
        public int DbId
        {
            // The id is derived from Console and not stored, so it reads -1 whenever no bolting is
            // bound.
            get
            {
                if (Console != null)
                    return Console.DbId;

                return -1;
            }
            set
            {
                // An id with no database object leaves Console as it was instead of clearing it; a
                // found object of another type sets Console to null through the as cast.
                var dbObj = Acad.ToolwareModule.DatabaseProxy.GetDataObject(DbIdType, value);
                if (dbObj != null)
                    Console = dbObj.Object as DbScsGutterBolting;
            }
        }

        public Type DbIdType
        {
            get { return typeof(DbScsGutterBolting); }
        }

        /// <summary>
        /// Opens database selection limited by PostFilter, with the current DbId passed as the
        /// initial choice.
        /// </summary>
        public IDataObject DbIdDataObjectSelector()
        {
            return Acad.ToolwareModule.DatabaseProxy.SelectDataObject<DbScsGutterBolting>
                (PostFilter, DbId);
        }

        /// <summary>
        /// Accepts exactly five bolting types (console, crossbar, CRONSH, HUNGER, CRAMP); any other
        /// type is hidden from selection.
        /// </summary>
        private bool PostFilter(DbScsGutterBolting gutterBolting)
        {
            if (gutterBolting.СanalBoltingType == ScsGutterBoltingTypeEnum.CONSOLE)
                return true;
            if (gutterBolting.СanalBoltingType == ScsGutterBoltingTypeEnum.CROSSBAR)
                return true;
            if (gutterBolting.СanalBoltingType == ScsGutterBoltingTypeEnum.CRONSH)
                return true;
            if (gutterBolting.СanalBoltingType == ScsGutterBoltingTypeEnum.HUNGER)
                return true;
            if (gutterBolting.СanalBoltingType == ScsGutterBoltingTypeEnum.CRAMP)
                return true;
            return false;
        }

        /// <summary>
        /// Привязка к БД перемычек
        /// </summary>
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Ref)]
        public DbScsGutterBolting Console { get; set; }

        /// <summary>
        /// The default gutter has CanBeRemoved set to false, so it stays as a fixed child, unlike
        /// gutters added from the menu.
        /// </summary>
        public void CreateDefault()
        {
            var gutter = new DbGcMsGutter();
            gutter.CanBeRemoved = false;
            Children.Add(gutter);
        }

        #region Ярус

        /// <summary>
        /// Номер яруса
        /// </summary>
        [PropertyOrder(103)]
        [Property(Text = "Номер яруса", Visible = false)]
        [DatabaseSerializable()]
        public int Level 
        {
            get { return _level; }
            // Assigns only when the value differs; no other side effect follows the change.
            set
            {
                if (_level != value)
                {
                    _level = value;
                }
            }
        }
        private int _level = 1;

        #endregion

        #region Лоток на полке

        /// <summary>
        /// Полка может содержать лоток только одного типа
        /// </summary>
        [Property(Text = "Один лоток на полку", Visible = false)]
        [DatabaseSerializable()]
        public bool IsOneGutter
        {
            get { return _isOneGutter; }
            set
            {
                _isOneGutter = value;
            }
        }
        /// <summary>
        /// Defaults to true, so the add-gutter menu item stays hidden until this is turned off.
        /// </summary>
        private bool _isOneGutter = true;

        #endregion
  
        /// <summary>
        /// Категория для вывода в спецификацию
        /// </summary>
        public override string Category
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Контекстное меню
        /// </summary>
        /// <param name="isReadOnly"></param>
        /// <returns></returns>
        public override System.Collections.Generic.List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            var items = new List<ContextMenuCommandItem>();
            // An empty list is returned when only one gutter is allowed or the view is read-only.
            if (IsOneGutter == false && isReadOnly == false)
            {
                var item = new ContextMenuCommandItem("Добавить лоток");
                item.Image = Galmeria.ObjectLib.WireCommon.Images.Add;
                item.ClickDelegate = AddGutterClick;
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// Gutters added this way keep their own default CanBeRemoved value, unlike the one from
        /// CreateDefault.
        /// </summary>
        private void AddGutterClick(MenuItemClickEventArgs eventArgs)
        {
            var gutter = new DbGcMsGutter();
            Children.Add(gutter);
        }

        #region IImageProvider

        public override System.Enum Image
        {
            get
            {
                return Acad.Images.Group;
            }
        }

        #endregion

        /// <summary>
        /// Returns the child found by GetChild for the DbGcMsGutter type, so with several gutters
        /// only that one is reachable here.
        /// </summary>
        public DbGcMsGutter Gutter
        {
            get { return GetChild<DbGcMsGutter>(); }
        }
    }
}
