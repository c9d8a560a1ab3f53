/*
 * Undo command bound to the undo manager's current context. It is enabled only when a context
 * exists and reports CanUndo, and running it calls Undo on that context.
 */
namespace Galmeria.Studio.Commands
{
    using System;
    using System.Windows.Forms;
    using Galmeria.Studio.Attributes;
    using Galmeria.Studio.Core;
    using Galmeria.Studio.UI.Bars;
    using Galmeria.Studio.Utils;
    using Kit = Galmeria.Kit;
    using StudioKit = global::Studio.Kit;
    using Galmeria.Studio.Solution;

    /// <summary>
    /// Команда Отменить действие
    /// </summary>
    public class UndoCommand : StudioCommand
    {
        #region Realization ICommand interface

        /// <summary>
        /// Могут ли объекты быть отменены. Вернет false, если нельзя отменить.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                try
                {
                    // With no context there is nothing to undo, and this check keeps CanUndo from
                    // being read on null.
                    if (Studio.Instance.UndoManager.CurrentContext == null)
                        return false;

                    return Studio.Instance.UndoManager.CurrentContext.CanUndo;
                }
                catch (Exception ex)
                {
                    // Any failure while reading the undo state is logged and treated as "cannot
                    // undo", so refreshing command state does not throw.
                    ExceptionLogger.Log(ex);
                    return false;
                }
            }
        }

        /// <summary>
        /// Выполняет отмену
        /// </summary>
        public override void Do()
        {
            // Relies on Enabled having already confirmed that a context exists.
            Studio.Instance.UndoManager.CurrentContext.Undo();
        }
        #endregion
    }
}
