using Galmeria.CAE;

namespace Galmeria.Electrica
{
    /// <summary>
    /// Подчинённый фидера: объект, который подключается к группе (фидеру) как слейв.
    /// </summary>
    public interface IFiderSlave : IPortSlave
    {
    }

    /// <summary>
    /// Фидер как порт: к нему подключаются слейвы, и он сам держит порты (вложенные группы).
    /// </summary>
    public interface IFiderPort : IPort, IPortMaster
    {
    }

    /// <summary>
    /// Держатель фидеров внутри щита: порт, порты которого - фидеры.
    /// </summary>
    public interface IFiderMaster : IPortMaster, IPort
    {
    }

    /// <summary>
    /// Подчинённый секции (реле, переключателя).
    /// </summary>
    public interface ISectionSlave : IPortSlave
    {
    }

    /// <summary>
    /// Объект, порты которого - секции (ISectionPort).
    /// </summary>
    public interface ISectionPortMaster : IPortMaster
    {
    }

    /// <summary>
    /// Объект, к которому при создании добавляется подчинённый секции (ElSectionSlave).
    /// </summary>
    public interface ISectionObject
    {
    }

    /// <summary>
    /// Потребитель, секции питания которого создаются CaeConsumerSectionCreator, когда их ещё нет.
    /// </summary>
    public interface ICaeConsumerSectionObject
    {
    }

    /// <summary>
    /// Щит (оболочка) электрической сети.
    /// </summary>
    public interface ICaeShell
    {
    }

    /// <summary>
    /// Устройство, которое можно включить в шлейф электропитания.
    /// </summary>
    public interface ITrainSupport
    {
    }

    /// <summary>
    /// Тип взрывозащиты (2ExdIIBT3 - 'd')
    /// </summary>
    [Reflection.Enum(
        EnvExplosionTypeEnum.d, "d",
        EnvExplosionTypeEnum.e, "e",
        EnvExplosionTypeEnum.i, "i",
        EnvExplosionTypeEnum.m, "m",
        EnvExplosionTypeEnum.n, "n",
        EnvExplosionTypeEnum.o, "o",
        EnvExplosionTypeEnum.p, "p",
        EnvExplosionTypeEnum.q, "q",
        EnvExplosionTypeEnum.s, "s"
        )]
    public enum EnvExplosionTypeEnum
    {
        d,
        e,
        i,
        m,
        n,
        o,
        p,
        q,
        s
    }
}

namespace Galmeria.SCS
{
    /// <summary>
    /// Объект, у которого есть порты контрольных соединений (мастер контрольных соединений).
    /// </summary>
    public interface IControlPortObject
    {
    }

    /// <summary>
    /// Нагрузка: устройство-потребитель порта контрольного кабеля.
    /// </summary>
    public interface ILoadingEq
    {
    }

    /// <summary>
    /// Объект спецификации, лежащий на вертикальной трассе.
    /// </summary>
    public interface IVerticalDbSpecObject : Galmeria.Acad.IDbSpecificationObject
    {
    }
}
