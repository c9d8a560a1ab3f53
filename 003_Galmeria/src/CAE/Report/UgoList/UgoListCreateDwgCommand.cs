namespace Galmeria.CAE.Report.UgoList
{
    using Galmeria.Studio.Core;
    using Galmeria.Studio.Forms;
    using Galmeria.Utils;

    /// <summary>
    /// Команда формирования документа Реестр УГО в чертеже AutoCad
    /// </summary>
    public class UgoListCreateDwgCommand : DocReportCommand<Galmeria.CAE.UgoList>, ICommandNoActivateMainForm
    {
        /// <summary>
        /// Проверяет документ на соответствие схеме.
        /// </summary>
        /// <returns>если true - документ соответствует схеме</returns>
        protected override bool CheckReportPattern()
        {
            // Every document is accepted as matching the pattern.
            return true;
        }
        
        /// <summary>
        /// Команда реестра УГО
        /// </summary>
        public override void DoImpl()
        {
            // The register is only built when the grid check passes; otherwise an information box
            // is shown.
            if (!DataGridObjects.IsFv)
            {
                GalvaRio.Utils.MessageBox.Show(Studio.MessageStrs.BOX_MESSAGE, Studio.MessageStrs.BOX_TITLE, BvMessageBoxButton.OK, BvMessageBoxImage.Information);
                return;
            }

            var generator = new UgoListCreator();
            generator.CreateDoc(this.DocumentObject);
        }
    }
}
