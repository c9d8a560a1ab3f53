/*
 * Extends the base stamp information with customer and basic mark entries for report data, and
 * with the parts of the complex project number shown as properties under category 2.
 */
using System.Collections.Generic;
using Galmeria.Reflection;

namespace Galmeria.CAE.StampInfo
{
    public class CaeScsOpsStampInfo : CaeStampInfo
    {
        public override IDictionary<string, string> GetData(object reportType)
        {
            // Keys are added to the dictionary returned by the base class; Add throws if that
            // dictionary already holds one of these keys, and a null property is stored as null.
            IDictionary<string, string> returnValue = base.GetData(reportType);
            // Of this class's own properties only BasicMark is exported; the number parts declared
            // below are not put into the report data.
            returnValue.Add("CUSTOMER_NAME", CustomerName);
            returnValue.Add("CUSTOMER_ADDRESS", CustomerAddress);

            returnValue.Add("BASIC_MARK", BasicMark);

            return returnValue;
        }

        /// <summary>
        /// PropertyOrder values 201 to 207 keep the number parts in a fixed sequence within their
        /// category.
        /// </summary>
        [PropertyOrder(201)]
        [ColumnInfo(Name = "OrganizationNumber")]
        [Markable("Код организации разработчика")]
        [Property(Text = "Код организации разработчика", Description =
            "Код организации разработчика - четырехбуквенный код", Category = "2. Комплексный номер")]
        public string OrganizationNumber { get; set; }

        [ColumnInfo(Name = "ProjectNumber")]
        [PropertyOrder(202)]
        [Markable("Код классификационной характеристики изделия")]
        [Property(Text = "Код классификационной характеристики изделия", Description = "Код классификационной характеристики изделия по Классификатору ЕСКД",
            Category = "2. Комплексный номер")]
        public string ProjectNumber { get; set; }

        [ColumnInfo(Name = "ProjectNumberInOrganization")]
        [PropertyOrder(203)]
        [Markable("Порядковый номер проекта")]
        [Property(Text = "Порядковый номер проекта", Description = "Порядковый регистрационный номер проекта в организации исполнителе"
            , Category = "2. Комплексный номер")]
        public string ProjectNumberInOrganization { get; set; }

        [ColumnInfo(Name = "ProjectEditionNumber")]
        [PropertyOrder(204)]
        [Markable("Номер редакции проекта")]
        [Property(Text = "Номер редакции проекта", Category = "2. Комплексный номер")]
        public string ProjectEditionNumber { get; set; }

        [PropertyOrder(205)]
        [ColumnInfo(Name = "ProjectStageInNumber")]
        [Markable("Стадия проекта в номере")]
        [Property(Text = "Стадия проекта в номере", Description =
            "Условное обозначение стадии проектирования в графе 6 по форме 3 ГОСТ 21.101-97"
            , Category = "2. Комплексный номер")]
        public string ProjectStageInNumber { get; set; }

        [ColumnInfo(Name = "VolumeNumber")]
        [PropertyOrder(206)]
        [Markable("Номер тома")]
        [Property(Text = "Номер тома", Category = "2. Комплексный номер")]
        public string VolumeNumber { get; set; }

        /// <summary>
        /// Unlike the other six properties it has no Markable attribute; its description names the
        /// BASIC_MARK key that GetData uses.
        /// </summary>
        [PropertyOrder(207)]
        [ColumnInfo(Name = "BasicMark")]
        [Property(Text = "Марка основного комплекта", Description =
            "Марка основного комплекта рабочих чертежей по ГОСТ 21.101-97, [BASIC_MARK]"
            , Category = "2. Комплексный номер")]
        public string BasicMark { get; set; }


    }
}
