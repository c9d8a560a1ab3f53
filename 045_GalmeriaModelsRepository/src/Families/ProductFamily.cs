using System;
using System.Collections.Generic;
using Galmeria.ModelsRepository.ObjectsProperties;

namespace Galmeria.ModelsRepository.Families;

/// <summary>
/// Семейство продукции.
/// </summary>
public readonly struct ProductFamily : IEquatable<ProductFamily>
{
    #region Fields (1)

    /// <summary>
    /// Семейство.
    /// </summary>
    private readonly IFamily _value;

    #endregion Fields

    #region Constructors (1)

    /// <summary>
    /// Инициализирует структуру переданным экземпляром репозитория.
    /// </summary>
    /// <param name="family">Семейство.</param>
    public ProductFamily(IFamily family)
    {
        // Null is rejected so every member can dereference _value. A default(ProductFamily) holds
        // null and throws on first use.
        Guard.ThrowIf.Argument.IsNull(family);
        _value = family;
    }

    #endregion Constructors

    #region Properties (2)

    /// <summary>
    /// Идентификатор семейства.
    /// </summary>
    public DataProvider.FamilyId Id => _value.Id;

    /// <summary>
    /// Получает описание семейства.
    /// </summary>
    public IFamilyDescription FamilyDescription => _value.FamilyDescription;

    #endregion Properties

    #region Methods (9)

    /// <summary>
    /// Возвращает переданное семейство.
    /// </summary>
    /// <returns>Семейство.</returns>
    public IFamily AsRepositoryObject()
    {
        return _value;
    }

    /// <summary>
    /// Возвращает фасад интерфейса семейства.
    /// </summary>
    /// <typeparam name="TFacade">Тип фасада интерфейса семейства.</typeparam>
    /// <returns>Фасад интерфейса семейства.</returns>
    public TFacade As<TFacade>()
        where TFacade : class
    {
        return _value.As<TFacade>();
    }

    /// <summary>
    /// Возвращает свойство объекта, к которому принадлежит семейство, с указанным идентификатором без учёта
    /// типа значения свойства.
    /// </summary>
    /// <param name="fieldId">Идентификатор свойства объекта.</param>
    /// <returns>Свойство объекта.</returns>
    public IPropertyInstance GetProperty(DataProvider.DataValueFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);
        return _value.GetProperty(fieldId);
    }

    /// <summary>
    /// Возвращает типизированное свойство объекта, к которому принадлежит семейство, с указанным идентификатором.
    /// </summary>
    /// <typeparam name="T">Тип значения свойства.</typeparam>
    /// <param name="fieldId">Идентификатор свойства объекта.</param>
    /// <returns>Свойство объекта.</returns>
    public IPropertyInstance<T> GetProperty<T>(DataProvider.DataValueFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);
        return _value.GetProperty<T>(fieldId);
    }

    /// <summary>
    /// Возвращает экземпляры свойств, объявленных в фасаде.
    /// </summary>
    public IEnumerable<IPropertyInstance> GetProperties()
    {
        return _value.GetProperties();
    }

    /// <summary>
    /// Преобразует в объект, доступный только для чтения.
    /// </summary>
    /// <returns>Объект только для чтения.</returns>
    public ReadOnlyProductFamily AsReadOnly()
    {
        return new(_value.AsReadOnly());
    }

    /// <summary>
    /// Задать упорядочение свойств объекта, к которому принадлежит семейство.
    /// </summary>
    /// <param name="propertiesOrder">Порядок свойств.</param>
    public void SetPropertiesOrder(
        Galmeria.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<DataProvider.DataValueFieldId, int
        > propertiesOrder)
    {
        // ConstantDictionary is a struct, so a default, uninitialized value is rejected here
        // before anything is stored.
        Guard.ThrowIf.Argument.IsStructNotInitialized(propertiesOrder.IsValid, nameof(propertiesOrder));
        // Only a read-only view of the order is stored on the family. This setter writes to the
        // wrapped object, which is shared with every copy of this struct.
        _value.PropertiesOrder = propertiesOrder.AsReadOnly();
    }

    /// <summary>
    /// Приведение к <see cref="ReadOnlyProductFamily"/>.
    /// </summary>
    /// <param name="predefinedFamily">Предопределённое семейство.</param>
    public static implicit operator ReadOnlyProductFamily(ProductFamily predefinedFamily)
    {
        // This is the same as calling AsReadOnly. The result wraps the read-only form of the same
        // family.
        return predefinedFamily.AsReadOnly();
    }

    /// <inheritdoc />
    public bool Equals(ProductFamily other)
    {
        // Equality and hashing both delegate to the wrapped family, so two wrappers over the same
        // instance compare equal and hash alike.
        return _value.Equals(other._value);
    }

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        return obj is ProductFamily value && Equals(value);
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
    public static bool operator ==(ProductFamily left, ProductFamily right)
    {
        return left.Equals(right);
    }

    /// <summary>
    /// Оператор "неравно".
    /// </summary>
    /// <param name="left">Левый операнд.</param>
    /// <param name="right">Правый операнд.</param>
    public static bool operator !=(ProductFamily left, ProductFamily right)
    {
        return !(left == right);
    }

    #endregion Methods
}
