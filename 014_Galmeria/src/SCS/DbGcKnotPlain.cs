/*
 * Represents a tier node in a kit tree. It stores a tier number, a carrier series or a profile
 * with its count, and provides menu commands that copy its child structure to the sibling tiers of
 * its level or to every tier of the parent stand. The kit's LevelType decides through
 * IsSeriaVisible and IsProfileVisible whether Seria or Profile applies: PROFILE selects the
 * profile, while the bracket, crossbar and cramp types select the series. SeriaFilter and
 * ProfileFilter screen DbScsGutterBolting records. SeriaFilter compares records against
 * _levelType, which only the SeriaTable getter assigns, so that getter must run first or
 * SeriaFilter sees the default level type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.SCS.DbObjects;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;
using Galmeria.Utils;

namespace Galmeria.SCS
{
    [ItemSerializable]
    public class DbGcKnotPlain : DbGcMsPart
    {
        /// <summary>
        /// Number, Seria and Profile all call OnTextChanged in their setters, so the node's
        /// displayed Text follows any of them.
        /// </summary>
        private string _number;

        // Тип уровня(для объекта редактирования серии)
        private DbGcKnotLevelType _levelType;

        //из базы получим этот текст для записи в узел Дерева
        public override string Text
        {
            get
            {
                // The series replaces the profile name whenever the series is visible; for
                // example, Number 2 with Seria K1 gives the prefix followed by "2: K1 " with a
                // trailing space.
                if (IsSeriaVisible)
                {
                    return String.Format("Несущий элемент {0}: {1} ", Number, Seria);
                }
                // Profile starts as a new DbScsGutterBolting, so DbName is read from that default
                // object until a profile is assigned.
                return String.Format("Несущий элемент {0}: {1} ", Number, Profile.DbName);
            }
        }

        /// <summary>
        /// Starts from the base items requested with the same flag, then appends a separator and
        /// the two copy commands, but only when editing is allowed; their click delegates are the
        /// two copy methods below.
        /// </summary>
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            List<ContextMenuCommandItem> result = new List<ContextMenuCommandItem>();

            // Base items are requested with the same isReadOnly flag as the copy commands.
            result.AddRange(base.GetMenuItems(isReadOnly));

            if (!isReadOnly)
            {

                result.Add(new ContextMenuCommandItem {CommandType = ContextMenuCommandItemType.SeparatorItem});

                var copyPlainStructureOnKnot = new ContextMenuCommandItem
                                      {
                                          Text = "Копировать структуру внутри яруса",
                                          Image = ObjectLib.WireCommon.Images.CopyPlainStructureKnot,
                                          ClickDelegate = CopyPlainStructureOnKnot
                                      };
                result.Add(copyPlainStructureOnKnot);

                var copyPlainStructureOnAll = new ContextMenuCommandItem
                                            {
                                                Text = "Копировать структуру для всех ярусов",
                                                Image = ObjectLib.WireCommon.Images.CopyPlainStructureAll,
                                                ClickDelegate = CopyPlainStructureOnAll
                                            };
                result.Add(copyPlainStructureOnAll);
            }
            return result;
        }

        /// <summary> Копирование структуры уровня
        /// </summary>
        public void CopyPlainStructure(DbGcKnotPlain source, DbGcKnotPlain destination)
        {
            // Copying onto itself is skipped. CopyPlainStructureOnKnot visits every tier of the
            // level, this one included, and the Children.Clear below would otherwise empty the
            // source before its children were read.
            if (source == destination)
            {
                return;
            }
            //Очистка деревера уровня
            destination.Children.Clear();

            //Копирование узлов источника в дочерний узел пользоватея
            foreach (DbKitItem dbCpsKitItem in source.GetChildren<DbKitItem>())
            {
                // Only DbKitItem children are copied, each through CreateCopy. All earlier
                // children of the destination are removed, and source children of other types are
                // not carried over.
                destination.Children.Add(dbCpsKitItem.CreateCopy());
            }

            // Текущая серия
            destination.Seria = source.Seria;

            // Активность
            destination.IsEnabled = source.IsEnabled;

            // Учитывать в СМ
            destination.IsUse = source.IsUse;

            // Параметры несущего элемнта
            if (destination.IsProfileVisible)
            {
                // Seria, IsEnabled and IsUse are always copied, but Profile and ProfileCount are
                // copied only when the destination shows the profile. ProfileCount goes through
                // its setter, which ignores negative values.
                destination.Profile = source.Profile;
                destination.ProfileCount = source.ProfileCount;
            }
        }

        /// <summary> Копировать структуру внутри яруса 
        ///</summary>
        protected virtual void CopyPlainStructureOnKnot(MenuItemClickEventArgs eventArgs)
        {
            // The parent must be a DbGcKnotLevel; otherwise nothing is copied and no structure
            // change is raised.
            var currentKnotStand = Parent as DbGcKnotLevel;
            if (currentKnotStand == null)
            {
                return;
            }
            // Перебор всех ярусов
            foreach (var knotLevel in currentKnotStand.GetChildren<DbGcKnotPlain>())
            {
                // This node is itself among the level's children, and CopyPlainStructure skips it.
                CopyPlainStructure(this, knotLevel);
            }
            // OnStructureChanged is raised once after all copies, not once per tier.
            Kit.OnStructureChanged();
        }

        /// <summary> Копировать структуру для всех ярусов 
        ///</summary>
        protected virtual void CopyPlainStructureOnAll(MenuItemClickEventArgs eventArgs)
        {
            // The command climbs two levels, to the parent DbGcKnotLevel and then to that level's
            // parent DbGcKnotStand; if either one is missing, it does nothing.
            var currentKnotStand = Parent as DbGcKnotLevel;
            if (currentKnotStand == null)
            {
                return;
            }
            var knotStand = currentKnotStand.Parent as DbGcKnotStand;
            if (knotStand == null)
            {
                return;
            }

            // Перебор всех стоек
            foreach (DbGcKnotLevel knotLevel in knotStand.GetChildren<DbGcKnotLevel>())
            {
                // Перебор всех  ярусов
                foreach (DbGcKnotPlain knotPlain in knotLevel.GetChildren<DbGcKnotPlain>())
                {
                    // Every DbGcKnotPlain under every DbGcKnotLevel of the stand is overwritten
                    // with this node's structure. For example, 3 levels of 4 tiers each receive 11
                    // copies, because this node is skipped.
                    CopyPlainStructure(this, knotPlain);
                }
            }
            Kit.OnStructureChanged();
        }

        #region Параметры

        /// <summary> Номер яруса
        /// </summary>
        [DatabaseSerializable]
        public string Number
        {
            get { return _number; }
            set
            {
                _number = value;
                OnTextChanged();
            }
        }

        /// <summary> Серия несущего элемента
        /// </summary>
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        [PropertyOrder(101)]
        [Property(Text = "Серия несущего элемента",
            Category = "Параметры",
            TypeConverter = typeof(DbValueListConverter<string>))]
        [DynamicPropertyFilter("IsSeriaVisible", "True")]
        public string Seria
        {
            get
            {
                return _seria;

            }
            set
            {
                _seria = value;
                OnTextChanged();
            }
        }

        /// <summary>
        /// Обозначение speсifications для значение столбца "Серия несущего элемента"
        /// </summary>
        public Type SeriaTable
        {
            // Always returns DbScsGutterBolting. As a side effect, it stores the kit's LevelType
            // in _levelType when Kit is a DbScsGutterUtilitySet; for any other kit, the previous
            // or default value stays in place for SeriaFilter.
            get
            {
                if (Kit is DbScsGutterUtilitySet)
                    _levelType = (Kit as DbScsGutterUtilitySet).LevelType;

                return typeof(DbScsGutterBolting);
            }
        }

        /// <summary>
        /// Название конкретного поля из таблицы, которое учавствует в сравнении
        /// </summary>
        public string SeriaField
        {
            // Fixed field name, returned alongside SeriaTable.
            get { return "Series"; }
        }

        /// <summary>
        /// Функция-фильтр для записей из таблицы speсifications конкретного поля
        /// </summary>
        /// <param name="gutterFitting"></param>
        /// <returns></returns>
        public bool SeriaFilter(DbScsGutterBolting gutterFitting)
        {
            // Фильтрует записи таблицы скс, относящиеся к креплению к лоткам

            // Обязательные условия: Тип крепления и Тип крепления к стене или столбу

            switch (gutterFitting.СanalBoltingType)
            {
                    // кронштейны
                case ScsGutterBoltingTypeEnum.CONSOLE:
                    // Кронштейны для боковой установки
                    switch (gutterFitting.ConsoleMountType)
                    {
                        // Console records match by mount type: POST, WALL and UNIVERSAL fit a
                        // CONSOLE level, CELL fits a C_BRACKET level, and L_WALL fits an L_BRACKET
                        // level. For example, a CELL record checked against a CONSOLE level breaks
                        // out and returns false.
                        case ScsGcConsoleMountType.POST:
                        case ScsGcConsoleMountType.WALL:
                        case ScsGcConsoleMountType.UNIVERSAL:
                            if (_levelType == DbGcKnotLevelType.CONSOLE)
                                return true;
                            break;
                            // Ровный кронштейн
                        case ScsGcConsoleMountType.CELL:
                            if (_levelType == DbGcKnotLevelType.C_BRACKET)
                                return true;
                            break;
                            // Г-образный кронштейн
                        case ScsGcConsoleMountType.L_WALL:
                            if (_levelType == DbGcKnotLevelType.L_BRACKET)
                                return true;
                            break;

                        default:
                            // A console record with any other mount type throws instead of
                            // returning false.
                            throw new ArgumentOutOfRangeException();
                    }
                    break;
                    // Кронштейны горизонтального типа
                case ScsGutterBoltingTypeEnum.CROSSBAR:
                    // CROSSBAR and CRAMP records match only a level of the same name; any other
                    // bolting type, PROFILE included, reaches the final false.
                    if (_levelType == DbGcKnotLevelType.CROSSBAR)
                        return true;
                    break;
                    // Скоба
                case ScsGutterBoltingTypeEnum.CRAMP:
                    if (_levelType == DbGcKnotLevelType.CRAMP)
                        return true;
                    break;
            }
            return false;
        }

        /// <summary> Обозначение профиля
        /// </summary>
        [PropertyOrder(102)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Ref)]
        [Property(Text = "Привязка к БД",
            Category = "Параметры",
            EditorType = typeof(DbEditorExistObject))]
        [DynamicPropertyFilter("IsProfileVisible", "True")]
        public DbScsGutterBolting Profile
        {
            get { return _profile; }
            set
            {
                _profile = value;
                OnTextChanged();
            }
        }

        /// <summary>
        /// Функция-фильтр для записей из таблицы speсifications конкретного поля
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool ProfileFilter(DbScsGutterBolting obj)
        {
            // Фильтрует записи писка выбора для несущего элемента
            // Фильтрует записи таблицы скс, относящиеся к профилю

            if (obj.СanalBoltingType == ScsGutterBoltingTypeEnum.PROFILE)
            {
                // Only PROFILE records pass, and SeriaFilter never accepts that type, so the two
                // filters accept disjoint sets of records.
                return true;
            }
            return false;
        }

        /// <summary> Количество профиля
        /// </summary>
        [PropertyOrder(103)]
        [DynamicPropertyFilter("IsProfileVisible", "True")]
        [PropertyAttribute(Text = "Количество, шт", Category = "Параметры")]         
        [DatabaseSerializable]
        public double ProfileCount
        {
            get { return _profileCount; }
            set
            {
                // Negative values are dropped silently and the old count is kept: setting -1 after
                // 2 leaves 2, while 0 is accepted. This setter does not call OnTextChanged, and
                // Text does not show the count.
                if (value < 0)
                {
                    return;
                }
                _profileCount = value;
            }
        }
        #endregion

        /// <summary>
        ///  Узел "Ярус(Уровень)" родителя 
        /// </summary>
        public DbGcKnotLevel Level
        {
            // Null when the direct parent is not a DbGcKnotLevel; both visibility flags are then
            // false.
            get { return Parent as DbGcKnotLevel; }
        }

        /// <summary>
        /// Признак видимости параметра серия несущего элемента
        /// </summary>
        [Property(Text = "IsSeriaVisible", Visible = false)]
        public bool IsSeriaVisible
        {
            get
            {
                if (Level == null)
                {
                    return false;
                }

                // The level type comes from the Kit cast to DbScsGutterUtilitySet. The five
                // support types show the series, while PROFILE, NO and any other value hide it.
                var levelType = (Kit as DbScsGutterUtilitySet).LevelType;
                switch (levelType)
                {
                    case DbGcKnotLevelType.CONSOLE:
                    case DbGcKnotLevelType.CROSSBAR:
                    case DbGcKnotLevelType.CRAMP:
                    case DbGcKnotLevelType.C_BRACKET:
                    case DbGcKnotLevelType.L_BRACKET:
                        return true;
                    case DbGcKnotLevelType.PROFILE:
                    case DbGcKnotLevelType.NO:
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Признак видимости параметра 'Обозначение профиля'
        /// </summary>
        [Property(Text = "IsProfileVisible", Visible = false)]
        public bool IsProfileVisible
        {
            get
            {
                if (Level == null)
                {
                    return false;
                }
                // Получение тпа доп оборудования на уровне
                var levelType = (Kit as DbScsGutterUtilitySet).LevelType;

                // Видимо только для профиля
                if (levelType == DbGcKnotLevelType.PROFILE)
                {
                    // For each level type, at most one of IsSeriaVisible and IsProfileVisible is
                    // true; NO hides both.
                    return true;
                }

                return false;
            }
        }

        #region Overrides of Object

        public override string ToString()
        {
            // ToString returns the same string the tree node shows.
            return Text;
        }

        #endregion


        /// <summary>
        ///   Метод для получения изображения для отображения в панели инструментов
        /// </summary>
        public override Enum Image
        {
            get { return ObjectLib.WireCommon.Images.GcKnotPlain; }
        }

        /// <summary>
        /// Each call builds a new list holding these four utility types in this order.
        /// </summary>
        protected override List<Type> GetUtilityTypes()
        {
            var utilityTypes = new List<Type>();
            // Материалы
            utilityTypes.Add(typeof(DbCaeMaterialUtilitySet));

            utilityTypes.Add(typeof(DbCaeMaterialUtility));

            // Узлел связанность с изделиями спецификации несущей конструкции
            utilityTypes.Add(typeof(DbScsGcAccessoryUnit));

            // Узлы связанность с изделиями монтажа
            utilityTypes.Add(typeof(DbScsGcBoltingAccessoryUnits));


            return utilityTypes;
        }

        /// <summary>
        /// A new tier starts with an empty series and a profile count of 1.
        /// </summary>
        private string _seria = string.Empty;

        /// <summary>
        /// Профиль
        /// </summary>
        private DbScsGutterBolting _profile = new DbScsGutterBolting();

        /// <summary>
        /// Количество профиля
        /// </summary>
        private double _profileCount = 1;

    }
}
