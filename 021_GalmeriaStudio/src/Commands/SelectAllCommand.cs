namespace Galmeria.Studio.Commands
{
    using Galmeria.Studio.Attributes;
    using Galmeria.Studio.Core;
    using Galmeria.Studio.Solution;
    using Kit = Galmeria.Kit;
    using StudioKit = global::Studio.Kit;

    /// <summary>
    /// Команда выделение всех элементов (SelectAll)
    /// </summary>
    public class SelectAllCommand : DocumentCommand
    {
        /// <summary>
        /// Осуществляет выделение всех элементов в проекте
        /// </summary>
        public override void Do()
        {
            throw new System.Exception("The method or operation is not implemented.");
        }
    }
}
