using System;
using System.Diagnostics.CodeAnalysis;

namespace Galmeria.ModelsRepository.PredefinedFamilies;

/// <summary>
/// Семейство предопределённого объекта, которое размещено в представлении.
/// Предназначено для работы с семейством, которое в общем графе может
/// существовать только так, потому что представление не является
/// иммутабельным.
/// </summary>
/// <typeparam name="TFacade">Фасад семейства. Тип скастированный под фасад.</typeparam>
public readonly struct ViewPredefinedFamily<TFacade>
    : IEquatable<ViewPredefinedFamily<TFacade>>, IPredefinedFamily<TFacade>
    where TFacade : class, IPredefinedFamilyFacade
{
 #region Fields (1)

    /// <summary>
    /// Семейство.
    /// </summary>
    private readonly IPredefinedFamily _value;

 #endregion Fields

 #region Constructors (1)

    /// <summary>
    /// Инициализирует структуру переданным экземпляром репозитория.
    /// </summary>
    /// <param name="value">Семейство.</param>
    public ViewPredefinedFamily(IPredefinedFamily value)
    {
        // Null is rejected so every member can dereference _value without a check. A
        // default(ViewPredefinedFamily) skips this constructor, holds null and throws on first
        // use.
        Guard.ThrowIf.Argument.IsNull(value);
        _value = value;
    }

 #endregion Constructors

 #region Properties (1)

    /// <summary>
    /// Идентификатор семейства.
    /// </summary>
    public DataProvider.FamilyId Id => _value.Id;

 #endregion Properties

 #region Methods (16)

    /// <summary>
    /// Возвращает переданное семейство.
    /// </summary>
    /// <returns>Семейство.</returns>
    public IPredefinedFamily AsRepositoryObject()
    {
        return _value;
    }

    /// <summary>
    /// Пытается получить <see cref="Views.IProductView"/>, в которой размещено
    /// владеющее семейство.
    /// </summary>
    /// <param name="familyOwner">
    /// Размещение-владелец семейства, если семейство содержится в 
    /// <see cref="Views.IProductView"/>.
    /// </param>
    /// <returns>
    /// Истина, когда размещение-владелец получено и записано в <paramref name="familyOwner"/>.
    /// </returns>
    public bool TryGetFamilyOwner([NotNullWhen(true)] out Views.IProductView? familyOwner)
    {
        if (_value.TryGetFamilyOwner(out var owner))
        {
            // The owner is assumed to be a view. AsProductView throws InvalidOperationException
            // for any other owner kind, so a family owned by a product makes this method throw
            // rather than return false.
            familyOwner = owner.AsProductView();
            return true;
        }

        // The out parameter must be assigned on every path. Null here matches the
        // NotNullWhen(true) contract.
        familyOwner = null;
        return false;
    }

    /// <summary>
    /// Возвращает семейство, подготовленное к записи.
    /// </summary>
    /// <returns>Редактируемое семейство.</returns>
    public IFamilyFacadePropertiesSetter<TFacade> EditableFacade()
    {
        // The editable facade is built over the same wrapped family, so writes through it change
        // this family.
        return _value.AsEditable<TFacade>();
    }

    /// <summary>
    /// Возвращает фасад семейства.
    /// </summary>
    /// <returns>Фасад семейства.</returns>
    public TFacade Facade()
    {
        return _value.As<TFacade>();
    }

    /// <summary>
    /// Приведение к <see cref="Families.ReadOnlyViewFamily"/>.
    /// </summary>
    /// <param name="predefinedFamily">Предопределённое семейство.</param>
    public static implicit operator Families.ReadOnlyViewFamily(ViewPredefinedFamily<TFacade> predefinedFamily)
    {
        // This goes through _value.AsReadOnly(), so the resulting view family does not expose the
        // writable object.
        return new(predefinedFamily._value.AsReadOnly());
    }

    /// <summary>
    /// Приведение к <see cref="ReadOnlyViewPredefinedFamily{TFacade}"/>.
    /// </summary>
    /// <param name="predefinedFamily">Предопределённое семейство.</param>
    public static implicit operator ReadOnlyViewPredefinedFamily<TFacade>(ViewPredefinedFamily<TFacade> predefinedFamily)
    {
        return predefinedFamily.AsReadOnly();
    }

    /// <summary>
    /// Приведение к <see cref="Families.ViewFamily"/>.
    /// </summary>
    /// <param name="predefinedFamily">Предопределённое семейство.</param>
    public static implicit operator Families.ViewFamily(ViewPredefinedFamily<TFacade> predefinedFamily)
    {
        // Unlike the read-only conversions, this wraps the same writable instance, and edits
        // through it affect this family.
        return new(predefinedFamily._value);
    }

    /// <summary>
    /// Преобразует в объект, доступный только для чтения.
    /// </summary>
    /// <returns>Объект только для чтения.</returns>
    public ReadOnlyViewPredefinedFamily<TFacade> AsReadOnly()
    {
        return new(_value.AsReadOnly());
    }

    /// <summary>
    /// Создаёт компонент, указывающий на семейство по контексту размещения, но без признака, 
    /// имеется ли семейство на размещении.
    /// </summary>
    /// <returns>Компонент, указывающий на семейство по контексту размещения.</returns>
    public ProductDescriptionDeclarations.Presence<TFacade> AsPresence()
    {
        // The presence holds only the family id and the facade type, never a reference to _value.
        return new(Id, typeof(TFacade));
    }

    /// <summary>
    /// Преобразует представление семейства, как предопределённого, в непредопределённое.
    /// </summary>
    /// <returns>Непредопределённое семейство.</returns>
    public PredefinedFamily<TFacade> AsPredefined()
    {
        // The wrapped instance is shared rather than copied, so both wrappers compare equal and
        // see the same data.
        return new(_value);
    }

    /// <inheritdoc />
    public bool Equals(ViewPredefinedFamily<TFacade> other)
    {
        // Equality and hashing both delegate to the wrapped family, so they stay consistent. Two
        // wrappers are equal only when their _value instances are equal.
        return _value.Equals(other._value);
    }

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        return obj is ViewPredefinedFamily<TFacade> value && Equals(value);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        return _value.GetHashCode();
    }

    /// <summary>
    /// Оператор "равно".
    /// </summary>
    /// <param name="left">Левый операнд.</param>
    /// <param name="right">Правый операнд.</param>
    public static bool operator ==(ViewPredefinedFamily<TFacade> left, ViewPredefinedFamily<TFacade> right)
    {
        return left.Equals(right);
    }

    /// <summary>
    /// Оператор "неравно".
    /// </summary>
    /// <param name="left">Левый операнд.</param>
    /// <param name="right">Правый операнд.</param>
    public static bool operator !=(ViewPredefinedFamily<TFacade> left, ViewPredefinedFamily<TFacade> right)
    {
        return !(left == right);
    }

 #endregion Methods
}
