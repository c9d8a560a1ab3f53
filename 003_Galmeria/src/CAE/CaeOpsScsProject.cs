/*
 * Adds six free-text string properties to the project base class that hold the parts of a
 * composite project number. All six sit in one property-grid category, ordered 201 to 206. The
 * class stays abstract and adds no behavior of its own.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using Galmeria.Acad;
using Galmeria.CAE.StampInfo;
using Galmeria.Data;
using Galmeria.Design;
using Galmeria.Reflection;
using Galmeria.Studio.Attributes;
using Galmeria.Studio.Solution;
using Galmeria.Studio.Tree;
using Galmeria.Studio.UnitTest;
using Galmeria.Studio.Utils;
using Galmeria.Utils;

namespace Galmeria.CAE
	{
	public abstract class CaeOpsScsProject : CaeProject
		{
		/// <summary>
		/// Unlike the stamp properties in CaeProject, these carry no DynamicPropertyFilter, so
		/// neither the stamp flag nor the application type hides them.
		/// </summary>
		[Property(Text = "Код организации разработчика", Description = "Код организации разработчика - четырехбуквенный код",
		Category = "3. Комплексный номер"),
		PropertyOrder(201)]
		public string OrganizationNumber { get; set; }

		[Property(Text = "Код классификационной характеристики изделия", Description = "Код классификационной характеристики изделия по Классификатору ЕСКД",
		Category = "3. Комплексный номер"), PropertyOrder(202)]
		public string ProjectNumber { get; set; }

		[Property(Text = "Порядковый номер проекта", Description = "Порядковый регистрационный номер проекта в организации исполнителе",
		Category = "3. Комплексный номер"), PropertyOrder(203)]
		public string ProjectNumberInOrganization { get; set; }

		/// <summary>
		/// ProjectEditionNumber and VolumeNumber have display text only and no Description.
		/// </summary>
		[Property(Text = "Номер редакции проекта", Category = "3. Комплексный номер"), PropertyOrder(204)]
		public string ProjectEditionNumber { get; set; }

		[Property(Text = "Стадия проекта в номере", Description = "Условное обозначение стадии проектирования в графе 6 по форме 3 ГОСТ 21.101-97",
		Category = "3. Комплексный номер"), PropertyOrder(205)]
		public string ProjectStageInNumber { get; set; }

		[Property(Text = "Номер тома", Category = "3. Комплексный номер"), PropertyOrder(206)]
		public string VolumeNumber { get; set; }

		/// <summary>
		/// Protected constructor, so instances come from derived project types.
		/// </summary>
		protected CaeOpsScsProject()
			{
			}
		}
	}
