/*
 * Holds the general studio settings: what to do at startup, how many recent projects to list, and
 * the backup options. Each public property is annotated with display text, a category, a
 * description and an order number, and the backup options also carry DynamicPropertyFilter
 * attributes that name another property and a value for it. The shared object is the one held by
 * Studio.Instance.Config, and the settings file path combines the local user settings directory
 * with a fixed file name.
 */
using System;
using Galmeria.Reflection;
using System.IO;
using System.ComponentModel;
using Galmeria.Utils;

namespace Galmeria.Studio.Core
{
    /// <summary>
    /// Основные настрйоки
    /// </summary>
    public class ConfigGeneral:ISettingItem
    {
        /// <summary>
        /// No object is created here; it returns whatever Studio.Instance.Config holds, so it
        /// depends on the studio singleton being set up first.
        /// </summary>
        public static  ConfigGeneral Instance
        {
            get
            {
                return Studio.Instance.Config;
            }
        }

        #region Перечисления 

        /// <summary>
        /// The Enum attribute pairs each member with its Russian display label, in member order.
        /// </summary>
        [Enum(OnStartup.None, "Ничего",
            OnStartup.LoadLastWorkspace, "Загрузить последний проект",
            OnStartup.OpenProject, "Показать окно \"Открыть проект\"",
            OnStartup.NewProject, "Показать окно \"Создать новый проект\"")]
        public enum OnStartup
        { 
            None,
            LoadLastWorkspace,
            OpenProject,
            NewProject
        }



        [Enum(MakeBackup.None, "Не выполнять резервное копирование",
            MakeBackup.BeforeOpen, "Выполнить резервное копирование при открытии проекта")
        ]
        public enum MakeBackup
        {
            None,
            BeforeOpen
        }

        #endregion
       

        /// <summary>
        /// Not initialised, so the startup action defaults to None, the first member.
        /// </summary>
        private OnStartup onStartup;

        /// <summary>
        /// Defaults to four recent projects.
        /// </summary>
        private int recentProjectCount = 4;

        private MakeBackup backupAction = MakeBackup.BeforeOpen;

        #region Public Methods

        [PropertyAttribute(Text = "При старте",
            Category = "Запуск",
            Description = "Действие при запуске программы")]
        [PropertyOrder(10)]
        public OnStartup StartupAction
        {
            get
            {
                return onStartup;
            }
            set
            {
                onStartup = value;

            }
        }

        [PropertyAttribute(Text = "Количество проектов в меню \"Файл\\Проекты\"",
            Category = "Запуск",
            Description = "Количество отображаемых проектов в меню \"Файл\\Проекты\". Значение должно быть в пределах от 1 до 100")]
        [PropertyOrder(20)]
        public int RecentProjectCount
        {
            get { return recentProjectCount; }
            set 
            {
                // Values below 1 and from 100 upward throw, so the accepted range is 1 to 99; for
                // example 99 is stored and 100 throws before anything changes.
                if (value < 1 || value >= 100)
                {
                    throw new Exception("Введите целое число от 1 до 100");
                }
                // The event is raised only after the new value is stored, so handlers read the
                // updated count; it fires even when the value is unchanged.
                recentProjectCount = value;
                OnRecentProjectCountChanged();
            }
        }

        public event EventHandler RecentProjectCountChanged;
        /// <summary>
        /// Raising with no subscribers does nothing; the sender is this settings object and the
        /// arguments are always EventArgs.Empty.
        /// </summary>
        public void OnRecentProjectCountChanged()
        {
            if (RecentProjectCountChanged != null)
            {
                RecentProjectCountChanged(this, EventArgs.Empty);
            }
        }

        [PropertyAttribute(Text = "Резервное копирование",
            Category = "Резервное копирование",
            Description = "Резервное копирование")]
        [PropertyOrder(40)]
        public MakeBackup BackupAction
        {
            get
            {
                return backupAction;
            }
            set
            {
                backupAction = value;
            }
        }

        private bool clearBackup = false;
        /// <summary>
        /// The filter names BackupAction and the value BeforeOpen as the condition attached to
        /// ClearBackup.
        /// </summary>
        [DynamicPropertyFilter("BackupAction", MakeBackup.BeforeOpen)]
        [PropertyAttribute(Text = "Удалять резервные копии автоматически",
            Category = "Резервное копирование",
            Description = "Удалять резервные копии автоматически если количество копий превышает допустимое")]
        [PropertyOrder(50)]
        public bool ClearBackup
        {
            get { return clearBackup; }
            set { clearBackup = value; }
        }

        private uint backupCount = 1;
        /// <summary>
        /// BackupCount carries two filters: BackupAction being BeforeOpen and ClearBackup being
        /// true.
        /// </summary>
        [DynamicPropertyFilter("BackupAction", MakeBackup.BeforeOpen)]
        [DynamicPropertyFilter("ClearBackup", true)]
        [PropertyOrder(60)]
        [PropertyAttribute(Text = "Количество резервных копий",
            Category = "Резервное копирование",
            Description = "Количество резервных копий")]
        public uint BackupCount
        {
            get { return backupCount; }
            // No range check, so any uint, including 0, is stored; the default is 1.
            set { backupCount = value; }
        }
        #endregion

        #region Override methods

        /// <summary>
        /// The text shown for this object is always the fixed label "Настройки".
        /// </summary>
        public override string ToString()
        {
            return "Настройки";
        }
        #endregion


        #region ISettingItem Members

        /// <summary>
        /// Static, unlike SettingName, and it reads the studio's local user settings directory on
        /// every access.
        /// </summary>
        public static string Path
        {
            get
            {
                return System.IO.Path.Combine(Studio.Instance.Directories.LocalUserSettings, ConfigName);
            }
        }

        /// <summary>
        /// Instance accessor required by ISettingItem; it returns the same fixed file name as
        /// ConfigName.
        /// </summary>
        public  string SettingName
        {
            get
            {
                return ConfigName;
            }
           
        }


        public static string ConfigName
        {
            get
            {
                return "Galmeria.Studio.Core.ConfigGeneral.xml";
            }
        }
        #endregion
    }
}
