using System;
using System.Runtime.InteropServices;
using Galmeria.ModelsRepository.Products;
using Galmeria.ModelsRepository.Views;
using Galmeria.Common.CodeConventions.Attributes;

namespace Galmeria.ModelsRepository.Families;

/// <summary>
/// Абстракция, содержащая владельца <see cref="IFamily"/>.
/// </summary>
[StructShouldBeCheckedBeforeUse(nameof(IsValid))]
[StructLayout(LayoutKind.Explicit)]
public readonly struct OneOfFamilyOwners
{
 #region Fields and constants (4)

    /// <summary>
    /// Вид абстракции.
    /// </summary>
    [FieldOffset(0)] private readonly FamilyOwnerKind _familyOwnerKind;

    /// <summary>
    /// Владелец как <see cref="IProduct"/>.
    /// </summary>
    [FieldOffset(8)] private readonly IProduct? _ownerAsProduct;

    /// <summary>
    /// Владелец как <see cref="IProductInstance"/>.
    /// </summary>
    [FieldOffset(8)] private readonly IProductInstance? _ownerAsProductInstance;

    /// <summary>
    /// Владелец как <see cref="IProductView"/>.
    /// </summary>
    [FieldOffset(8)] private readonly IProductView? _ownerAsProductView;

 #endregion Fields and constants

 #region Properties (1)

    /// <summary>
    /// Получает признак того что структура инициализирована корректно.
    /// </summary>
    public bool IsValid => _familyOwnerKind != FamilyOwnerKind.None;

 #endregion Properties

 #region Constructors (3)

    /// <summary>
    /// Создаёт экземпляр структуры <see cref="OneOfFamilyOwners"/> для
    /// <see cref="IProduct"/>.
    /// </summary>
    /// <param name="product">Владелец типа <see cref="IProduct"/>.</param>
    public OneOfFamilyOwners(IProduct product)
    {
        // All three references share offset 8, so each of these assignments clears the same slot.
        // C# requires every field to be assigned in a struct constructor.
        _ownerAsProduct = null;
        _ownerAsProductInstance = null;
        _ownerAsProductView = null;
        // The guard runs after the fields are cleared. On null it throws, so no instance with a
        // null owner is ever created.
        Guard.ThrowIf.Argument.IsNull(product);
        // The kind and the reference are set together. FamilyOwnerKind.None therefore remains only
        // in default(OneOfFamilyOwners), which IsValid reports as invalid.
        _familyOwnerKind = FamilyOwnerKind.Product;
        _ownerAsProduct = product;
    }

    /// <summary>
    /// Создаёт экземпляр структуры <see cref="OneOfFamilyOwners"/> для
    /// <see cref="IProductInstance"/>.
    /// </summary>
    /// <param name="productInstance">Владелец типа <see cref="IProductInstance"/>.</param>
    public OneOfFamilyOwners(IProductInstance productInstance)
    {
        _ownerAsProduct = null;
        _ownerAsProductInstance = null;
        _ownerAsProductView = null;
        Guard.ThrowIf.Argument.IsNull(productInstance);
        _familyOwnerKind = FamilyOwnerKind.ProductInstance;
        _ownerAsProductInstance = productInstance;
    }

    /// <summary>
    /// Создаёт экземпляр структуры <see cref="OneOfFamilyOwners"/> для
    /// <see cref="IProductView"/>.
    /// </summary>
    /// <param name="productView">Владелец типа <see cref="IProductView"/>.</param>
    public OneOfFamilyOwners(IProductView productView)
    {
        _ownerAsProduct = null;
        _ownerAsProductInstance = null;
        _ownerAsProductView = null;
        Guard.ThrowIf.Argument.IsNull(productView);
        _familyOwnerKind = FamilyOwnerKind.View;
        _ownerAsProductView = productView;
    }

 #endregion Constructors

 #region Methods (7)

    /// <summary>
    /// Возвращает владельца-представление (в котором размещается продукт или продукт-исполнение).
    /// </summary>
    public IProductView AsProductView()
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
    public IProduct AsProduct()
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
    public IProductInstance AsProductInstance()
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
    /// Преобразует в структуру, которая указывает на объект только для чтения.
    /// </summary>
    public OneOfReadOnlyFamilyOwners AsReadOnly()
    {
        switch (_familyOwnerKind)
        {
            case FamilyOwnerKind.Product:
                return new OneOfReadOnlyFamilyOwners(_ownerAsProduct!.AsReadOnly());
            case FamilyOwnerKind.ProductInstance:
                return new OneOfReadOnlyFamilyOwners(_ownerAsProductInstance!.AsReadOnly());
            case FamilyOwnerKind.View:
                return new OneOfReadOnlyFamilyOwners(_ownerAsProductView!.AsReadOnly());
            case FamilyOwnerKind.None:
                // A default instance converts to a default read-only owner, which is also invalid.
                // The implicit conversion therefore never throws for None.
                return default;
            default:
                throw new ArgumentOutOfRangeException(nameof(_familyOwnerKind), _familyOwnerKind, default(string));
        }
    }

    /// <summary>
    /// Выполняет неявное преобразование <see cref="OneOfFamilyOwners"/>
    /// в <see cref="OneOfReadOnlyFamilyOwners"/>.
    /// </summary>
    /// <param name="value">Объект для преобразования.</param>
    public static implicit operator OneOfReadOnlyFamilyOwners(OneOfFamilyOwners value)
    {
        return value.AsReadOnly();
    }

    /// <summary>
    /// Возвращает результат работы одной из указанных функций, в зависимости от состояния текущего объекта.
    /// </summary>
    /// <typeparam name="TResult">Тип возвращаемого результата метода.</typeparam>
    /// <param name="productFunc">
    /// Функция, которая будет вызвана, если <see cref="OneOfFamilyOwners"/> имеет тип
    /// <see cref="IProduct"/>.
    /// </param>
    /// <param name="viewFunc">
    /// Функция, которая будет вызвана, если <see cref="OneOfFamilyOwners"/> имеет тип
    /// <see cref="IProductView"/>.
    /// </param>
    /// <param name="productInstanceFunc">
    /// Функция, которая будет вызвана, если <see cref="OneOfFamilyOwners"/> имеет тип
    /// <see cref="IProductInstance"/>.
    /// </param>
    public TResult GetResultFrom<TResult>(Func<IProduct, TResult> productFunc, Func<IProductView, TResult> viewFunc,
        Func<IProductInstance, TResult> productInstanceFunc)
    {
        // All three callbacks are required even though only one is ever invoked.
        Guard.ThrowIf.Argument.IsNull(productInstanceFunc);
        Guard.ThrowIf.Argument.IsNull(viewFunc);
        Guard.ThrowIf.Argument.IsNull(productFunc);
        // Unlike AsReadOnly, this switch throws for None, so IsValid should be checked before
        // calling.
        return _familyOwnerKind switch
        {
            FamilyOwnerKind.Product => productFunc(_ownerAsProduct!),
            FamilyOwnerKind.View => viewFunc(_ownerAsProductView!),
            FamilyOwnerKind.ProductInstance => productInstanceFunc(_ownerAsProductInstance!),
            _ => throw new ArgumentOutOfRangeException(nameof(_familyOwnerKind), _familyOwnerKind,
                default(string))
        };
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
