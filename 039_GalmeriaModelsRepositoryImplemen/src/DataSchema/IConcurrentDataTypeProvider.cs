namespace Galmeria.ModelsRepository.Implementation.DataSchema;

/// <summary>
/// The repository object types marked with <typeparamref name="TAttribute"/>.
/// </summary>
internal interface IConcurrentDataTypeProvider<TAttribute>
    where TAttribute : Attribute
{
    ConstantList<Type> Types { get; }
}
