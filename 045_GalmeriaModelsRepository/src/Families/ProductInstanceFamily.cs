using System;
using System.Collections.Generic;
using Galmeria.ModelsRepository.ObjectsProperties;

namespace Galmeria.ModelsRepository.Families;

/// <summary>
/// Семейство продукции.
/// </summary>
public readonly struct ProductInstanceFamily : IEquatable<ProductInstanceFamily>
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
    /// <param name="value">Семейство.</param>
    public ProductInstanceFamily(IFamily value)
    {
        // Null is rejected so every member can dereference _value. A
        // default(ProductInstanceFamily) holds null and throws on first use.
        Guard.ThrowIf.Argument.IsNull(value);
        _value = value;
    }

 #endregion Constructors

 #region Properties (2)

    /// <summary>
    /// Получает описание семейства.
    /// </summary>
    public IFamilyDescription FamilyDescription => _value.FamilyDescription;

    /// <summary>
    /// Идентификатор семейства.
    /// </summary>
    public DataProvider.FamilyId Id => _value.Id;

 #endregion Properties

 #region Methods (9)

    /// <summary>
    /// Возвращает переданное семейство.
    /// </summary>
    public IFamily AsRepositoryObject()
    {
        return _value;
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
    /// Возвращает экземпляры свойств, объявленных в фасаде.
    /// </summary>
    public IEnumerable<IPropertyInstance> GetProperties()
    {
        return _value.GetProperties();
    }

    /// <summary>
    /// Определяет, что семейство является пользовательским.
    /// </summary>
    public bool IsCustomFamily()
    {
        // This is a runtime type test of the wrapped object. It reads no stored flag.
        return _value is ICustomFamily;
    }

    /// <summary>
    /// Преобразует в объект, доступный только для чтения.
    /// </summary>
    /// <returns>Объект только для чтения.</returns>
    public ReadOnlyProductInstanceFamily AsReadOnly()
    {
        // The result wraps the read-only form of the same family, without a copy.
        return new(_value.AsReadOnly());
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
    /// Приведение к <see cref="ReadOnlyProductInstanceFamily"/>.
    /// </summary>
    /// <param name="predefinedFamily">Предопределённое семейство.</param>
    public static implicit operator ReadOnlyProductInstanceFamily(ProductInstanceFamily predefinedFamily)
    {
        return predefinedFamily.AsReadOnly();
    }

    /// <inheritdoc />
    public bool Equals(ProductInstanceFamily other)
    {
        // Equality and hashing both delegate to the wrapped family, so two wrappers over the same
        // instance compare equal and hash alike.
        return _value.Equals(other._value);
    }

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        return obj is ProductInstanceFamily value && Equals(value);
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
    public static bool operator ==(ProductInstanceFamily left, ProductInstanceFamily right)
    {
        return left.Equals(right);
    }

    /// <summary>
    /// Оператор "неравно".
    /// </summary>
    /// <param name="left">Левый операнд.</param>
    /// <param name="right">Правый операнд.</param>
    public static bool operator !=(ProductInstanceFamily left, ProductInstanceFamily right)
    {
        return !(left == right);
    }

 #endregion Methods
}
