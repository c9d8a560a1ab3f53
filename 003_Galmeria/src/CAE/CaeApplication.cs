using System;
using System.Windows.Forms;
using Galmeria.Acad;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.Core;
using Galmeria.Studio.Settings;
using Galmeria.Studio.Solution;
using Galmeria.Studio.Tree;
using Galmeria.Studio.Utils;
using System.Xml;
using System.IO;

namespace Galmeria.CAE
{
    /// <summary>
    /// Application provides access to all application functionality
    /// </summary>
    public class CaeApplication
    {
        #region Variables
        private static IProject _curProject;
        #endregion

        #region Public Properties
        /// <summary>
        /// Текущий активный проект
        /// </summary>
        public static IProject CurProject
        {
            get { return _curProject; }
            set
            {
                _curProject = value;
            }
        }

        /// <summary>
        /// Returns true only when the root Type attribute matches the label for the current
        /// ApplicationType; a missing attribute or an unknown type returns false.
        /// </summary>
        public static bool ValidateProject(string path)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while loading the
            // project file.
            doc.XmlResolver = null;
            // An unreadable path or malformed XML throws here rather than returning false.
            doc.Load(path);
            var typeValue = doc.DocumentElement.GetAttribute("Type");
            if (string.IsNullOrEmpty(typeValue))
                return false;

            switch (ApplicationType)
            {
                case ApplicationTypeEnum.Electrica:
                    if (typeValue != "Электрика")
                        return false;
                    break;
                case ApplicationTypeEnum.SCS:
                    if (typeValue != "СКС")
                        return false;
                    break;
                case ApplicationTypeEnum.OPS:
                    if (typeValue != "ОПС")
                        return false;
                    break;
                case ApplicationTypeEnum.WaterSupply:
                    if (typeValue != "Водоснабжение")
                        return false;
                    // Water piping projects are also rejected if the first database file that has
                    // a path uses the .mdb extension.
                    var elements = doc.DocumentElement.SelectSingleNode("Files");
                    if(elements != null)
                        foreach (XmlElement item in elements.ChildNodes)
                        {
                            if (item.GetAttribute("Category") != "Базы данных")
                                continue;
                            var path1 = item.GetAttribute("Path");
                            // The first database entry with an empty path ends the scan, so
                            // entries after it are not checked.
                            if (string.IsNullOrEmpty(path1))
                                break;
                            var ext = Path.GetExtension(path1);
                            // The comparison is case-sensitive, so ".MDB" is not rejected.
                            if(ext == ".mdb")
                                return false;
                        }
                    break;
                case ApplicationTypeEnum.Heating:
                    if (typeValue != "Отопление")
                        return false;
                    break;
                case ApplicationTypeEnum.UUT:
                    if (typeValue != "УУТ")
                        return false;
                    break;
                case ApplicationTypeEnum.SewerageConstructor:
                    if (typeValue != "Конструктор КНС")
                        return false;
                    break;
                default:
                    return false;
            }

            return true;
        }

        public static IStudio Studio 
        {
            get { return _Studio; }
            set
            {
                _Studio = value;
                // Each assignment adds one more handler to the new studio's workspace and never
                // removes the previous one, so assigning the same studio twice subscribes twice.
                Studio.Workspace.OnValidateProjectFile += ValidateProject;
            }
        }

        private static IStudio _Studio;
        

        #endregion


        public static void RunChecker(AcadNet net = null, bool isShowOnPlanBtn = true)
        {
            try
            {
                if (CurProject == null)
                    return;
                CaeProject curProject = CurProject.Object as CaeProject;
                if (curProject != null)
                    curProject.RunChecks(false, net, isShowOnPlanBtn);
            }
            catch (Exception ex)
            {
                // Check failures are logged and swallowed so that the calling command keeps
                // running.
                ExceptionLogger.Log(ex);
            }
        }

        private static ApplicationTypeEnum _applicationType = ApplicationTypeEnum.SCS;
        public static ApplicationTypeEnum ApplicationType
        {
            get { return _applicationType; }
            set {
                _applicationType = value;
                // Keeps ApplicationInformation.AppType in step with the enum; assign through the
                // property, not the field.
                ApplicationInformation.AppType = EnumManager.GetStringValue(typeof (ApplicationTypeEnum),
                    _applicationType);
            }
        }
    }
}
