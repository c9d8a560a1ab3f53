/*
 * Keeps the settings files of registered services in step with the global settings folder and an
 * open project. Services register once with AddService into a static list. LoadAppSettings reads
 * each global file or creates a default one; CreateProject and OpenProject switch project-capable
 * services to files in the project folder. SaveSettings writes to whichever location is active,
 * and CloseProject saves and then returns to the global files. Services flagged OnlyGlobalSettings
 * never read or write project files.
 */
using System.Collections.Generic;
using System.IO;
using Galmeria.Acad;
using Galmeria.ModuleBase;
using Galmeria.Platform.ModuleBase;

namespace Galmeria.CAE.Module
{
    public class CaeServiceSettingsManager : CwComponent
    {
        /// <summary>
        /// Static, so registrations are shared by every instance and kept across projects.
        /// </summary>
        [NotCheckedFieldOrPropCwComponent]
        static readonly List<ProjectServiceData> _service = new List<ProjectServiceData>();

        [NotCheckedFieldOrPropCwComponent]
        bool _projectIsOpened;
        [NotCheckedFieldOrPropCwComponent]
        string _projectSettingsPath;
        [NotCheckedFieldOrPropCwComponent]
        bool _IsLoaded;


        public string ProjectSettingsPath { get { return _projectSettingsPath; } }

        public  void AddService(IAppProjectService srv, string globalPath, string fileName, bool onlyGlobalSettings)
        {
            var addService = new ProjectServiceData
            {
                ProjectService = srv,
                FileName = fileName,
                GlobalPath = globalPath,
                OnlyGlobalSettings = onlyGlobalSettings
            };
            _service.Add(addService);
        }

        /// <summary>
        /// A missing global file is created from the service's default configuration and saved, so
        /// the next start finds it.
        /// </summary>
        public void LoadAppSettings()
        {
            _IsLoaded = true;
            string appPath;
            foreach (var service in _service)
            {
                if (service == null || service.ProjectService == null)
                    continue;

                appPath = Path.Combine(service.GlobalPath, service.FileName);
                if (File.Exists(appPath))
                {
                    service.ProjectService.LoadData(appPath);
                }
                else
                {
                    service.ProjectService.CreateDefaultConfiguration(appPath);
                    service.ProjectService.SaveData(appPath);
                }
            }
        }

        public void CreateProject(string projectSettingsPath)
        {
            // Only the folder of the given file is kept and each service file name is joined to
            // it, so a file in folder "Proj" and a service file "a.config" give "Proj\a.config".
            _projectSettingsPath = Path.GetDirectoryName(projectSettingsPath);
            _projectIsOpened = true;
            string projectPath;
            foreach (var service in _service)
            {
                if (service == null || service.ProjectService == null || service.OnlyGlobalSettings)
                    continue;

                projectPath = Path.Combine(_projectSettingsPath, service.FileName);
                // Writes the settings currently in memory as the project's starting copy.
                service.ProjectService.SaveData(projectPath);
            }
        }

        public void OpenProject(string projectSettingsPath)
        {
            _projectSettingsPath = Path.GetDirectoryName(projectSettingsPath);
            _projectIsOpened = true;
            string projectPath;
            foreach (var service in _service)
            {
                if (service == null || service.ProjectService == null || service.OnlyGlobalSettings)
                    continue;

                projectPath = Path.Combine(_projectSettingsPath, service.FileName);
                if (File.Exists(projectPath))
                {
                    service.ProjectService.LoadData(projectPath);
                }
                else
                {
                    // A project missing a service file gets the current in-memory settings saved
                    // there first, so the load that follows finds the file.
                    service.ProjectService.SaveData(projectPath);
                    service.ProjectService.LoadData(projectPath);
                }
            }
        }

        /// <summary>
        /// Возвращает настройки в глобальные
        /// </summary>
        public void CloseProject()
        {
            // Order matters: saving while the project flag is still set writes to the project
            // folder, and only then are the global files loaded back.
            SaveSettings();
            _projectIsOpened = false;
            LoadAppSettings();
        }

        public void SaveSettings()
        {
            if (_service == null)
                return;

            string savePath;
            foreach (var service in _service)
            {
                if (service == null || service.ProjectService == null)
                {
                    
                    continue;
                }
                // Global path for global-only services or when no project is open; the project
                // folder otherwise.
                if (service.OnlyGlobalSettings || !_projectIsOpened)
                    savePath = Path.Combine(service.GlobalPath, service.FileName);
                else
                    savePath = Path.Combine(_projectSettingsPath, service.FileName);

                service.ProjectService.SaveData(savePath);
            }
        }
    }
}
