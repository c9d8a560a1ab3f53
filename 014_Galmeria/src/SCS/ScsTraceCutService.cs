/*
 * Places section callouts (notes) on cable traces and creates and refreshes the section drawings
 * (cuts) that belong to them. A note is placed by first inserting a temporary UGO block to learn
 * the position, the rotation and the single trace under that point. The temporary block is then
 * replaced by an ScsTraceCutNote that gets the lowest free number. A cut is built from a note,
 * either from the wizard loop or from a command handler, using a point the user picks; it copies
 * the note's number, scale and direction. Notes and cuts are paired only by equal Number, and
 * UpdateCuts and UpdateCut copy note data onto the matching cut. activate must run before notes
 * are used, because it sets the static block file and name for notes and subscribes to scale
 * changes.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galmeria.Acad;
using Galmeria.ModuleBase;
using Galmeria.Platform.ModuleBase;
using Galmeria.CAE;

namespace Galmeria.SCS
{
    /// <summary>
    /// Компонент для работы с разрезами кабельных каналов
    /// </summary>
    public class ScsTraceCutService : CwComponent
    {
        // Uid УГО выноски разреза
        private const string CutUgoName = "CW_TRACE_CUT_NOTE";

        /// <summary>
        /// Выбранный разрез
        /// </summary>
        [NotCheckedFieldOrPropCwComponent]
        private GlobalId _selectedCutNote;

        public override int activate()
        {
            // The block file and block name are static on ScsTraceCutNote, so every note created
            // after activation uses them.
            ScsTraceCutNote.BlockFileName = Path.Combine(ToolwareModule.AcadServices.GlobVars.UgoRootPath, "note_ugo.dwg");
            ScsTraceCutNote.BlockName = "SECTION_NOTE";

            // The handler subscribes once per activate call, and no unsubscription appears in this
            // class.
            UpdateDwgScaleCommand.WoScaleUpdated += OnWoScsaleUpdated;

            return base.activate();
        }

        /// <summary>
        /// Показать визард создания выноски разреза
        /// </summary>
        public void ShowWizard()
        {
            ShowWizardInner();
        }

        private void ShowWizardInner()
        {
            // A new helper is built on every pass, so each reopened wizard reads the current cuts,
            // including the one added on the previous pass.
            var helper = new ScsTraceCutServiceHelper();
            using (var form = new Canals.GcCutWizard.ScsCutWizardForm())
            {
                form.SetDataService(helper, _selectedCutNote);
                form.ShowDialog();
                // Выбранный разрез
                _selectedCutNote = form.SelectedNote != null ? form.SelectedNote.AcId : new GlobalId();
                if (form.DialogResult != DialogResult.Yes)
                    return;
                var note = form.SelectedNote;
                if (note == null)
                    return;
                // MakeTraceCut returns null when the note has no trace or the user cancels the
                // point prompt, and that null is passed to AddCut as is.
                helper.AddCut(MakeTraceCut(note));
            }
            // The method calls itself after each added cut, so the wizard keeps reopening. The
            // loop ends only when the dialog closes with a result other than Yes or with no note
            // selected.
            ShowWizardInner();
        }

        private ScsTraceCut MakeTraceCut(ScsTraceCutNote note)
        {
            return note.Trace == null ? null : MakeTraceCut(note.Trace, note);
        }

        /// <summary>
        /// Опеределяет установлен ли разрез на трассе
        /// </summary>
        /// <param name="note">Текущая выноска разреза</param>
        /// <param name="list">Список разрезов</param>
        /// <returns>Ссылку на разрез</returns>
        public static ScsTraceCut IsTraceInstalled(ScsTraceCutNote note, System.Collections.Generic.List<ScsTraceCut> list)
        {
            // Matching uses only Number and takes the first hit. For notes numbered 3, a list
            // holding two cuts numbered 3 always yields the earlier one.
            return list.FirstOrDefault(cut => note.Number == cut.Number);
        }

        /// <summary>
        /// Обновить все разрезы
        /// </summary>
        public void UpdateCuts()
        {
            try
            {
                var helper = new ScsTraceCutServiceHelper();
                var cuts = helper.Cuts;
                
                // Every link is cleared first, so after the update a cut whose number matches no
                // note is left with no trace.
                foreach (var cut in cuts)
                {
                    cut.TraceRef.RefObject = null; // Обнуляем связь
                }

                foreach (var note in helper.CutNotes)
                {
                    var tmp = IsTraceInstalled(note, cuts);
                    // Cuts with AutoUpdate off are not relinked or saved here, even though their
                    // reference was cleared above.
                    if (tmp != null && tmp.AutoUpdate)
                    {
                        tmp.TraceRef.RefObject = note.Trace; // Связь с трассой
                        tmp.Scale = note.Scale; // Масштаб
                        tmp.NumberPrp = note.Number;
                        tmp.ReverseDirection = note.ReverseDirection;
                        tmp.SaveMe();
                    }
                }

                // Generation runs as a separate pass after all links are set, so each cut is built
                // from its final trace, scale and direction.
                foreach (var cut in cuts)
                {
                    if (cut.AutoUpdate)
                    {
                        cut.Generate();
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Обновить разрез на трассе по выноске
        /// </summary>
        /// <param name="cutNote">Выноска разреза</param>
        internal void UpdateCut(ScsTraceCutNote cutNote)
        {
            try
            {
                var helper = new ScsTraceCutServiceHelper();
                var cuts = helper.Cuts;
                // Unlike UpdateCuts, this path ignores AutoUpdate and does not clear links on
                // other cuts.
                var tmp = IsTraceInstalled(cutNote, cuts);
                if (tmp == null) return;
                tmp.TraceRef.RefObject = cutNote.Trace; // Связь с трассой
                tmp.Scale = cutNote.Scale; // Масштаб
                tmp.NumberPrp = cutNote.Number;
                tmp.ReverseDirection = cutNote.ReverseDirection;
                tmp.SaveMe();
                tmp.Generate();
            }
            catch
            { 
            }
        }

        /// <summary>
        /// Устанавливает выноску разреза трассы
        /// </summary>
        public void MakeTraceCutNote()
        {
            // Placement is allowed only when the current document is in the space that
            // isModalSpaceOfCurrentDoc accepts. Otherwise an error is shown and nothing is
            // created.
            if (!ToolwareModule.ArxService.isModalSpaceOfCurrentDoc())
            {
                CaeErrorMessages.NotModalSpaceError();
                return;
            }

            WoUgoData cutWoData;
            if (ToolwareModule.AcadServices.Ugo.getUgoData(CutUgoName, out cutWoData) != ErrCode.sOK)
            {
                GalvaRio.Utils.MessageBox.Show("Не найден блок вспомогательного УГО для выноски сечений: " + CutUgoName,
                                                    "Установка выноски сечения", Galmeria.Utils.BvMessageBoxButton.OK,
                                                    Galmeria.Utils.BvMessageBoxImage.Error);
                return;
            }

            GlobalId newNote = new GlobalId();
            using (var newWoWrap = ToolwareModule.WoCreator.CreateObject(cutWoData))
            {
                if (newWoWrap == null)
                    return;

                newNote = newWoWrap.GlbId;
            }
            if (newNote.IsNull)
                return;

            // Pending link events are flushed before the temporary block is opened, so that its
            // graph node and trace connection can be looked up.
            ToolwareModule.AcadServices.LinkService.checkEvents();
            ToolwareModule.AcadServices.LinkService.commandEnded();
            var net = AcadNet.NewNet();
            var p = net.OpenObject(newNote) as AcadNode;
            if (p == null)
                return;

            Point3d pt;
            Point3d rot;
            GlobalId traceId;
            try
            {
                pt = ((IAreaObject)p).AreaPosition;
                rot = p.GetUgoRotation();
                Point3d.MathSrv.angleToVector(new Point3d(1.0, 0.0, 0.0), rot, new Point3d(0.0, 0.0, 1.0));

                // The trace is found through the block's graph node rather than by geometry.
                var tmpNetNode = ToolwareModule.AcadServices.GraphIterator.getMainObjectNode(newNote);
                if (tmpNetNode.IsNull)
                    return;

                GlobalId[] trGlbIds;
                GlobalId[] kable;
                ToolwareModule.AcadServices.GraphIterator.getNodeObjects(out trGlbIds, out kable, tmpNetNode);
                // Placement stops when the node carries no trace or more than one trace.
                if (trGlbIds.Length != 1)
                    return;
                traceId = trGlbIds[0];
            }
            finally
            {
                // The temporary block is always deleted, including when an early return happens
                // inside the try. Events are flushed again so the deletion is processed before the
                // real note is created.
                p.Delete();
                ToolwareModule.AcadServices.LinkService.checkEvents();
                ToolwareModule.AcadServices.LinkService.commandEnded();
            }
            if (traceId.IsNull)
                return;

            var trace = net.OpenObject(traceId) as ScsTrace;
            if (trace == null)
                return;

            // Only traces whose canal database is a DbGcMountSystem can carry a note.
            var db = trace.TraceCanal.Db as DbGcMountSystem;
            if (db == null)
                return;

            var nNumber = GetNextNoteNumber(net);

            var note = ToolwareModule.ObjFactory.CreateComplexElement(typeof(ScsTraceCutNote), pt) as ScsTraceCutNote;
            if (note == null)
                return;

            note.NumberPrp = nNumber;
            note.TraceRef.RefObject = trace;
            net.AddNetNode(note);
            // Generate runs before SetDefaultObjectData and Rotate. The note is saved last, and
            // its property grid is then opened for the user to edit.
            note.Generate();
            note.SetDefaultObjectData();
            note.Rotate(rot);
            var ids = new[] { note.AcId };
            note.SaveMe();
            CaeModule.PropGrid.ShowPropertyGrid(ids);
        }

        private int GetNextNoteNumber(AcadNet net)
        {
            var arxService = ToolwareModule.AcadServices.Bank;
            arxService.loadBank();
            // Only objects in this bank collection that open as ScsTraceCutNote contribute
            // numbers.
            var trIds = arxService.getBankColl(2091);
            var containedNumbers = new System.Collections.Generic.List<int>();
            foreach (var trId in trIds)
            {
                var tmpRo = net.OpenObject(trId) as ScsTraceCutNote;
                if (tmpRo != null)
                    containedNumbers.Add(tmpRo.Number);
            }
            // Returns the smallest positive number not in use. For existing numbers 1, 2 and 4 the
            // loop stops at 3, and with no notes it returns 1.
            var nNumber = 1;
            while (containedNumbers.Contains(nNumber))
                nNumber++;
            return nNumber;
        }

        /// <summary>
        /// Создание разреза на трассе
        /// </summary>
        /// <param name="trace">Трасса</param>
        /// <param name="note">Выноска развеза</param>
        /// <returns>Разрез трассы</returns>
        private ScsTraceCut MakeTraceCut(ScsTrace trace, ScsTraceCutNote note)
        {
            if (trace == null)
                return null;

            Point3d pt;
            // If the user cancels or the point selection fails, no cut is created and null is
            // returned.
            var res = ToolwareModule.AcadServices.Selection.selectUserPoint(out pt, "\nУкажите точку вставки разреза");
            if (res != ErrCode.sOK)
                return null;

            var cut = ToolwareModule.ObjFactory.CreateComplexElement(typeof(ScsTraceCut), pt) as ScsTraceCut;
            if (cut == null)
                return null;
           
            cut.NumberPrp = note.Number;
            cut.Scale = note.Scale;
            cut.ReverseDirection = note.ReverseDirection;
            cut.TraceRef.RefObject = trace;
            // Generate runs after all properties and the trace link are set, because it builds the
            // cut from them.
            cut.Generate();
            cut.SaveMe();

            return cut;
        }
        
        /// <summary>
        /// Обработчик установки выноски разреза трассы
        /// </summary>
        /// <param name="objType">Тип выделенного объекта.</param>
        /// <param name="cmdName">Наименование выполняемой команды.</param>
        /// <param name="objIds">Коллекция выделенных объектов.</param>
        public void OnMakeTraceCutNote(WiseObjectType objType, string cmdName, GlobalId[] objIds)
        {
            var net = AcadNet.NewNet();
            // Only the first selected id is used, so objIds must hold at least one element. A
            // selection that is not an ScsTraceCutNote is ignored.
            var p = net.OpenObject(objIds[0]) as ScsTraceCutNote;
            if (p == null)
                return;

            MakeTraceCut(p);
        }
        /// <summary>
        /// Обработчик установки разреза трассы
        /// </summary>
        /// <param name="objType">Тип выделенного объекта.</param>
        /// <param name="cmdName">Наименование выполняемой команды.</param>
        /// <param name="objIds">Коллекция выделенных объектов.</param>
        public void OnMakeTraceCut(WiseObjectType objType, string cmdName, GlobalId[] objIds)
        {
            // The parameters are unused, and note placement takes all of its input from the
            // drawing and the user.
            MakeTraceCutNote();
        }

        /// <summary>
        /// Перегенерировать текст выносок разрезов
        /// </summary>
        /// <param name="sender">Масштаб</param>
        /// <param name="e">Аргументы</param>
        private void OnWoScsaleUpdated(object sender, EventArgs e)
        {
            // The new scale arrives as the boxed sender, so any sender that is not an int throws
            // here.
            var scale = (int)sender;

            // Only notes in the paper collection for this scale have their text regenerated, and
            // cuts are not touched.
            var ids = ToolwareModule.AcadServices.Bank.getPaperColl(2091, scale);
            var net = AcadNet.NewNet();
            foreach (var id in ids)
            {
                var note = net.OpenObject(id) as ScsTraceCutNote;
                if (note != null)
                    note.RegenTextGraphics();
            }
        }
    }
}
