using Galmeria.SCS.DbObjects;
using Galmeria.Data;
using Galmeria.Acad;
using Galmeria.CAE;

namespace Galmeria.SCS
{
    /// <summary>
    /// Класс дополнения к кабельным каналам и его экземпляр в проекте.
    /// </summary>
    public class ScsCableCanalSupplement : AcadDbData, ISpecEquipCountProvider
    {
        /// <summary>
        /// Привязка к БД дополнения к кабельныем каналам.
        /// </summary>
        [SpecFieldAttribute(Text = "Привязка к БД")]
        public DbScsCableCanalSupplement Db
        {
            get
            {
                return DbRef as DbScsCableCanalSupplement;
            }
        }

        /// <summary>
        /// Пустая ссылка на объект БД
        /// </summary>
        override protected IDbObject EmptyDbRef()
        {
            // Uses the empty reference that DbScsCableCanalSupplement keeps when no catalogue
            // record is bound.
            return DbScsCableCanalSupplement.EmptyObjRef;
        }

        /// <summary>
        /// Единицы измерения количества
        /// </summary>
        public string CountType { get { return "м."; } }
    }
}
