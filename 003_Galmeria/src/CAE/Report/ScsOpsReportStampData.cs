namespace Galmeria.CAE.Report
{
    /// <summary>
    /// Заполняется полная информация по штампу
    /// </summary>
    public class ScsOpsReportStampData : ReportStampData
    {
        /// <summary>
        /// The base data is filled first; the extra fields are copied only when the project is an
        /// OPS/SCS project, and otherwise they keep their previous values.
        /// </summary>
        public override void SetProject(CaeProject caeProject)
        {
            base.SetProject(caeProject);

            // Any other project type leaves the six numbering fields as they were.
            CaeOpsScsProject project = caeProject as CaeOpsScsProject;
            if (project == null) return;

            OrganizationNumber = project.OrganizationNumber;
            ProjectNumber = project.ProjectNumber;
            ProjectNumberInOrganization = project.ProjectNumberInOrganization;
            ProjectEditionNumber = project.ProjectEditionNumber;
            ProjectStageInNumber = project.ProjectStageInNumber;
            VolumeNumber = project.VolumeNumber;
        }

        /// <summary>Код организации разработчика 
        /// </summary>
        [MarkableAttribute("Код организации разработчика")]
        public string OrganizationNumber { get; set; }
        /// <summary>
        /// Код классификационной характеристики изделия
        /// </summary>
        [MarkableAttribute("Код классификационной характеристики изделия")]
        public string ProjectNumber { get; set; }
        /// <summary>
        /// Порядковый номер проекта
        /// </summary>
        [MarkableAttribute("Порядковый номер проекта")]
        public string ProjectNumberInOrganization { get; set; }
        /// <summary>
        /// Номер редакции проекта 
        /// </summary>
        [MarkableAttribute("Номер редакции проекта")]
        public string ProjectEditionNumber { get; set; }
        /// <summary>
        /// Стадия проекта в номере
        /// </summary>
        [MarkableAttribute("Стадия проекта в номере")]
        public string ProjectStageInNumber { get; set; }
        /// <summary>
        /// Номер тома
        /// </summary>
        [MarkableAttribute("Номер тома")]
        public string VolumeNumber { get; set; }

        /// <summary>
        /// Базовая марка.
        /// </summary>
        public string BasicMark { get; set; }
    }
}
