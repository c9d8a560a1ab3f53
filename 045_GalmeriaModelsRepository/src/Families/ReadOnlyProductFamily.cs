using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.ObjectsProperties;
using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.Families;

/// <summary>
/// Представление семейства продукции только на чтение.
/// </summary>
public readonly struct ReadOnlyProductFamily : IEquatable<ReadOnlyProductFamily>
{
    #region Fields (1)

    /// <summary>
    /// Семейство только для чтения.
    /// </summary>
    private readonly IReadOnlyFamily _value;

    #endregion Fields

    #region Constructors (1)

    /// <summary>
    /// Инициализирует структуру переданным семейством.
    /// </summary>
    /// <param name="family">Семейство.</param>
    public ReadOnlyProductFamily(IReadOnlyFamily family)
    {
        // Null is rejected so every member can dereference _value. A
        // default(ReadOnlyProductFamily) holds null and throws on first use.
        Guard.ThrowIf.Argument.IsNull(family);
        _value = family;
    }

    #endregion Constructors

    #region Properties (3)

    /// <summary>
    /// Получает признак того что семейство является предопределённым.
    /// </summary>
    public bool IsPredefined([NotNullWhen(true)] out IReadOnlyPredefinedFamily? predefinedFamily)
    {
        // The as cast yields null for a family that is not predefined. The out value therefore
        // matches the NotNullWhen(true) contract on both paths.
        predefinedFamily = _value as IReadOnlyPredefinedFamily;
        return predefinedFamily is not null;
    }

    /// <summary>
    /// Идентификатор семейства.
    /// </summary>
    public DataProvider.FamilyId Id => _value.Id;

    /// <summary>
    /// Получает порядок свойств объекта.
    /// </summary>
    public IReadOnlyDictionary<DataProvider.DataValueFieldId, int> PropertiesOrder => _value.PropertiesOrder;

    /// <summary>
    /// Получает описание семейства.
    /// </summary>
    public IFamilyDescription FamilyDescription => _value.FamilyDescription;

    #endregion Properties

    #region Methods (8)

    /// <summary>
    /// Возвращает экземпляры свойств, объявленных в фасаде.
    /// </summary>
    public IEnumerable<IReadOnlyPropertyInstance> GetProperties()
    {
        return _value.GetProperties();
    }

    /// <summary>
    /// Возвращает типизированное свойство объекта, к которому принадлежит семейство, с указанным идентификатором.
    /// </summary>
    /// <typeparam name="T">Тип значения свойства.</typeparam>
    /// <param name="fieldId">Идентификатор свойства объекта.</param>
    /// <returns>Свойство объекта.</returns>
    public IReadOnlyPropertyInstance<T> GetProperty<T>(DataProvider.DataValueFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId);
        return _value.GetProperty<T>(fieldId);
    }

    /// <summary>
    /// Возвращает переданное предопределённое семейство только для чтения.
    /// </summary>
    /// <returns>Семейство.</returns>
    public IReadOnlyFamily AsRepositoryObject()
    {
        return _value;
    }

    /// <inheritdoc />
    public bool Equals(ReadOnlyProductFamily other)
    {
        // Equality and hashing both delegate to the wrapped family, so they stay consistent with
        // each other.
        return _value.Equals(other._value);
    }

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        return obj is ReadOnlyProductFamily value && Equals(value);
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
    public static bool operator ==(ReadOnlyProductFamily left, ReadOnlyProductFamily right)
    {
        return left.Equals(right);
    }

    /// <summary>
    /// Оператор "неравно".
    /// </summary>
    /// <param name="left">Левый операнд.</param>
    /// <param name="right">Правый операнд.</param>
    public static bool operator !=(ReadOnlyProductFamily left, ReadOnlyProductFamily right)
    {
        return !(left == right);
    }

    #endregion Methods
}
