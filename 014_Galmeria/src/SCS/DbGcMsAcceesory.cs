/*
 * Builds accessory entries for a kit and turns them into specification objects. DbGcMsAcceesoryWrp
 * pairs a matched DbScsGcAccessoryUnit with a count. GetAccesssories creates one specification
 * object per matched wrapper, using the unit's ObjectType, and scales its quantity.
 * DbGcMsAcceesory is the editable tree item: its name and series come from DbScsGcAccessoryUnit
 * values, and series choices are filtered by the current name. Changing the type or the name
 * clears the series, except while the kit is in database serialization, so a stored series
 * survives loading.
 */
using System;
using System.Collections.Generic;
using Galmeria.Reflection;
using Galmeria.Studio.Reflection;
using Galmeria.Data;
using Galmeria.Studio.Tree;
using Galmeria.Platform;
using Galmeria.Utils;
using Galmeria.SCS.DbObjects;
using Galmeria.Acad;
using Galmeria.CAE;

namespace Galmeria.SCS
{
    /// <summary>
    /// Read-only grid row for one accessory line: the chosen database unit, the candidate units and
    /// a quantity.
    /// </summary>
    public class DbGcMsAcceesoryWrp
    {
        [Galmeria.Reflection.Property(Text = "Тип аксессуара", Category = "1. Общие данные", ReadOnly=true)]
        public string AcceesoryTypeName { get; set; }

        [Galmeria.Reflection.Property(Text = "Привязка к БД", Category = "1. Общие данные", ReadOnly = true)]
        [PropertyOrder(100)]
        public DbScsGcAccessoryUnit DbAccessory { get; set; }

        /// <summary>
        /// Has no Property attribute, so it does not appear in the grid; ToString falls back to the
        /// first entry's series when no single unit is chosen.
        /// </summary>
        public List<DbScsGcAccessoryUnit> DbAccessories { get; set; }

        [Galmeria.Reflection.Property(Text = "Количество, шт", Category = "1. Общие данные", ReadOnly=true)]
        [PropertyOrder(101)]
        public int Count { get; set; }

        /// <summary>
        /// Wrappers with a null DbAccessory are skipped, and so are units whose ObjectType does not
        /// implement IDbSpecificationObject, because "as" yields null. An empty list gives an empty
        /// result. Each SpecCount is Count times count: Count 4 with count 2.5 gives 10.
        /// </summary>
        public static List<IDbSpecificationObject> GetAccesssories(List<DbGcMsAcceesoryWrp> list, double count = 1)
        {
            List<IDbSpecificationObject> result = new List<IDbSpecificationObject>();
            foreach (DbGcMsAcceesoryWrp item in list)
            {
                if (item.DbAccessory != null)
                {
                    Type objType = item.DbAccessory.ObjectType();
                    // Activator.CreateInstance needs a public parameterless constructor on the
                    // unit's object type, otherwise it throws.
                    IDbSpecificationObject obj = Activator.CreateInstance(objType) as IDbSpecificationObject;
                    if (obj != null)
                    {
                        obj.DbId = item.DbAccessory.DbId;
                        obj.SpecCount = item.Count*count;
                        result.Add(obj);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Label precedence: the chosen unit's DbName, then the first candidate's DbSeries, then a
        /// "not found" text, each followed by the count.
        /// </summary>
        public override string ToString()
        {
            if (DbAccessory != null)
            {
                return String.Format("{0} [{1}шт.]", DbAccessory.DbName, Count);
            }
            if (DbAccessories != null && DbAccessories.Count > 0)
            {
                return String.Format("{0} [{1}шт.]", DbAccessories[0].DbSeries, Count);
            }
            return String.Format("Не найдено [{0}шт.]", Count);
        }
    }

    [Studio.Reflection.ItemSerializable]
    public class DbGcMsAcceesory : DbKitItem
    {
        public override string Category
        {
            get
            {
                return "Аксессуары";
            }
        }

        /// <summary>
        /// The tree label reuses ToString, so the label changes whenever a property that raises
        /// OnTextChanged changes.
        /// </summary>
        public override string Text
        {
            get
            {
                return ToString();
            }
        }

        public override string ToString()
        {
            // With DbOtherName "X", an empty series and Count 2 this yields "X: [] [2шт.]".
            return String.Format("{0}: [{1}] [{2}шт.]", DbOtherName, DbSeria, Count);
        }

        public override Enum Image { get { return Galmeria.ObjectLib.WireCommon.Images.Acceesory; } }

        /// <summary>
        /// A read-only item gets an empty menu; otherwise the only entry is delete.
        /// </summary>
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            List<ContextMenuCommandItem> result = new List<ContextMenuCommandItem>();
            if (!isReadOnly)
            {
                ContextMenuCommandItem item = new ContextMenuCommandItem("Удалить", Galmeria.Platform.Images.Delete);
                item.ClickDelegate = new MenuItemClickDelegate(RemoveItemClick);
                result.Add(item);
            }
            return result;
        }

        /// <summary>
        /// Removes the item from its parent only after the user confirms with Yes. Parent is
        /// dereferenced without a check.
        /// </summary>
        void RemoveItemClick(MenuItemClickEventArgs eventArgs)
        {
            string message = "Удалить элемент " + Text + "?";
            if (GalvaRio.Utils.MessageBox.Show(message, "Подтверждение удаления", BvMessageBoxButton.YesNo, BvMessageBoxImage.Question) == BvDialogResult.Yes)
            {
                Parent.Children.Remove(this);
            }
        }

        DbGcMsAcceesoryType _accessoryType;
        [DatabaseSerializable]
        public DbGcMsAcceesoryType AccessoryType
        {
            get
            {
                return _accessoryType;
            }
            // The series is cleared only when a kit exists and is not in database serialization. A
            // series picked for an earlier type would not fit the new one, while clearing during
            // load would wipe the stored series.
            set
            {
                _accessoryType = value;

                DbKit kit = Kit;
                if (kit != null)
                {
                    if (!kit.IsDbSerialization)
                    {
                        DbSeria = String.Empty;
                        OnTextChanged();
                    }
                }
            }
        }

        string _dbOtherName = "";
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        [Property(Text = "Тип аксессуара", Category = "1. Общие данные", TypeConverter = typeof(DbValueListConverter<string>), HasResetMenuItem = true)]
        [PropertyOrder(100)]
        public string DbOtherName
        {
            // When no explicit name is stored, a fixed Russian name derived from AccessoryType is
            // returned. An enum value not listed falls through and returns the stored empty
            // string. Resetting the property to empty therefore returns it to the type default.
            get
            {
                if (string.IsNullOrEmpty(_dbOtherName))
                {
                    switch (AccessoryType)
                    {
                        case DbGcMsAcceesoryType.SWIVEL_V:
                            return "Шарниры вертикальные";
                        case DbGcMsAcceesoryType.SWIVEL_H:
                            return "Шарниры горизонтальные";
                        case DbGcMsAcceesoryType.BRANCH_U:
                            return "Ответвители универсальные";
                        case DbGcMsAcceesoryType.PASS_V:
                            return "Переходы универсальные вертикальные";
                        case DbGcMsAcceesoryType.PASS_H:
                            return "Переходы универсальные горизонтальные";
                        case DbGcMsAcceesoryType.PLAIN_JOINT:
                            return "Пластины соединительные на борт";
                        case DbGcMsAcceesoryType.PLAIN_RIGED:
                            return "Пластины соединительные на основание";
                        case DbGcMsAcceesoryType.FOOT_ANGLE:
                            return "Уголки опорные";
                    }
                }
                return _dbOtherName;
            }
            // Clears the series under the same kit and serialization conditions as AccessoryType,
            // because a series belongs to a specific name.
            set
            {
                _dbOtherName = value;
                DbKit kit = Kit;
                if (kit != null)
                {
                    if (!kit.IsDbSerialization)
                    {
                        DbSeria = String.Empty;
                        OnTextChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Names the unit type whose values are offered for DbOtherName, following the same
        /// Table/Field pairing as DbSeria.
        /// </summary>
        public Type DbOtherNameTable
        {
            get
            {
                return typeof(DbScsGcAccessoryUnit);
            }
        }

        public string DbOtherNameField
        {
            get
            {
                return "DbOtherName";
            }
        }

        string _dbSeria = String.Empty;
        [PropertyOrder(101)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        [Property(Text = "Серия аксессуара", Category = "1. Общие данные", TypeConverter = typeof(DbValueListConverter<string>), HasResetMenuItem = true)]
        public string DbSeria
        {
            get
            {
                return _dbSeria;
            }
            set
            {
                _dbSeria = value;
                OnTextChanged();
            }
        }

        public Type DbSeriaTable
        {
            get
            {
                return typeof(DbScsGcAccessoryUnit);
            }
        }

        /// <summary>
        /// Field name of the series column in DbScsGcAccessoryUnit.
        /// </summary>
        public string DbSeriaField
        {
            get
            {
                return "Series";
            }
        }

        /// <summary>
        /// Keeps only units whose DbOtherName matches this item's effective name, including the
        /// type-derived default. The comparison is ordinal and case-sensitive.
        /// </summary>
        public bool DbSeriaFilter(DbScsGcAccessoryUnit accessory)
        {
            if (accessory.DbOtherName != DbOtherName)
            {
                return false;
            }

            return true;
        }

        int _count = 1;
        [Property(Text = "Количество, шт", Category = "1. Общие данные")]
        [PropertyOrder(103)]
        [DatabaseSerializable]
        public int Count 
        {
            get 
            {
                return _count;
            }
            // Negative values are ignored silently and zero is accepted. Text-change notification
            // fires even when the value is unchanged.
            set
            {
                if (value < 0)
                {
                    return;
                }
                _count = value;
                OnTextChanged();
            }
        }
    }
}
