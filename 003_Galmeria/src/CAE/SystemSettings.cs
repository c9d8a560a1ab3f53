/*
 * A settings object whose properties carry attributes for display text, category, display order
 * and column name. Most properties store nothing themselves. Their getters and setters forward to
 * state held elsewhere: the object factory, the UGO base, the CAD settings, the report generators,
 * the updater and ConfigGeneral.Instance. Reading a property therefore shows the live value, and
 * setting one applies it at once. Only IsShowPropPageOnCreateRoomContour, IsCreateDefaultPlan and
 * IsAutomaticRunChecks keep their values in the instance. The constructor sets the room-contour
 * default from the application type and ties UGO base save requests to the settings service.
 */
using System;
using Galmeria.Acad;
using Galmeria.DocumentReport;
using Galmeria.Studio;
using Galmeria.Studio.Core;
using Galmeria.Reflection;
using static GalvaRio.Utils;

namespace Galmeria.CAE
{
    public class SystemSettings
    {
        /// <summary>
        /// This is an auto-property kept on the instance. Its default comes from the constructor
        /// rather than from a forwarding target.
        /// </summary>
        [Reflection.Property(Text = "Отображать страницу свойств при создании помещений", Category = "1. Настройка")]
        [Reflection.PropertyOrder(101)]
        [Reflection.ColumnInfo(Name = "IsShowPropPageOnCreateRoomContour")]
        public bool IsShowPropPageOnCreateRoomContour { get; set; }

        /// <summary>
        /// PropertyOrder 100 places this before the room-contour setting (101) within category 1,
        /// even though it is declared after it.
        /// </summary>
        [Reflection.Property(Text = "Отображать страницу свойств при установке оборудования", Category = "1. Настройка")]
        [Reflection.PropertyOrder(100)]
        [Reflection.ColumnInfo(Name = "IsShowPropPageOnCreate")]
        public bool IsShowPropPageOnCreate
        {
            // The value is held by the object factory, so other code that reads the factory flag
            // sees changes made here.
            set { ToolwareModule.ObjFactory.IsShowPropPageOnCreate = value; }
            get { return ToolwareModule.ObjFactory.IsShowPropPageOnCreate; }
        }

        [Reflection.Property(Text = "Отображать круговое обозначение создаваемой комнаты", Category = "1. Настройка")]
        [Reflection.PropertyOrder(102)]
        [Reflection.ColumnInfo(Name = "IsShowContourCircleOnCreate")]
        public bool IsShowContourCircleOnCreate
        {
            set { ToolwareModule.ObjFactory.IsShowContourCircleOnCreate = value; }
            get { return ToolwareModule.ObjFactory.IsShowContourCircleOnCreate; }
        }

        /// <summary>
        /// This flag and IsUseDbFilters below both forward to the UGO base and are shown as two
        /// separate switches.
        /// </summary>
        [Reflection.Property(Text = "Использовать фильтры УГО к базе аппаратов", Category = "1. Настройка")]
        [Reflection.PropertyOrder(103)]
        [Reflection.ColumnInfo(Name = "IsUseUgoFilters")]
        public bool IsUseUgoFilters
        {
            set { ToolwareModule.UgoBase.IsUseUgoFilters = value; }
            get { return ToolwareModule.UgoBase.IsUseUgoFilters; }
        }

        [Reflection.Property(Text = "Фильтровать УГО по параметрам устройства в БД", Category = "1. Настройка")]
        [Reflection.PropertyOrder(104)]
        [Reflection.ColumnInfo(Name = "IsUseDbFilters")]
        public bool IsUseDbFilters
        {
            set { ToolwareModule.UgoBase.IsUseDbFilters = value; }
            get { return ToolwareModule.UgoBase.IsUseDbFilters; }
        }

        /// <summary>
        /// The displayed name OsnapMode maps to WoOsnapMode in the CAD settings, so any search for
        /// the setting needs both names.
        /// </summary>
        [Reflection.Property(Text = "Выдавать точки соединения", Category = "2. Настройка точек присоединения")]
        [Reflection.PropertyOrder(200)]
        [Reflection.ColumnInfo(Name = "OsnapMode")]
        public bool OsnapMode
        {
            set { ToolwareModule.AcadServices.AcadSettings.WoOsnapMode = value; }
            get { return ToolwareModule.AcadServices.AcadSettings.WoOsnapMode; }
        }

        /// <summary>
        /// The four properties that follow also forward to the CAD settings. Their orders run 201,
        /// 202, 204 and 205, with no 203.
        /// </summary>
        [Reflection.Property(Text = "Выдавать точки соединения с углами (30, 45, 60, 90)", Category = "2. Настройка точек присоединения")]
        [Reflection.PropertyOrder(201)]
        [Reflection.ColumnInfo(Name = "ConnectorAngleMode")]
        public bool ConnectorAngleMode
        {
            set { ToolwareModule.AcadServices.AcadSettings.ConnectorAngleMode = value; }
            get { return ToolwareModule.AcadServices.AcadSettings.ConnectorAngleMode; }
        }

        [Reflection.Property(Text = "Выводить окно с запросом угла при подключении линии", Category = "2. Настройка точек присоединения")]
        [Reflection.PropertyOrder(202)]
        [Reflection.ColumnInfo(Name = "ConnectorAngleDlgMode")]
        public bool ConnectorAngleDlgMode
        {
            set { ToolwareModule.AcadServices.AcadSettings.ConnectorAngleDlgMode = value; }
            get { return ToolwareModule.AcadServices.AcadSettings.ConnectorAngleDlgMode; }
        }

        [Reflection.Property(Text = "Отображать неподключенные точки присоединения линий", Category = "2. Настройка точек присоединения")]
        [Reflection.PropertyOrder(204)]
        [Reflection.ColumnInfo(Name = "CpVisConnMode")]
        public bool CpVisConnMode
        {
            set { ToolwareModule.AcadServices.AcadSettings.CpVisConnMode = value; }
            get { return ToolwareModule.AcadServices.AcadSettings.CpVisConnMode; }
        }

        [Reflection.Property(Text = "Отображать неподключенные точки присоединения элементов", Category = "2. Настройка точек присоединения")]
        [Reflection.PropertyOrder(205)]
        [Reflection.ColumnInfo(Name = "CpVisElemMode")]
        public bool CpVisElemMode // показывать cp меток
        {
            set { ToolwareModule.AcadServices.AcadSettings.CpVisElemMode = value; }
            get { return ToolwareModule.AcadServices.AcadSettings.CpVisElemMode; }
        }

        /// <summary>
        /// Report output goes to wherever CaeDocumentGenerator.Mode points, so a change here
        /// affects the next document that is generated.
        /// </summary>
        [Reflection.Property(Text = "Выводить документы в", Category = "3. Генерация отчетов")]
        [Reflection.PropertyOrder(300)]
        [Reflection.ColumnInfo(Name = "DocMode")]
        public DocumentMode DocMode
        {
            set { CaeDocumentGenerator.Mode = value; }
            get { return CaeDocumentGenerator.Mode; }
        }

        /// <summary>
        /// Same pattern as DocMode, but for tables, through CaeTableGenerator.Mode.
        /// </summary>
        [Reflection.Property(Text = "Выводить таблицы в", Category = "3. Генерация отчетов")]
        [Reflection.PropertyOrder(301)]
        [Reflection.ColumnInfo(Name = "TableMode")]
        public TableMode TableMode
        {
            set { CaeTableGenerator.Mode = value; }
            get { return CaeTableGenerator.Mode; }
        }

        /// <summary>
        /// Forwards to Updater.IsAutoUpdate. The settings object holds no copy.
        /// </summary>
        [Reflection.Property(Text = "Автоматическая проверка обновлений", Category = "4. Проверка наличия обновлений")]
        [Reflection.PropertyOrder(400)]
        [Reflection.ColumnInfo(Name = "IsAutoUpdate")]
        public bool IsAutoUpdate
        {
            set { Updater.IsAutoUpdate = value; }
            get { return Updater.IsAutoUpdate; }
        }

        /// <summary>
        /// PropertyOrder 10 is the lowest order in the class, so this entry comes first among the
        /// ordered properties.
        /// </summary>
        [Reflection.Property(Text = "При старте", Category = "5. Запуск", Description = "Действие при запуске программы")]
        [Reflection.PropertyOrder(10)]
        [Reflection.ColumnInfo(Name = "StartupAction")]
        public ConfigGeneral.OnStartup StartupAction
        {
            get
            {
                return ConfigGeneral.Instance.StartupAction;
            }
            set
            {
                ConfigGeneral.Instance.StartupAction = value;
            }
        }

        /// <summary>
        /// The setter passes the value unchanged to ConfigGeneral.Instance; the 1 to 100 range in
        /// the description is not checked in this class.
        /// </summary>
        [Reflection.Property(Text = "Количество проектов в меню \"Файл\\Проекты\"", Category = "5. Запуск", Description = "Количество отображаемых проектов в меню \"Файл\\Проекты\". Значение должно быть в пределах от 1 до 100")]
        [Reflection.PropertyOrder(20)]
        [Reflection.ColumnInfo(Name = "RecentProjectCount")]
        public int RecentProjectCount
        {
            get
            {
                return ConfigGeneral.Instance.RecentProjectCount;
            }
            set
            {
                ConfigGeneral.Instance.RecentProjectCount = value;
            }
        }

        /// <summary>
        /// Defaults to true. Unlike most neighbouring settings, the value lives only in this field,
        /// so each SystemSettings instance has its own copy.
        /// </summary>
        private bool _isCreateDefaultPlan = true;
        [Reflection.Property(Text = "Создавать пустой план", Category = "6. Создание проекта", Description = "Действие при создании проекта")]
        [Reflection.PropertyOrder(30)]
        [Reflection.ColumnInfo(Name = "IsCreateDefaultPlan")]
        public bool IsCreateDefaultPlan
        {
            get
            {
                return _isCreateDefaultPlan;
            }
            set
            {
                _isCreateDefaultPlan = value;
            }
        }
        
        /// <summary>
        /// The value of this enum is the condition that the filters on ClearBackup and BackupCount
        /// compare against.
        /// </summary>
        [Reflection.Property(Text = "Резервное копирование", Category = "7. Резервное копирование", Description = "Резервное копирование")]
        [Reflection.PropertyOrder(40)]
        [Reflection.ColumnInfo(Name = "BackupAction")]
        public ConfigGeneral.MakeBackup BackupAction
        {
            get
            {
                return ConfigGeneral.Instance.BackupAction;
            }
            set
            {
                ConfigGeneral.Instance.BackupAction = value;
            }
        }

        /// <summary>
        /// The DynamicPropertyFilter links this entry to BackupAction having the value BeforeOpen.
        /// </summary>
        [Reflection.Property(Text = "Удалять резервные копии автоматически", Category = "7. Резервное копирование", Description = "Удалять резервные копии автоматически если количество копий превышает допустимое")]
        [Reflection.PropertyOrder(50)]
        [Reflection.DynamicPropertyFilter("BackupAction", "BeforeOpen")]
        [Reflection.ColumnInfo(Name = "ClearBackup")]
        public bool ClearBackup
        {
            get
            {
                return ConfigGeneral.Instance.ClearBackup;
            }
            set
            {
                ConfigGeneral.Instance.ClearBackup = value;
            }
        }

        /// <summary>
        /// This entry carries two filters: BackupAction equal to BeforeOpen and ClearBackup equal
        /// to True. The uint type rules out negative counts but allows zero.
        /// </summary>
        [Reflection.Property(Text = "Количество резервных копий", Category = "7. Резервное копирование", Description = "Количество резервных копий")]
        [Reflection.PropertyOrder(60)]
        [Reflection.DynamicPropertyFilter("BackupAction", "BeforeOpen")]
        [Reflection.DynamicPropertyFilter("ClearBackup", "True")]
        [Reflection.ColumnInfo(Name = "BackupCount")]
        public uint BackupCount
        {
            get
            {
                return ConfigGeneral.Instance.BackupCount;
            }
            set
            {
                ConfigGeneral.Instance.BackupCount = value;
            }
        }
        /// <summary>
        /// This is the only property without a PropertyOrder attribute. It is stored on the
        /// instance and defaults to false.
        /// </summary>
        [Reflection.Property(Text = "Автоматически запускать проверки", Category = "8. Проверки", Description = "Автоматически запускать проверки при открытии окна проверок")]
        [Reflection.ColumnInfo(Name = "IsAutomaticRunChecks")]
        public bool IsAutomaticRunChecks { get; set; }
        
        public SystemSettings()
        {
            // The value is true only when the application type is WireSystems. For example, any
            // other application type leaves the room-contour property page turned off by default.
            IsShowPropPageOnCreateRoomContour = CaeApplication.ApplicationType == ApplicationTypeEnum.WireSystems;
            // Every NeedSave raised by the UGO base saves the settings through
            // CaeModule.SystemSettingsService. The handler is a lambda, so it cannot be removed
            // later, and each SystemSettings constructed adds one more subscription.
            ToolwareModule.UgoBase.NeedSave += (s, e) => CaeModule.SystemSettingsService.Save();
        }

        private static EventHandler _projectUpdated;
    }
}
