/*
 * Provides the shared save path and status-bar handling for net builders, while subclasses supply
 * the Load overloads. Save walks every node of the net, calls SaveMe on those that are AcadObject,
 * and advances an optional progress bar once per node. Status is a public field that the caller
 * sets before an operation, and each status step is skipped when it is null. When Save finishes,
 * it clears the message, zeroes the progress and sets Status to null, so a caller must assign
 * Status again to see progress on the next operation.
 */
using System;
using System.Linq;
using Galmeria.ModuleBase;

namespace Galmeria.Acad
{
    public abstract class AcadBaseNetBuilder : CwComponent
    {

        public Galmeria.Studio.UI.IStatus Status;
        /// <summary>
        /// Загружает сеть
        /// </summary>
        /// <param name="net"></param>
        /// <param name="is3D"></param>
        public abstract void Load(AcadNet net, bool is3D);
        public abstract void Load(AcadNet net, bool is3D, int paperId);

        /// <summary>
        /// Сохраняет сеть
        /// </summary>
        /// <param name="net"></param>
        public void Save(AcadNet net)
        {
            // Max is set to the node count so the bar is full exactly when the loop ends; for
            // example, 4 nodes give values 1, 2, 3, 4.
            SetSaveStatusBar(net.Nodes.Count);
            Int32 step = 0;
            foreach (var item in net.Nodes)
            {
                // Nodes that are not AcadObject are not saved, but they still advance the progress
                // counter below.
                if (item is AcadObject)
                    (item as AcadObject).SaveMe();

                if (Status != null)
                    Status.Progress.Value = ++step;
            }

            if (Status != null)
            {
                Status.Message = "";
                Status.Progress.Value = 0;
                // Dropping the reference means any later Load or Save reports no progress until
                // Status is set again.
                Status = null;
            }
        }

        /// <summary>
        /// // устанавливает строку состояния для загрузки
        /// </summary>
        private void SetLoadStatusBar()
        {
            if (this.Status != null)
            {
                Status.Message = "Загрузка сети";
                Status.Progress.Visible = true;
                Status.Progress.Min = 0;
                Status.Progress.Value = 0;
            }
        }

        /// <summary>
        /// Устанавливаем кол-во шагов котлировки
        /// </summary>
        /// <param name="max"></param>
        private void SetStatusBarMax(Int32 max)
        {
            // Value is zeroed first so the bar never shows a stale value above the new maximum.
            if (this.Status != null)
            {
                this.Status.Progress.Value = 0;
                this.Status.Progress.Max = max;

            }
        }

        /// <summary>
        /// Делаем шаг котлировки
        /// </summary>
        private void StepStatusBar()
        {
            if (this.Status != null)
            {
                this.Status.Progress.Value += 1;
            }
        }

        /// <summary>
        /// устанавливает строку состояния для сохранения
        /// </summary>
        /// <param name="count"></param>
        private void SetSaveStatusBar(int count)
        {
            if (this.Status != null)
            {
                Status.Message = "Сохранение сети";
                Status.Progress.Visible = true;
                Status.Progress.Min = 0;
                Status.Progress.Max = count;
                Status.Progress.Value = 0;
            }
        }

        /// <summary>
        /// Performs the same cleanup as the end of Save: it clears the message, zeroes the progress
        /// and releases Status.
        /// </summary>
        private void ResetStatusBar()
        {
            if (Status != null)
            {
                Status.Message = "";
                Status.Progress.Value = 0;
                Status = null;
            }
        }


    }
}
