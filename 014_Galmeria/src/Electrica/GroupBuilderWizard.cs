using Galmeria.Controls.UI;
using Galmeria.Kit;
using Galmeria.ModuleBase;
using Galmeria.Reflection;
using Galmeria.SCS;
using Galmeria.Utils;
using Galmeria.CAE;
using Galmeria.Platform.ModuleBase;
using Galmeria.Acad;

using System.Collections.Generic;
using System.Linq;
using Galmeria.Common.Nets;
using Galmeria.Electrica.GUI;

namespace Galmeria.Electrica
{
    /// <summary>
    /// Мастер прокладки кабелей
    /// </summary>
    public class GroupBuilderWizard : CwComponent
    {
        /// <summary>
        /// Guards the single-instance rule in GroubBuildCommand; it is not persisted and is cleared
        /// in the finally block, so an exception inside the wizard never leaves it stuck on.
        /// </summary>
        [NotCheckedFieldOrPropCwComponent]
        private bool _opened;

        #region Публичные методы и свойства

        /// <summary>
        /// Выбранное устройство (id комплектного устройства) cad
        /// </summary>
        [NotCheckedFieldOrPropCwComponent]
        public GlobalId SelectedDeviceId { get; set; }

        /// <summary>
        /// Единственная команда мастера
        /// </summary>
        public void GroubBuildCommand()
        {
            // Only one wizard may run per component at a time, because the network, lists and
            // highlight state below are built per session.
            if (_opened)
            {
                GalvaRio.Utils.MessageBox.Show("На другом плане уже открыт мастер прокладки кабелей.", "Ошибка");
                return;
            }
            try
            {
                _opened = true;
                //Создаем подключенную сеть
                var acadNet = AcadNet.NewNet();
                // The net must be loaded before the Dijkstra algorithm is initialised, since the
                // algorithm is built over the loaded nodes.
                acadNet.Load(); //Расчитываем сеть
                acadNet.InitDijkstraAlgorithm(); //Создаем алгоритм дейкстра
                var traceObjectList = new List<AcadObject>();
                var deviceList = new List<AcadObject>();
                // Both lists are cleared and refilled from the net, so they reflect the drawing
                // only as of this moment; objects added later in the session are not seen.
                CreateDevices(acadNet, traceObjectList, deviceList); //Заполняем списки устройств и трасс
                //Создаем главное окно мастера
                using (var form = new GroupBuildForm())
                {
                    //Заливаем устройства в мастер 
                    form.SetData(deviceList, SelectedDeviceId);
                    //Крутим главный цикл
                    do
                    {
                        // Reset before each showing so that closing the form without a command
                        // ends the loop; any other result runs one command and reopens the form.
                        form.DlgResult = GroupBuildForm.Results.NONE;
                        form.ShowDialog();
                        ProcessState(form, acadNet, traceObjectList, deviceList, form.SelectedTreeObj);
                    } while (form.DlgResult != GroupBuildForm.Results.NONE);
                    // Remembered so the next session preselects the same device; ResetWizard
                    // clears it.
                    SelectedDeviceId = form.SelectedShellId;
                }
            }
            finally
            {
                _opened = false;
            }
        }

        /// <summary>
        /// Сброс кэша
        /// </summary>
        public void ResetWizard()
        {
            SelectedDeviceId = new GlobalId();
        }
        #endregion

        #region Рутер

        /// <summary>
        /// Обрабатывает возможные команды, поступающие с окна мастера
        /// </summary>
        /// <param name="form"></param>
        /// <param name="acadNet"></param>
        /// <param name="traceObjectList"></param>
        /// <param name="deviceList"></param>
        /// <param name="selectedTreeObj"></param>
        private void ProcessState(GroupBuildForm form, AcadNet acadNet, List<AcadObject> traceObjectList, List<AcadObject> deviceList, AcadObject selectedTreeObj)
        {
            // NONE does nothing and also terminates the loop in GroubBuildCommand.
            switch (form.DlgResult)
            {
                case GroupBuildForm.Results.NONE:
                    break;
                case GroupBuildForm.Results.SELECT_DEVICE: //выбор устройства из списка
                    SelectDevice(form, deviceList);
                    break;
                case GroupBuildForm.Results.BUILD_TRACE://кнопка "нарисовать трассу устройства"
                    BuidGroupInCanal(acadNet, traceObjectList, selectedTreeObj);
                    break;
                case GroupBuildForm.Results.REMOVE_TRACE: //Безболезненно (безопасно) удаляет трассу устройства
                    RemoveGroup(acadNet, traceObjectList, selectedTreeObj);
                    break;
                case GroupBuildForm.Results.AUTO_BUILD_TRACE://кнопка автоматически нарисовать трассы
                    AutoBuild(form.DeleteGroupBeforeBuild, acadNet, traceObjectList, selectedTreeObj);
                    break;
                case GroupBuildForm.Results.REMOVE_ALL:
                    RemoveAllTraces(traceObjectList, selectedTreeObj);
                    break;
            }
        }
        #endregion

        #region Выбор объекта в AutoCad
        /// <summary>
        /// Выбор устройства в AutoCAD. 
        /// Выбранное устройство показывается мастеру.
        /// SelectedDeviceId - запоминает устройство между сеансами открытия мастера
        /// </summary>
        /// <param name="form">окно мастера</param>
        /// <param name="deviceList"> Список устройств</param>
        private void SelectDevice(GroupBuildForm form, IEnumerable<AcadObject> deviceList)
        {
            //просим указать пользователя
            var gid = ToolwareModule.AcadServices.Selection.selectWo("\nУкажите устройство");
            if (gid.IsNull)
                return;
            // Every device with a matching id is passed to the form; if none matches, the form is
            // left unchanged.
            foreach (var device in deviceList.Where(device => device.AcId == gid))
            {
                form.SelectDevice(device);
            } 
        }

        #endregion

        #region Построить линию

        /// <summary>
        /// Режим ручного рисования группы на трассах. Отображаем группу для выбранного устройства
        /// Запрашиваем трассы и соответствующие каналы для монтирования группы
        /// Затем сбрасываем состояние подсветки
        /// </summary>
        /// <param name="acadNet"> объект сети AutoCAD</param>
        /// <param name="traceObjectList">Список трасс</param>
        /// <param name="selectedTreeObj">Выбранное устройство</param>
        private void BuidGroupInCanal(AcadNet acadNet, List<AcadObject> traceObjectList, AcadObject selectedTreeObj)
        {
            var group = selectedTreeObj as CaeFider;
            if (group == null) return;
            HighlightCanals(group, traceObjectList);
            HighLightConnectedGroups(group);
            // Loops until the user cancels or picks something that is not a horizontal or vertical
            // trace; either ends the mode rather than re-prompting.
            while (true)
            {
                var gid = ToolwareModule.AcadServices.Selection.selectWo("\nУкажите участок трассы");
                if (gid.IsNull) break;
                var obj = acadNet.OpenObject(gid);
                // Any non-trace pick ends the mode, the same as pressing Escape.
                if (obj == null || (!(obj is ScsTrace) && !(obj is AcadVerticalTraceObject))) break;
                AddGroupToObject(group, obj);
            }
            // Reset only after the loop, so highlights added per pick stay visible while the user
            // keeps picking.
            CaeModule.HighlightService.Reset();
        }

        /// <summary>
        /// Отображаю каналы, для группы
        /// </summary>
        /// <param name="group">группа</param>
        /// <param name="traceObjectList">Список трасс, которые мы будет отображать</param>
        private void HighlightCanals(CaeFider group, IEnumerable<AcadObject> traceObjectList)
        {
            // The group's owner is marked as the main object, and traces already carrying the
            // group are marked as true objects.
            CaeModule.HighlightService.AddMainObject(group.MainOwner.AcId);
            foreach (var obj in traceObjectList)
            {
                if (IsBuildByGroup(obj, group))
                {
                    CaeModule.HighlightService.AddTrueObject(obj.AcId);
                }
            }
        }

        /// <summary>
        /// Выбираем какие группы(устройства) мы должны отобразить на чертеже
        /// </summary>
        /// <param name="group"></param>
        private void HighLightConnectedGroups(CaeFider group)
        {
            // Slaves that are not drawing objects or whose owner is not a node are skipped
            // silently.
            foreach (var si in ((IPort)group).Slaves)
            {
                var acObject = si as AcadObject;
                if (acObject == null) continue;
                var groupNode = acObject.MainOwner as AcadNode;
                if (groupNode == null) continue;
                CaeModule.HighlightService.AddFriendObject(groupNode.AcId);
            }
        }

        #endregion

        #region Убрать линию

        /// <summary>
        /// Удаление группы из трассы, для указанных пользователем устройств.
        /// Алгоритм: отображает кабельные трассы, на которых есть указанная группа.
        /// Предлагает по одной убрать с них выбранную группу.
        /// Затем сбрасывает отображение в первоначальное состояние.
        /// </summary>
        /// <param name="acadNet"></param>
        /// <param name="traceObjectList"></param>
        /// <param name="selectedTreeObj"></param>
        private void RemoveGroup(AcadNet acadNet, List<AcadObject> traceObjectList, AcadObject selectedTreeObj)
        {
            var group = selectedTreeObj as CaeFider;
            if (group == null) return;
            HighlightCanals(group, traceObjectList);
            while (true)
            {
                var gid = ToolwareModule.AcadServices.Selection.selectWo("\nУкажите участок трассы");
                if (gid.IsNull) break;
                var obj = acadNet.OpenObject(gid); //откроем трассу
                if (obj == null || (!(obj is ScsTrace) && !(obj is AcadVerticalTraceObject))) break;
                RemoveGroup(obj, group);
            }
            // Waits for Enter before clearing, so the user can see which traces were stripped.
            CaeModule.HighlightService.ResetWithResponse("Нажмите [Enter] для продолжения");
        }

        /// <summary>
        /// Only the first canal of a trace is checked, matching AddGroupToObject, which also writes
        /// only to the first canal.
        /// </summary>
        private void RemoveGroup(AcadObject obj, CaeFider groupToDelete)
        {
            var traceObject = obj as ITraceObject;
            if (traceObject == null) return;
            if (traceObject.CanalList.Count == 0) return;
            var canal = traceObject.CanalList[0] as ScsCanal;
            if (canal == null) return;
            var elGroupSegment = GetGroupSegment(canal, groupToDelete);
            if (elGroupSegment == null) return;
            elGroupSegment.Delete();
            // Titles of the remaining segments are refreshed after a deletion so that their labels
            // stay in step with the canal's contents.
            var gs = canal.GetChildren<ElGroupSegment>(typeof(ElGroupSegment));
            foreach (var segment in gs) //Обновление данных в группах, что-бы их не путало настройщиком графики
            {
                segment.UpdateTitleName();
            }
            canal.Save();
            // A trace that lost the group is re-highlighted as a plain object to show the change.
            CaeModule.HighlightService.AddSimpleObject(obj.AcId);
        }
        #endregion

        #region Поиск и создание вспомогательных объектов(ElGroupSegment - группы на каналах)

        /// <summary>
        /// Добавление сегмента группы на каналы трассы. 
        /// Определяет, какая группа на какую из трасс добавляется.
        /// </summary>
        /// <param name="group"></param>
        /// <param name="obj">Трасса</param>
        private void AddGroupToObject(CaeFider group, AcadObject obj)
        {
            // Adds the segment to the first canal only; an existing segment for the group is
            // reused, so picking the same trace twice does not duplicate it.
            if (obj == null) return;
            var traceObject = obj as ITraceObject;
            if (traceObject == null) return;
            if (traceObject.CanalList.Count == 0) return;
            var canal = traceObject.CanalList[0] as ScsCanal;
            if (canal == null) return;
            var gs = GetGroupSegment(canal, group);
            if (gs == null) //Сегмента группы на канале еще нет
            {
                gs = AddGroupSegment(canal);
            }
            SetDataToGroupSegment(group, gs);
            canal.Save();
            CaeModule.HighlightService.AddTrueObject(obj.AcId);
        }

        /// <summary>
        /// Ищем, есть ли сегмент группы на канале (трассе)
        /// </summary>
        /// <param name="canal">Канал</param>
        /// <param name="fider">Группа (устройство)</param>
        /// <returns>Сегмент группы</returns>
        private ElGroupSegment GetGroupSegment(ScsCanal canal, CaeFider fider)
        {
            var gs = canal.GetChildren<ElGroupSegment>(typeof(ElGroupSegment));
            foreach (var groupSegment in gs)
            {
                // Segments whose reference is empty are skipped, and the search goes on to the
                // segments after them.
                if (groupSegment.GroupRef.RefObject == null) continue;
                if (fider.AcId == groupSegment.GroupRef.RefObject.AcId)
                {
                    return groupSegment;
                }
            }
            return null;
        }

        /// <summary>
        /// Добавление сегмента группы на трассу
        /// </summary>
        /// <param name="canal"></param>
        /// <returns></returns>
        private ElGroupSegment AddGroupSegment(ScsCanal canal)
        {
            ElGroupSegment result = null;
            try
            {
                // Objects on a paper space are created in that database; the finally block
                // restores the database even if creation throws, and only when it was switched.
                if (canal.AcId.paperId > 0)
                    ToolwareModule.AcadServices.Database.setDataBase(canal.AcId.paperId);
                result = ToolwareModule.DoCreator.Create(typeof(ElGroupSegment)) as ElGroupSegment;
            }
            finally
            {
                if (canal.AcId.paperId > 0)
                    ToolwareModule.AcadServices.Database.remDataBase();
            }
            // If creation yields null, nothing is attached and the caller receives null.
            if (result != null)
            {
                canal.AddChild(result);
            }
            return result;
        }

        /// <summary>
        /// Заполнение данными сегмента группы на канале
        /// </summary>
        /// <param name="group"></param>
        /// <param name="segment"></param>
        private void SetDataToGroupSegment(CaeFider group, ElGroupSegment segment)
        {
            segment.GroupRef.RefObject = group;
            segment.GroupId = group.AcId;
            segment.UpdateTitleName();
            segment.Save();
        }
        #endregion

        #region Удалить все трассы
        private void RemoveAllTraces(List<AcadObject> traceObjectList, AcadObject selectedTreeObj)
        {
            // Highlights first and waits for Enter, so the user sees what will be removed before
            // anything is deleted.
            if (selectedTreeObj is CaeFider)
            {
                var group = selectedTreeObj as CaeFider;
                HightLightGroup(group, traceObjectList);
                ToolwareModule.AcadServices.HighlightService.waitUserResponce("Для продолжения нажмите <Enter>");
                CaeModule.HighlightService.Reset();
                RemoveGroup(group, traceObjectList);
            }
            else if (selectedTreeObj is IFidersShell)
            {
                // Every output feeder of the board is highlighted before any removal, then all are
                // removed from every trace in the list.
                var shellBus = selectedTreeObj as IPortMaster;
                var outputFiders = ScsWireCommonModule.ShellBusBuilder.GetOutputFiders(shellBus);
                foreach (var outputFider in outputFiders)
                {
                    HightLightGroup(outputFider, traceObjectList);
                }
                ToolwareModule.AcadServices.HighlightService.waitUserResponce("Для продолжения нажмите <Enter>");
                CaeModule.HighlightService.Reset();
                foreach (var group in outputFiders)
                {
                    RemoveGroup(group, traceObjectList);
                }
            }
            CaeModule.HighlightService.Reset();
        }
        private void RemoveGroup(CaeFider group, List<AcadObject> traceObjectList)
        {
            foreach (var obj in traceObjectList)
            {
                RemoveGroup(obj, group);
            }
        }
        private void HightLightGroup(CaeFider group, List<AcadObject> traceObjectList)
        {
            CaeModule.HighlightService.AddMainObject(group.MainOwner.AcId);
            // Entries whose reference is not an ElFiderSlave are skipped.
            foreach (AcadObjectRef slaveObj in group.SlaveList)
            {
                var fiderSlave = slaveObj.RefObject as ElFiderSlave;
                if (fiderSlave != null)
                {
                    CaeModule.HighlightService.AddFriendObject(fiderSlave.MainOwner.AcId);
                }
            }
            HighlightCanals(group, traceObjectList);
        }
        #endregion



        #region Автоматически поставить все трассы

        /// <summary>
        /// Автоматически прокладывает сегменты групп на трассы
        /// </summary>
        /// <param name="deleteGroupBeforeBuild">Дополнительно удалить добавленные группы до построения новых</param>
        /// <param name="acadNet"></param>
        /// <param name="traceObjectList"></param>
        /// <param name="selectedTreeObj"></param>
        private void AutoBuild(bool deleteGroupBeforeBuild, AcadNet acadNet, List<AcadObject> traceObjectList, AcadObject selectedTreeObj)
        {
            var aco = selectedTreeObj;
            if (aco is CaeFider)
            {
                AutoBuildGroup(deleteGroupBeforeBuild, aco as CaeFider, acadNet, traceObjectList);
            }
            else if (aco is IFidersShell)
            {
                AutoBuildBoard(deleteGroupBeforeBuild, aco as IFidersShell, acadNet, traceObjectList);
            }
            else if (aco is ICaeSubFiderObjects)
            {
                AutoBuildBoard(deleteGroupBeforeBuild, aco as ICaeSubFiderObjects, acadNet, traceObjectList);
            }
            // The wait runs even when the selection matched none of the three kinds, so the user
            // always confirms before highlights are cleared.
            ToolwareModule.AcadServices.HighlightService.waitUserResponce("Для продолжения нажмите <Enter>");
            CaeModule.HighlightService.Reset();
        }

        /// <summary>
        /// Проклладывает все трассы для выпускаемых фидеров конкретного щита
        /// </summary>
        /// <param name="deleteGroupBeforeBuild"></param>
        /// <param name="fiderShell">Выбранный щит</param>
        /// <param name="acadNet"></param>
        /// <param name="traceObjectList"></param>
        private void AutoBuildBoard(bool deleteGroupBeforeBuild, IFidersShell fiderShell, AcadNet acadNet, List<AcadObject> traceObjectList)
        {
            var shellBus = fiderShell as IPortMaster;
            if (shellBus == null) return;
            // The wait cursor is disposed when the using block ends, including on an exception.
            using (GalvaRio.Utils.Cursor.SetCursor(BvCursors.Wait))
            {
                var outputFiders = ScsWireCommonModule.ShellBusBuilder.GetOutputFiders(shellBus);
                foreach (var outputFider in outputFiders)
                {
                    AutoBuildGroup(deleteGroupBeforeBuild, outputFider, acadNet, traceObjectList);
                }
            }
        }

        /// <summary>
        /// Проклладывает все трассы для выпускаемых фидеров конкретного щита
        /// </summary>
        /// <param name="deleteGroupBeforeBuild"></param>
        /// <param name="fiderShell">Выбранный суббщит</param>
        /// <param name="acadNet"></param>
        /// <param name="traceObjectList"></param>
        private void AutoBuildBoard(bool deleteGroupBeforeBuild, ICaeSubFiderObjects fiderShell, AcadNet acadNet, List<AcadObject> traceObjectList)
        {
            using (GalvaRio.Utils.Cursor.SetCursor(BvCursors.Wait))
            {
                var outputFiders = fiderShell.Fiders;
                foreach (var outputFider in outputFiders)
                {
                    AutoBuildGroup(deleteGroupBeforeBuild, outputFider, acadNet, traceObjectList);
                }
            }
        }

        /// <summary>
        /// Автоматически проложить маршрут для конкретного фидера(устройства)
        /// </summary>
        /// <param name="deleteGroupBeforeBuild"></param>
        /// <param name="group">       </param>
        /// <param name="acadNet"></param>
        /// <param name="traceObjectList"></param>
        private void AutoBuildGroup(bool deleteGroupBeforeBuild, CaeFider group, AcadNet acadNet, List<AcadObject> traceObjectList)
        {
            if (group == null) return;
            if (deleteGroupBeforeBuild)
            {
                // The optional removal runs before routing, so rebuilt routes replace old ones
                // instead of adding to them.
                DeleteGroupFromTraces(group, traceObjectList);
            }
            //Соберем записи путей, по которым мы должны будем проложить маршруты
            var traceRecords = new List<AutoTraceRecord>();
            //Создадим первую запись, в которой start будет устройство
            var fiderAsRoot = group.MainAcadNodeOwner;
            // The root record starts at the feeder's own node; slaves not fed through a cable are
            // routed from here.
            var root = new AutoTraceRecord { MasterObj = fiderAsRoot };
            traceRecords.Add(root);
            CaeModule.HighlightService.AddMainObject(group.MainOwner.AcId);
            foreach (AcadObjectRef si in group.SlaveList)
            {
                var groupSlave = si.RefObject as ElFiderSlave;
                if (groupSlave != null)
                {
                    var acadObject = groupSlave.ParentObject;
                    var cableSlave = acadObject.GetChild<ScsCableSlave>(typeof(ScsCableSlave));
                    // A slave with no cable, or a cable with no master, is routed from the feeder
                    // itself; otherwise it is routed from the cable master, one record per
                    // distinct master.
                    if ((cableSlave == null) || (cableSlave.Master == null))
                    {
                        //если это не кабель, то идем ко всей трассе
                        root.SlaveObjectList.Add(acadObject.MainAcadNodeOwner);
                    }
                    else
                    {
                        //если кабель, то идем к концу кабеля
                        var exist = false;
                        //Если для такого мастера есть такой путь, то доложим ведомого в эту запись
                        foreach (var record in traceRecords)
                        {
                            // Masters are compared by reference, so two distinct objects for the
                            // same device would form separate records.
                            if (record.MasterObj == cableSlave.Master)
                            {
                                record.SlaveObjectList.Add(acadObject.MainAcadNodeOwner);
                                exist = true;
                                break;
                            }
                        }
                        //иначе создадим новую запись для такого пути
                        if (!exist)
                        {
                            var newRecord = new AutoTraceRecord();
                            newRecord.MasterObj = cableSlave.Master;
                            newRecord.SlaveObjectList.Add(acadObject.MainAcadNodeOwner);
                            traceRecords.Add(newRecord);
                        }
                    }
                    CaeModule.HighlightService.AddFriendObject(groupSlave.MainOwner.AcId);
                }
            }
            RouteGroupRecords(group, traceRecords, acadNet);
        }

        /// <summary>
        /// Удаляет группу группу с переданного списка трасс
        /// </summary>
        /// <param name="group"></param>
        /// <param name="traceObjectList"></param>
        private void DeleteGroupFromTraces(CaeFider group, List<AcadObject> traceObjectList)
        {
            foreach (var obj in traceObjectList)
            {
                RemoveGroup(obj, group);
            }
        }

        /// <summary>
        /// Проложить групповые сегменты по трассам, используя маршруты
        /// </summary>
        /// <param name="group"></param>
        /// <param name="traces">Хранит информацию о начале и конце всех кабельных трасс и пути для конкретной группы</param>
        /// <param name="acadNet"></param>
        private void RouteGroupRecords(CaeFider group, List<AutoTraceRecord> traces, AcadNet acadNet)
        {
            foreach (var record in traces)
            {
                // Records with no targets, such as a root with only cable-fed slaves, are skipped
                // to avoid a Dijkstra run.
                if (record.SlaveObjectList.Count == 0) continue;
                // Dijkstra runs from every joint node of the master, and each target is routed
                // from each start that reaches it, so a target may be laid along several paths.
                foreach (var node in record.MasterObj.MainAcadNodeOwner.Nodes)
                {
                    var start = node as IJointObject;
                    if (start == null) continue;
                    var result = acadNet.DijkstraAlgorithm.DoDijkstra(start);
                    RouteGroup(group, start, result, record);
                }
            }
        }
        /// <summary>
        /// Исполнительный блок. Исходя из id пути, находит нужные кабельные трассы и отправляет их в обработку
        /// </summary>
        /// <param name="group"></param>
        /// <param name="joint"> Начало маршрута</param>
        /// <param name="result"> Результат поиска алгоритмом дейкстра (нужен id пути)</param>
        /// <param name="record">id пути</param>
        private void RouteGroup(CaeFider group, IJointObject joint, DijkstraResult result, AutoTraceRecord record)
        {
            foreach (var obj in record.SlaveObjectList)
            {
                var slaveNode = obj.MainAcadNodeOwner;

                if (slaveNode == null) continue;
                var jointObj = ToolwareModule.NetService.GetMainObjectJoint(slaveNode);
                if (jointObj == null) continue;
                // A target unreachable from this start returns no way and is skipped.
                var way = result.GetWay(jointObj);
                if (way != null)
                {
                    AutoRouteGroup(group, way);
                }
            }
        }

        /// <summary>
        /// Просто прокладывает группу на трасса
        /// </summary>
        /// <param name="group"></param>
        /// <param name="way">Путь по которому мы зашли в нужное устройство</param>
        private void AutoRouteGroup(CaeFider group, DijkstraShotestWay way)
        {
            foreach (var bridge in way.bridges)
            {
                // Bridges whose segment is not a trace segment, such as joints between traces, are
                // not laid on.
                var ts = bridge.segment as ITraceSegment;
                if (ts == null) continue;
                var obj = ts.RealTrace;
                AddGroupToObject(group, obj);
            }          
        }
        #region Вспомогательные методы

        /// <summary>
        /// Создаем из трасс и щитов устройства для мастера, который ичпользуем для прокладки кабельных трасс
        /// </summary>
        /// <param name="acadNet"></param>
        /// <param name="traceObjectList"></param>
        /// <param name="deviceList"></param>
        private void CreateDevices(AcadNet acadNet, List<AcadObject> traceObjectList, List<AcadObject> deviceList)
        {
            deviceList.Clear();
            traceObjectList.Clear();
            foreach (Node node in acadNet.Nodes)
            {
                var aco = node as AcadObject;
                var iFidersShell = aco as IFidersShell;
                // Sub-boards are excluded; a board that has nested feeders is listed only if it
                // has at least one, and otherwise falls through to the trace check below.
                if ((iFidersShell != null) && !iFidersShell.IsSubBoard)
                {
                    //Щит с вложенными фидерами добавляем, только если фидеры есть
                    if (iFidersShell is ICaeSubFiderObjects)
                    {
                        if ((iFidersShell as ICaeSubFiderObjects).Fiders.Count > 0)
                        {
                            deviceList.Add(aco);
                            continue;
                        }
                    }
                    else
                    {
                        deviceList.Add(aco);
                        continue;
                    }
                }
                if ((node is ScsTrace) || (node is AcadVerticalTraceObject))
                    traceObjectList.Add(node as AcadObject);
            }
        }

        /// <summary>
        /// True only when the first canal of the trace already holds a segment for this group; null
        /// group or non-trace input yields false.
        /// </summary>
        public bool IsBuildByGroup(AcadObject trace, CaeFider group)
        {
            if (group == null) return false;
            var traceObject = trace as ITraceObject;
            if (traceObject == null) return false;
            if (traceObject.CanalList.Count == 0) return false;
            var canal = traceObject.CanalList[0] as ScsCanal;
            if (canal == null) return false;
            var gs = GetGroupSegment(canal, group);
            if (gs == null) return false;

            return true;
        }

        #endregion
        #region Inner classes

        /// <summary>
        /// Описывает запись пути для конкретного устройства (группы)
        /// </summary>
        private class AutoTraceRecord
        {
            private IAcadObject _masterObj;

            /// <summary>
            /// Устройста, к которому идет трасса (кабель)
            /// </summary>
            public IAcadObject MasterObj
            {
                get { return _masterObj; }
                set { _masterObj = value; }
            }

            /// <summary>
            /// Цели трассы
            /// </summary>
            public List<IAcadObject> SlaveObjectList
            {
                get { return _slaveObj; }
            }

            /// <summary>
            /// Created once and exposed read-only, so callers add to the list but cannot replace
            /// it.
            /// </summary>
            private List<IAcadObject> _slaveObj = new List<IAcadObject>();

        }
        #endregion
        #endregion
    }
}
