/*
 * Lets the trace's cable grooming menu item open a wizard over the trace segments of the current
 * drawing. Settings live in CableGroomingSettings.xml next to the project file; they are read on
 * first wizard use, or created with defaults and written out when the file is missing. The wizard
 * builds a fresh net, keeps the segments that carry a cable, gutter or tube canal with a database
 * record, and shows them with the settings in a modal form.
 */
#region

using System.IO;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Common.Nets;
using Galmeria.ModuleBase;
using Galmeria.Platform.ModuleBase;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.Studio;

#endregion

namespace Galmeria.SCS.CableGrooming
{
    public sealed class ScsCableGroomingService : CwComponent
    {
        #region Fields.Ctor

        [NotCheckedFieldOrPropCwComponent]
        private ElGroomingSettings _cableGroomingSettings;

        #endregion

        #region Methods

        /// <summary>
        /// The trace's "Раскладка кабеля" menu item (ElGroomingAppendMenu) opens the grooming wizard.
        /// </summary>
        public override int activate()
        {
            // The menu's object type, command name and ids are ignored; the wizard always rebuilds
            // its own net.
            ElGroomingAppendMenu.GroomingFunction = (objType, cmdName, objIds) => ShowWizard();
            return base.activate();
        }

        public void LoadSettings(string projectPath)
        {
            // The settings file sits in the directory containing the project file, not at
            // projectPath itself.
            string dir = Path.GetDirectoryName(projectPath);

            dir = Path.Combine(dir, "CableGroomingSettings.xml");

            if (!File.Exists(dir))
            {
                CableGroomingSettings = new ElGroomingSettings();
                Save(dir);
                return;
            }
            try
            {
                var serializer = new Serializer<ElGroomingSettings>();
                CableGroomingSettings = serializer.Deserialize(dir);
            }
            catch (System.Exception e)
            {
                string msg = $"Невозможно открыть файл {dir}";
                Studio.Utils.ExceptionLogger.Log(e, msg);
            }
        }

        private void Save(string path)
        {
            // LoadSettings always passes a combined path, so this guard does not trigger there.
            if (string.IsNullOrEmpty(path))
                return;

            var serializer = new Serializer<ElGroomingSettings>();
            serializer.Serialize(path, CableGroomingSettings);
        }

        public void ShowWizard()
        {
            // The settings are the open project's, read from beside its file on first use.
            if (CableGroomingSettings == null && CaeApplication.CurProject != null)
                LoadSettings(CaeApplication.CurProject.Path);
            var net = AcadNet.NewNet();
            ToolwareModule.NetBuilder2D.Load(net, false);
            using (ScsGroomingForm form = new ScsGroomingForm())
            {
                form.SetSegments(GetSegments(net));
                form.SetGroomingSettings(CableGroomingSettings);
                form.ShowDialog();
            }
        }
        
        private GroomingRootItem GetSegments(AcadNet net)
        {
            GroomingRootItem items = new GroomingRootItem();

            foreach (Galmeria.Common.Nets.INode node in net.Nodes)
            {
                var acadTraceSegment = node as ITraceSegment;
                // Nodes that are not trace segments, or that have no real trace or no canal, are
                // skipped.
                if (acadTraceSegment == null || acadTraceSegment.RealTrace == null) continue;
                var canal = acadTraceSegment.RealTrace.GetChild<ScsCanal>(typeof (ScsCanal));
                if (canal == null) continue;
                // Here continue moves to the next node and break only leaves the switch, so both
                // end the work for that node.
                switch (canal.CanalType)
                {
                    case ScsCanalTypeEnum.NONE:
                        continue;
                    case ScsCanalTypeEnum.CABLE:
                    case ScsCanalTypeEnum.GUTTER:
                    case ScsCanalTypeEnum.TUBE:
                        // Only canals whose Db.DbId is zero or more are listed; negative ids are
                        // left out.
                        if (canal.Db.DbId >= 0)
                        {
                            var item = new GroomingSegmentItem(acadTraceSegment);
                            items.Add(item);
                        }
                        break;
                    default:
                        continue;
                }
            }
            return items;
        }
        #endregion

        #region Props

        private ElGroomingSettings CableGroomingSettings
        {
            get { return _cableGroomingSettings; }
            set { _cableGroomingSettings = value; }
        }

        #endregion

    }
}
