/*
 * Places trace fittings and end corks in the 2D cable network and links them to the equipment
 * database. SetFittingsOnPlan lets fittings be created one by one and configures each one
 * immediately. InstallFittings runs three passes, each on a freshly loaded net. The first links
 * mount systems and caps loose trace ends with corks. The second attaches corks and fittings to
 * database items and drops corks that got nothing. The third places overfall couplers on vertical
 * canals. The helper's trace and fitting lists, plus the last trace-end position and direction,
 * are shared between its methods.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Common.Nets;
using Galmeria.ModuleBase;

namespace Galmeria.SCS
{
    public class ScsFittingInstaller : CwComponent
    {
        /// <summary>
        /// Registers ScsGutterPost in the factory's forced modifier types before the base
        /// initialisation runs.
        /// </summary>
        public override int initialize()
        {
            ToolwareModule.ObjFactory.ForcedModifierTypes.Add(typeof(ScsGutterPost));
            return base.initialize();
        }

        public void SetFittingsOnPlan()
        {
            // Each call uses a new helper, so no lists or trace-end data carry over between calls.
            ScsFittingInstallerHelper helper = new ScsFittingInstallerHelper();
            helper.SetFittingsOnPlan();
        }

        public void InstallFittings()
        {
            ScsFittingInstallerHelper helper = new ScsFittingInstallerHelper();
            helper.InstallFittings();
        }

        /// <summary>
        /// Holds the working state for one installation run: the traces found in InstallCorks, the
        /// fittings found in InitFittings, and the trace-end data that GetTraceEndInfo writes for
        /// InstallCork to read.
        /// </summary>
        class ScsFittingInstallerHelper
        {
            private readonly List<ScsTrace> _cableCanalTraces = new List<ScsTrace>();
            private readonly List<ScsTrace> _gutterTraces = new List<ScsTrace>();
            private readonly List<FittingData> _fittingList = new List<FittingData>();
            /// <summary>
            /// _endPos and _endDirection are written by GetTraceEndInfo and read right afterwards
            /// in InstallCork, so that call has to come first.
            /// </summary>
            private Point3d _endPos;
            private Point3d _endDirection;

            /// <summary>
            /// Repeats fitting creation until the factory returns a null id; the break and the loop
            /// condition both stop on that same case.
            /// </summary>
            public void SetFittingsOnPlan()
            {
                GlobalId glbId = new GlobalId();
                do
                {
                    glbId = ToolwareModule.ObjFactory.createFitting();
                    if (glbId.IsNull)
                    {
                        break;
                    }
                    AcadNet acadNet = AcadNet.NewNet();
                    ScsFitting fitting = acadNet.OpenObject(glbId) as ScsFitting;
                    if (fitting != null)
                    {
                        // The fitting is saved and pending link events are flushed before its arms
                        // are read below.
                        fitting.SaveMe();
                    }

                    ToolwareModule.AcadServices.LinkService.checkEvents();
                    ToolwareModule.AcadServices.LinkService.commandEnded();
                    if (fitting != null)
                    {
                        FittingData fdata = new FittingData(fitting);
                        foreach (FittingData.FittingArmData arm in fdata.Arms)
                        {
                            if (arm.Canal != null)
                                arm.Canal.Db.LinkToDb();
                        }
                        InstallCoupler(fdata);
                        fitting.SetDefaultObjectData();
                        fitting.Save();
                    }
                }
                while (!glbId.IsNull);
            }

            // установка фитингов
            public void InstallFittings()
            {
                // Runs the three passes under the default cursor, each loading a new net so the
                // next pass sees objects the previous one created and saved.
                using (GalvaRio.Utils.Cursor.SetCursor(Utils.BvCursors.Default))
                {
                    try
                    {
                        AcadNet net = AcadNet.NewNet();
                        // Pass 1 links mount systems and puts corks on loose trace ends.
                        ToolwareModule.NetBuilder2D.Load(net, true);
                        InitMountSystems(net);
                        InstallCorks(net);
                        net.SaveMeModifiedObjects();

                        net = AcadNet.NewNet();
                        // Pass 2 loads with the flag false, attaches both kinds of cork to
                        // database items, and then classifies and attaches the fittings.
                        ToolwareModule.NetBuilder2D.Load(net, false);
                        AttachCcCorksToDb(net);
                        AttachGcCorksToDb(net);
                        InstallCouplers(net);
                        net.SaveMeModifiedObjects();

                        net = AcadNet.NewNet();
                        // Pass 3 adds overfall couplers on vertical canal traces.
                        ToolwareModule.NetBuilder2D.Load(net, true);
                        InstallOverfallCouplers(net);
                        net.SaveMeModifiedObjects();
                    }
                    finally
                    {
                        // The lists are cleared even when a pass throws.
                        _cableCanalTraces.Clear();
                        _gutterTraces.Clear();
                        _fittingList.Clear();
                    }
                }
            }

            /// <summary>
            /// Collects the distinct database mount systems of canals whose type is a subclass of
            /// ScsCanal and that have a database id, then links each one. A plain ScsCanal, or a
            /// DbId of -1, is skipped.
            /// </summary>
            private void InitMountSystems(AcadNet net)
            {
                List<DbCanalMountSystem> dblist = new List<DbCanalMountSystem>();
                foreach (Node node in net.Nodes)
                {
                    ScsCanal canal = node as ScsCanal;
                    if (canal != null && canal.GetType()!=typeof(ScsCanal) && canal.DbId != -1)
                    {
                        // Contains deduplicates, so canals that share one mount system trigger a
                        // single LinkToDb.
                        if (!dblist.Contains(canal.Db))
                        {
                            dblist.Add(canal.Db);
                        }
                    }
                }
                foreach (DbCanalMountSystem dbms in dblist)
                {
                    dbms.LinkToDb();
                }
            }

            /// <summary>
            /// Attaches each cable-canal cork to database items and deletes those that end up with
            /// no ScsCableFitting child. Corks are gathered first and deleted in a separate loop,
            /// so net.Nodes is not enumerated while linking or deleting runs.
            /// </summary>
            private void AttachCcCorksToDb(AcadNet net)
            {
                List<ScsCcCork> corkList = new List<ScsCcCork>();
                List<ScsCcCork> disposeList = new List<ScsCcCork>();

                foreach (Node node in net.Nodes)
                {
                    if (node is ScsCcCork)
                    {
                        corkList.Add(node as ScsCcCork);
                    }
                }

                foreach (ScsCcCork cork in corkList)
                {
                    ScsWireCommonModule.CcAutoLinker.AttachCableCorks(cork);
                    if (cork.GetChildren<ScsCableFitting>(typeof(ScsCableFitting)).Count == 0)
                    {
                        disposeList.Add(cork);
                    }
                }

                foreach (ScsCcCork cork in disposeList)
                {
                    cork.Delete();
                }
            }

            /// <summary>
            /// Works like AttachCcCorksToDb but for gutter corks, keyed on ScsGcFitting children.
            /// </summary>
            private void AttachGcCorksToDb(AcadNet net)
            {
                List<ScsGcCork> corkList = new List<ScsGcCork>();
                List<ScsGcCork> disposeList = new List<ScsGcCork>();
                foreach (Node node in net.Nodes)
                {
                    if (node is ScsGcCork)
                    {
                        corkList.Add(node as ScsGcCork);
                    }
                }

                foreach (ScsGcCork cork in corkList)
                {
                    ScsWireCommonModule.GcAutoLinker.AttachGutterCorks(cork);
                    if (cork.GetChildren<ScsGcFitting>(typeof(ScsGcFitting)).Count == 0)
                    {
                        disposeList.Add(cork);
                    }
                }

                foreach (ScsGcCork cork in disposeList)
                {
                    cork.Delete();
                }
            }

            /// <summary>
            /// Wraps each vertical canal trace in FtVertCanalData before any coupler is installed,
            /// then handles the traces in turn.
            /// </summary>
            private void InstallOverfallCouplers(AcadNet net)
            {
                List<FtVertCanalData> vertCanalsDataList = new List<FtVertCanalData>();
                foreach (Node node in net.Nodes)
                {
                    if (node is AcadVerticalCanalTrace)
                    {
                        FtVertCanalData vertData = new FtVertCanalData(node as AcadVerticalCanalTrace);
                        vertCanalsDataList.Add(vertData);
                    }
                }
                foreach (FtVertCanalData vertData in vertCanalsDataList)
                {
                    InstallOverfallCouplers(vertData);
                }
            }

            /// <summary>
            /// Only CABLE and GUTTER canals get overfall couplers; any other canal type is left as
            /// it is.
            /// </summary>
            private void InstallOverfallCouplers(FtVertCanalData vertData)
            {
                if (vertData.CanalType == ScsCanalTypeEnum.CABLE)
                {
                    ScsWireCommonModule.CcAutoLinker.InstallCableOverfallCouplers(vertData);
                }
                if (vertData.CanalType == ScsCanalTypeEnum.GUTTER)
                {
                    ScsWireCommonModule.GcAutoLinker.InstallGutterOverfallCouplers(vertData);
                }
            }

            /// <summary>
            /// Rebuilds the fitting list from the net, then classifies and attaches each fitting.
            /// </summary>
            private void InstallCouplers(AcadNet net)
            {
                InitFittings(net);
                foreach (FittingData fitting in _fittingList)
                {
                    InstallCoupler(fitting);
                }
            }

            /// <summary>
            /// Sets the fitting type and title from its arm count and attaches it to cable, tube
            /// and gutter equipment. CUSTOM fittings are returned untouched, before any attachment.
            /// </summary>
            private static void InstallCoupler(FittingData fData)
            {
                int armNumber = fData.Arms.Count;
                if (fData.Fitting.FittingType == ScsFittingTypeEnum.CUSTOM)
                {
                    return;
                }
                // Arm counts map as follows: 0 or 1 to NONE with the generic title, 2 to ANGLE, 3
                // to TRIPLE, 4 to CROSS, and 5 or more to NONE. For example, a fitting with three
                // arms becomes TRIPLE.
                if (armNumber < 2)
                {
                    fData.Fitting.FittingType = ScsFittingTypeEnum.NONE;
                    fData.Fitting.TitleName = "Фитинг";
                }
                if (armNumber == 2)
                {
                    fData.Fitting.FittingType = ScsFittingTypeEnum.ANGLE;
                    fData.Fitting.TitleName = "Поворот";
                }
                if (armNumber == 3)
                {
                    fData.Fitting.FittingType = ScsFittingTypeEnum.TRIPLE;
                    fData.Fitting.TitleName = "Пересечение трасс";
                }
                if (armNumber == 4)
                {
                    fData.Fitting.FittingType = ScsFittingTypeEnum.CROSS;
                    fData.Fitting.TitleName = "Пересечение трасс";
                }
                if (armNumber > 4)
                {
                    fData.Fitting.FittingType = ScsFittingTypeEnum.NONE;
                    fData.Fitting.TitleName = "Пересечение трасс";
                }

                // привязка к инженерным устройствам
                ScsWireCommonModule.CcAutoLinker.AttachCableFitting(fData);
                ScsWireCommonModule.TbAutoLinker.AttachTubeFitting(fData);
                ScsWireCommonModule.GcAutoLinker.AttachGutterFitting(fData);
                fData.Fitting.Modify();
            }

            /// <summary>
            /// Replaces _fittingList with one FittingData per ScsFitting node and saves the
            /// fittings flagged IsIncutFlag.
            /// </summary>
            private void InitFittings(AcadNet net)
            {
                _fittingList.Clear();
                // составляем список фитингов
                List<Node> nodes = new List<Node>();
                // Nodes are copied first, so the loop below, which may save fittings, runs over a
                // fixed list.
                foreach (Node node in net.Nodes)
                {
                    nodes.Add(node);
                }
                foreach (Node wireItem in nodes)
                {
                    if (wireItem is ScsFitting)
                    {
                        ScsFitting fitting = wireItem as ScsFitting;
                        FittingData ftData = new FittingData(fitting);
                        _fittingList.Add(ftData);
                        if (fitting.IsIncutFlag)
                        {
                            fitting.SaveMe();
                        }
                    }
                }
            }

            // проверяем концы трасс - нет ли висячих концов и устанавливаем на них заглушки
            private void InstallCorks(AcadNet net)
            {
                _cableCanalTraces.Clear();
                _gutterTraces.Clear();

                foreach (Node node in net.Nodes)
                {
                    if (node is ScsTrace)
                    {
                        ScsTrace trace = node as ScsTrace;
                        List<ICanalObject> canals = ((ITraceObject)trace).CanalList;
                        // Only traces with exactly one canal are considered. The canal type must
                        // equal ScsCabelCanal or ScsGutterCanal exactly, so subclasses and
                        // multi-canal traces get no corks.
                        if (canals.Count == 1)
                        {
                            if (canals[0].GetType() == typeof(ScsCabelCanal))
                            {
                                // трассы с кабельными каналами
                                _cableCanalTraces.Add(trace);
                            }
                            if (canals[0].GetType() == typeof(ScsGutterCanal))
                            {
                                // трассы с лотками
                                _gutterTraces.Add(trace);
                            }
                        }
                    }
                }
                // трассы с кабельными каналами
                foreach (ScsTrace trace in _cableCanalTraces)
                {
                    // A null graph node at connection point 0 or 1 means that end is connected to
                    // nothing, so it receives a cork of the matching type.
                    GlobalId nd1 = ToolwareModule.AcadServices.GraphIterator.getNode(trace.AcId, 0);
                    GlobalId nd2 = ToolwareModule.AcadServices.GraphIterator.getNode(trace.AcId, 1);
                    if (nd1.IsNull)
                    {
                        InstallCork(trace, 0, typeof(ScsCcCork));
                    }
                    if (nd2.IsNull)
                    {
                        InstallCork(trace, 1, typeof(ScsCcCork));
                    }
                }
                // трассы с лотками
                foreach (ScsTrace trace in _gutterTraces)
                {
                    GlobalId nd1 = ToolwareModule.AcadServices.GraphIterator.getNode(trace.AcId, 0);
                    GlobalId nd2 = ToolwareModule.AcadServices.GraphIterator.getNode(trace.AcId, 1);
                    if (nd1.IsNull)
                    {
                        InstallCork(trace, 0, typeof(ScsGcCork));
                    }
                    if (nd2.IsNull)
                    {
                        InstallCork(trace, 1, typeof(ScsGcCork));
                    }
                }
            }

            // установка заглушки на конец трассы
            private void InstallCork(ScsTrace trace, int cpId, Type type)
            {
                // Gives up when the trace's paper has no name, or when its drawing is open but
                // cannot be made current.
                string paperName = ToolwareModule.AcadServices.Project.getPaperName(trace.AcId.paperId);
                if (string.IsNullOrEmpty(paperName))
                {
                    return;
                }
                if (ToolwareModule.AcadServices.Documents.isDrawningOpened(paperName))
                {
                    ToolwareModule.AcadServices.Documents.activateAcadDrawing(paperName);
                    string currentDwg = ToolwareModule.AcadServices.Documents.getCurrentDwg();
                    if (currentDwg != paperName)
                    {
                        return;
                    }
                }
                try
                {
                    // открываем нужную БД
                    if (trace.AcId.paperId > 0)
                    {
                        // For a positive paper id the working database is switched here, and the
                        // finally block restores it with remDataBase under the same condition. The
                        // two calls therefore stay paired even when an exception is thrown.
                        ToolwareModule.AcadServices.Database.setDataBase(trace.AcId.paperId);
                    }

                    // Fills _endPos and _endDirection for this end before the angle and the cork
                    // position are computed.
                    GetTraceEndInfo(trace, cpId);

                    double rotationAngle;
                    // The reference direction is +X for end 1 and −X for end 0, with (0,0,1) as
                    // the third argument in both cases.
                    if (cpId == 1)
                    {
                        rotationAngle = Point3d.MathSrv.angleToVector(new Point3d(1, 0, 0), _endDirection, new Point3d(0, 0, 1));
                    }
                    else
                    {
                        rotationAngle = Point3d.MathSrv.angleToVector(new Point3d(-1, 0, 0), _endDirection, new Point3d(0, 0, 1));
                    }
                    GlobalId corkId;
                    AcadNode corkNode = CreateNewCork(_endPos, rotationAngle, out corkId, type);
                    ToolwareModule.AcadServices.LinkService.checkEvents();
                    if (corkNode != null)
                    {
                        // The cork's connection point 0 is linked to the trace end only when the
                        // cork was created; link events are flushed afterwards either way.
                        ToolwareModule.AcadServices.LinkService.makeLink(corkId, 0, trace.AcId, cpId);
                    }
                    ToolwareModule.AcadServices.LinkService.checkEvents();
                    ToolwareModule.AcadServices.LinkService.commandEnded();
                }
                finally
                {
                    if (trace.AcId.paperId > 0)
                    {
                        ToolwareModule.AcadServices.Database.remDataBase();
                    }
                }
            }

            // создание заглушки
            private AcadNode CreateNewCork(Point3d corkPosition, double angle, out GlobalId corkId, Type type)
            {
                // corkId stays an empty GlobalId and null is returned when the cork UGO is not
                // found or the object cannot be created.
                corkId = new GlobalId();
                WoUgoData ugoProps = new WoUgoData();
                if (type == typeof(ScsCcCork))
                {
                    if (ToolwareModule.AcadServices.Ugo.getUgoData("SCS_CC_CORK", out ugoProps) != ErrCode.sOK)
                    {
                        ToolwareModule.ArxService.acadConsoleWrite("\nНе найдено УГО заглушки короба:");
                        return null;
                    }
                }
                if (type == typeof(ScsGcCork))
                {
                    if (ToolwareModule.AcadServices.Ugo.getUgoData("SCS_GC_CORK", out ugoProps) != ErrCode.sOK)
                    {
                        ToolwareModule.ArxService.acadConsoleWrite("\nНе найдено УГО заглушки лотка:");
                        return null;
                    }
                }
                // For a type other than the two cork classes, ugoProps stays at its
                // default-constructed value.
                IWsWoWrapper createdWo = ToolwareModule.WoCreator.CreateEmptyObject(ugoProps);
                if (createdWo == null)
                    return null;
                corkId = createdWo.GlbId;

                Point3d insPoint = new Point3d(0, 0, 1);
                // The node class is instantiated from the given type, so the type needs a public
                // parameterless constructor and has to derive from AcadNode.
                AcadNode canalNode = Activator.CreateInstance(type) as AcadNode;

                // The drawing object is positioned and rotated before the node is bound to its id
                // and saved, and the object is disposed on leaving the block.
                using (createdWo)
                {
                    createdWo.Open();
                    createdWo.Center = corkPosition;
                    createdWo.rotateElement(angle, insPoint);
                    createdWo.WoDrive.ScaleFactor = createdWo.WoDrive.ScaleFactor;
                    createdWo.Close();
                    canalNode.AcId = createdWo.GlbId;
                    canalNode.SetDefaultObjectData();
                    canalNode.Save();
                }
                return canalNode;
            }

            // получаем нужные инфо о трассе
            private void GetTraceEndInfo(ScsTrace trace, int cpId)
            {
                // Reads the position and connection direction of connection point cpId from the
                // trace's drawing object, opening the object only for the read.
                using (IWsWoWrapper ww = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
                {
                    ww.workWith(trace.AcId);
                    ww.Open();
                    _endPos = ww.getCpPosition(cpId);
                    _endDirection = ww.get_ConnDirection(cpId);
                    ww.Close();
                }
            }

        }

    }
}
