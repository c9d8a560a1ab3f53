using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ModelsRepository.Implementation.DataSchema;

/// <summary>
/// Holds the repository data types gathered once at startup, so every consumer sees the same fixed
/// list.
/// </summary>
internal sealed class ConcurrentDataTypeProvider : IConcurrentDataTypeProvider<DataTypeAttribute>
{
	/// <summary>Инициализирует экземпляр указанным значением</summary>
	/// <param name="types">Зарегистрированные типы, помеченные атрибутом <see cref="DataTypeAttribute"/>. Должен быть инициализирован</param>
	internal ConcurrentDataTypeProvider(ConstantList<Type> types)
	{
		// A default ConstantList is rejected here, so Types is always an initialized list.
		Guard.ThrowIf.Argument.IsStructNotInitialized(types.IsValid, nameof(types));
		Types = types;
	}

	/// <summary>Зарегистрированные типы, помеченные атрибутом <see cref="DataTypeAttribute"/></summary>
	public ConstantList<Type> Types { get; }
}
