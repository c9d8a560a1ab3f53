using System.Windows;
using Galmeria.Studio.Solution;

namespace Galmeria.CAE.StampInfo
{
    public partial class OpsScsStampInfoWnd 
    {
        public OpsScsStampInfoWnd()
        {
            InitializeComponent();
            Studio = GalmeriaPlatformApplication.GetStudioObjects().IoC.Resolve<IStudioApp>(); 
        }

        #region Properties

        /// <summary>
        /// The Studio.
        /// </summary>
        public IStudioApp Studio { get; set; }

        /// <summary>
        /// Проект оутпут а-с.
        /// </summary>
        private CaeOpsScsProject OpsScsProjectInfo
        {
            get
            {
                if (Studio == null)
                    return null;
                var bl = Studio.BusinessLogics[typeof(CaeBusinessLogic)] as CaeBusinessLogic;
                if(bl==null)
                    return null;
                return bl.Project as CaeOpsScsProject;
            }
        }

        #endregion

        protected override void OnVisualInitialized()
        {
            base.OnVisualInitialized();
#if DEBUG
            OrganizationNumberTb.Text = "11111-222";
            ProjectNumberTb.Text = "333r44";
            ProjectNumberInOrgTb.Text = "2";
            ProjectEditionNumberTb.Text = "4";
            ProjectStageInNumTb.Text = "2 ";
            VolumeNumberTb.Text = "9";

            StampInfoIdTb.Text = "3 ";
#endif
            if (OpsScsProjectInfo == null) return;

            OrganizationNumberTb.Text =OpsScsProjectInfo.OrganizationNumber;
            ProjectNumberTb.Text = OpsScsProjectInfo.ProjectNumber;
            ProjectNumberInOrgTb.Text = OpsScsProjectInfo.ProjectNumberInOrganization;
            ProjectEditionNumberTb.Text = OpsScsProjectInfo.ProjectEditionNumber;
            ProjectStageInNumTb.Text = OpsScsProjectInfo.ProjectStageInNumber;
            VolumeNumberTb.Text = OpsScsProjectInfo.VolumeNumber;
        }

        protected override void OkButtonClient(object sender, RoutedEventArgs e)
        {
            base.OkButtonClient(sender, e);
            DialogResult = true;
        }

        protected override void CancelButtonClient(object sender, RoutedEventArgs e)
        {
            base.CancelButtonClient(sender, e);
            DialogResult = false;
        }
    }
}
