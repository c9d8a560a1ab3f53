/*
 * Describes a conductor material record in the data layer: a name used as the main field and a
 * thermal constant B, both shown read-only in the property grid. The type is registered as a data
 * type for the Electrica and SCS applications. One shared default-constructed instance serves as
 * the empty material.
 */
using Galmeria.Data;
using Galmeria.Studio;
using Galmeria.Kit;
using Galmeria.CAE;
using Galmeria.Reflection;

namespace Galmeria.Electrica
{
    #region DataType

    [DataType(Name = "ElWireConductMaterial", Category = "Кабельно-проводниковая продукция",
        Text = "Материалы жил",
        Application = new[] { ApplicationTypeEnum.Electrica, ApplicationTypeEnum.SCS })]

    #endregion DataType
    public class ElWireConductMaterial : INotSpecExtraEquipment, IDbIdProvider
    {
        private string _condMatName;
        private double _Bconst;

        /// <summary>
        /// Возвращает пустой объект "материал жилы"
        /// </summary>
        public static ElWireConductMaterial EmptyWireConductMaterial
        {
            // Each call returns the same static instance, so any change made through it is seen by
            // every caller. Its name is null, B is 0 and DbId is 0.
            get { return _emptyWireConductMaterial; }
        }

        [DataFieldPrimitive(Text = "Материал жил", Name = "condMatName", Main = true)]
        [Reflection.Property(Text = "Материал жил", Category = "Параметры БД", ReadOnly = true)]
        public string CondMatName
        {
            get { return _condMatName; }
            set { _condMatName = value; }
        }
        [DataFieldPrimitive(Text = "B - тепл. хар-ка материала(мм^4/(кА^2*c))")]
        [Reflection.Property(Text = "B - тепл. хар-ка материала(мм^4/(кА^2*c))", Category = "Параметры БД", ReadOnly = true)]
        public double Bconst
        {
            get { return _Bconst; }
            set { _Bconst = value; }
        }



        public override string ToString()
        {
            // For the empty instance the name is null, so this returns null.
            return CondMatName;
        }

        public int DbId { get; set; }        

        private static ElWireConductMaterial _emptyWireConductMaterial = new ElWireConductMaterial();
    }
}
