using System;
using System.Runtime.InteropServices;
using Galmeria.ModelsRepository.Products;
using Galmeria.ModelsRepository.Views;
using Galmeria.Common.CodeConventions.Attributes;

namespace Galmeria.ModelsRepository.Families;

/// <summary>
/// Абстракция, содержащая владельца <see cref="IReadOnlyFamily"/>.
/// </summary>
[StructShouldBeCheckedBeforeUse(nameof(IsValid))]
[StructLayout(LayoutKind.Explicit)]
public readonly struct OneOfReadOnlyFamilyOwners
{
 #region Fields and constants (4)

    /// <summary>
    /// Вид абстракции.
    /// </summary>
    [FieldOffset(0)] private readonly FamilyOwnerKind _familyOwnerKind;

    /// <summary>
    /// Владелец как <see cref="IReadOnlyProduct"/>.
    /// </summary>
    [FieldOffset(8)] private readonly IReadOnlyProduct? _ownerAsProduct;

    /// <summary>
    /// Владелец как <see cref="IReadOnlyProductInstance"/>.
    /// </summary>
    [FieldOffset(8)] private readonly IReadOnlyProductInstance? _ownerAsProductInstance;

    /// <summary>
    /// Владелец как <see cref="IReadOnlyProductView"/>.
    /// </summary>
    [FieldOffset(8)] private readonly IReadOnlyProductView? _ownerAsProductView;

 #endregion Fields and constants

 #region Properties (1)

    /// <summary>
    /// Получает признак того что структура инициализирована корректно.
    /// </summary>
    public bool IsValid => _familyOwnerKind != FamilyOwnerKind.None;

 #endregion Properties

 #region Constructors (3)

    /// <summary>
    /// Создаёт экземпляр структуры <see cref="OneOfReadOnlyFamilyOwners"/> для
    /// <see cref="IReadOnlyProduct"/>.
    /// </summary>
    /// <param name="product">Владелец типа <see cref="IReadOnlyProduct"/>.</param>
    public OneOfReadOnlyFamilyOwners(IReadOnlyProduct product)
    {
        // All three references share offset 8, so each of these assignments clears the same slot.
        // C# requires every field to be assigned in a struct constructor.
        _ownerAsProduct = null;
        _ownerAsProductInstance = null;
        _ownerAsProductView = null;
        // The guard runs after the fields are cleared. On null it throws, and no instance with a
        // null owner is ever created.
        Guard.ThrowIf.Argument.IsNull(product);
        // FamilyOwnerKind.None remains only in default(OneOfReadOnlyFamilyOwners), which IsValid
        // reports as invalid.
        _familyOwnerKind = FamilyOwnerKind.Product;
        _ownerAsProduct = product;
    }

    /// <summary>
    /// Создаёт экземпляр структуры <see cref="OneOfReadOnlyFamilyOwners"/> для
    /// <see cref="IReadOnlyProductInstance"/>.
    /// </summary>
    /// <param name="productInstance">Владелец типа <see cref="IReadOnlyProductInstance"/>.</param>
    public OneOfReadOnlyFamilyOwners(IReadOnlyProductInstance productInstance)
    {
        _ownerAsProduct = null;
        _ownerAsProductInstance = null;
        _ownerAsProductView = null;
        Guard.ThrowIf.Argument.IsNull(productInstance);
        _familyOwnerKind = FamilyOwnerKind.ProductInstance;
        _ownerAsProductInstance = productInstance;
    }

    /// <summary>
    /// Создаёт экземпляр структуры <see cref="OneOfReadOnlyFamilyOwners"/> для
    /// <see cref="IReadOnlyProductView"/>.
    /// </summary>
    /// <param name="productView">Владелец типа <see cref="IReadOnlyProductView"/>.</param>
    public OneOfReadOnlyFamilyOwners(IReadOnlyProductView productView)
    {
        _ownerAsProduct = null;
        _ownerAsProductInstance = null;
        _ownerAsProductView = null;
        Guard.ThrowIf.Argument.IsNull(productView);
        _familyOwnerKind = FamilyOwnerKind.View;
        _ownerAsProductView = productView;
    }

 #endregion Constructors

 #region Methods (4)

    /// <summary>
    /// Возвращает владельца-представление (в котором размещается продукт или продукт-исполнение).
    /// </summary>
    public IReadOnlyProductView AsProductView()
    {
        if (_familyOwnerKind == FamilyOwnerKind.View)
        {
            // The slot is non-null by construction. The kind check matters because the overlapping
            // fields would return the same reference under any of the three types.
            return _ownerAsProductView!;
        }

        throw CreateUnexpectedOwnerKindException(_familyOwnerKind, FamilyOwnerKind.View);
    }

    /// <summary>
    /// Возвращает владельца-продукт (в котором и размещено продукция).
    /// </summary>
    public IReadOnlyProduct AsProduct()
    {
        if (_familyOwnerKind == FamilyOwnerKind.Product)
        {
            // The slot is non-null by construction. The kind check matters because the overlapping
            // fields would return the same reference under any of the three types.
            return _ownerAsProduct!;
        }

        throw CreateUnexpectedOwnerKindException(_familyOwnerKind, FamilyOwnerKind.Product);
    }

    /// <summary>
    /// Возвращает владельца-продукт-исполнение.
    /// </summary>
    public IReadOnlyProductInstance AsProductInstance()
    {
        if (_familyOwnerKind == FamilyOwnerKind.ProductInstance)
        {
            // The slot is non-null by construction. The kind check matters because the overlapping
            // fields would return the same reference under any of the three types.
            return _ownerAsProductInstance!;
        }

        throw CreateUnexpectedOwnerKindException(_familyOwnerKind, FamilyOwnerKind.ProductInstance);
    }

    /// <summary>
    /// Создаёт экземпляр <see cref="InvalidOperationException"/> для неожиданного типа владельца.
    /// </summary>
    /// <param name="actual">Фактический тип.</param>
    /// <param name="expected">Ожидаемый тип.</param>
    private static InvalidOperationException CreateUnexpectedOwnerKindException(FamilyOwnerKind actual,
        FamilyOwnerKind expected)
    {
        return new InvalidOperationException(
            $"Invalid familyOwnerKind: expected {expected}, but was {actual}.");
    }

 #endregion Methods
}
